/*
 * Wraps the parsed CSV records of one RP number as a dosage-form group, exposing its form, usage,
 * split-quantity and usage-supplement data and building a drug object for each 薬品 record of that
 * RP. The constructor picks the single records once, while 用法補足List and 薬品情報List are lazy queries
 * over the shared record sequence. Get用法 relies on Get剤形コード, which for internal medicine relies on
 * Is一包化 scanning the records. EditData is made by the factory on first access and then cached, and
 * each drug object reads it while being built.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RPPMAN.Models.PrescriptionCSV
{
    public class C剤情報 : I剤情報
    {
        private readonly IPrescriptionCSV prescriptionFile;
        private IEnumerable<IRecord> records;
        private readonly I剤形Record 剤形;
        private readonly I用法Record 用法;
        private readonly I分割指示調剤数量Record 分割指示調剤数量;
        private I調剤 editData;

        /// <summary>
        /// First throws InvalidOperationException when the RP has no 剤形 record. 用法 and 分割指示調剤数量
        /// stay null when absent, which 用法名称, 分割回ごと調剤数量 and 総調剤数量 turn into null.
        /// </summary>
        public C剤情報(IPrescriptionCSV prescriptionFile, IEnumerable<IRecord> records, int rp番号)
        {
            this.prescriptionFile = prescriptionFile;
            this.records = records;
            this.RP番号 = rp番号;

            //1つのRP番号に対して剤形Recordは必ず1つ存在する
            剤形 = records.OfType<I剤形Record>().First(r => r.RP番号 == rp番号);
            //1つのRP番号に対して用法Recordは必ず1つ存在する
            用法 = records.OfType<I用法Record>().FirstOrDefault(r => r.RP番号 == rp番号);
            //1つのRP番号に対して複数の用法補足Recordが存在する場合がある
            用法補足List = records.OfType<I用法補足Record>().Where(r => r.RP番号 == rp番号);
            //1つのRP番号に対して分割指示調剤数量Recordは1つ存在する場合がある
            分割指示調剤数量 = records.OfType<I分割指示調剤数量Record>().FirstOrDefault(r => r.RP番号 == rp番号);
        }

        public int RP番号 { get; private set; }
        public 剤形区分コード 剤形区分 => 剤形.区分;
        public string 剤形名称 => 剤形.名称;
        public int 調剤数量 => 剤形.調剤数量;
        public 用法コード種別コード 用法コード種別 => 用法.コード種別;
        public string 用法コード => 用法.コード;
        public string 用法名称 => 用法?.名称;
        public int? 一日回数 => 用法.一日回数;
        public int? 分割回ごと調剤数量 => 分割指示調剤数量?.分割回ごと調剤数量;
        public int? 総調剤数量 => 分割指示調剤数量?.総調剤数量;
        /// <summary>
        /// This is a deferred Where query, so it is evaluated again over records each time it is
        /// enumerated.
        /// </summary>
        public IEnumerable<I用法補足Record> 用法補足List { get; private set; }

        public IEnumerable<I薬品情報> 薬品情報List
        {
            get
            {
                foreach (var r in records.OfType<I薬品Record>().Where(r => r.RP番号 == this.RP番号))
                {
                    // A new C薬品情報 is built on every enumeration, and each constructor asks the
                    // factory for a new 医薬品 edit object, so enumerating twice yields distinct
                    // objects.
                    yield return new C薬品情報(this, records, r.RP番号, r.RP内連番, this.prescriptionFile.Factory);
                }
            }
        }

        /// <summary>
        /// 剤形区分情報から剤形コードを取得する
        /// </summary>
        /// <returns>剤形コード</returns>
        public Enums.剤形コード Get剤形コード()
        {
            // 剤形情報区分がCSVの「不明」だった場合は事前に判明できなかった為
            // 剤形コードに変換する処理が必要なのでこの処理を行う

            switch (剤形区分)
            {
                case 剤形区分コード.内服:
                    // Internal medicine becomes 一包 when Is一包化 finds a one-dose-package marker, and
                    // stays 内服 otherwise.
                    if (Is一包化())
                    {
                        return Enums.剤形コード.一包;
                    }
                    else
                    {
                        return Enums.剤形コード.内服;
                    }
                case 剤形区分コード.頓服:
                    return Enums.剤形コード.屯服;
                case 剤形区分コード.外用:
                    return Enums.剤形コード.外用;
                case 剤形区分コード.内服滴剤:
                    return Enums.剤形コード.内服用滴剤;
                case 剤形区分コード.注射:
                    return Enums.剤形コード.注射;
                case 剤形区分コード.医療材料:
                    return Enums.剤形コード.材料;
                case 剤形区分コード.不明:
                    Enums.剤形コード formコード;
                    // For an unknown 区分 the form name itself is parsed as a 剤形コード. A name equal to
                    // a member's name returns that member, and otherwise the switch breaks out to
                    // None.
                    if (Enum.TryParse<Enums.剤形コード>(剤形名称, out formコード))
                    {
                        return formコード;
                    }
                    break;
            }

            // This is also reached for any 区分 value that the switch does not list.
            return Enums.剤形コード.None;
        }

        /// <summary>
        /// 剤形コードと用法名称から
        /// 用法情報を取得する
        /// </summary>
        public I用法 Get用法() => this.prescriptionFile.Factory.Get用法(Get剤形コード(), 用法名称);

        public I調剤 EditData
        {
            get
            {
                // The 調剤 is created once and cached, so every drug built from this group gets the
                // same 処方 through it.
                if (editData == null)
                {
                    editData = this.prescriptionFile.Factory.Create調剤(this, this.prescriptionFile.EditData);
                }

                return editData;
            }
        }

        /// <summary>
        /// Checks three sources in order: this RP's 用法補足, this RP's 薬品補足, then the 備考 records of
        /// the whole prescription. Each source matches on the 一包化 区分 code or on text containing
        /// 一包化.
        /// </summary>
        private bool Is一包化()
        {
            if (用法補足List.Any(x =>
                x.区分 == 用法補足区分コード.一包化
                || x.情報.Contains("一包化")))
            {
                return true;
            }

            if (records.OfType<I薬品補足Record>().Any(x =>
                x.RP番号 == RP番号
                && (x.区分 == 薬品補足区分コード.一包化
                || x.情報.Contains("一包化"))))
            {
                return true;
            }

            if (records.OfType<I備考Record>().Any(x =>
                x.種別 == 備考種別コード.一包化
                || x.備考.Contains("一包化")))
            {
                // A 一包化 remark applies to this RP only when no 用法補足 or 薬品補足 in any RP carries the
                // marker. For example, a remark plus a 用法補足 mark on RP 2 makes RP 2 true through
                // the first check and RP 1 false here.
                if (records.OfType<I用法補足Record>().Any(x =>
                    x.区分 == 用法補足区分コード.一包化
                    || x.情報.Contains("一包化")))
                {
                    return false;
                }

                if (records.OfType<I薬品補足Record>().Any(x =>
                    x.区分 == 薬品補足区分コード.一包化
                    || x.情報.Contains("一包化")))
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
}
