/*
 * Defines the HG total record and the model that wraps it for editing. The record keeps the total
 * count and total points in fields, and each setter calls OnTextChanged. The multi-volume value is
 * a constant. The model reads and writes through its Record and raises OnPropertyChanged with the
 * property name after each write, so one edit through the model fires both the record's and the
 * model's change notice.
 */
using System;

namespace RPPMAN.Records
{
    [レコード識別情報("HG")]
    // 返戻調報合計レコード
    // HG
    public class C返戻合計Record : ReceptRecord, I返戻合計Record
    {
        private int m_総件数;
        private int m_総合計点数;

        [項目(2, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変)]
        public int 総件数
        {
            get { return m_総件数; }
            set { this.m_総件数 = value; OnTextChanged(); }
        }

        [項目(3, 項目Attribute.Modes.数字, 10, 項目Attribute.項目形式Types.可変)]
        public int 総合計点数
        {
            get { return m_総合計点数; }
            set { this.m_総合計点数 = value; OnTextChanged(); }
        }

        [項目(4, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定)]
        public String マルチボリューム識別情報
        {
            // Read-only and fixed at the string "99" whatever the file held; the model passes it
            // through without a setter.
            get { return "99"; }
        }

        public override void Accept(IReceptRecordVisitor visitor)
        {
            // Double dispatch: the compiler picks the visitor's Visit overload from the static
            // type of this, so each record class needs its own override.
            visitor.Visit(this);
        }
    }

    public class C返戻合計Model : ReceptModelBase<I返戻合計Record, ReceptFileModel>, I返戻合計Model
    {
        public C返戻合計Model(I返戻合計Record data, ReceptFileModel parent)
            : base(data, parent) { }

        public int 総件数
        {
            get { return this.Record.総件数; }
            set { this.Record.総件数 = value; OnPropertyChanged("総件数"); }
        }

        public int 総合計点数
        {
            get { return this.Record.総合計点数; }
            set { this.Record.総合計点数 = value; OnPropertyChanged("総合計点数"); }
        }

        public String マルチボリューム識別情報
        {
            get { return this.Record.マルチボリューム識別情報; }
        }
    }
}
