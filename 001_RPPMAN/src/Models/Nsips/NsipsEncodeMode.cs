namespace RPPMAN.Models.Nsips
{
    /// <summary>
    /// Character encoding of link files; values are stored settings.
    /// </summary>
    public enum NsipsEncodeMode
    {
        MS932 = 0,
        SJIS = 1,
        SJIS2004 = 2,
        UTF8 = 3,
        // The names the callers use, each equal to the member it stands for (attributes copied, so lookups by either name agree).
        ShiftJISWindows拡張あり = MS932,
        ShiftJISWindows拡張なし = SJIS,
    }
}
