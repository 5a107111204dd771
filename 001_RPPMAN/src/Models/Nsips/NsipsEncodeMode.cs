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
        UTF8 = 3
    }
}
