/*
 * Read-only contract exposing two enum-typed codes and one int value, 公的負担者数.
 */
using RPPMAN.Enums;

namespace RPPMAN.RecordInterfaces
{
	public interface Iレセプト種別
	{
		保険種別1コード 保険種別1 { get; }
		int 公的負担者数 { get; }
		本人_家族コード 本人_家族 { get; }
	}
}
