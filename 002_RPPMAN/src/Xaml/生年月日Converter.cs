/*
 * Formats a birth-date string in the Japanese-era culture for WPF bindings. With parameter 年月日 or
 * 年号年月日 it returns yy年MM月dd日, with or without the era name, or a full-width blank template if
 * parsing fails. Any other parameter returns whether the date's era name equals it, and false when
 * the date is unreadable.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RPPMAN.Xaml {
	public class 生年月日Converter : IValueConverter {

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture ) {

			var str = value as string;
			if( str == null ) {
				return null;
			}

			DateTime dt;
			if( false == Util.TryParseShortDate( str, out dt ) ) {
				if( "年月日".Equals( parameter ) ) {
					return "　　年　　月　　日";
				} else if( "年号年月日".Equals( parameter ) ) {
					return "　　　　年　　月　　日";
				}
				return false;
			}

			var culture_j = Util.Get和暦Culture();

			if( "年月日".Equals( parameter ) ) {
				return dt.ToString( "yy年MM月dd日", culture_j );
			} else if( "年号年月日".Equals( parameter ) ) {
				return dt.ToString( "ggyy年MM月dd日", culture_j );
			}

			var name = dt.ToString( "gg", culture_j );
			return parameter.Equals( name );
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture ) {
			throw new NotImplementedException();
		}
	}
}
