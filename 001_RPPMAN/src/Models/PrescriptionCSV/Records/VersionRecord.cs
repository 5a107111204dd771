/*
 * Keeps the row's first field as Version; Is処方せん is true only when it starts with JAHIS or SJ
 * followed by at least one digit.
 */
using RPPMAN.ModelInterfaces.PrescriptionCSV.Records;
using System.Text.RegularExpressions;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
	public class VersionRecord : IVersionRecord
	{
		public VersionRecord(RecordFields fields)
		{
			this.Version = fields[0];
		}

		public string Version { get; private set; }
		public bool Is処方せん 
		{ 
			get
			{
				if (this.Version == null)
				{
					return false;
				}
				var regex = new Regex(@"^(JAHIS|SJ)\d+");
				return regex.IsMatch(this.Version);
			}
		}
	}
}
