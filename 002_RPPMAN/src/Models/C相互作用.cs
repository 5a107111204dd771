/*
 * Holds one drug interaction hit: a drug, another reception and that reception's drug, plus the
 * interaction master row, and exposes display strings taken from them. Instances sort by the other
 * reception's dispensing date, then by this drug's code, then by the other drug's code.
 */
using System;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Models
{
    /// <summary>相互作用</summary>
    public class C相互作用 : IComparable<C相互作用>, I相互作用, IUseDefaultTypeConverter
    {
        /// <summary>医薬品</summary>
        private readonly I医薬品 _医薬品;

        /// <summary>相手の受付</summary>
        private readonly I受付 _other受付;

        /// <summary>相手の医薬品</summary>
        private readonly I医薬品 _other医薬品;

        /// <summary>他剤との相互作用マスタ</summary>
        private readonly C相互作用マスター _data;

        public I医薬品 医薬品 { get { return _医薬品; } }
        public I受付 Other受付 { get { return _other受付; } }
        public I医薬品 Other医薬品 { get { return _other医薬品; } }
        public C相互作用マスター Data { get { return _data; } }

        /// <summary>
        /// Leaves all four references null.
        /// </summary>
        public C相互作用()
        {
        }

        public C相互作用(I医薬品 医薬品, I受付 other受付, I医薬品 other医薬品, C相互作用マスター data)
        {
            _医薬品 = 医薬品;
            _other受付 = other受付;
            _other医薬品 = other医薬品;
            _data = data;
        }

        public string 医薬品名称 { get { return this._医薬品.名称; } }
        public string Other調剤日 { get { return Util.DateToShortString(this._other受付.調剤日); } }
        public string Other医薬品名称 { get { return this._other医薬品.名称; } }
        public string 症状コード { get { return this._data.症状コード; } }
        public string 症状 { get { return this._data.症状; } }

        int IComparable<C相互作用>.CompareTo(C相互作用 other)
        {
            // Ties fall through to this drug's code and then to the other drug's code; the result
            // is 0 only when all three match.
            int flag = this.Other受付.調剤日.CompareTo(other.Other受付.調剤日);
            if (flag != 0)
                return flag;

            flag = this.医薬品.Code.CompareTo(other.医薬品.Code);
            if (flag != 0)
                return flag;

            flag = this.Other医薬品.Code.CompareTo(other.Other医薬品.Code);
            if (flag != 0)
                return flag;

            return 0;
        }
    }
}
