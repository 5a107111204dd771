/*
 * Ranks a public-funding entry by looking up its law-number type in a fixed priority table.
 */
#nullable disable

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces.点数計算;

namespace RPPMAN.ModelInterfaces
{
	public static class 公費Extension
	{
		public static int Get優先順位(this I公費 公費)
		{
			var type = 公費.Get種別();
			for (int i = 0; i < 優先順位Table.Length; i++)
			{
				if (優先順位Table[i] == type)
				{
					// A lower index means higher priority: 公費_13 returns 0 and 公費_12 returns 26.
					return i;
				}
			}
			return int.MaxValue; // どこにも該当しない時は優先順位低
		}

		/// <summary>
		/// Order of the 27 entries is the priority order that Get優先順位 returns as an index; a type
		/// missing from the table gets int.MaxValue and so ranks after every listed type.
		/// </summary>
		private static readonly 法別番号Types[] 優先順位Table = new[]
		{
			法別番号Types.公費_13_戦傷病者特別援護法１０条療養の給付,
			法別番号Types.公費_14_戦傷病者特別救護法２０条更正医療,
			法別番号Types.公費_18_原子爆弾被爆者に対する援護に関する法律１０条認定医療,
			法別番号Types.公費_29_感染症の予防に関する法律_新感染症,
			法別番号Types.公費_30_医療観察法,
			法別番号Types.老人_27_老人保健法による老人医療,
			法別番号Types.公費_10_結核予防法３４条適正医療,
			法別番号Types.公費_11_結核予防法_命令入所,
			法別番号Types.公費_20_精神健保に関する法律_措置入院,
			法別番号Types.公費_21_障害者自立支援法５８条自立支援医療_精神通院医療,
			法別番号Types.公費_15_障害者自立支援法５８条自立支援医療_更正医療,
			法別番号Types.公費_16_障害者自立支援法５８条自立支援医療_育成医療,
			法別番号Types.公費_24_障害者自立支援法_療養介護医療,
			法別番号Types.公費_22_麻薬及び向精神薬取締法_入院措置,
			法別番号Types.公費_28_感染症の予防に関する法律_一類感染症,
			法別番号Types.公費_17_児童福祉法_療育の給付,
			法別番号Types.公費_79_児童福祉法_障害児施設医療,
			法別番号Types.公費_19_原子爆弾被爆者に対する援護に関する法律１８条一般疾病医療,
			法別番号Types.公費_23_母子健康法,
			法別番号Types.公費_51_水俣病,
			法別番号Types.公費_54_難病法,
			法別番号Types.公費_38_B型C型ウイルス肝炎インターフェロン治療医療費助成制度,
			法別番号Types.公費_52_小児慢性特定疾患治療研究に係る医療の給付,
			法別番号Types.公費_53_児童福祉及び知的障害者福祉法の措置等係る医療,
			法別番号Types.公費_66_石綿健康被害救済,
			法別番号Types.公費_25_中国残留邦人等の自立支援に関する医療支援給付,
			法別番号Types.公費_12_生活保護法１５条医療扶助,
		};
	}
}
