/*
 * Defines the HY record and the model that wraps it. The record stores the destination, billing
 * month, prefecture and pharmacy code in fields, and each setter calls OnTextChanged. The
 * point-table code and the multi-volume value are constants with no setters. The model forwards
 * each property to its Record and raises OnPropertyChanged after a write. It also implements
 * I薬局情報Model, two of whose members exist only on the model.
 */
using System;
using RPPMAN.Enums;

namespace RPPMAN.Records
{
    [レコード識別情報("HY")]
    // 返戻調報薬局レコード
    // HY
    public class C返戻薬局Record : ReceptRecord, I返戻薬局Record
    {
        private 審査支払機関コード m_審査支払機関;
        private DateTime m_請求年月;
        private 都道府県コード m_都道府県;
        private int m_薬局コード;

        [項目(2, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public 審査支払機関コード 審査支払機関
        {
            get { return m_審査支払機関; }
            set { this.m_審査支払機関 = value; OnTextChanged(); }
        }

        [項目(3, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.固定, true)]
        public DateTime 請求年月
        {
            get { return m_請求年月; }
            set { this.m_請求年月 = value; OnTextChanged(); }
        }

        [項目(4, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public 都道府県コード 都道府県
        {
            get { return m_都道府県; }
            set { this.m_都道府県 = value; OnTextChanged(); }
        }

        [項目(5, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
        public int 点数表コード
        {
            // Fixed at 4, so neither the record nor the model can change it.
            get { return 4; }
        }

        [項目(6, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.固定, true)]
        public int 薬局コード
        {
            get { return m_薬局コード; }
            set { this.m_薬局コード = value; OnTextChanged(); }
        }

        [項目(7, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public int マルチボリューム識別情報
        {
            // Fixed at the integer 0, unlike the HG record, whose value of the same name is the
            // string "99".
            get { return 0; }
        }

        public override void Accept(IReceptRecordVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class C返戻薬局Model : ReceptModelBase<I返戻薬局Record, ReceptFileModel>, I返戻薬局Model, I薬局情報Model
    {
        public C返戻薬局Model(I返戻薬局Record data, ReceptFileModel parent)
            : base(data, parent) { }

        public 審査支払機関コード 審査支払機関
        {
            get { return this.Record.審査支払機関; }
            // Writes go straight into the wrapped record, so the record's own OnTextChanged fires
            // before this model's OnPropertyChanged.
            set { this.Record.審査支払機関 = value; OnPropertyChanged("審査支払機関"); }
        }

        public DateTime 請求年月
        {
            get { return this.Record.請求年月; }
            set { this.Record.請求年月 = value; OnPropertyChanged("請求年月"); }
        }

        public 都道府県コード 都道府県
        {
            get { return this.Record.都道府県; }
            set { this.Record.都道府県 = value; OnPropertyChanged("都道府県"); }
        }

        public int 点数表コード
        {
            get { return this.Record.点数表コード; }
        }

        public int 薬局コード
        {
            get { return this.Record.薬局コード; }
            set { this.Record.薬局コード = value; OnPropertyChanged("薬局コード"); }
        }

        public int マルチボリューム識別情報
        {
            get { return this.Record.マルチボリューム識別情報; }
        }

        /// <summary>
        /// These two I薬局情報Model members are auto-properties held on the model only. The record has
        /// no such fields, so values set here last only as long as this model instance.
        /// </summary>
        string I薬局情報Model.薬局連絡先名称 { get; set; }
        string I薬局情報Model.電話番号 { get; set; }
    }
}
