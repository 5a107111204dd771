/*
 * Holds one KI claim record: the basic dispensing fee with its burden class, code and points, the
 * previous dispensing date and quantity, a set of nullable codes, and three fixed-size lists of
 * fee lines. Each property carries a 項目 attribute giving its item number, with mode, width and
 * fixed or variable form where the item is a single value. Every setter stores its value and then
 * calls OnTextChanged. Fee lines are sub-records tied to this record, so editing a line also calls
 * OnTextChanged here. Accept hands the record to a visitor.
 */
using RPPMAN.Enums;
using RPPMAN.RecordInterfaces;
using System;
using System.Collections.Generic;

namespace RPPMAN.Records
{
    /// <summary>
    /// Tags the class with the record identifier "KI".
    /// </summary>
    [レコード識別情報("KI")]
    public class C基本料_薬学管理料Record : ReceptRecord, I基本料_薬学管理料Record
    {
        #region 現在使用されているフィールド
        /// <summary>
        /// Item 8 fee lines; the constructor gives this collection 12 slots bound to this record.
        /// </summary>
        private readonly SubFieldCollection<C基本料_薬学管理料Record.薬学管理料>
                                        m_薬学管理料;
        /// <summary>
        /// Item 56 fee lines; it uses the same 薬学管理料 sub-record type as item 8, but the constructor
        /// gives it only 3 slots.
        /// </summary>
        private readonly SubFieldCollection<C基本料_薬学管理料Record.薬学管理料>
                                        m_摘要薬学管理料;
        /// <summary>
        /// Item 70 basic-fee additions, with 10 slots set in the constructor.
        /// </summary>
        private readonly SubFieldCollection<C基本料_薬学管理料Record.調剤基本料加算>
                                        m_調剤基本料加算;
        private DateTime? m_算定日;
        /// <summary>
        /// Not nullable, unlike the other numeric fields, so it reads 0 until a value is set.
        /// </summary>
        private int m_処方せん受付回;
        private RPPMAN.RecordInterfaces.I負担区分 m_調剤基本料_負担区分;
        private 調剤基本料コード m_調剤基本料_コード;
        private int? m_調剤基本料_点数;
        private DateTime? m_前回調剤年月日;
        private int? m_前回調剤数量;
        private RPPMAN.Enums.包括管理料等コード? m_包括管理料等;
        private RPPMAN.Enums.他医療機関受診コード? m_他医療機関受診に係る処方せん受付;
        private RPPMAN.Enums.調剤基本料加算コード? m_医師の指示による分割調剤_調剤基本料_コード;
        private RPPMAN.Enums.調剤基本料加算コード? m_医師の指示による分割調剤_薬学管理料_コード;
        private RPPMAN.Enums.調剤基本料加算コード? m_医師の指示による分割調剤_摘要薬学管理料_コード;

        /// <summary>
        /// The attribute gives only the item number. Each entry's sub-items carry their own 項目
        /// attributes, numbered 1 to 4.
        /// </summary>
        [項目(8)]
        public System.Collections.Generic.IList<C基本料_薬学管理料Record.薬学管理料> 薬学管理料List
        {
            get { return m_薬学管理料; }
            set
            {
                // Copied before the slots are cleared, so the record's own list can be assigned;
                // a null entry stays null.
                var copies = new C基本料_薬学管理料Record.薬学管理料[value.Count];
                // value must not be null, because value.Count is read here. Each copy is built
                // with this record as its outer, so later edits to the copies call this record's
                // OnTextChanged, while the caller's objects stay out of the collection.
                for (int i = 0; i < value.Count; i++)
                {
                    copies[i] = value[i] == null ? null : new C基本料_薬学管理料Record.薬学管理料(this, value[i]);
                }
                // Every slot is cleared, not just the ones about to be filled. Assigning 2 entries
                // to the 12 slots leaves slots 2 to 11 null rather than keeping older lines.
                for (int i = 0; i < this.m_薬学管理料.Count; i++)
                {
                    this.m_薬学管理料[i] = null;
                }
                for (int i = 0; i < copies.Length; i++)
                {
                    this.m_薬学管理料[i] = copies[i];
                }
            }
        }

