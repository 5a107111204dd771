/*
 * User control that exposes a DiffList dependency property holding any enumerable, so XAML can
 * bind a list of differences into it.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace RPPMAN.Views.Input;
/// <summary>
/// 患者差分Control.xaml の相互作用ロジック
/// </summary>
public partial class 患者差分Control : UserControl
{
    public 患者差分Control()
    {
        this.InitializeComponent();
    }
    /// <summary>
    /// It is registered under the name DiffList with no metadata, so its default is null.
    /// </summary>
    public static readonly DependencyProperty diffListProperty = DependencyProperty.Register(nameof(DiffList), typeof(IEnumerable), typeof(患者差分Control));

    public IEnumerable DiffList
    {
        get => (IEnumerable)GetValue(diffListProperty);
        set => SetValue(diffListProperty, value);
    }
}
