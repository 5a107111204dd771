/*
 * Defines the comment ("CO") record, a model that wraps it and a list of those models. The record
 * holds a comment code and text, and calls OnTextChanged whenever either is set. The model has no
 * fields of its own: every property reads and writes straight through to its record and raises
 * OnPropertyChanged afterwards. Calcコメント fills a model from an Iコメント source.
 */
using System;
using RPPMAN.RecordInterfaces;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    [レコード識別情報("CO")]
    public class CコメントRecord : ReceptRecord, IコメントRecord
    {
        #region 現在使用されているフィールド

        /// <summary>
        /// Backing fields only; outside code changes them through the properties, so OnTextChanged
        /// runs on every change.
        /// </summary>
        コメントコード m_コメントコード;
        string m_文字データ;

        [項目(2, 項目Attribute.Modes.数字, 9, 項目Attribute.項目形式Types.固定, true)]
        public コメントコード コメントコード
        {
            get { return m_コメントコード; }
            set
            {
                m_コメントコード = value;
                OnTextChanged();
            }
        }
        [項目(3, 項目Attribute.Modes.漢字, 76, 項目Attribute.項目形式Types.可変)]
        public string 文字データ
        {
            get { return m_文字データ; }
            set
            {
                m_文字データ = value;
                OnTextChanged();
            }
        }
        #endregion


        /// <summary>
        /// Double dispatch: because `this` is typed as CコメントRecord here, the visitor's overload for
        /// this record type is the one called.
        /// </summary>
        public override void Accept(IReceptRecordVisitor visitor)
        {
            visitor.Visit(this);
        }

    }
    /// <summary>
    /// コメント情報データ
    /// </summary>
    public class CコメントModel : ReceptModelBase<IコメントRecord, I処方基本Model>, IコメントModel
    {
        public CコメントModel(IコメントRecord data, I処方基本Model parent)
            : base(data, parent)
        {

        }
     
        /// <summary>
        /// Both assignments go through the model setters, so the record is updated and each change
        /// is announced twice: once by the record and once by the model.
        /// </summary>
        public void Calcコメント(Iコメント コメント)
        {
            コメントコード = コメント.コメントコード;
            文字データ = コメント.文字データ;
        }
        #region フィールド

        /// <summary>
        /// コメントコード
        /// </summary>
        public コメントコード コメントコード
        {
            get { return this.Record.コメントコード; }
            set
            {
                this.Record.コメントコード = value;
                OnPropertyChanged();
            }

        }


        /// <summary>
        /// 文字データ
        /// </summary>
        public string 文字データ
        {
            get { return this.Record.文字データ; }
            set
            {
                this.Record.文字データ = value;
                OnPropertyChanged();
            }

        }
        #endregion


    }
    public class CコメントList : ReceptModelList<IコメントModel, I処方基本Model>
    {
        /// <summary>
        /// Passes parent, factory and offset straight to ReceptModelList.
        /// </summary>
        public CコメントList(I処方基本Model parent, Func<IコメントModel> factory, Func<int> offset)
            : base(parent, factory, offset)
        {

        }
    }
}
