/*
 * Specialises the reception calculation to int points for one public-burden payer. Each abstract
 * fee is filled in by taking the reception-wide figure from 全点数計算 and counting it in full only
 * when this payer is among the payers that fee is assigned to, otherwise counting 0. Per-row
 * figures come from each row's own per-payer calculation. Every value is cached in a nullable int
 * on first read.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using System.Linq;

namespace RPPMAN.Models.点数計算
{
    /// <summary>
    /// 負担ごとの計算を行うクラスの初期実装クラス
    /// 各項目の調整処理はここで公的負担ごとに行う
    /// </summary>
    public class C受付負担者別点数計算 : C受付点数計算Base, I受付負担者別点数計算
    {
        /// <summary>
        /// The payer these figures are for; each row's Get負担者別点数計算 receives it.
        /// </summary>
        private readonly I公的負担 m_対象負担者;
        //フィールド処理
        private int? m_調剤基本料_基本点 = null;
        private int? m_調剤基本料加算 = null;
        private int? m_調剤基本料加算_分割対象 = null;
        private int? m_薬学管理料 = null;
        private int? m_薬学管理料_分割対象 = null;

        public C受付負担者別点数計算(I受付 受付, I公的負担 対象負担者) : base(受付)
        {
            this.m_対象負担者 = 対象負担者;
        }

        protected override I調剤計算<int> Get調剤計算(I調剤 調剤)
        {
            return 調剤.Get負担者別点数計算(this.m_対象負担者);
        }

        public override int 調剤基本料_基本点
        {
            get
            {
                if (!this.m_調剤基本料_基本点.HasValue)
                {
                    // The whole basic fee goes to this payer when it is listed among the basic
                    // fee's payers; otherwise this payer receives 0.
                    if (this.m_受付.Get調剤基本料_負担者(this.m_受付.全点数計算.公的負担List).Contains(this.m_対象負担者))
                    {
                        this.m_調剤基本料_基本点 = this.m_受付.全点数計算.調剤基本料_基本点;
                    } else
                    {
                        this.m_調剤基本料_基本点 = 0;
                    }
                }
                return this.m_調剤基本料_基本点.Value;
            }
        }

        public override int 調剤基本料加算
        {
            get
            {
                if (!this.m_調剤基本料加算.HasValue)
                {
                    // Each addition's points are counted whole when this payer is among that
                    // addition's payers. For example, additions of 10 and 20 with this payer only
                    // on the second give 20.
                    this.m_調剤基本料加算 = this.m_受付.全点数計算.調剤基本料加算List.Sum(加算 =>
                        加算.Get負担者(this.m_受付, this.m_受付.全点数計算.公的負担List).Contains(this.m_対象負担者) ? 加算.Get点数(this.m_受付) : 0);
                }
                return this.m_調剤基本料加算.Value;
            }
        }

        public override int 調剤基本料加算_分割対象
        {
            get
            {
                if (!this.m_調剤基本料加算_分割対象.HasValue)
                {
                    // Same rule as 調剤基本料加算, restricted to additions whose code Is分割対象. The result
                    // feeds Get分割対象 in the base class.
                    this.m_調剤基本料加算_分割対象 = this.m_受付.全点数計算.調剤基本料加算List.Where(x => x.Getコード().Is分割対象()).Sum(加算 =>
                        加算.Get負担者(this.m_受付, this.m_受付.全点数計算.公的負担List).Contains(this.m_対象負担者) ? 加算.Get点数(this.m_受付) : 0);
                }
                return this.m_調剤基本料加算_分割対象.Value;
            }
        }

        public override int 薬学管理料
        {
            get
            {
                if (!this.m_薬学管理料.HasValue)
                {
                    this.m_薬学管理料 = this.Calc薬学管理料();
                }
                return this.m_薬学管理料.Value;
            }
        }

        private int Calc薬学管理料()
        {
            int calc = 0;
            //処方単位の薬学管理料
            foreach (I薬学管理料 item in this.m_受付.全点数計算.薬学管理料List)
            {
                // The payer check uses C薬学管理料.Get負担者 for the reception, not the item, so every
                // item in the list passes or fails together.
                if (C薬学管理料.Get負担者(this.m_受付, this.m_受付.全点数計算.公的負担List).Contains(this.m_対象負担者))
                {
                    calc += item.点数;
                }
            }
            //調剤単位の管理料や管理加算
            foreach (I調剤 row in this.全調剤)
            {
                // Row-level management fees come from the per-payer row calculation, so any payer
                // filtering for them happens inside that object.
                I調剤計算<int> s = this.Get調剤計算(row);
                calc += s.調剤管理料;
                calc += s.調剤管理料加算;
            }
            return calc;
        }

        public override int 薬学管理料_分割対象
        {
            get
            {
                if (!this.m_薬学管理料_分割対象.HasValue)
                {
                    this.m_薬学管理料_分割対象 = this.Calc薬学管理料_分割対象();
                }
                return this.m_薬学管理料_分割対象.Value;
            }
        }

        private int Calc薬学管理料_分割対象()
        {
            int calc = 0;
            //処方単位
            foreach (I薬学管理料 item in this.m_受付.全点数計算.薬学管理料List)
            {
                // Prescription-level items must also have a code that Is分割対象. The row loop below
                // adds every row's management fee and addition without a code filter.
                if (item.コード.Is分割対象() && C薬学管理料.Get負担者(this.m_受付, this.m_受付.全点数計算.公的負担List).Contains(this.m_対象負担者))
                {
                    calc += item.点数;
                }
            }
            //調剤単位
            foreach (I調剤 row in this.全調剤)
            {
                I調剤計算<int> s = this.Get調剤計算(row);
                calc += s.調剤管理料;
                calc += s.調剤管理料加算;
            }
            return calc;
        }
    }
}
