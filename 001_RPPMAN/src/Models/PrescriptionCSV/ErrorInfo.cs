/*
 * Holds one parse failure, made up of the zero-based line index, the split fields and the
 * exception, and formats it for display.
 */
using RPPMAN.Models.PrescriptionCSV.Records;
using System;

namespace RPPMAN.Models.PrescriptionCSV
{
    internal class ErrorInfo
    {
        public ErrorInfo(int line, RecordFields fields, Exception exception)
        {
            Line = line;
            Fields = fields;
            Exception = exception;
        }

        public int Line { get; }
        public RecordFields Fields { get; }
        public Exception Exception { get; }

        public override string ToString() => $"{Line + 1}行目 {Exception.Message} {Fields}";
    }
}
