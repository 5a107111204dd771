/*
 * Tells whether an 加算料コード is one of the six 計量混合調剤加算 codes, which cover three dosage forms, each
 * with and without 予製剤.
 */
namespace RPPMAN.Enums
{
    public static class 加算料コードExtensions
    {
        public static bool Is混合(this 加算料コード code)
        {
            switch (code)
            {
                case 加算料コード.計量混合調剤加算_散剤又は顆粒剤:
                case 加算料コード.計量混合調剤加算_予製剤_散剤又は顆粒剤:
                case 加算料コード.計量混合調剤加算_液剤:
                case 加算料コード.計量混合調剤加算_軟_硬膏剤:
                case 加算料コード.計量混合調剤加算_予製剤_液剤:
                case 加算料コード.計量混合調剤加算_予製剤_軟_硬膏剤:
                    return true;
                default:
                    return false;
            }
        }
    }
}
