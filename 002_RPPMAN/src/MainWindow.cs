/*
 * Builds the main menu window in code: a version line and a column of buttons, each bound by name
 * to a command of the window's view model, two of them also bound to an enabling flag. The window
 * opens child screens when a ShowChildScreenMessage sent with the view model's Token arrives. Each
 * registered message type maps to one view class, which ShowChild opens modally over this window,
 * and ShowChild disposes the view model once the dialog closes. Closing the window runs
 * Shutdown.Run and cancels the close when it returns false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Debug;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.ReturnReceipt;
using RPPMAN.ViewModels.Input.YAKSUBEdit;
using RPPMAN.ViewModels.薬品画像管理;
using RPPMAN.ViewModels.電子処方せん;
using RPPMAN.ViewModels.手帳割合;

namespace RPPMAN
{
    /// <summary>
    /// メインメニュー。コマンドごとのボタンと、ビューモデルが送るShowChildScreenMessageで開く子画面。
    /// 閉じるときに終了処理(Shutdown)を行う。
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow(MainWindowViewModel viewModel)
        {
            // Every binding below is a path relative to this data context, which the panel and its
            // buttons inherit.
            DataContext = viewModel;
            // ShowChild copies this size to every child dialog, so one setting scales the menu and
            // its screens alike.
            FontSize = RPPCFG.Instance.FontSizeInDIP();
            // The window takes the size of the button column, and with CanMinimize the user cannot
            // resize it.
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.CanMinimize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SetBinding(TitleProperty, nameof(MainWindowViewModel.Title));

            var panel = new StackPanel { Margin = new Thickness(12), MinWidth = 240 };
            var version = new TextBlock { Margin = new Thickness(0, 0, 0, 8), HorizontalAlignment = HorizontalAlignment.Right };
            // The version text follows the view model's Version property and sits right-aligned
            // above the buttons.
            version.SetBinding(TextBlock.TextProperty, nameof(MainWindowViewModel.Version));
            panel.Children.Add(version);
            // The binding path is the command property's name, taken with nameof so that a renamed
            // command still matches.
            AddButton(panel, "1 処方せん編集", nameof(MainWindowViewModel.処方せん編集Command));
            AddButton(panel, "2 レセプト作成", nameof(MainWindowViewModel.CalcCsvCommand));
            AddButton(panel, "3 DASN一覧・集計表", nameof(MainWindowViewModel.DasnCommand));
            AddButton(panel, "4 医薬品集計", nameof(MainWindowViewModel.ChkCommand));
            AddButton(panel, "5 患者リスト", nameof(MainWindowViewModel.NoteCommand));
            AddButton(panel, "6 基本設定", nameof(MainWindowViewModel.ConfigCommand));
            AddButton(panel, "7 印刷設定", nameof(MainWindowViewModel.PrinterCommand));
            AddButton(panel, "8 後発品調剤体制加算", nameof(MainWindowViewModel.GenericCommand));
            AddButton(panel, "9 用法設定", nameof(MainWindowViewModel.ZaimasCommand));
            AddButton(panel, "10 薬袋", nameof(MainWindowViewModel.薬袋Command));
            AddButton(panel, "11 YAKSUB編集", nameof(MainWindowViewModel.YaksubCommand));
            AddButton(panel, "12 手帳割合", nameof(MainWindowViewModel.手帳割合Command));
            AddButton(panel, "返戻レセプト", nameof(MainWindowViewModel.ReturnReceiptCommand));
            AddButton(panel, "マスター管理", nameof(MainWindowViewModel.ManageMasterCommand));
            AddButton(panel, "医薬品画像", nameof(MainWindowViewModel.PhotoCommand));
            // This button and the next are enabled only when their flag is true and their command
            // can run, since WPF also ties a command button's IsEnabled to CanExecute.
            AddButton(panel, "NSIPS出力", nameof(MainWindowViewModel.NsipsCommand), nameof(MainWindowViewModel.IsNsipsEnabled));
            AddButton(panel, "電子処方せん", nameof(MainWindowViewModel.電子処方せんCommand), nameof(MainWindowViewModel.Is電子処方せんEnabled));
            AddButton(panel, "デバッグ", nameof(MainWindowViewModel.ShowDebugCommand));
            Content = panel;

            // Each message type is delivered only to a recipient registered for exactly that type.
            var messenger = WeakReferenceMessenger.Default;
            // Only messages sent with this view model's Token reach the window. The handler gets
            // the window as r, so the lambda does not capture it, and the weak messenger does not
            // keep the window alive.
            messenger.Register<MainWindow, ShowChildScreenMessage<ReturnReceiptDialogViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.Input.ReturnReceiptDialog(m.ViewModel), m.ViewModel));
            messenger.Register<MainWindow, ShowChildScreenMessage<YAKSUBEditDialogViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.Input.YAKSUBEditDialog(m.ViewModel), m.ViewModel));
            messenger.Register<MainWindow, ShowChildScreenMessage<手帳割合DialogViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.手帳割合Dialog(m.ViewModel), m.ViewModel));
            messenger.Register<MainWindow, ShowChildScreenMessage<ManageMasterViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.ManageMasterWindow(m.ViewModel), m.ViewModel));
            messenger.Register<MainWindow, ShowChildScreenMessage<薬品画像管理ViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.薬品画像管理Window(m.ViewModel), m.ViewModel));
            messenger.Register<MainWindow, ShowChildScreenMessage<DebugWindowViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.Debug.DebugWindow(m.ViewModel), m.ViewModel));
            messenger.Register<MainWindow, ShowChildScreenMessage<NsipsBatchDialogViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.Input.NsipsBatchDialog(m.ViewModel), m.ViewModel));
            // The registration uses the interface type, so the sender must use
            // I電子処方せんDialogViewModel as the message's type argument for it to arrive.
            messenger.Register<MainWindow, ShowChildScreenMessage<I電子処方せんDialogViewModel>, string>(this, viewModel.Token,
                (r, m) => r.ShowChild(new Views.電子処方せん.電子処方せんDialog(m.ViewModel), m.ViewModel));
        }

        /// <summary>
        /// commandのボタン。enabledPathがあれば、その値もtrueのときだけ押せる。
        /// </summary>
        private static void AddButton(Panel panel, string label, string commandPath, string enabledPath = null)
        {
            // Left-aligned content keeps the numbered labels in one column.
            var button = new Button { Content = label, Margin = new Thickness(0, 2, 0, 2), Padding = new Thickness(8, 4, 8, 4), HorizontalContentAlignment = HorizontalAlignment.Left };
            button.SetBinding(Button.CommandProperty, commandPath);
            // When enabledPath is null, the command alone decides whether the button can be
            // pressed.
            if (enabledPath != null)
            {
                button.SetBinding(IsEnabledProperty, enabledPath);
            }
            panel.Children.Add(button);
        }

        /// <summary>
        /// 子画面をこのウィンドウの上にモーダルで表示し、閉じたらビューモデルを破棄する。
        /// </summary>
        private void ShowChild(Window dialog, object viewModel)
        {
            // With this window as owner, the dialog stays above it and is minimized with it.
            dialog.Owner = this;
            dialog.FontSize = FontSize;
            // ShowDialog blocks until the dialog closes, so the dispose below runs only
            // afterwards; a view model that is not IDisposable is left as it is.
            dialog.ShowDialog();
            (viewModel as IDisposable)?.Dispose();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base runs first, so Closing handlers see the event before shutdown work starts.
            base.OnClosing(e);
            // A failed backup that the user aborts keeps the program running.
            if (!Shutdown.Run())
            {
                // Cancelling keeps the menu open and the program running.
                e.Cancel = true;
            }
        }
    }
}
