/*
 * Code-behind for a modal window where the user picks a patient from eligibility-check results.
 * Data, selection and commands live in the view model, and the window hosts the view model's edit
 * control. Messenger handlers on the view model's token set the dialog result or open a child
 * medical ticket dialog. The window position and size are restored from
 * RPPCFG.Instance.WindowSetting when the window is built and saved back when it closes. They are
 * stored as a comma-separated string of state, left, top, width and height in physical pixels.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using RPPMAN.Models.資格確認;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.ViewModels.Input.患者選択;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 資格確認患者選択Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class 資格確認患者選択Dialog : Window, I資格確認患者選択Dialog
    {
        private readonly I資格確認患者選択DialogViewModel viewModel;

        public 資格確認患者選択Dialog(I資格確認患者選択DialogViewModel viewModel)
        {
            InitializeComponent();
            // The saved layout is applied right after InitializeComponent, before the view model
            // is attached.
            LoadWindowSetting();
            this.viewModel = viewModel;
            this.DataContext = viewModel;
            // The edit control belongs to the view model, and the window only places it in its
            // EditControl host.
            this.EditControl.Child = viewModel.EditControl;

            WeakReferenceMessenger.Default.Register<資格確認患者選択Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            // The view model asks for the medical ticket screen with a message instead of creating
            // the window itself.
            WeakReferenceMessenger.Default.Register<資格確認患者選択Dialog, ShowChildScreenMessage<IMedicalTicketDialogViewModel>, string>(this, viewModel.Token, OnShowMedicalTicketMessage);
        }

        public I患者マスタ 患者マスタ
        {
            get => viewModel.患者マスタ;
            set => viewModel.患者マスタ = value;
        }

        public void Set資格確認結果(資格確認Response res, List<ResultOfQualificationConfirmation> resultList)
        {
            viewModel.Set資格確認結果(res, resultList);
        }

        /// <summary>
        /// Null when the view model has no selected row.
        /// </summary>
        public I患者 Selected => viewModel.Selected?.患者;

        public void Dispose()
        {
            viewModel.Dispose();
        }

        bool? I資格確認患者選択Dialog.ShowDialog() => base.ShowDialog();

        private void OnDialogResultMessage(資格確認患者選択Dialog recepient, DialogResultMessage message)
        {
            this.DialogResult = message.DialogResult;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.DialogResult.HasValue)
            {
                // As in the prescription dialog, closing without a result runs the cancel command.
                // If that sets no result through OnDialogResultMessage, the close is cancelled.
                viewModel.CancelCommand.Execute(null);
                if (!this.DialogResult.HasValue)
                {
                    // 抑止する
                    e.Cancel = true;
                }
            }
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.viewModel.EditCommand.Execute(null);
        }

        /// <summary>
        /// Does nothing when the setting is empty, has fewer than five fields, or contains a field
        /// that is not an integer.
        /// </summary>
        private void LoadWindowSetting()
        {
            // 画面全体に対するレイアウト位置を復元
            var cfg = RPPCFG.Instance.WindowSetting;
            if (string.IsNullOrEmpty(cfg)) return;

            var aryCfg = cfg.Split(',');
            if (aryCfg.Length < 5)
            {
                // DPI適応していない時代のレイアウト設定かも
                return; // 配置しない
            }

            if (!int.TryParse(aryCfg[0], out int reqFormState)) return;
            if (!int.TryParse(aryCfg[1], out int left)) return;
            if (!int.TryParse(aryCfg[2], out int top)) return;
            if (!int.TryParse(aryCfg[3], out int width)) return;
            if (!int.TryParse(aryCfg[4], out int height)) return;

            // 画面外にはみ出したら表示しない
            var rect = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Rectangle(left, top, width, height));
            var right = left + width;
            var bottom = top + height;
            if (left < rect.Left) left = rect.Left;
            if (top < rect.Top) top = rect.Top;
            if (right > rect.Right) right = rect.Right;
            if (bottom > rect.Bottom) bottom = rect.Bottom;
            if (right - left < 320) return;
            if (bottom - top < 240) return;

            var hWnd = new WindowInteropHelper(this);
            using (var g = System.Drawing.Graphics.FromHwnd(hWnd.Handle))
            {
                // Stored values are physical pixels, so they are divided by DPI/96. At 144 DPI the
                // factor is 1.5, and a stored width of 1200 becomes 800 WPF units.
                var dpi = g.DpiX / 96;
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = left / dpi;
                Top = top / dpi;
                Width = (right - left) / dpi;
                Height = (bottom - top) / dpi;
            }
            // The saved number is a Windows Forms FormWindowState, whose values match WPF's
            // WindowState. Only Maximized is restored as such, and any other state opens as
            // Normal.
            this.WindowState = (System.Windows.WindowState)reqFormState == WindowState.Maximized ? WindowState.Maximized : WindowState.Normal;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.SaveWindowSetting();
        }

        /// <summary>
        /// Runs from Window_Closed. When the window is maximized or minimized, RestoreBounds
        /// supplies the normal-size bounds, so a later restore gets a usable rectangle. Coordinates
        /// are multiplied by DPI/96 and rounded to write physical pixels, the reverse of
        /// LoadWindowSetting.
        /// </summary>
        private void SaveWindowSetting()
        {
            double left, top, width, height;
            if (this.WindowState == WindowState.Normal)
            {
                left = this.Left;
                top = this.Top;
                width = this.Width;
                height = this.Height;
            }
            else
            {
                left = this.RestoreBounds.Left;
                top = this.RestoreBounds.Top;
                width = this.RestoreBounds.Width;
                height = this.RestoreBounds.Height;
            }

            // 画面全体に対するレイアウト位置
            System.Windows.Forms.FormWindowState reqFormState;
            switch (this.WindowState)
            {
                case System.Windows.WindowState.Normal:
                    reqFormState = System.Windows.Forms.FormWindowState.Normal; break;
                case System.Windows.WindowState.Minimized:
                    reqFormState = System.Windows.Forms.FormWindowState.Minimized; break;
                case System.Windows.WindowState.Maximized:
                    reqFormState = System.Windows.Forms.FormWindowState.Maximized; break;
                default:
                    // Only the three defined WindowState values reach a case, so this branch
                    // throws only for a value outside the enum.
                    throw new NotImplementedException(this.WindowState.ToString());
            }

            var hWnd = new WindowInteropHelper(this);
            using (var g = System.Drawing.Graphics.FromHwnd(hWnd.Handle))
            {
                var dpi = g.DpiX / 96;
                RPPCFG.Instance.WindowSetting = string.Format(@"{0},{1},{2},{3},{4}",
                    (int)reqFormState,  // レイアウト中心の種別
                    (int)Math.Round(left * dpi),
                    (int)Math.Round(top * dpi),
                    (int)Math.Round(width * dpi),
                    (int)Math.Round(height * dpi));
            }
        }

        private void OnShowMedicalTicketMessage(資格確認患者選択Dialog recepient, ShowChildScreenMessage<IMedicalTicketDialogViewModel> message)
        {
            // The child dialog is modal and owned by this window, uses the same font size, and its
            // result is not read.
            var dlg = new MedicalTicketDialog(message.ViewModel) { Owner = this, FontSize = FontSize };
            dlg.ShowDialog();
        }
    }
}
