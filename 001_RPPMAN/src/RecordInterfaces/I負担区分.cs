/*
 * Flags gives the whole 負担区分Flags value, IsSet tests one flag, and IsSet公費 tests by int n.
 */
using RPPMAN.Enums;
using System;

namespace RPPMAN.RecordInterfaces
{
	public interface I負担区分
	{
		負担区分Flags Flags { get; }
		bool IsSet(負担区分Flags flag);
		bool IsSet公費(int n);
	}
}
