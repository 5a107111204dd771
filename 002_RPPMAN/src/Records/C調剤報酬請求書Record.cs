/*
 * Holds the fields of the claim record tagged with identifier "GO": the total count and the total
 * points as settable integers, plus a fixed multi-volume identifier. Each setter stores its value
 * and calls OnTextChanged, and Accept passes the record to the visitor.
 */
using RPPMAN.Enums;
using RPPMAN.Models;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
    /// <summary>
    /// 調剤報酬請求書レコード
    /// </summary>
    [レコード識別情報("GO")]
    public class C調剤報酬請求書Record : ReceptRecord, I調剤報酬請求書Record
    {
        private int m_総件数;
        private int m_総合計点数;
        /// <summary>
        /// 総件数
        /// </summary>
        [項目(2, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変)]
        public int 総件数
        {
            get
            {
                return m_総件数;
            }
            set
            {
                // The text-change notification follows the store, so any handler that rebuilds
                // text sees the new value.
                m_総件数 = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// 総合計点数
        /// </summary>
        [項目(3, 項目Attribute.Modes.数字, 10, 項目Attribute.項目形式Types.可変)]
        public int 総合計点数
        {
            get
            {
                return m_総合計点数;
            }
            set
            {
                m_総合計点数 = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// マルチボリューム識別情報
        /// </summary>
        [項目(4, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.固定, true)]
        public string マルチボリューム識別情報
        {
            get
            {
                // Always returns the constant "99" and has no setter, so every record carries the
                // same value.
                return "99";
            }
        }

        public override void Accept(IReceptRecordVisitor visitor)
        {
            // Because this is typed as C調剤報酬請求書Record, the Visit overload for that record type is
            // the one chosen.
            visitor.Visit(this);
        }

    }
}
