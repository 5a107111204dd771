using System;

namespace RPPMAN.Enums
{
    /// <summary>
    /// Bit flags so one value can name several payers, for example 3 is insurance plus the first
    /// public fund.
    /// </summary>
    [Flags]
    public enum 負担区分Flags
    {
        NONE = 0,
        医療保険 = 1,
        第一公費 = 2,
        第二公費 = 4,
        第三公費 = 8,
        第四公費 = 16,
        老人第一公費 = 256,
        老人第二公費 = 512,
    }
}
