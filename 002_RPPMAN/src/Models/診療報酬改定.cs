using RPPMAN.Enums;

namespace RPPMAN.Models
{
    /// <summary>
    /// Named fee revisions the rules compare a reception's revision with.
    /// </summary>
    public static class 診療報酬改定
    {
        /// <summary>
        /// The drug price revision of April 2023, made on the 2022 price survey; the special
        /// dispensing additions for the supply shortage run from it to the end of 2023.
        /// </summary>
        public const 改定 薬価改定_2022 = 改定.R05_04;
    }
}
