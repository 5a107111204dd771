/*
 * Builds the reception and dispensing score and payment calculators, creating a new instance
 * around the given object on every call.
 */
namespace RPPMAN.Models.点数計算;

using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;

/**
<summary>点数計算のファクトリーです</summary>
*/
public static class C点数計算Factory
{
	public static I受付全点数計算 Create受付全点数計算(I受付 受付)
	{
		return new C受付全点数計算(受付);
	}

	public static C調剤全点数計算 Create調剤全点数計算(I調剤 調剤)
	{
		return new C調剤全点数計算(調剤);
	}

	public static I受付患者負担金額計算 Create受付患者負担金額計算(I受付 受付)
	{
		return new C受付患者負担金額計算(受付);
	}
}
