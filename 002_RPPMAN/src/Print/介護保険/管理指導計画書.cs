/*
 * Code-behind for a print form bound to a plan record's XML element. The constructor fills the
 * evaluation choices and pharmacy name, then sets bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml;

namespace RPPMAN.Print.介護保険
{
	/// <summary>
	/// 管理指導計画書.xaml の相互作用ロジック
	/// </summary>
	public partial class 管理指導計画書 : 介護保険ControlBase
	{
		private RPPMAN.Models.C介護.C計画書 _Data;

		public RPPMAN.Models.C介護.C計画書 Data
		{
			get { return _Data; }
			// Assigning a record rebinds the form to its XML element; a null value throws here.
			set {  _Data = value; BindTo(_Data.XmlElement); }
		}
		
		public 管理指導計画書()
		{
			
			InitializeComponent();
			効果の評価.ItemsSource = new Items( "（１／３）", "（１／５）" );
			_訪問薬局.Text = Models.RPPCFG.Instance.YkkName;
			SetBindings();
		}
	}
}