        [項目(56)]
        public System.Collections.Generic.IList<C基本料_薬学管理料Record.薬学管理料> 摘要薬学管理料List
        {
            get { return m_摘要薬学管理料; }
            // Follows the same copy, clear and fill steps as 薬学管理料List, over the 3-slot
            // collection.
            set
            {
                var copies = new C基本料_薬学管理料Record.薬学管理料[value.Count];
                for (int i = 0; i < value.Count; i++)
                {
                    copies[i] = value[i] == null ? null : new C基本料_薬学管理料Record.薬学管理料(this, value[i]);
                }
                for (int i = 0; i < this.m_摘要薬学管理料.Count; i++)
                {
                    this.m_摘要薬学管理料[i] = null;
                }
                for (int i = 0; i < copies.Length; i++)
                {
                    this.m_摘要薬学管理料[i] = copies[i];
                }
            }
        }

        [項目(70)]
        public System.Collections.Generic.IList<C基本料_薬学管理料Record.調剤基本料加算> 調剤基本料加算List
        {
            get { return m_調剤基本料加算; }
            // Follows the same copy, clear and fill steps, over the 10 slots and using the 調剤基本料加算
            // copy constructor.
            set
            {
                var copies = new C基本料_薬学管理料Record.調剤基本料加算[value.Count];
                for (int i = 0; i < value.Count; i++)
                {
                    copies[i] = value[i] == null ? null : new C基本料_薬学管理料Record.調剤基本料加算(this, value[i]);
                }
                for (int i = 0; i < this.m_調剤基本料加算.Count; i++)
                {
                    this.m_調剤基本料加算[i] = null;
                }
                for (int i = 0; i < copies.Length; i++)
                {
                    this.m_調剤基本料加算[i] = copies[i];
                }
            }
        }

        /// <summary>
        /// The collections exist from construction and are never replaced: the setters only
        /// overwrite slots. So a reference taken from a getter stays valid after a later
        /// assignment.
        /// </summary>
        public C基本料_薬学管理料Record()
        {
            m_薬学管理料 = new SubFieldCollection<C基本料_薬学管理料Record.薬学管理料>(12, this);
            m_摘要薬学管理料 = new SubFieldCollection<C基本料_薬学管理料Record.薬学管理料>(3, this);
            m_調剤基本料加算 = new SubFieldCollection<C基本料_薬学管理料Record.調剤基本料加算>(10, this);
        }

