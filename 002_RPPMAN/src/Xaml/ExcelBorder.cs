/*
 * Border whose four-letter Rule sets the left, top, right and bottom thickness in that order, each
 * letter being n, h, t or m, drawn with a black brush by default.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace RPPMAN.Xaml {
	public class ExcelBorder : Border {
		public const double HairBorderThickness = 0.2;
		public const double ThinBorderThickness = 1d;
		public const double MediumBorderThickness = 3d;

		public ExcelBorder() {
			this.BorderBrush = Brushes.Black;
		}

		private double CalcThickness( char c ) {
			switch( c ) {
				case 'n':   // none
					return 0d;

				case 'h':   // hair
					return HairBorderThickness;

				case 't':   // thin
					return ThinBorderThickness;

				case 'm':   // medium
					return MediumBorderThickness;

				default:
					throw new ArgumentException( c.ToString() );
			}
		}

		private string _Rule;

		public string Rule {
			get {
				return _Rule;
			}
			set {
				// The value is stored before the length check, so a rejected string still remains
				// in Rule.
				_Rule = value;

				if( value.Length != 4 )
					throw new ArgumentException( value );

				var left = CalcThickness( value[0] );
				var top = CalcThickness( value[1] );
				var right = CalcThickness( value[2] );
				var bottom = CalcThickness( value[3] );

				this.BorderThickness = new Thickness( left, top, right, bottom );
				// マージンなどを調整する
				this.Margin = new Thickness( -0.5 * left, -0.5 * top, -0.5 * right, -0.5 * bottom );
			}
		}

	}
}
