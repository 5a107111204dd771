/*
 * Shows a visit-date text from values[0] as month and day, each padded to width 2, plus the
 * weekday abbreviation of the current culture, using values[1] as the reference month; text it
 * cannot read is returned unchanged.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace RPPMAN.Xaml {
	[SuppressMessage("ReSharper", "StringLiteralTypo")]
	public class 訪問予定日Converter : IMultiValueConverter {
		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture ) {
			string str = values[0].ToString();

			Debug.Assert( values[1] != null, "values[1] != null" );
			DateTime month;
			// An unreadable reference falls back to today.
			if (!Util.TryParseShortDate(values[1].ToString(), out month)) {
				month = DateTime.Today;
			}

			DateTime dt;
			if( false == this.TryParse( str, month, out dt ) ) {
				return str;
			}

			return $"{dt,2:%M}月{dt,2:%d}日（{dt:ddd}）";
		}

		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture ) {
			throw new NotImplementedException();
		}

		/// <summary>
		/// Accepts 'd', 'M/d' or a full short date, split on half-width or full-width slashes. 'd'
		/// is placed in the reference month. 'M/d' is placed in the reference year unless it falls
		/// before that month, and then in the next year: with a December reference, 2/10 becomes
		/// February of the following year. An invalid month or day throws in the DateTime
		/// constructor and yields false.
		/// </summary>
		private bool TryParse( string 予定日, DateTime month, out DateTime date ) {

			// The day is set to 1 so that any day of the reference month counts as not past in the
			// 'M/d' case.
			month = new DateTime( month.Year, month.Month, 1 );

			date = DateTime.MinValue;

			var days = 予定日.Split( new[] { '/', '／' } );

			int d1, d2;
			try {
				switch( days.Length ) {
					case 1:
						if( false == Int32.TryParse( days[0], out d2 ) ) {
							return false;
						}
						date = new DateTime( month.Year, month.Month, d2 );
						return true;

					case 2:
						if( false == Int32.TryParse( days[0], out d1 ) || false == Int32.TryParse( days[1], out d2 ) ) {
							return false;
						}
						date = new DateTime( month.Year, d1, d2 );
						if( date < month ) {
							date = new DateTime( month.Year + 1, d1, d2 );
						}
						return true;

					case 3:
						return Util.TryParseShortDate( 予定日, out date );

					default:
						return false;
				}
			} catch( ArgumentOutOfRangeException ) {
				date = DateTime.MinValue;
				return false;
			}
		}

	}
}