        /// <summary>
        /// 算定日
        /// </summary>
        [項目(2, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定)]
        public DateTime? 算定日
        {
            get { return m_算定日; }
            // The field is stored before OnTextChanged, so anything the call reads through the
            // getter already sees the new value. The other single-value properties below follow
            // the same order.
            set
            {
                m_算定日 = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// 処方せん受付回
        /// </summary>
        [項目(3, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変)]
        public int 処方せん受付回
        {
            get { return m_処方せん受付回; }
            set
            {
                m_処方せん受付回 = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// 調剤基本料負担区分
        /// </summary>
        [項目(4, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定)]
        public RPPMAN.RecordInterfaces.I負担区分 調剤基本料_負担区分
        {
            get { return m_調剤基本料_負担区分; }
            set
            {
                m_調剤基本料_負担区分 = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// 調剤基本料コード
        /// </summary>
        [項目(5, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定)]
        public RPPMAN.Enums.調剤基本料コード 調剤基本料_コード
        {
            // A non-nullable enum, so it holds the enum's default value until set; the nullable
            // code fields below can be null instead.
            get { return m_調剤基本料_コード; }
            set
            {
                m_調剤基本料_コード = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// 調剤基本料点数
        /// </summary>
        [項目(6, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
        public int? 調剤基本料_点数
        {
            get { return m_調剤基本料_点数; }
            set
            {
                m_調剤基本料_点数 = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// 予備2
        /// </summary>
        [項目(7, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
        public object 予備2
        {
            // The reserved item 7 has a getter that returns null and no setter. Its 項目 attribute
            // still gives it a 4-digit variable slot.
            get { return null; }
        }

        /// <summary>
        /// 前回調剤年月日
        /// </summary>
        [項目(68, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定)]
        public DateTime? 前回調剤年月日
        {
            // Item 68; the item numbers jump here, since items 8 to 67 include the two fee-line
            // lists.
            get { return m_前回調剤年月日; }
            set
            {
                m_前回調剤年月日 = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// 前回調剤数量
        /// </summary>
        [項目(69, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
        public int? 前回調剤数量
        {
            get { return m_前回調剤数量; }
            set
            {
                m_前回調剤数量 = value;
                OnTextChanged();
            }
        }


        /// <summary>
        /// 包括管理料等
        /// </summary>
        [項目(110, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定)]
        public RPPMAN.Enums.包括管理料等コード? 包括管理料等
        {
            // Items 110 to 114 are nullable, so each can be left without a value.
            get { return m_包括管理料等; }
            set
            {
                m_包括管理料等 = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// 他医療機関受診に係る処方せん受付
        /// </summary>
        [項目(111, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変)]
        public RPPMAN.Enums.他医療機関受診コード? 他医療機関受診に係る処方せん受付
        {
            get { return m_他医療機関受診に係る処方せん受付; }
            set
            {
                m_他医療機関受診に係る処方せん受付 = value;
                OnTextChanged();
            }
        }


        /// <summary>
        /// 医師の指示による分割調剤_調剤基本料_コード
        /// </summary>
        [項目(112, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定)]
        public RPPMAN.Enums.調剤基本料加算コード? 医師の指示による分割調剤_調剤基本料_コード
        {
            get { return m_医師の指示による分割調剤_調剤基本料_コード; }
            set
            {
                m_医師の指示による分割調剤_調剤基本料_コード = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// 医師の指示による分割調剤_薬学管理料_コード
        /// </summary>
        [項目(113, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定)]
        public RPPMAN.Enums.調剤基本料加算コード? 医師の指示による分割調剤_薬学管理料_コード
        {
            get { return m_医師の指示による分割調剤_薬学管理料_コード; }
            set
            {
                m_医師の指示による分割調剤_薬学管理料_コード = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// 医師の指示による分割調剤_摘要薬学管理料_コード
        /// </summary>
        [項目(114, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定)]
        public RPPMAN.Enums.調剤基本料加算コード? 医師の指示による分割調剤_摘要薬学管理料_コード
        {
            get { return m_医師の指示による分割調剤_摘要薬学管理料_コード; }
            set
            {
                m_医師の指示による分割調剤_摘要薬学管理料_コード = value;
                OnTextChanged();
            }
        }

        #endregion


        #region サブレコード構造体

        #region 薬学管理料
        /// <summary>
        /// One fee line with burden class, code, count and points. The same type fills both the
        /// item 8 and the item 56 lists.
        /// </summary>
        public class 薬学管理料
        {
            private RecordInterfaces.I負担区分 m_負担区分;
            private 薬学管理料コード? m_コード;
            private Int32? m_回数;
            private Int32? m_点数;
            /// <summary>
            /// Set once by the constructor. It is null for a line built with the parameterless
            /// constructor, and then the setters skip notification.
            /// </summary>
            private readonly I基本料_薬学管理料Record m_outer;
            #region フィールド

            [項目(1, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定)]
            public RPPMAN.RecordInterfaces.I負担区分 負担区分
            {
                get { return m_負担区分; }
                set
                {
                    m_負担区分 = value;
                    // The null check lets a detached line be filled in before it is copied into a
                    // record.
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            [項目(2, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定)]
            public RPPMAN.Enums.薬学管理料コード? コード
            {
                get { return m_コード; }
                set
                {
                    m_コード = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            [項目(3, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
            public System.Int32? 回数
            {
                get { return m_回数; }
                set
                {
                    m_回数 = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            [項目(4, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
            public System.Int32? 点数
            {
                get { return m_点数; }
                set
                {
                    m_点数 = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            #endregion フィールド

            /// <summary>
            /// Builds a detached line; the list setters copy it into a bound one.
            /// </summary>
            public 薬学管理料()
            {
                m_outer = null;
            }
            public 薬学管理料(I基本料_薬学管理料Record outer)
            {
                this.m_outer = outer;
            }
            /// <summary>
            /// The constructor first chains to the outer constructor, so m_outer is set before the
            /// four assignments below. Each assignment therefore calls the new outer's
            /// OnTextChanged, four calls per copy. Copying only the four values leaves src bound to
            /// its own outer.
            /// </summary>
            public 薬学管理料(I基本料_薬学管理料Record outer, C基本料_薬学管理料Record.薬学管理料 src)
                : this(outer)
            {
                this.負担区分 = src.負担区分;
                this.コード = src.コード;
                this.回数 = src.回数;
                this.点数 = src.点数;
            }

            /// <summary>
            /// 新たに分割対象になった薬学管理料であるかを返します。
            /// </summary>
            public bool Is分割対象()
            {
                if (this.コード.HasValue)
                {
                    return this.コード.Value.Is分割対象();
                }
                return false;
            }
        }
        #endregion


        #region 調剤基本料加算
        /// <summary>
        /// Has the same four sub-items and the same outer binding as 薬学管理料, but its code is a
        /// 調剤基本料加算コード and it has no 分割対象 check.
        /// </summary>
        public class 調剤基本料加算
        {
            private RecordInterfaces.I負担区分 m_負担区分;
            private 調剤基本料加算コード? m_コード;
            private Int32? m_回数;
            private Int32? m_点数;
            private readonly I基本料_薬学管理料Record m_outer;
            #region フィールド

            [項目(1, 項目Attribute.Modes.英数, 1, 項目Attribute.項目形式Types.固定)]
            public RPPMAN.RecordInterfaces.I負担区分 負担区分
            {
                get { return m_負担区分; }
                set
                {
                    m_負担区分 = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            [項目(2, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定)]
            public RPPMAN.Enums.調剤基本料加算コード? コード
            {
                get { return m_コード; }
                set
                {
                    m_コード = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            [項目(3, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
            public System.Int32? 回数
            {
                get { return m_回数; }
                set
                {
                    m_回数 = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            [項目(4, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.可変)]
            public System.Int32? 点数
            {
                get { return m_点数; }
                set
                {
                    m_点数 = value;
                    if (m_outer != null)
                    {
                        m_outer.OnTextChanged();
                    }
                }
            }

            #endregion フィールド
            public 調剤基本料加算()
            {
                m_outer = null;
            }
            public 調剤基本料加算(I基本料_薬学管理料Record outer)
            {
                this.m_outer = outer;
            }
            /// <summary>
            /// Chains to the outer constructor as in 薬学管理料, so each of the four copied values calls
            /// OnTextChanged on the new outer.
            /// </summary>
            public 調剤基本料加算(I基本料_薬学管理料Record outer, C基本料_薬学管理料Record.調剤基本料加算 src)
                : this(outer)
            {
                this.負担区分 = src.負担区分;
                this.コード = src.コード;
                this.回数 = src.回数;
                this.点数 = src.点数;
            }
        }
        #endregion

        #endregion サブレコード構造体

        /// <summary>
        /// Calling visitor.Visit(this) lets overload resolution pick the visitor's method for this
        /// record type, since this has the static type C基本料_薬学管理料Record here.
        /// </summary>
        public override void Accept(IReceptRecordVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
