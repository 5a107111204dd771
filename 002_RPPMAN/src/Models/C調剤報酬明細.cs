/*
 * Gathers one patient's 受付 at one 医療機関 into a single statement, collects the 公的負担, 医師 and 処方 they
 * reference, and derives counts, numbers and a sort order from them. Load must run before Add,
 * because Add compares each 受付's patient ID with the loaded 患者. Add fills the shared collections:
 * 受付 keep insertion order, while 医師 and 処方 are deduplicated in sorted lists whose positions become
 * the numbers that Get医師番号 and Get処方番号 return. CompareTo orders statements by 提出先, then by a chain
 * of 社保 or 国保 keys, then by patient ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.RecordInterfaces;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.Views;

namespace RPPMAN.Models
{
    public class C調剤報酬明細 : ModelBase, I調剤報酬明細, IComparable<I調剤報酬明細>, IUseDefaultTypeConverter
    {
        /// <summary>
        /// Filled by Add from each 受付's 点数計算 in call order, so the order of Add calls decides which
        /// 保険 Get保険 finds first.
        /// </summary>
        private readonly I公的負担List m_公的負担List = new C公的負担List();

        private I患者 m_患者;
        public virtual I患者 患者
        {
            get { return m_患者; }
        }

        private I医療機関 m_医療機関;
        public virtual I医療機関 医療機関
        {
            get { return m_医療機関; }
        }

        /// <summary>
        /// Insertion order is kept, and Get処方せん受付回 numbers 受付 by this order.
        /// </summary>
        private readonly BindingList<I受付> m_処方せん受付List = new BindingList<I受付>();

        public virtual IEnumerable<I受付> 処方せん受付List
        {
            get { return m_処方せん受付List; }
        }

        /// <summary>
        /// Used as an ordered set: the DBNull values carry nothing, and the key order comes from
        /// the default comparer of I処方, which decides the numbers that Get処方番号 hands out.
        /// </summary>
        private readonly SortedList<I処方, DBNull> m_処方List = new SortedList<I処方, DBNull>();

        public virtual IEnumerable<I処方> 処方List
        {
            get { return m_処方List.Keys; }
        }

        private readonly SortedList<I医師, DBNull> m_医師List = new SortedList<I医師, DBNull>();

        public virtual IEnumerable<I医師> 医師List
        {
            get { return m_医師List.Keys; }
        }

        /// <summary>
        /// Explicit interface member forwarding to the virtual property, so an override also
        /// applies through the interface.
        /// </summary>
        IEnumerable<I受付> I調剤報酬明細.処方せん受付List
        {
            get { return 処方せん受付List; }
        }

        public C調剤報酬明細(ModelSet modelset) : base(modelset) { }

        /// <summary>
        /// Must be called before Add, which reads m_患者.ID; calling it again replaces the patient
        /// without clearing collections already filled.
        /// </summary>
        public void Load(I患者 患者, I医療機関 医療機関)
        {
            m_患者 = 患者;
            m_医療機関 = 医療機関;
        }

        /// <summary>
        /// Throws ArgumentException when the 受付 has no patient or a patient whose ID differs from
        /// the loaded one, so one statement never mixes patients. The cast of 全点数計算 to I受付点数計算Base
        /// throws InvalidCastException if it does not implement that type.
        /// </summary>
        public void Add(I受付 受付)
        {
            if (受付.患者 == null)
                throw new ArgumentException("患者データがありません。");

            if (m_患者.ID != 受付.患者.ID)
                throw new ArgumentException("違う患者に対する受付データが指定されました。");

            m_処方せん受付List.Add(受付);
            foreach (var 公的負担 in ((I受付点数計算Base)受付.全点数計算).公的負担List)
                ((IList<I公的負担>)m_公的負担List).Add(公的負担);

            foreach (var c in 受付.Children)
            {
                // A null 医師 is skipped, and the ContainsKey check is needed because SortedList.Add
                // throws on a duplicate key.
                if (c.医師 != null && !m_医師List.ContainsKey(c.医師))
                    m_医師List.Add(c.医師, DBNull.Value);

                foreach (var d in c.Get調剤List_自動生成込み())
                {
                    if (!m_処方List.ContainsKey(d.処方))
                        m_処方List.Add(d.処方, DBNull.Value);
                }
            }
        }

        /// <summary>
        /// 指定した公的負担別に受付回数を取得
        /// </summary>
        public virtual int Get受付回数(I公的負担 公的負担)
        {
            // Counts the 受付 that report true for the given 公的負担; returns 0 when nothing has been
            // added.
            var count = 0;

            foreach (var 受付 in m_処方せん受付List)
            {
                if (受付.Is受付回数にカウント(公的負担))
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Counts only the filtered 公的負担, so a 公費 with an empty 負担者番号 adds nothing to the count.
        /// </summary>
        public int Getレセプト件数()
        {
            return Get公的負担List().Count();
        }

        /// <summary>
        /// 主保険合計点数
        /// </summary>
        public int 主保険合計点数
        {
            get
            {
                // Falls back to the first 公費 when there is no 保険者; with neither, null is passed on
                // to Get負担者別点数計算. An empty 受付 list sums to 0.
                I公的負担 主保険 = Get保険();
                if (主保険 == null)
                    主保険 = m_公的負担List.OfType<I公費>().FirstOrDefault();

                return m_処方せん受付List.Sum(受付 => 受付.Get負担者別点数計算(主保険).合計);
            }
        }

        public virtual Iレセプト種別 Getレセプト種別()
        {
            // 公的負担者数 is the filtered count from Get公的負担List, not the raw list size.
            return new Cレセプト種別(Get保険種別1(), Get公的負担List().Count(), Get本人_家族());
        }

        /// <summary>
        /// レセプト情報が保存された時点での保険を返す
        /// </summary>
        public I保険者 Get保険()
        {
            // Returns the first I保険者 in list order, or null when the list holds only 公費 or is
            // empty.
            foreach (var 公的負担 in m_公的負担List)
            {
                var 保険 = 公的負担 as I保険者;
                if (保険 != null)
                    return 保険;
            }

            return null;
        }

        private Enums.保険種別1コード Get保険種別1()
        {
            return Cレセプト種別.Get保険種別1(Get保険());
        }

        public Enums.本人_家族コード Get本人_家族()
        {
            // Depends on Get調剤年月, so an empty or multi-month 受付 list also shows its dialog from
            // here.
            return Cレセプト種別.Get本人_家族(Get保険(), m_患者.生年月日, Get調剤年月());
        }

        public virtual DateTime Get調剤年月()
        {
            // Reduces each 調剤日 to the first of its month; for example the 3rd and the 20th of one
            // month both become the 1st, so no dialog appears. With no 受付 it shows a dialog and
            // returns MinValue. With mixed months it shows one dialog per differing 受付 and returns
            // the month of the first 受付.
            var 調剤年月 = DateTime.MinValue;

            if (m_処方せん受付List.Count == 0)
            {
                ErrorDialog.Show("受付データが無いため、調剤年月を取得できませんでした");
                return 調剤年月;
            }

            foreach (var 受付 in m_処方せん受付List)
            {
                var 集計年月 = new DateTime(受付.調剤日.Year, 受付.調剤日.Month, 1);
                if (調剤年月 == DateTime.MinValue)
                {
                    調剤年月 = 集計年月;
                }
                else if (調剤年月 != 集計年月)
                {
                    ErrorDialog.Show("複数月の受付データが含まれるため、調剤年月を正しく取得できません");
                }
            }

            return 調剤年月;
        }

        /// <summary>
        /// Returns null without a 保険, and for every 種別 other than 孤立死亡 and 退職者単独. For those two the
        /// ratio is multiplied by 100 and rounded up: 0.7 gives 70 and 0.705 gives 71.
        /// </summary>
        public virtual int? Get給付割合()
        {
            var 保険 = Get保険();
            if (保険 == null)
                return null;

            switch (保険.Get種別())
            {
                case Enums.法別番号Types.孤立死亡:
                case Enums.法別番号Types.退職者単独:
                    break;
                case Enums.法別番号Types.生保単独:
                    return null;
                default:
                    return null;
            }

            return Decimal.ToInt32(Decimal.Ceiling(保険.Get給付割合(this) * 100));
        }

        /// <summary>
        /// Returns the configured Mayaku value only when some 処方 contains an item marked 麻毒, and
        /// null otherwise.
        /// </summary>
        public virtual string Get麻薬免許番号()
        {
            if (Is麻薬調剤あり())
                return RPPCFG.Instance.Mayaku;
            else
                return null;
        }

        private bool Is麻薬調剤あり()
        {
            foreach (var 処方 in m_処方List.Keys)
            {
                if (処方.Children.Any(医薬品 => 医薬品.麻毒覚向 == Enums.麻毒覚向コード.麻毒))
                    return true;
            }

            return false;
        }

        //レセプト情報に指定された調剤のデータがあるかどうかを調べる
        public virtual bool Contains(I調剤 調剤)
        {
            return
                m_処方せん受付List.Any(受付 =>
                    受付.Get全調剤_自動生成込み().Any(c => c == 調剤)
                );
        }

        /// <summary>
        /// Numbers start at 1 and advance only past 処方 that have at least one item. With sorted 処方
        /// A (2 items), B (0 items) and C, A gets 1, while B and C both get 2. An unknown 処方 shows
        /// an error and returns 0.
        /// </summary>
        public virtual int Get処方番号(I処方 処方)
        {
            var 処方番号 = 1;
            foreach (var c in m_処方List.Keys)
            {
                if (c == 処方)
                    return 処方番号;

                if (c.医薬品List_同一処方欄にまとめられるものを含む.Count() > 0)
                    処方番号++;
            }

            ShowError("処方番号の取得に失敗しました\r\n{0}", Util.Indent(処方.Dump()));
            return 0;
        }

        /// <summary>
        /// 1-based position in the sorted, deduplicated 医師 list, matched by reference; 0 with an
        /// error when absent.
        /// </summary>
        public virtual int Get医師番号(I医師 医師)
        {
            var 医師番号 = 1;
            foreach (var c in m_医師List.Keys)
            {
                if (c == 医師)
                    return 医師番号;

                医師番号++;
            }

            ShowError("医師番号の取得に失敗しました\r\n{0}", Util.Indent(医師.Dump()));
            return 0;
        }

        /// <summary>
        /// 1-based position in insertion order, matched by reference; 0 with an error when absent.
        /// </summary>
        public virtual int Get処方せん受付回(I受付 受付)
        {
            var 処方せん受付回 = 1;
            foreach (var c in m_処方せん受付List)
            {
                if (c == 受付)
                    return 処方せん受付回;

                処方せん受付回++;
            }

            ShowError("処方せん受付回の取得に失敗しました\r\n{0}", Util.Indent(受付.Dump()));
            return 0;
        }

        /// <summary>
        /// Evaluated lazily on each enumeration. Anything that is not a 公費 is always yielded, and a
        /// 公費 is yielded only when its 負担者番号 is non-empty.
        /// </summary>
        public virtual IEnumerable<I公的負担> Get公的負担List()
        {
            foreach (var c in m_公的負担List)
            {
                if ((c as I公費) == null || !String.IsNullOrEmpty(((I公費)c).負担者番号))
                    yield return c;
            }
        }

        #region レセプト並び順

        public Enums.審査支払機関コード Get提出先()
        {
            // The lambda passes this statement so each 保険's 給付割合 is computed for it.
            return Cレセプト種別.Get提出先(m_公的負担List, 保険 => 保険.Get給付割合(this));
        }

        /// <summary>
        /// Statements with different 提出先 are ordered by 提出先 alone. Within 社保 or 国保 a dedicated
        /// chain applies, and any other 提出先 falls back to patient ID only.
        /// </summary>
        public int CompareTo(I調剤報酬明細 other)
        {
            int d;

            d = Get提出先().CompareTo(other.Get提出先());
            if (d != 0)
                return d;

            switch (Get提出先())
            {
                case Enums.審査支払機関コード.社会保険診療報酬支払基金:
                    return 社保CompareTo(other);
                case Enums.審査支払機関コード.国保連合会:
                    return 国保CompareTo(other);
                default:
                    return 患者.ID.CompareTo(other.患者.ID);
            }
        }

        /// <summary>
        /// Keys in order: 社保レセプト種別Order, then 保険種別Order, then patient ID. Get保険種別Order throws
        /// NotImplementedException for unlisted 本人_家族 codes, and that exception propagates out of
        /// sorting.
        /// </summary>
        internal int 社保CompareTo(I調剤報酬明細 other)
        {
            var order = Get社保レセプト種別Order().CompareTo(other.Get社保レセプト種別Order());
            if (order != 0)
                return order;

            order = Get保険種別Order().CompareTo(other.Get保険種別Order());
            if (order != 0)
                return order;

            return 患者.ID.CompareTo(other.患者.ID);
        }

        public Enums.社保レセプト種別Order Get社保レセプト種別Order()
        {
            var 種別 = Getレセプト種別();

            // With a 保険, 本人_家族 picks the group and a filtered count of two or more picks the 公費2
            // variant. For example, a 保険 plus one 公費 with a 負担者番号 gives a count of 2, so 被保険者_国保組合
            // yields 本人_公費2. Without a 保険, only the count decides.
            if (Get保険() != null)
            {
                switch (種別.本人_家族)
                {
                    case Enums.本人_家族コード.被保険者_国保組合:
                        if (種別.公的負担者数 >= 2)
                            return Enums.社保レセプト種別Order.本人_公費2;
                        else
                            return Enums.社保レセプト種別Order.本人_公費1;
                    case Enums.本人_家族コード.被保険者_後期高齢者:
                        if (種別.公的負担者数 >= 2)
                            return Enums.社保レセプト種別Order.後期_公費2;
                        else
                            return Enums.社保レセプト種別Order.後期_公費1;
                    case Enums.本人_家族コード.被保険者_退職者:
                        if (種別.公的負担者数 >= 2)
                            return Enums.社保レセプト種別Order.退職_公費2;
                        else
                            return Enums.社保レセプト種別Order.退職_公費1;
                    case Enums.本人_家族コード.家族_任意継続:
                        if (種別.公的負担者数 >= 2)
                            return Enums.社保レセプト種別Order.退扶_公費2;
                        else
                            return Enums.社保レセプト種別Order.退扶_公費1;
                    case Enums.本人_家族コード.家族_国保組合:
                        if (種別.公的負担者数 >= 2)
                            return Enums.社保レセプト種別Order.家族_公費2;
                        else
                            return Enums.社保レセプト種別Order.家族_公費1;
                    default:
                        return Enums.社保レセプト種別Order.その他;
                }
            }

            if (種別.公的負担者数 >= 2)
                return Enums.社保レセプト種別Order.公費2;
            else
                return Enums.社保レセプト種別Order.公費1;
        }

        public Enums.保険種別Order Get保険種別Order()
        {
            // No 保険 gives 公費単独; otherwise the 本人 or 家族 mapping is chosen, and other 本人_家族 codes
            // throw.
            if (Get保険() == null)
                return Enums.保険種別Order.公費単独;

            switch (Get本人_家族())
            {
                case Enums.本人_家族コード.被保険者_国保組合:
                case Enums.本人_家族コード.被保険者_退職者:
                case Enums.本人_家族コード.被保険者_後期高齢者:
                    return Get保険種別Order本人();
                case Enums.本人_家族コード.家族_国保組合:
                case Enums.本人_家族コード.家族_任意継続:
                    return Get保険種別Order家族();
                default:
                    throw new NotImplementedException();
            }
        }

        private Enums.保険種別Order Get保険種別Order本人()
        {
            var 保険 = Get保険();
            switch (保険.Get種別())
            {
                case 法別番号Types.健保単独:
                    // A 保険者番号 of exactly four characters, or one starting with four spaces, maps
                    // to 被保険者_組合; an eight-character number without leading spaces maps to
                    // 被保険者_協会.
                    if (保険.保険者番号.Length == 4 || 保険.保険者番号.StartsWith("    "))
                        return Enums.保険種別Order.被保険者_組合;
                    else
                        return Enums.保険種別Order.被保険者_協会;
                case 法別番号Types.共済保険73条:
                    return Enums.保険種別Order.被保険者_短共;
                case 法別番号Types.船員保険:
                    return Enums.保険種別Order.被保険者_船員;
                case 法別番号Types.日雇健保:
                    return Enums.保険種別Order.被保険者_日雇;
                case 法別番号Types.高医33条:
                case Enums.法別番号Types.高医50条1項1号:
                case Enums.法別番号Types.高医50条1項2号:
                case Enums.法別番号Types.高医50条1項3号:
                    return Enums.保険種別Order.被保険者_後期75歳以上;
                case 法別番号Types.退職者高医被保険者:
                    return Enums.保険種別Order.本人_退職;
                // 予防給付等 appears only in this 本人 mapping; the 家族 mapping sends it to the default.
                case 法別番号Types.予防給付等:
                    return Enums.保険種別Order.本人_扶;
                case 法別番号Types.特定健保退職者:
                case 法別番号Types.国家公務員共済退職者:
                case 法別番号Types.地方公務員共済退職者:
                case 法別番号Types.警察共済退職者:
                case 法別番号Types.私学共済退職者:
                    return Enums.保険種別Order.特例退職;
                default:
                    return Enums.保険種別Order.訪問看護請求書;
            }
        }

        /// <summary>
        /// Same mapping as Get保険種別Order本人 except that 予防給付等 falls to the default.
        /// </summary>
        private Enums.保険種別Order Get保険種別Order家族()
        {
            var 保険 = Get保険();
            switch (保険.Get種別())
            {
                case 法別番号Types.健保単独:
                    if (保険.保険者番号.Length == 4 || 保険.保険者番号.StartsWith("    "))
                        return Enums.保険種別Order.被保険者_組合;
                    else
                        return Enums.保険種別Order.被保険者_協会;
                case 法別番号Types.共済保険73条:
                    return Enums.保険種別Order.被保険者_短共;
                case 法別番号Types.船員保険:
                    return Enums.保険種別Order.被保険者_船員;
                case 法別番号Types.日雇健保:
                    return Enums.保険種別Order.被保険者_日雇;
                case 法別番号Types.高医33条:
                case Enums.法別番号Types.高医50条1項1号:
                case Enums.法別番号Types.高医50条1項2号:
                case Enums.法別番号Types.高医50条1項3号:
                    return Enums.保険種別Order.被保険者_後期75歳以上;
                case 法別番号Types.退職者高医被保険者:
                    return Enums.保険種別Order.本人_退職;
                case 法別番号Types.特定健保退職者:
                case 法別番号Types.国家公務員共済退職者:
                case 法別番号Types.地方公務員共済退職者:
                case 法別番号Types.警察共済退職者:
                case 法別番号Types.私学共済退職者:
                    return Enums.保険種別Order.特例退職;
                default:
                    return Enums.保険種別Order.訪問看護請求書;
            }
        }

        /// <summary>
        /// Keys in order: 国保Order, 所在地Order, the 保険者 string, then 国保2Order. Next comes a
        /// type-specific レセプト種別 key for 国保単独 or 退職者単独; for 後期単独 ord stays 0 and the chain
        /// continues. After that come 国保公費Order and finally patient ID.
        /// </summary>
        private int 国保CompareTo(I調剤報酬明細 other)
        {
            int ord;

            ord = Get国保Order().CompareTo(other.Get国保Order());
            if (ord != 0)
                return ord;

            ord = Get所在地Order().CompareTo(other.Get所在地Order());
            if (ord != 0)
                return ord;

            // String comparison of the six-character keys; equal length keeps digit strings in
            // numeric order.
            ord = Get保険者Order().CompareTo(other.Get保険者Order());
            if (ord != 0)
                return ord;

            ord = Get国保2Order().CompareTo(other.Get国保2Order());
            if (ord != 0)
                return ord;

            switch (Get国保2Order())
            {
                case Enums.国保2Order.国保単独:
                    ord = Get国保レセプト種別Order().CompareTo(other.Get国保レセプト種別Order());
                    break;
                case Enums.国保2Order.退職者単独:
                    ord = Get退職者レセプト種別Order().CompareTo(other.Get退職者レセプト種別Order());
                    break;
            }
            if (ord != 0)
                return ord;

            ord = Get国保公費Order().CompareTo(other.Get国保公費Order());
            if (ord != 0)
                return ord;

            return 患者.ID.CompareTo(other.患者.ID);
        }

        public Enums.国保Order Get国保Order()
        {
            // Dereferences Get保険() directly, so this and the following 国保 keys assume a 保険 is
            // present.
            switch (Get保険().Get種別())
            {
                case 法別番号Types.孤立死亡:
                case Enums.法別番号Types.退職者単独:
                    return Enums.国保Order.一般;
                case 法別番号Types.生保単独:
                    return Enums.国保Order.退職者;
                default:
                    return Enums.国保Order.後期;
            }
        }

        public Enums.所在地Order Get所在地Order()
        {
            var 保険 = Get保険();

            // PadLeft(8) right-aligns to eight characters and Substring(2) drops the first two:
            // "1234" becomes "  1234", and "123456" stays "123456". The listed values are compared
            // in this form.
            var 保険者番号 = 保険.保険者番号.PadLeft(8).Substring(2);

            switch (保険者番号)
            {
                case "133033":
                case "133264":
                case "133298":
                    return Enums.所在地Order.集合;
            }

            // For "123456" the padded form is "  123456", so the 2-character code compared with
            // KENcode is "12" and the character tested against "3" is "1".
            if (Get保険().保険者番号.PadLeft(8).Substring(2, 2) == RPPCFG.Instance.KENcode)
            {
                if (Get保険().保険者番号.PadLeft(8).Substring(4, 1) == "3")
                    return Enums.所在地Order.県内市町;
                else
                    return Enums.所在地Order.県内組合;
            }

            return Enums.所在地Order.県外;
        }

        public string Get保険者Order()
        {
            // Same six-character key as Get所在地Order, compared as a string.
            return Get保険().保険者番号.PadLeft(8).Substring(2);
        }

        public Enums.国保2Order Get国保2Order()
        {
            switch (Get保険().Get種別())
            {
                case Enums.法別番号Types.生保単独:
                case Enums.法別番号Types.孤立死亡:
                    return Enums.国保2Order.国保単独;
                case 法別番号Types.退職者単独:
                    return Enums.国保2Order.退職者単独;
                default:
                    return Enums.国保2Order.後期単独;
            }
        }

        public Enums.国保レセプト種別Order Get国保レセプト種別Order()
        {
            switch (Get本人_家族())
            {
                case 本人_家族コード.被保険者_国保組合:
                    return 国保レセプト種別Order.本人_退職;
                case 本人_家族コード.被保険者_後期高齢者:
                    return 国保レセプト種別Order.国保本人;
                case 本人_家族コード.被保険者_退職者:
                case 本人_家族コード.家族_任意継続:
                    // A 給付割合 of 0.8 or more gives 高7, and anything lower gives 他給付.
                    if (Get保険().Get給付割合(this) >= 0.8m)
                        return 国保レセプト種別Order.高7;
                    else
                        return 国保レセプト種別Order.他給付;
                case 本人_家族コード.家族_国保組合:
                    return 国保レセプト種別Order.被後期;
                default:
                    return 国保レセプト種別Order.訪問看護;
            }
        }

        public Enums.退職者レセプト種別Order Get退職者レセプト種別Order()
        {
            switch (Get本人_家族())
            {
                case 本人_家族コード.被保険者_退職者:
                    return 退職者レセプト種別Order.家族;
                case 本人_家族コード.家族_任意継続:
                    return 退職者レセプト種別Order.任継家族;
                case 本人_家族コード.家族_国保組合:
                    return 退職者レセプト種別Order.被後期;
                default:
                    return 退職者レセプト種別Order.本人;
            }
        }

        public Enums.国保公費Order Get国保公費Order()
        {
            // The mfkchk flag takes precedence over any count.
            if ((string)m_患者.DataRow.mfkchk == "1")
                return 国保公費Order.マル福;

            // Counts the unfiltered list, so a 公費 with an empty 負担者番号 still counts here, unlike in
            // Getレセプト件数.
            if (m_公的負担List.Count() == 1)
                return 国保公費Order.単独;

            return 国保公費Order.重複;
        }
        #endregion

        #region デバッグ

        /// <summary>
        /// Always empty: this model reports no warnings or errors of its own.
        /// </summary>
        public override string GetWarningText()
        {
            return "";
        }

        public override string GetErrorText()
        {
            return "";
        }

        public override string Dump()
        {
            var text = new StringBuilder();
            text.AppendLine("レセプト情報:");
            text.Append(Util.Indent(DumpBody()));
            return text.ToString();
        }

        /// <summary>
        /// The 患者 and 医療機関 sections appear only when set, while the 受付, 処方 and 医師 headings are
        /// always written, even with nothing under them.
        /// </summary>
        private string DumpBody()
        {
            var text = new StringBuilder();

            if (患者 != null)
            {
                text.AppendLine("患者:");
                text.Append(Util.Indent(患者.Dump()));
            }

            if (医療機関 != null)
            {
                text.AppendLine("医療機関:");
                text.Append(Util.Indent(医療機関.Dump()));
            }

            text.AppendLine("受付:");
            foreach (var 病院 in 処方せん受付List)
            {
                text.Append(Util.Indent(病院.Dump()));
            }

            text.AppendLine("処方:");
            foreach (var 処方せん in 処方List)
            {
                text.Append(Util.Indent(処方せん.Dump()));
            }

            text.AppendLine("医師:");
            foreach (var 医師 in 医師List)
            {
                text.Append(Util.Indent(医師.Dump()));
            }

            return text.ToString();
        }
        #endregion


        /// <summary>
        /// Yields the 受付 in order and the loaded 患者 last, so values taken from 受付 win over the
        /// patient record.
        /// </summary>
        private IEnumerable<IPersonModelBase> Get患者Data候補()
        {
            foreach (var 受付 in 処方せん受付List)
            {
                yield return 受付;
            }

            if (患者 != null)
                yield return 患者;
        }

        public virtual string 患者氏名
        {
            get
            {
                // Takes the first non-empty 氏名 and returns "" when no candidate has one.
                var data = Get患者Data候補().FirstOrDefault(p => !String.IsNullOrEmpty(p.氏名));
                if (data == null)
                    return "";

                return data.氏名;
            }
        }

        public string 患者フリガナ
        {
            get
            {
                var data = Get患者Data候補().FirstOrDefault(p => !String.IsNullOrEmpty(p.フリガナ));
                if (data == null)
                    return "";

                return data.フリガナ;
            }
        }

        public virtual Enums.男女区分コード 患者性別
        {
            get
            {
                // Default counts as unset, so the first candidate with a real value is used.
                var data = Get患者Data候補().FirstOrDefault(p => p.性別 != Enums.男女区分コード.Default);
                if (data == null)
                    return Enums.男女区分コード.Default;

                return data.性別;
            }
        }

        public virtual DateTime 患者生年月日
        {
            get
            {
                // MinValue counts as unset, and it is also what is returned when no candidate has
                // a date.
                var data = Get患者Data候補().FirstOrDefault(p => p.生年月日 != DateTime.MinValue);
                if (data == null)
                    return DateTime.MinValue;

                return data.生年月日;
            }
        }
    }
}
