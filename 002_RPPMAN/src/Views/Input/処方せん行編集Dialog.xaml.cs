/*
 * Code-behind for a modal window that edits one prescription line. Loading, saving, commands and
 * state all live in the injected view model, and the window only forwards calls to it. The view
 * model drives the window back through WeakReferenceMessenger messages on its own token: one moves
 * focus to a named area, and one sets the dialog result. Focus events on the window's areas switch
 * the view model's state, and key handlers map Enter, Esc, Ctrl+Q, Ctrl+A and Ctrl+E onto its
 * commands. The window size is read from user settings at start and saved when a result message
 * arrives.
 */
using RPPMAN.ViewModels.Input;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Automation.Provider;
using System.Text.RegularExpressions;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.Properties;

namespace RPPMAN.Views.Input
{
    /// <summary>
    /// 処方せん行編集Dialog.xaml の相互作用ロジック
    /// </summary>
    public partial class 処方せん行編集Dialog : Window, IInputControl<ModelInterfaces.I処方せん>, I処方せん行編集Dialog
    {
        private readonly I処方せん行編集DialogViewModel viewModel;

        public 処方せん行編集Dialog(I処方せん行編集DialogViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            this.DataContext = viewModel;

            // The size comes from user settings before the window is shown, and
            // OnDialogResultMessage writes it back.
            this.Width = Settings.Default.処方せんClientSize.Width;
            this.Height = Settings.Default.処方せんClientSize.Height;

            // Both registrations use viewModel.Token as the channel, so the dialog only gets
            // messages sent with this view model's token. The weak messenger does not keep the
            // window alive.
            WeakReferenceMessenger.Default.Register<処方せん行編集Dialog, FocusMessage, string>(this, viewModel.Token, OnFocusMessage);
            WeakReferenceMessenger.Default.Register<処方せん行編集Dialog, DialogResultMessage, string>(this, viewModel.Token, OnDialogResultMessage);
        }

        public 受付内容ListControl OwnerControl
        {
            get => viewModel.OwnerControl;
            set => viewModel.OwnerControl = value;

        }

        public IPrescriptionCSV PrescriptionFile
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

        /// <summary>
        /// LoadFromModel, SaveToModel and NewData only pass through to the view model, which owns
        /// the edited values.
        /// </summary>
        public void LoadFromModel(ModelInterfaces.I処方せん model)
        {
            viewModel.LoadFromModel(model);
        }

        public void SaveToModel(ModelInterfaces.I処方せん model)
        {
            viewModel.SaveToModel(model);
        }

        public void NewData(ModelInterfaces.I受付 parent)
        {
            viewModel.NewData(parent);
        }

        private void 交付日_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.Select(7, 2);
        }

        #region フォーカスによる状態切替

        /// <summary>
        /// Each GotFocus handler in this region sets the view model's state to match the area that
        /// has just taken focus.
        /// </summary>
        private void 基本情報_GotFocus(object sender, RoutedEventArgs e)
        {
            viewModel.State = 処方せん行編集DialogViewModelStates.基本情報編集;
        }
        private void 医療機関_GotFocus(object sender, RoutedEventArgs e)
        {
            viewModel.State = 処方せん行編集DialogViewModelStates.医療機関選択;
        }
        private void 医師_GotFocus(object sender, RoutedEventArgs e)
        {
            viewModel.State = 処方せん行編集DialogViewModelStates.医師選択;
        }
        #endregion

        #region キーイベント

        /// <summary>
        /// The Enter result from HandleEnterKey becomes e.Handled, so an unhandled Enter keeps its
        /// normal behaviour. The other keys are marked handled only when their command can run.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enterの処理
            if (e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.None)
            {
                e.Handled = this.HandleEnterKey();
            }

            // Escの処理
            if (e.Key == Key.Escape && Keyboard.Modifiers == ModifierKeys.None || e.Key == Key.Q && Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (viewModel.CancelCommand.CanExecute(null))
                {
                    viewModel.CancelCommand.Execute(null);
                    e.Handled = true;
                }
            }

