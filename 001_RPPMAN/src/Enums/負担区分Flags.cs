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
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        法別番号 = 1024,
        受給者番号 = 2048,
    }
}
