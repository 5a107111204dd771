/*
 * Code-behind for a print form that shows a visit record's XML through data bindings. The
 * constructor gives each combo box its fixed choices, then calls SetBindings. Assigning Data binds
 * the controls to the record's XML element. The buttons add or remove prescribed-drug entries, and
 * UpdateAllTargets refreshes every bound control from its source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Xml;

namespace RPPMAN.Print.介護保険
{
	/// <summary>
	/// 訪問薬剤管理指導記録簿.xaml の相互作用ロジック
	/// </summary>
	public partial class 訪問薬剤管理指導記録簿 : 介護保険ControlBase
	{
		private RPPMAN.Models.C介護.C記録簿 _Data;

		public RPPMAN.Models.C介護.C記録簿 Data
		{
			get { return _Data; }
			set
			{
				_Data = value;
				BindTo( _Data.XmlElement );
			}
		}

		public 訪問薬剤管理指導記録簿()
		{
			InitializeComponent();
			介護度.ItemsSource = new Items( "自立", "介護予防サービス有", "要支援1", "要支援2", "要介護1", "要介護2", "要介護3", "要介護4", "要介護5" );
			薬効説明種別.ItemsSource = new Items( "全", "重点" );
			理解度種別.ItemsSource = new Items( "良", "不良" );
			管理保管状況種別.ItemsSource = new Items( "良", "不良" );
			効果種別.ItemsSource = new Items( "良", "不良" );
			他科受診種別.ItemsSource = new Items( "無", "有" );
			併用薬品種別.ItemsSource = new Items( "無", "有" );
			副作用種別.ItemsSource = new Items( "無", "疑有" );
			健食種別.ItemsSource = new Items( "無", "有" );
			食欲.ItemsSource = new Items( "有", "無" );
			食事量.ItemsSource = new Items( "少", "中", "多" );
			味覚.ItemsSource = new Items( "良好", "悪い" );
			嚥下障害.ItemsSource = new Items( "有", "無" );
			食事薬SE影響種別.ItemsSource = new Items( "無", "疑有" );
			便通.ItemsSource = new Items( "快便", "便秘", "下痢" );
			発汗.ItemsSource = new Items( "多", "少","普通" );
			排泄薬SE影響種別.ItemsSource = new Items( "無", "疑有" );
			夜間睡眠傾向.ItemsSource = new Items( "良", "不眠傾向あり" );
			睡眠薬SE影響種別.ItemsSource = new Items( "無", "疑有" );
			脱力感種別.ItemsSource = new Items( "無", "有", "強" );
			不随意運動.ItemsSource = new Items( "無", "有", "強" );
			運動薬SE影響種別.ItemsSource = new Items( "無", "疑有" );
			// This runs after every ItemsSource is set, so each combo box already has its choices
			// when bindings attach.
			SetBindings();
		}

		internal void UpdateAllTargets()
		{
			// バインディンググループ全体のターゲットを個別に更新する
			foreach( System.Windows.Data.BindingExpression be in this.BindingGroup.BindingExpressions )
			{
				// Copies the current source value into the control, so edits made to the XML
				// outside the bindings show on screen.
				be.UpdateTarget();
			}
		}
		private void 服用状況判断_Loaded( object sender, RoutedEventArgs e )
		{
			( sender as ComboBox ).ItemsSource = new Items( "良好", "不良" );
		}
		private void 処方薬追加Button_Click( object sender, RoutedEventArgs e )
		{
			Data.Add処方薬();
		}

		private void 処方薬削除Button_Click( object sender, RoutedEventArgs e )
		{
			// The button's Tag holds the drug entry's XmlElement; removing it from its parent
			// deletes that entry from the record's XML.
			XmlElement element = ( sender as Button ).Tag as XmlElement;
			element.ParentNode.RemoveChild( element );
		}
	}
}
