/*
 * Turns a stored number into a fixed pixel GridLength for a grid row or column, and turns the
 * length back into its number.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RPPMAN.Xaml {
	/// <summary>
	/// ビューモデルが保存する分割位置(ピクセル数)と、Gridの行・列の高さ・幅(GridLength)の変換。
	/// </summary>
	public class DistanceConverter : IValueConverter {

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture ) {
			return new GridLength( System.Convert.ToDouble( value ), GridUnitType.Pixel );
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture ) {
			return ( (GridLength)value ).Value;
		}
	}
}
