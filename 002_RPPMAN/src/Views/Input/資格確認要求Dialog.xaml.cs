/*
 * Code-behind for four WPF windows that take their state from view models and close in response to
 * messenger messages. Each window sets its DataContext to the injected view model and registers
 * with WeakReferenceMessenger under the view model's Token. A DialogResultMessage sent on that
 * token sets DialogResult and ends the dialog. Three of the windows intercept closing: a close
 * without a result first runs the view model's cancel or close command, and the close is vetoed
 * unless that sets a result. The prescription import window also opens child dialogs when its view
 * model asks, and the public properties on the other windows forward to their view models.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ViewModels;
using RPPMAN.Models;
using RPPMAN.ViewModels.Input.患者選択;
using RPPMAN.ViewModels.Input.処方せん取込;
using RPPMAN.ViewModels.Input;
using System;
using System.Windows;
using RPPMAN.Models.資格確認;
using System.ComponentModel;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input
{
    public partial class 資格確認要求Dialog : Window, I資格確認要求Dialog
    {
        private readonly I資格確認要求DialogViewModel viewModel;
        public 資格確認要求Dialog(I資格確認要求DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            // Without a configuration instance, the window keeps the font and size defined in
            // XAML.
            if (RPPCFG.Instance != null)
            {
                FontSize = RPPCFG.Instance.FontSizeInDIP();
                // Size scales by the ratio of the configured font to a 12 DIP base. With a 15 DIP
                // font, an 800-wide window becomes 15 * 800 / 12 = 1000.
                Width = ( RPPCFG.Instance.FontSizeInDIP() * Width ) / 12d;
                Height = ( RPPCFG.Instance.FontSizeInDIP() * Height ) / 12d;
            }
            // Only DialogResultMessages sent with this view model's Token reach this window, so
            // one open dialog's result does not close another.
            WeakReferenceMessenger.Default.Register<資格確認要求Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        public QualificationConfirmSearchInfo SearchInfo
        {
            get => viewModel.SearchInfo;
            set => viewModel.SearchInfo = value;
        }

        public 要求種別 要求種別
        {
            get => viewModel.要求種別;
            set => viewModel.要求種別 = value;
        }

        public bool 要求種別Visible
        {
            get => viewModel.要求種別Visible;
            set => viewModel.要求種別Visible = value;
        }

        public void Dispose()
        {
            viewModel.Dispose();
        }

        /// <summary>
        /// Assigning DialogResult closes a window opened with ShowDialog, and this is how the view
        /// model ends the dialog.
        /// </summary>
        private void OnDialogResultMessage(資格確認要求Dialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        /// <summary>
        /// A close with no result yet runs the cancel command first. The window shuts only if that
        /// command led to OnDialogResultMessage setting DialogResult; otherwise the close is
        /// cancelled and the dialog stays open.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == null)
            {
                viewModel.CancelCommand.Execute(null);
                if (DialogResult == null)
                {
                    e.Cancel = true;
                }
            }
        }
    }

    public partial class 処方せん取込患者選択Dialog : Window, I処方せん取込患者選択Dialog, IInputControl<I受付>
    {
        private readonly I処方せん取込患者選択DialogViewModel viewModel;
        public 処方せん取込患者選択Dialog(I処方せん取込患者選択DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            // The editor control comes from the view model and is placed in the EditControl host
            // defined in XAML.
            EditControl.Child = viewModel.EditControl;
            WeakReferenceMessenger.Default.Register<処方せん取込患者選択Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        public 受付内容ListControl OwnerControl
        {
            get => viewModel.OwnerControl;
            set => viewModel.OwnerControl = value;
        }

        public I患者マスタ 患者マスタ
        {
            get => viewModel.患者マスタ;
            set => viewModel.患者マスタ = value;
        }

        public ModelInterfaces.PrescriptionCSV.IPrescriptionCSV PrescriptionFile
        {
            get => viewModel.PrescriptionFile;
            set => viewModel.PrescriptionFile = value;
        }

        public event EventHandler ValueChanged;
        protected void RaiseValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        public void Dispose()
        {
            viewModel.Dispose();
        }

        public void LoadFromModel(I受付 model) => viewModel.LoadFromModel(model);
        public void SaveToModel(I受付 model) => viewModel.SaveToModel(model);

        private void OnDialogResultMessage(処方せん取込患者選択Dialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        /// <summary>
        /// Same veto rule as the qualification dialog: the close goes ahead only if the cancel
        /// command produced a result.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == null)
            {
                viewModel.CancelCommand.Execute(null);
                if (DialogResult == null)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Double-clicking the grid runs the view model's edit command with no parameter.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            viewModel.EditCommand.Execute(null);
        }
    }

    public partial class 処方せん取込Dialog : Window
    {
        private readonly I処方せん取込DialogViewModel viewModel;
        public 処方せん取込Dialog(I処方せん取込DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<処方せん取込Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
            // The view model asks for child dialogs by sending ShowChildScreenMessage on its
            // token, and each message carries the child's view model.
            WeakReferenceMessenger.Default.Register<処方せん取込Dialog, ShowChildScreenMessage<RPPMAN.ViewModels.電子処方せん.I重複投薬チェックDialogViewModel>, string>(this, viewModel.Token, OnShow重複投薬Message);
            WeakReferenceMessenger.Default.Register<処方せん取込Dialog, ShowChildScreenMessage<RPPMAN.ViewModels.電子処方せん.I受付中一覧DialogViewModel>, string>(this, viewModel.Token, OnShow受付中一覧Message);
        }

        private void OnDialogResultMessage(処方せん取込Dialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void OnShow重複投薬Message(処方せん取込Dialog recepient, ShowChildScreenMessage<RPPMAN.ViewModels.電子処方せん.I重複投薬チェックDialogViewModel> message)
        {
            // The child is owned by this window and takes its font size. ShowDialog blocks until
            // the child closes, so this handler returns only after the child is done.
            var dlg = new RPPMAN.Views.電子処方せん.重複投薬チェックDialog(message.ViewModel);
            dlg.Owner = this;
            dlg.FontSize = FontSize;
            dlg.ShowDialog();
        }

        private void OnShow受付中一覧Message(処方せん取込Dialog recepient, ShowChildScreenMessage<RPPMAN.ViewModels.電子処方せん.I受付中一覧DialogViewModel> message)
        {
            var dlg = new RPPMAN.Views.電子処方せん.受付中一覧Dialog(message.ViewModel);
            dlg.Owner = this;
            dlg.FontSize = FontSize;
            dlg.ShowDialog();
        }

        /// <summary>
        /// ViewLoaded is called from the Loaded event rather than the constructor, so the view
        /// model's load step runs only once the window is loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.ViewLoaded();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == null)
            {
                // This window runs CloseCommand with false instead of a cancel command, but the
                // close is still vetoed if no result gets set.
                viewModel.CloseCommand.Execute(false);
                if (DialogResult == null)
                {
                    e.Cancel = true;
                }
            }
        }

        public I患者マスタ 患者マスタ { get => viewModel.患者マスタ; set => viewModel.患者マスタ = value; }
        public I受付 受付 { get => viewModel.受付; set => viewModel.受付 = value; }
        public I処方せん 処方せん => viewModel.処方せん;
    }
    public partial class YAKSUBEditDialog : Window
    {
        public YAKSUBEditDialog(ViewModels.Input.YAKSUBEdit.YAKSUBEditDialogViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            WeakReferenceMessenger.Default.Register<YAKSUBEditDialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        private void OnDialogResultMessage(YAKSUBEditDialog recepient, DialogResultMessage message)
        {
            DialogResult = message.DialogResult;
        }

        private void Button_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Only Shift alone with Enter moves focus backwards. Enter by itself, or with any
                // other modifier combination, moves focus forwards, so Return acts like Tab on the
                // buttons.
                var direction = System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Shift
                    ? System.Windows.Input.FocusNavigationDirection.Previous
                    : System.Windows.Input.FocusNavigationDirection.Next;

                // Focus moves from the element that holds focus in this window, not from the
                // sender. If nothing is focused, nothing moves.
                var element = System.Windows.Input.FocusManager.GetFocusedElement(this) as FrameworkElement;
                element?.MoveFocus(new System.Windows.Input.TraversalRequest(direction));
            }
        }
    }
}