            // 医療機関・医師新規
            if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control && viewModel.NewCommand.CanExecute(null))
            {
                viewModel.NewCommand.Execute(null);
                e.Handled = true;
            }

            // 医療機関・医師編集
            if (e.Key == Key.E && Keyboard.Modifiers == ModifierKeys.Control && viewModel.EditCommand.CanExecute(null))
            {
                viewModel.EditCommand.Execute(null);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns true only when Enter caused an action. In a TextBox it looks for the next
        /// sibling in the same logical parent. In a DataGrid cell it checks whether the row is one
        /// of the new-item marker rows. Otherwise it returns false.
        /// </summary>
        private bool HandleEnterKey()
        {
            var focused = Keyboard.FocusedElement;

            // TextBoxのEnterでは直後のButtonを実行する
            if (focused is TextBox tb)
            {
                var g = LogicalTreeHelper.GetParent(tb);

                // 直後のButton
                bool xFound = false;

                // Only the element right after the TextBox counts: if it is an enabled Button it
                // is pressed, and if it is anything else the search stops with false. A TextBox
                // that is the last child ends the loop and falls through to the final false.
                foreach (var child in LogicalTreeHelper.GetChildren(g))
                {
                    if (xFound)
                    {
                        if (child is Button target && target.IsEnabled)
                        {
                            target.Focus();
                            ((IInvokeProvider)new ButtonAutomationPeer(target))?.Invoke();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if (child == tb)
                    {
                        xFound = true;
                    }
                }
            } 
            
            // The row is found by walking up the visual tree from the cell. Enter acts only on the
            // marker rows for a new medical institution or a new doctor, and only when the
            // matching command can run.
            if (focused is DataGridCell cell)
            {
                // 新規行でのEnterは新規作成を行う
                var parent = VisualTreeHelper.GetParent(cell);
                while (parent != null && !(parent is DataGridRow))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                var item = ((DataGridRow)parent).Item;
                if (item is 新規医療機関MarkerViewModel && this.viewModel.医療機関新規Command.CanExecute(null))
                {
                    this.viewModel.医療機関新規Command.Execute(null);
                    return true;
                }

                if (item is 新規医師MarkerViewModel && this.viewModel.医師新規Command.CanExecute(null))
                {
                    this.viewModel.医師新規Command.Execute(null);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region メッセージ処理

        /// <summary>
        /// フォーカス指示メッセージを受け取る
        /// </summary>
        private void OnFocusMessage(処方せん行編集Dialog recepient, FocusMessage message)
        {
            // For a grid target, the first row is selected if nothing is selected, the grid takes
            // focus, and CurrentCell is set to the first selected cell so keyboard navigation
            // starts there. The edit targets focus the furigana box of that entity.
            switch (message.Target)
            {
                case nameof(医療機関一覧):
                    if (医療機関一覧.SelectedIndex < 0)
                    {
                        医療機関一覧.SelectedIndex = 0;
                    }
                    医療機関一覧.Focus();
                    医療機関一覧.CurrentCell = 医療機関一覧.SelectedCells.FirstOrDefault();
                    break;
                case "医療機関編集":
                    医療機関フリガナ.Focus();
                    break;
                case nameof(医師一覧):
                    if (医師一覧.SelectedIndex < 0)
                    {
                        医師一覧.SelectedIndex = 0;
                    }
                    医師一覧.Focus();
                    医師一覧.CurrentCell = 医師一覧.SelectedCells.FirstOrDefault();
                    break;
                case "医師編集":
                    医師フリガナ.Focus();
                    break;

                default:
                    // Any target name not listed above throws, so a new target sent by the view
                    // model needs a case here.
                    throw new NotImplementedException(message.Target);
            }
        }

        /// <summary>
        /// ダイアログ終了指示メッセージを受け取る
        /// </summary>
        private void OnDialogResultMessage(処方せん行編集Dialog recepient, DialogResultMessage message)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it. The size is only
            // saved here, once a result arrives.
            this.DialogResult = message.DialogResult;
            // ダイアログサイズのsettingを保存する
            Settings.Default.処方せんClientSize = new System.Drawing.Size(
                (int)this.Width, (int)this.Height);
            Settings.Default.Save();
        }
        #endregion

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A null DialogResult means the user closed the window directly. The cancel command
            // gets a chance to set a result through OnDialogResultMessage. If it sets none, the
            // close is stopped and the window stays open.
            if (this.DialogResult == null)
            {
                viewModel.CancelCommand.Execute(null);
                if (this.DialogResult == null)
                {
                    // 抑止する
                    e.Cancel = true;
                }
            }
        }

        private void 交付日_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled=true throws away the typed text, so only text passing Is交付日TextAllowed
            // reaches the box.
            e.Handled = !Is交付日TextAllowed(e.Text);
        }

        /// <summary>
        /// 年月日入力で入力可能な文字列制限
        /// </summary>
        private static bool Is交付日TextAllowed(string text)
        {
            // The pattern finds any character other than a digit, H, h or slash. For example, "H"
            // and "/" pass, while "a" fails. An empty string has no match, so it is allowed.
            var regex = new Regex("[^0-9Hh/]+"); // regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        private void NumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsNumberOnly(e.Text);
        }
        /// <summary>
        /// 数値入力で入力可能な文字列制限
        /// </summary>
        private static bool IsNumberOnly(string text)
        {
            // Only digits are allowed: "12" passes and "1a" fails.
            var regex = new Regex("[^0-9]+"); // regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        private void 医療機関一覧_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click in either grid runs the same EditCommand as Ctrl+E, but without
            // checking CanExecute first.
            this.viewModel.EditCommand.Execute(null);
        }

        private void 医師一覧_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.viewModel.EditCommand.Execute(null);
        }

        /// <summary>
        /// The interface's ShowDialog is implemented explicitly and forwards to Window.ShowDialog.
        /// </summary>
        bool? I処方せん行編集Dialog.ShowDialog() => base.ShowDialog();
    }
}
