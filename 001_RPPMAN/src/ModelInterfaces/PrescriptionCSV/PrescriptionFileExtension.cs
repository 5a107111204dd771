/*
 * Copies patient, insurance and public-funding data from a parsed prescription CSV onto a patient
 * model. The share ratio is derived from the burden category, insurer number and birth date, and
 * the public-funding records are placed into four numbered slots.
 */
#nullable disable

using System;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Enums;
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;

namespace RPPMAN.ModelInterfaces.PrescriptionCSV
{
	public static class PrescriptionFileExtension
	{
		public static void Copy患者DataTo(this IPrescriptionCSV self, I患者 患者)
		{
			患者.氏名 = self.患者漢字氏名;
			患者.フリガナ = self.患者カナ氏名;
			患者.性別 = self.患者性別;
			患者.生年月日 = self.患者生年月日;
			患者.一部負担金の割合 = Get一部負担金の割合(self.一部負担金区分, self.保険者番号, self.患者生年月日);

			患者.保険者番号 = self.保険者番号;
			患者.被保険者記号 = self.被保険者証記号;
			患者.被保険者番号 = self.被保険者証番号;
			患者.枝番 = self.被保険者証枝番;

			// A special funding number takes slot 1, so list records then start at slot 2; any
			// record that would land beyond slot 4 is dropped.
			int order = 1;
			if (!String.IsNullOrEmpty(self.特殊公費負担者番号))
			{
				患者.公費負担者1 = self.特殊公費負担者番号;
				order++;
			}
			// The special recipient number goes to 乳障母傷, not to 公費受給者1.
			患者.乳障母傷 = self.特殊公費受給者番号;
			foreach (I公費Record record in self.公費List)
			{
				switch (order)
				{
					case 1:
						患者.公費負担者1 = record.負担者番号;
						患者.公費受給者1 = record.受給者番号;
						break;
					case 2:
						患者.公費負担者2 = record.負担者番号;
						患者.公費受給者2 = record.受給者番号;
						break;
					case 3:
						患者.公費負担者3 = record.負担者番号;
						患者.公費受給者3 = record.受給者番号;
						break;
					case 4:
						患者.公費負担者4 = record.負担者番号;
						患者.公費受給者4 = record.受給者番号;
						break;
				}
				order++;
			}
			// Any value other than 被保険者, including null, marks the patient as a dependant.
			患者.Is被保険者 = (self.被保険者_被扶養者 == 被保険者_被扶養者コード.被保険者);
		}

		private static decimal Get一部負担金の割合(患者一部負担金区分コード? 一部負担金区分, string 保険者番号, DateTime 生年月日)
		{
			// A missing category defaults to 3.
			if (一部負担金区分 == null)
			{
				return 3M;
			}
			switch (一部負担金区分.Value)
			{
				case 患者一部負担金区分コード.六歳未満:
					return 2M;

				case 患者一部負担金区分コード.高齢者一般:
				case 患者一部負担金区分コード.高齢者一般_互換:
					// Insurer numbers starting with "39" give 1 before the birth date is checked.
					if (保険者番号.StartsWith("39"))
					{
						return 1M;
					}
					// Birth dates on or before the fixed cutoff give 1; later ones give 2.
					if (生年月日 <= new DateTime(1944, 4, 1))
					{
						return 1M;
					}
					return 2M;

				case 患者一部負担金区分コード.高齢者７割:
					return 3M;

				case 患者一部負担金区分コード.高齢者８割_後期高齢者:
					return 2M;

				default:
					// Categories not listed throw, naming the enum value.
					throw new NotImplementedException(一部負担金区分.Value.ToString());
			}
		}
	}
}
