namespace RPPMAN.RecordInterfaces
{
	/// <summary>
	/// レセプトのレコードを表すインターフェイスの共通の基底です
	/// </summary>
	public interface IRecordBase
	{
	}
}
