namespace RPPMAN.Enums
{
    /// <summary>
    /// 改定の中で特定の扱いの起点になるもの。
    /// </summary>
    public static class 診療報酬改定
    {
        /// <summary>
        /// 地域支援体制加算等の特例（医療情報・システム基盤整備体制充実加算の特例、2023-04 から 2023-12 まで）が
        /// 始まる改定。
        /// </summary>
        public const 改定 薬価改定_2022 = 改定.R05_04;
    }
}
