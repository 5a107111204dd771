/*
 * Reports a field that could not be read from a record's text, with a message giving record
 * identifier, one-based column, text, field name and inner message.
 */
using System;

namespace RPPMAN.Records
{
    /// <summary>
    /// レコードのテキストを項目に読み込めなかったことを表す例外です。メッセージにレコード、列番号、読んだ文字列、項目を示します。
    /// </summary>
    public class SetValueFailedException : Exception
    {
        public SetValueFailedException(ReceptRecord record, Exception innerException, ReceptRecord.Field field, int column, string text)
            : base(string.Format("{0}レコードの{1}列目「{2}」を{3}に読み込めませんでした。{4}",
                record.レコード識別情報, column + 1, text, field.Name, innerException.Message), innerException)
        {
        }
    }
}
