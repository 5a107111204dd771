/*
 * Defines the summary ("TK") record, its model and a list of models. The model's properties write
 * through to the record and raise OnPropertyChanged. Calc摘要 copies a summary's code and text into
 * the model. On the way it remaps one comment code. For codes whose second and third digits are
 * "50", it rewrites the text as a wide-character era date code.
 */
using System;
using RPPMAN.RecordInterfaces;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Records
{
    [レコード識別情報("TK")]
    public class C摘要欄Record : ReceptRecord, I摘要欄Record
    {
        #region 現在使用されているフィールド

        private コメントコード m_コメントコード;
        private string m_文字データ;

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
        /// Double dispatch: the visitor's overload for C摘要欄Record is chosen here.
        /// </summary>
        public override void Accept(IReceptRecordVisitor visitor)
        {
            visitor.Visit(this);
        }

    }
    /// <summary>
    /// 摘要欄情報データ
    /// </summary>
    public class C摘要欄Model : ReceptModelBase<I摘要欄Record, Iレセプト共通Model>, I摘要欄Model
    {
        public C摘要欄Model(I摘要欄Record data, Iレセプト共通Model parent)
            : base(data, parent)
        {

        }

        public void Calc摘要(I摘要 摘要)
        {
            コメントコード = 摘要.コメントコード;
            // This test reads back the code that was just stored, so any other code passes through
            // unchanged.
            if (コメントコード == コメントコード.新生児特定疾患)
            {
                コメントコード = コメントコード.新生児特定疾患_新生;
            }
            string 文字 = 摘要.文字データ;
            // Takes digits 2 and 3 of the decimal code. The code must have at least three digits,
            // or Substring throws. The test uses the source code, not the remapped one, so the
            // remapping cannot change whether the text is converted.
            if (((int)摘要.コメントコード).ToString().Substring(1, 2) == "50")
            {
                文字 = 年月日Code(文字);
            }
            文字データ = 文字;


        }
        /// <summary>
        /// Text that is exactly 7 characters long is returned as is, without parsing or widening.
        /// Text that DateTime.TryParse cannot read is also returned unchanged.
        /// </summary>
        static string 年月日Code(string text)
        {
            if (text.Length == 7)
            {
                return text;
            }
            DateTime d;
            if (DateTime.TryParse(text, out d))
            {
                return 年月日Code(d);
            }
            return text;
        }
        /// <summary>
        /// Formats the date with the pattern "gyyMMdd" through Util.DateTo和暦CodeString. StrConv
        /// with VbStrConv.Wide and locale 1041 then turns the narrow characters into full-width
        /// ones.
        /// </summary>
        public static string 年月日Code(DateTime d)
        {
            return Microsoft.VisualBasic.Strings.StrConv(Util.DateTo和暦CodeString(d, "gyyMMdd"),
                Microsoft.VisualBasic.VbStrConv.Wide, 1041);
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
    public class C摘要欄List : ReceptModelList<I摘要欄Model, Iレセプト共通Model>
    {
        /// <summary>
        /// Passes parent, factory and offset straight to ReceptModelList.
        /// </summary>
        public C摘要欄List(Iレセプト共通Model parent, Func<I摘要欄Model> factory, Func<int> offset)
            : base(parent, factory, offset)
        {

        }

    }
}
