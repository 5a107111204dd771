/*
 * Wraps one parsed CSV row as a string array, returns string.Empty for reads past its end and
 * turns date fields into DateTime values; record constructors read fields by position through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace RPPMAN.Models.PrescriptionCSV.Records
{
	public class RecordFields : IEnumerable<string>
	{
		private readonly string[] fields;

		public RecordFields(string[] fields)
		{
			this.fields = fields;
		}

		public string this[int index] => index < this.fields.Length ? this.fields[index] : string.Empty;

		public IEnumerator<string> GetEnumerator()
		{
			return ((IEnumerable<string>)this.fields).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
			=> this.GetEnumerator();

		public DateTime GetDate(int index)
			=> ParseDate(this[index]);

		private static DateTime ParseDate(string str)
		{
			// Even length is Gregorian yyyy[mm[dd]], and odd length is an era digit plus
			// yy[mm[dd]] read with JapaneseCalendar. A missing month or day becomes 1, so a
			// 6-character value gives the first of that month, while an empty or 2-character value
			// throws.
			if (str.Length % 2 == 0)
			{
				int yy = int.Parse(str.Substring(0,4));
				int mm = str.Length >= 6 ? int.Parse(str.Substring(4, 2)) : 1;
				int dd = str.Length >= 8 ? int.Parse(str.Substring(6, 2)) : 1;
				return new DateTime(yy, mm, dd);
			} else
			{
				int Era = int.Parse(str.Substring(0, 1));
				int yy = int.Parse(str.Substring(1, 2));
				int mm = str.Length >= 5 ? int.Parse(str.Substring(3, 2)) : 1;
				int dd = str.Length >= 7 ? int.Parse(str.Substring(5, 2)) : 1;
				JapaneseCalendar japaneseCalendar = new JapaneseCalendar();
				return japaneseCalendar.ToDateTime(yy, mm, dd, 0, 0, 0, 0, Era);
			}
		}

		public static implicit operator RecordFields(string[] fields)
			=> new RecordFields(fields);

		public override string ToString()
		{
			return string.Join(",", this.fields);
		}
	}
}
