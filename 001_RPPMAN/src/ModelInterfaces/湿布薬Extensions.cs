/*
 * Counts poultice sheets bottom-up from drug to prescription, dispensing, prescription sheet and
 * reception, and compares a sheet's total with a limit set by the reception's dispensing date.
 */
#nullable disable

using System;
using System.Linq;
using RPPMAN.Enums;

namespace RPPMAN.ModelInterfaces
{
	public static class 湿布薬Extensions
	{
		public static decimal Get湿布薬枚数(this I医薬品 self)
		{
			// A drug counts only when its price-list code exists, is a poultice and its unit is 枚;
			// otherwise it adds zero.
			if ((self.薬価基準コード?.Is湿布薬() ?? false)
				&& self.数量単位 == 単位コード.枚)
			{
				return self.処方せんに記載の使用量;
			}
			return decimal.Zero;
		}

		public static decimal Get湿布薬枚数(this I処方 self)
		{
			return self.Children.Sum((I医薬品 child) => child.Get湿布薬枚数());
		}

		public static decimal Get湿布薬枚数(this I調剤 self)
		{
			return self.処方.Get湿布薬枚数();
		}

		public static decimal Get湿布薬枚数(this I処方せん self)
		{
			return self.Children.Sum((I調剤 child) => child.Get湿布薬枚数());
		}

		public static decimal Get湿布薬枚数(this I受付 self)
		{
			return self.Children.Sum((I処方せん child) => child.Get湿布薬枚数());
		}

		public static int Get湿布薬制限枚数(this I受付 self)
		{
			// Dispensing dates before a fixed cutoff allow 70 sheets, later ones 63.
			if (self.調剤日 < new DateTime(2022, 4, 1))
			{
				return 70;
			}
			return 63;
		}

		public static bool Is湿布薬枚数制限超過(this I処方せん self)
		{
			// The check is per prescription sheet against its reception's limit and is strict: 63
			// sheets pass, 64 exceed.
			return self.Get湿布薬枚数() > self.処方せん受付.Get湿布薬制限枚数();
		}
	}
}
