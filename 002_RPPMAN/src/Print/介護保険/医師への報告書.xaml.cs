/*
 * Report-to-doctor care-insurance form: the constructor fills choice lists and pharmacy details
 * and binds the fields, and assigning Data attaches the form to that report's XML.
 */
using RPPMAN.Models;
using static RPPMAN.Models.C介護;

namespace RPPMAN.Print.介護保険;

public partial class 医師への報告書 : 介護保険ControlBase
{
    private C報告書? _Data;

    public 医師への報告書()
    {
        InitializeComponent();
        性別.ItemsSource = new Items("男", "女");
        訪問回数.ItemsSource = new Items("2週間毎", "1週間毎", "その他");
        服薬管理者.ItemsSource = new Items("本人", "家族", "ヘルパー", "その他");
        管理方法.ItemsSource = new Items("お薬カレンダー", "配薬BOX", "薬袋", "その他");
        別包.ItemsSource = new Items("別包あり", "なし");

        // Underscore-prefixed, so SetBindings skips these and they are filled directly.
        _薬局住所.Text = RPPCFG.Instance.Jusho;
        _薬局名称.Text = RPPCFG.Instance.YkkName;

        SetBindings();
    }

    public C報告書 Data
    {
        get => _Data!;
        set
        {
            _Data = value;
            base.BindTo(_Data!.XmlElement);
        }
    }
}
