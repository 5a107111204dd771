/*
 * Wraps one kaigo XML element as three sub-forms, a record (記録簿), a plan (計画書) and a report (報告書),
 * each a C介護Base over its own child element. The constructor finds each child or builds it,
 * converting an older record layout on the way. Create then fills defaults from the patient and
 * the configuration, while Load takes a snapshot of the content so that IsModified reports later
 * edits. Prescription data reaches all three sub-forms through Set処方せん内容, and 同一内容で新規作成 copies
 * them into a new entry taken from the patient's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ViewModels;

namespace RPPMAN.Models
{
    public class C介護 : C介護Base, IComparable<C介護>
    {
        /// <summary>
        /// The record sub-form. Its drug table lives as 処方薬の服用状況 rows under a single 処方薬の服用状況List
        /// child, and each row has one child element per field named in 処方薬の服用状況項目.
        /// </summary>
        public class C記録簿 : C介護Base
        {
            private C介護 outer;
            /// <summary>
            /// Field names of one drug row. The older layout stores them with a row number
            /// appended, such as 服用数4, and Prepare処方薬の服用状況List strips that number when it regroups
            /// them.
            /// </summary>
            static readonly string[] 処方薬の服用状況項目 = new string[]
            {
                "処方薬",
                "前回の服薬開始時の残薬数",
                "本日付残薬数",
                "服用数",
                "服用状況判断",
                "今回処方数",
                "本日最終残薬数",
                "次回必要処方数",
            };

            public C記録簿(C介護 outer, XmlElement element)
                : base(PrepareElement(outer, element))
            {
                this.outer = outer;
            }

            /// <summary>
            /// Runs before the base constructor, so the base always receives a record element
            /// already in list form. A missing record is first built from the entry's loose
            /// children, and then any numbered drug fields are regrouped.
            /// </summary>
            static XmlElement PrepareElement(C介護 outer, XmlElement element)
            {
                if (element == null)
                    element = MoveDataFromOuter(outer);

                Prepare処方薬の服用状況List(element);

                return element;
            }

            static XmlElement MoveDataFromOuter(C介護 outer)
            {
                // The new 記録簿 element is appended before the loop, so the snapshot taken below
                // contains it. The 記録簿 case skips it, along with any existing plan and report
                // elements.
                var recordElement = outer.XmlElement.OwnerDocument.CreateElement("記録簿");
                outer.XmlElement.AppendChild(recordElement);

                // ToArray snapshots the children because the loop removes them from the same
                // collection it would otherwise be walking. Every other element child ends up
                // under the new record, in document order.
                foreach (var element in outer.XmlElement.ChildNodes.OfType<XmlElement>().ToArray())
                {
                    switch (element.Name)
                    {
                        case "記録簿":
                        case "計画書":
                        case "報告書":
                            continue;
                    }

                    var moved = outer.XmlElement.RemoveChild(element) as XmlElement;
                    recordElement.AppendChild(moved);
                }

                return recordElement;
            }

            static void Prepare処方薬の服用状況List(XmlElement element)
            {
                // With no 処方薬1 element the record is either already in list form or has no drug
                // table, so nothing is changed.
                if (element.GetElementsByTagName("処方薬1").Count == 0)
                    return;

                var listElement = element.OwnerDocument.CreateElement("処方薬の服用状況List");

                // Builds exactly nine rows. All nine times eight numbered elements must be present
                // as direct children of the record, because each one is read and then removed from
                // it. For example, 本日付残薬数3 becomes an 本日付残薬数 element in the third row and keeps
                // its text.
                for (int i = 1; i <= 9; i++)
                {
                    var itemElement = element.OwnerDocument.CreateElement("処方薬の服用状況");
                    foreach (string name in 処方薬の服用状況項目)
                    {
                        var given = element.GetElementsByTagName(string.Format("{0}{1}", name, i))[0] as XmlElement;

                        var prepared = element.OwnerDocument.CreateElement(name);
                        prepared.InnerText = given.InnerText;

                        element.RemoveChild(given);

                        itemElement.AppendChild(prepared);
                    }

                    listElement.AppendChild(itemElement);
                }

                element.AppendChild(listElement);
            }

            /// <summary>
            /// Fills a fresh record with today's visit date, the patient's name and birth date, and
            /// the pharmacist name from the configuration. It then adds a list of nine empty rows,
            /// each carrying all eight field elements.
            /// </summary>
            internal void Init(I患者 患者)
            {
                SetDate("訪問日", DateTime.Today);
                SetString("患者氏名", 患者.氏名);
                SetDate("生年月日", 患者.生年月日);
                SetString("薬剤師氏名", RPPCFG.Instance.Name);

                var listElement = element.OwnerDocument.CreateElement("処方薬の服用状況List");

                for (int i = 1; i <= 9; i++)
                {
                    var itemElement = element.OwnerDocument.CreateElement("処方薬の服用状況");
                    foreach (string name in 処方薬の服用状況項目)
                    {
                        var prepared = element.OwnerDocument.CreateElement(name);
                        itemElement.AppendChild(prepared);
                    }

                    listElement.AppendChild(itemElement);
                }

                element.AppendChild(listElement);
            }

            /// <summary>
            /// Names the record's date field for C介護Base; 訪問日 is the only name that answers true
            /// here.
            /// </summary>
            protected override bool Is日付項目(string name)
            {
                switch (name)
                {
                    case "訪問日":
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Copies the prescribing institution and physician fields, then rewrites the drug
            /// table from the prescription. Rows produced by the helpers carry only the fields they
            /// set, not all eight.
            /// </summary>
            internal void Set処方せん内容(I処方せん 処方せん)
            {
                SetString("主治医所属", 処方せん.医療機関.名称);
                SetString("主治医氏名", 処方せん.医師.氏名);
                SetString("主治医電話", 処方せん.医療機関.Tel);
                SetString("主治医FAX", 処方せん.医療機関.Fax);

                var list = element.GetElementsByTagName("処方薬の服用状況List")[0] as XmlElement;
                // RemoveAll drops every existing row and any attributes on the list, so earlier
                // rows, including hand-filled ones, are replaced.
                list.RemoveAll();

                // count always stays one past the number of rows written, which lets the padding
                // loop below top the table up to nine rows.
                int count = 1;
                foreach (var 調剤 in 処方せん.Children)
                {
                    foreach (var 医薬品 in 調剤.処方.Children)
                    {
                        Add処方薬の服用状況(list, 調剤, 医薬品);
                        count++;
                    }

                    // Each dispensing's drug rows are followed by a row with its usage text and
                    // with the prescribed quantity followed by the dosage form's unit.
                    Add処方薬の服用状況(list, string.Format(Util.DisplayWidthFormatter, "   {0:-25}{1:-5}", 調剤.処方.用法, 調剤.処方せん上の数量.ToString() + 調剤.処方.剤形.数量単位()));
                    count++;

                    if (!string.IsNullOrEmpty(調剤.印刷用メモ))
                    {
                        Add処方薬の服用状況(list, string.Format(Util.DisplayWidthFormatter, "{0}", 調剤.印刷用メモ));
                        count++;
                    }

                    // A row of 52 dashes separates one dispensing from the next.
                    Add処方薬の服用状況(list, new string('-', 52));
                    count++;
                }

                // Pads the table with bare rows until at least nine exist. For example, one
                // dispensing with two drugs and no memo writes four rows, which leaves count at 5,
                // so five empty rows are added. If more than nine rows were written, they are kept
                // as they are and nothing is added.
                for (; count <= 9; count++)
                {
                    list.AppendChild(element.OwnerDocument.CreateElement("処方薬の服用状況"));
                }
            }

            /// <summary>
            /// Creates one row whose child elements are named by the dictionary's keys and hold its
            /// values as text, then appends that row to the list.
            /// </summary>
            private void Add処方薬の服用状況(XmlElement list, Dictionary<string, string> dic)
            {
                var item = list.OwnerDocument.CreateElement("処方薬の服用状況");
                foreach (var kv in dic)
                {
                    var child = list.OwnerDocument.CreateElement(kv.Key);
                    child.InnerText = kv.Value;
                    item.AppendChild(child);
                }
                list.AppendChild(item);
            }

            /// <summary>
            /// In a drug row, 処方薬 gets the form name, a star, the drug name, the per-prescription
            /// amount and its unit. 今回処方数 gets the dispensed quantity times that amount, so a
            /// quantity of 14 and an amount of 3 with unit 錠 give 42錠.
            /// </summary>
            private void Add処方薬の服用状況(XmlElement list, I調剤 調剤, I医薬品 医薬品)
            {
                XmlElement list1 = list;

                var str0 = string.Format(Util.DisplayWidthFormatter, "{0:-3}☆{1:-33}{2:5}{3:-5}", 医薬品.処方.剤形.宣言名(), 医薬品.名称, 医薬品.処方せんに記載の使用量, 医薬品.数量単位);
                var str1 = string.Format("{0}{1}", 調剤.処方せん上の数量 * 医薬品.処方せんに記載の使用量, 医薬品.数量単位);
                var dict = new Dictionary<string, string>();
                dict.Add("処方薬", str0);
                dict.Add("今回処方数", str1);
                Add処方薬の服用状況(list1, dict);
            }

            /// <summary>
            /// Adds a row with only the 処方薬 field set; it is used for the usage, memo and separator
            /// lines.
            /// </summary>
            private void Add処方薬の服用状況(XmlElement list, string str)
            {
                Add処方薬の服用状況(list, new Dictionary<string, string>() { { "処方薬", str } });
            }

            /// <summary>
            /// Appends one bare row to the first 処方薬の服用状況List. That list must already exist, as it
            /// does after Init or after the regrouping.
            /// </summary>
            internal void Add処方薬()
            {
                var list = element.GetElementsByTagName("処方薬の服用状況List")[0] as XmlElement;
                list.AppendChild(element.OwnerDocument.CreateElement("処方薬の服用状況"));
            }
        }

        /// <summary>
        /// The plan sub-form. It is held in a 計画書 child, which is created empty and appended to the
        /// entry when absent.
        /// </summary>
        public class C計画書 : C介護Base
        {
            private C介護 outer;

            public C計画書(C介護 outer, XmlElement element)
                : base(PrepareElement(outer, element))
            {
                this.outer = outer;
            }

            private static XmlElement PrepareElement(C介護 outer, XmlElement element)
            {
                if (element != null)
                    return element;

                element = outer.XmlElement.OwnerDocument.CreateElement("計画書");
                outer.XmlElement.AppendChild(element);
                return element;
            }

            /// <summary>
            /// Fills a fresh plan with the current month in 年月, the patient's name and birth date,
            /// and the pharmacist name from the configuration.
            /// </summary>
            internal void Init(I患者 患者)
            {
                SetMonth("年月", DateTime.Today);
                SetString("患者氏名", 患者.氏名);
                SetDate("生年月日", 患者.生年月日);
                SetString("薬剤師氏名", RPPCFG.Instance.Name);
            }

            protected override bool Is日付項目(string name)
            {
                switch (name)
                {
                    case "年月":
                        return true;
                }
                return false;
            }

            internal void Set処方せん内容(I処方せん 処方せん)
            {
                SetString("提出医療機関名", 処方せん.医療機関.名称);
            }
        }

        /// <summary>
        /// The report sub-form. It is held in a 報告書 child, which is created the same way when
        /// absent.
        /// </summary>
        public class C報告書 : C介護Base
        {
            private C介護 outer;

            public C報告書(C介護 outer, XmlElement element)
                : base(PrepareElement(outer, element))
            {
                this.outer = outer;
            }

            private static XmlElement PrepareElement(C介護 outer, XmlElement element)
            {
                if (element != null)
                    return element;

                element = outer.XmlElement.OwnerDocument.CreateElement("報告書");
                outer.XmlElement.AppendChild(element);
                return element;
            }

            /// <summary>
            /// Fills a fresh report with today's date in 報告日, the patient's name and birth date,
            /// and the declared name of the patient's sex value.
            /// </summary>
            internal void Init(I患者 患者)
            {
                SetDate("報告日", DateTime.Today);
                SetString("氏名", 患者.氏名);
                SetDate("生年月日", 患者.生年月日);
                SetString("性別", 患者.性別.宣言名());
            }

            protected override bool Is日付項目(string name)
            {
                switch (name)
                {
                    case "報告日":
                        return true;
                }
                return false;
            }

            internal void Set処方せん内容(I処方せん 処方せん)
            {
                SetString("医療機関名", 処方せん.医療機関.名称);
                SetString("担当医師名", 処方せん.医師.氏名);
            }
        }

        public C記録簿 記録簿 { get { return _記録簿; } }
        private readonly C記録簿 _記録簿;

        public C計画書 計画書 { get { return _計画書; } }
        private readonly C計画書 _計画書;

        public C報告書 報告書 { get { return _報告書; } }
        private readonly C報告書 _報告書;

        private readonly I患者 _患者;

        /// <summary>
        /// True while the element's InnerXml differs from the last snapshot. Only false may be
        /// assigned: it takes a new snapshot, while assigning true throws. Before any snapshot the
        /// saved text is null, so an entry made by Create reads as modified until something assigns
        /// false.
        /// </summary>
        public virtual bool IsModified
        {
            get
            {
                return oldContent != element.InnerXml;
            }
            set
            {
                if (value)
                    throw new InvalidOperationException();

                oldContent = element.InnerXml;
            }
        }

        private string oldContent;

        /// <summary>
        /// Returns the stored 作成日 when it is later than DateTime.MinValue; otherwise it falls back
        /// to the record's 訪問日.
        /// </summary>
        public DateTime 作成日
        {
            get
            {
                var d = GetDate("作成日");
                if (d > DateTime.MinValue)
                    return d;

                return _記録簿.GetDate("訪問日");
            }
            set { SetDate("作成日", value); }
        }

        public I患者 患者
        {
            get
            {
                return _患者;
            }
        }

        /// <summary>
        /// The record is built first. When it has to gather loose children into a new 記録簿, the plan
        /// and report elements appended afterwards are not swept in with them. Each sub-form uses
        /// the first child that bears its name.
        /// </summary>
        protected C介護(XmlElement element, I患者 患者)
            : base(element)
        {
            _患者 = 患者;

            var elements = element.ChildNodes.OfType<XmlElement>();
            _記録簿 = new C記録簿(this, elements.FirstOrDefault(e => e.Name == "記録簿"));
            _計画書 = new C計画書(this, elements.FirstOrDefault(e => e.Name == "計画書"));
            _報告書 = new C報告書(this, elements.FirstOrDefault(e => e.Name == "報告書"));
        }

        /// <summary>
        /// Used for a newly appended kaigo element. Init writes today's 作成日 and then each
        /// sub-form's defaults.
        /// </summary>
        public static C介護 Create(XmlElement element, I患者 患者)
        {
            var result = new C介護(element, 患者);
            result.Init();
            return result;
        }

        private void Init()
        {
            作成日 = DateTime.Today;
            _記録簿.Init(_患者);
            _計画書.Init(_患者);
            _報告書.Init(_患者);
        }

        protected override bool Is日付項目(string name)
        {
            switch (name)
            {
                case "作成日":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Wraps an existing element and takes a snapshot right after construction, so a legacy
        /// layout conversion done by the constructor does not count as a modification.
        /// </summary>
        public static C介護 Load(XmlElement elem, I患者 患者)
        {
            return new C介護(elem, 患者)
            {
                IsModified = false
            };
        }

        /// <summary>
        /// Gets a new entry from the patient's list, which has already received today's defaults
        /// through Create, and then copies each sub-form into it. Both entries must belong to the
        /// same XmlDocument; otherwise an InvalidOperationException is thrown before anything is
        /// copied.
        /// </summary>
        internal C介護 同一内容で新規作成()
        {
            var result = this.患者.介護List().NewChild();

            if (this.element.OwnerDocument != result.XmlElement.OwnerDocument)
                throw new InvalidOperationException("Invalid XML Document.");

            this._記録簿.CopyTo(result._記録簿);
            this._計画書.CopyTo(result._計画書);
            this._報告書.CopyTo(result._報告書);
            return result;
        }

        /// <summary>
        /// Orders entries by 作成日 alone, so entries with the same date compare as equal.
        /// </summary>
        public int CompareTo(C介護 other)
        {
            int result = 作成日.CompareTo(other.作成日);
            if (result != 0)
                return result;

            return 0;
        }

        /// <summary>
        /// Detaches the element from its parent node first, then drops the entry from the patient's
        /// list when a patient is set.
        /// </summary>
        public void Delete()
        {
            this.element.ParentNode.RemoveChild(this.element);

            if (this.患者 != null)
                this.患者.介護List().Remove(this);
        }


        /// <summary>
        /// A null prescription leaves all three sub-forms untouched; otherwise each sub-form copies
        /// its own fields.
        /// </summary>
        internal void Set処方せん内容(I処方せん 処方せん)
        {
            if (処方せん == null)
                return;

            this._記録簿.Set処方せん内容(処方せん);
            this._計画書.Set処方せん内容(処方せん);
            this._報告書.Set処方せん内容(処方せん);
        }
    }
}
