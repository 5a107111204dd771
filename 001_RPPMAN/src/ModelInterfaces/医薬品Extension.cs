/*
 * Drug helpers: classifying liquid form from the shape code, and a comparison key made of two
 * codes.
 */
#nullable disable

using RPPMAN.Enums;

namespace RPPMAN.ModelInterfaces
{
	public static class 医薬品Extension
	{
		public static bool Is液剤(this I医薬品 self)
		{
			// Listed solid shapes and dry syrup are never liquid; any other shape is judged liquid
			// only when its quantity unit is ｍＬ.
			switch (self.形状)
			{
				case 形状Types.液剤:
					return true;
				case 形状Types.HS:
				case 形状Types.軟膏剤5:
				case 形状Types.軟膏剤6:
				case 形状Types.散剤:
				case 形状Types.錠剤:
				case 形状Types.カプセル:
					return false;
				case 形状Types.ドライシロップ:
					return false;
				default:
					return self.数量単位 == 単位コード.ｍＬ;
			}
		}

		public static string Get同一有効成分剤形判定Code(this I医薬品 self)
		{
			// Combines the price-list code and drug code with a colon, so the key differs when
			// either code differs.
			return $"{self.薬価基準コード}:{self.Code}";
		}
	}
}
