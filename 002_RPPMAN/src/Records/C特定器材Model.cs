/*
 * Fills a special-equipment record from a medicine line on a dispensing statement. It sets the
 * burden category, code, amount and unit, and computes the unit price only for dispensing months
 * before a fixed cutoff. On or after that cutoff, one equipment code is swapped for another. If
 * the medicine has no unit, a master lookup can supply ブロック. Every property writes straight to the
 * record and raises OnPropertyChanged.
 */
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.RecordInterfaces;
using System;
using System.Linq;

namespace RPPMAN.Records
{
    public class C特定器材Model : ReceptModelBase<I特定器材Record, I処方基本Model>, I特定器材Model
    {
        public C特定器材Model(I特定器材Record data, I処方基本Model parent)
            : base(data, parent)
        {

        }
        /// <summary>
        /// The steps must run in this order. 単位コード is set from the medicine before the null check,
        /// and the cutoff tests come after the code has been copied.
        /// </summary>
        public void Calc特定器材(I医薬品 医薬品, I調剤報酬明細 調剤報酬明細)
        {
            var 公的負担 = 医薬品.Get負担者();
            負担区分 = C負担区分.Get(調剤報酬明細.Get公的負担List(), 公的負担);
            特定器材コード = 医薬品.Code;
            使用量 = 医薬品.調剤報酬明細に出力する使用量;
            単位コード = 医薬品.数量単位;
            if (調剤報酬明細.Get調剤年月() < new DateTime(2018, 4, 1))
            {
                // Decimal division: a 単位薬価 of 100 with a 規格数量 of 4 gives a 単価 of 25. A 規格数量 of
                // zero makes this division throw. On or after the cutoff, this method leaves 単価 as
                // it was.
                単価 = 医薬品.単位薬価 / (decimal)医薬品.規格数量;
            }
            if (調剤報酬明細.Get調剤年月() >= new DateTime(2018, 4, 1)
                && 特定器材コード == 7100_1009_4)
            {
                特定器材コード = 7100_1009_3;
            }
            if (単位コード == null)
            {
                // The lookup uses the medicine's own code, not a code that was just replaced. All
                // three conditions must hold before the unit is set.
                var master = C特定器材マスター.FromCode(医薬品.Code);
                if (master != null
                    && master.単位_コード == RPPMAN.Enums.単位コード.未設定
                    && master.漢字名称.Contains("万年筆型注入器用注射針"))
                {
                    単位コード = RPPMAN.Enums.単位コード.ブロック;
                }
            }
        }
        public RPPMAN.RecordInterfaces.I負担区分 負担区分
        {
            get { return Record.負担区分; }
            set
            {
                Record.負担区分 = value;
                OnPropertyChanged();
            }
        }
        public int 特定器材コード
        {
            get { return Record.特定器材コード; }
            set
            {
                Record.特定器材コード = value;
                OnPropertyChanged();
            }
        }
        public decimal 使用量
        {
            get { return Record.使用量; }
            set
            {
                Record.使用量 = value;
                OnPropertyChanged();
            }
        }
        public RPPMAN.Enums.単位コード? 単位コード
        {
            get { return Record.単位コード; }
            set
            {
                Record.単位コード = value;
                OnPropertyChanged();
            }
        }
        public decimal? 単価
        {
            get { return Record.単価; }
            set
            {
                Record.単価 = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Read-only pass-through of the record's value; it has no setter and raises no
        /// notification.
        /// </summary>
        public object 予備1 { get { return Record.予備1; } }

    }
    public class C特定器材List : ReceptModelList<I特定器材Model, I処方基本Model>
    {
        /// <summary>
        /// The constructor asks for the concrete C処方基本Model, which is narrower than the base's
        /// I処方基本Model parent type.
        /// </summary>
        public C特定器材List(C処方基本Model parent, System.Func<I特定器材Model> factory, System.Func<int> offset)
            : base(parent, factory, offset)
        {
        }

    }
}
