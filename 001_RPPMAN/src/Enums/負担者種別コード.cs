/*
 * Numbers the payer kinds: medical insurance as 1, then public-expense payers one to four as 2 to
 * 5.
 */
namespace RPPMAN.Enums
{
    public enum 負担者種別コード
    {
        医療保険_国民健康保険_退職者医療又は後期高齢者医療 = 1,
        第１公費負担医療 = 2,
        第２公費負担医療 = 3,
        第３公費負担医療 = 4,
        第４公費負担医療 = 5,
    }
}
