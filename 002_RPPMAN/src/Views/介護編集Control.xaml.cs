/*
 * Shows one of three care-insurance document controls (記録簿, 計画書, 報告書) inside a zoomable border,
 * lets the user edit it, and prints it as a single A4 page. The kind combo box picks which of the
 * three instances is placed in the view, and any pending edits in the outgoing control are
 * committed before the swap. Setting 介護 hands its three sub-records to the three controls. 作成日
 * checks a short date string before writing it to the model and keeps failures in a dictionary
 * that WPF reads through IDataErrorInfo. Print moves the shown control from the view onto a
 * FixedPage and moves it back afterwards.
 */
using RPPMAN.Print.介護保険;
using RPPMAN.Views.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace RPPMAN.Views
{
    /// <summary>
    /// 介護編集Control.xaml の相互作用ロジック
    /// </summary>
    public partial class 介護編集Control : UserControl, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {

        /// <summary>
        /// 記録簿
        /// </summary>
        private readonly 訪問薬剤管理指導記録簿 記録簿 = new 訪問薬剤管理指導記録簿();

        /// <summary>
        /// 計画書
        /// </summary>
        private readonly 管理指導計画書 計画書 = new 管理指導計画書();

        /// <summary>
        /// 報告書
        /// </summary>
        private readonly 医師への報告書 報告書 = new 医師への報告書();

        #region 印刷する可視データ
        /// <summary>
        /// A4縦 横幅(px) 210mm を 96dpi で換算
        /// </summary>
        private const double PageWidth = 793.7;

        /// <summary>
        /// A4縦 寸法(px) 297mm を 96dpi で換算
        /// </summary>
        private const double PageHeight = 1122.52;

        /// <summary>
        /// 印刷用の可視データ
        /// </summary>
        private RPPMAN.Print.介護保険.介護保険ControlBase documentControl;
        #endregion 印刷する可視データ

        /// <summary>
        /// 編集する介護
        /// </summary>
        private RPPMAN.Models.C介護 _介護;

        /// <summary>
        /// 作成日 値 取得
        /// </summary>
        public string 作成日
        {
            get
            {
                // Returns null while no 介護 is set, so the bound field stays empty.
                if (_介護 == null) return null;
                return Util.DateToShortString(_介護.作成日);
            }
            set
            {
                if (_介護 == null) return;
                // A null value is ignored without clearing an earlier error.
                if (value == null) return;
                // 日付の書式チェック
                if (value.Count(c => c == '/') != 2)
                {
                    // The text needs exactly two '/' characters: "1/2" fails here, the error is
                    // stored, and the model keeps its old date.
                    SetError("日時の書式に合致していません", "作成日");
                    return;
                }
                // 日付の検証チェック
                DateTime date;
                // Text with two slashes can still fail to parse, for example when a part is not a
                // number; the model is again left unchanged.
                if (!Util.TryParseShortDate(value, out date))
                {
                    SetError("日時の書式に合致していません", "作成日");
                    return;
                }
                // The error is cleared only once parsing succeeds, just before the model is
                // updated.
                ClearError("作成日");
                _介護.作成日 = date;
            }
        }

        /// <summary>
        /// エラー辞書
        /// </summary>
        private Dictionary<string, string> errors = new Dictionary<string, string>();

        #region プロパティ変更通知
        /// <summary>
        /// プロパティ 変更
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ 変更 通知
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            // The event is raised only when at least one handler is attached.
            if (PropertyChanged != null) PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// エラー
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            // No object-level error is reported; validation messages are kept per property only.
            get { return null; }
        }

        /// <summary>
        /// エラー 取得
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                // A property with a stored message returns that text, and any other property
                // returns null, which WPF treats as valid.
                if (errors.ContainsKey(columnName))
                {
                    return errors[columnName];
                }
                return null;
            }
        }

        /// <summary>
        /// エラー削除
        /// </summary>
        /// <param name="propertyName"></param>
        private void ClearError(string propertyName)
        {
            // Removing a property that has no entry does nothing.
            errors.Remove(propertyName);
        }

        /// <summary>
        /// エラー設定
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="message"></param>
        private void SetError(string message, string propertyName)
        {
            // A second message for the same property replaces the first.
            errors[propertyName] = message;
        }

        #endregion IDataErrorInfo

        /// <summary>
        /// 書式選択肢
        /// </summary>
        private static readonly C選択肢<PrintKind>[] Kind選択肢 = new C選択肢<PrintKind>[]
        {
                new C選択肢<PrintKind>( PrintKind.記録簿, "訪問薬剤管理指導記録簿"),
                new C選択肢<PrintKind>( PrintKind.計画書, "薬学的管理指導計画書"),
                new C選択肢<PrintKind>( PrintKind.報告書, "医師への報告書"),
        };

        /// <summary>
        /// 印刷書式種類
        /// </summary>
        public enum PrintKind
        {
            /// <summary>
            /// The members follow the same order as the entries in Kind選択肢.
            /// </summary>
            記録簿,
            計画書,
            報告書,
        }

        /// <summary>
        /// 拡大率の選択肢
        /// </summary>
        private static readonly C選択肢<double>[] Zoom選択肢 = new C選択肢<double>[]
        {
                new C選択肢<double>(5.00, "500%"),
                new C選択肢<double>(2.00, "200%"),
                new C選択肢<double>(1.50, "150%"),
                new C選択肢<double>(1.00, "100%"),
                new C選択肢<double>(0.75, "75%"),
                new C選択肢<double>(0.50, "50%"),
                new C選択肢<double>(0.25, "25%"),
                new C選択肢<double>(0.10, "10%"),
        };

        public 介護編集Control()
        {
            InitializeComponent();
            // XAML bindings such as 作成日 and IsEdit resolve against this control itself.
            this.DataContext = this;
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {
            this.kindComboBox.ItemsSource = Kind選択肢;
            // Setting SelectedIndex raises kindComboBox_SelectionChanged, which puts 記録簿 into the
            // view.
            this.kindComboBox.SelectedIndex = 0;
            this.zoomComboBox.ItemsSource = Zoom選択肢;
            // Index 3 is the 1.00 entry, so the page starts at 100%.
            this.zoomComboBox.SelectedIndex = 3;
        }

        /// <summary>
        /// 編集可
        /// </summary>
        public bool IsEdit
        {
            // Only 記録簿 is read, but the setter always updates all three controls together, so they
            // agree.
            get { return 記録簿.IsEnabled; }
            set
            {
                記録簿.IsEnabled = value;
                計画書.IsEnabled = value;
                報告書.IsEnabled = value;
                // When editing is turned on, focus moves on from the zoom box to the next element.
                if (value) zoomComboBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                OnPropertyChanged("IsEdit");
            }
        }

        /// <summary>
        /// 介護
        /// </summary>
        public Models.C介護 介護
        {
            get { return _介護; }
            set
            {
                _介護 = value;
                // The value's members are read here, so a null 介護 throws.
                this.記録簿.Data = value.記録簿;
                this.計画書.Data = value.計画書;
                this.報告書.Data = value.報告書;
                // Only 作成日 is announced, because it is the only bound property computed from _介護.
                OnPropertyChanged("作成日");
            }
        }

        /// <summary>
        /// 印刷開始
        /// </summary>
        internal void Print()
        {
            System.Windows.Controls.PrintDialog printDialog = new PrintDialog();
            // If the dialog is cancelled, the view is left untouched.
            if (printDialog.ShowDialog() != true) return;

            // 可視データの参照を外して印刷用に移す
            view.Child = null;
            // A WPF element can have only one parent, so the control must leave view.Child before
            // it is added to the FixedPage.
            var fp = new FixedPage();
            FixedPage.SetLeft(documentControl, 0);
            FixedPage.SetTop(documentControl, 0);
            fp.Children.Add(documentControl);
            // The page size matches the size given to documentControl in
            // kindComboBox_SelectionChanged, so the control fills exactly one A4 page.
            fp.Width = PageWidth;
            fp.Height = PageHeight;

            var pc = new PageContent();
            pc.Child = fp;
            var fd = new FixedDocument();
            fd.Pages.Add(pc);

            var bup = printDialog.PrintTicket;
            // The display text of the selected kind is used as the print job description.
            printDialog.PrintDocument(fd.DocumentPaginator, this.kindComboBox.Text);
            // 可視データを戻す
            fp.Children.Clear();
            view.Child = documentControl;
        }

        /// <summary>
        /// 編集を確定する
        /// </summary>
        internal void CommitEdit()
        {
            // documentControl stays null until a kind has been selected for the first time.
            if (documentControl == null) return;
            documentControl.CommitEdit();
        }

        private void zoomComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateZoom();
        }

        /// <summary>
        /// 拡大率を更新
        /// </summary>
        private void UpdateZoom()
        {
            double zoom = 1.0;
            // A missing selection means 100%. At 150% the border becomes 793.7×1.5 = 1190.55 by
            // 1122.52×1.5 = 1683.78.
            if (this.zoomComboBox.SelectedValue != null) zoom = (double)this.zoomComboBox.SelectedValue;
            border.Width = PageWidth * zoom;
            border.Height = PageHeight * zoom;
        }

        /// <summary>
        /// 処方せん編集
        /// </summary>
        internal void Exec処方せん選択(System.Drawing.Font font)
        {
            var dialog = new Views.Input.処方せん選択Dialog();
            dialog.Font = font;
            // The dialog is filled from the current 介護, and its results are written back only when
            // it closes with OK.
            dialog.LoadFromModel(介護);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                dialog.SaveToModel(介護);
            }
        }

        /// <summary>
        /// 履歴入力
        /// </summary>
        /// <param name="font"></param>
        internal void Exec履歴入力(System.Drawing.Font font)
        {
            var dialog = new 履歴入力Dialog();
            dialog.Font = font;
            // The target is the element holding focus inside documentControl's own focus scope.
            dialog.Target = System.Windows.Input.FocusManager.GetFocusedElement(this.documentControl);
            dialog.ShowDialog();
        }

        private void kindComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Edits in the control that is about to be replaced are committed first.
            CommitEdit();
            switch (Kind)
            {
                case PrintKind.記録簿:
                    documentControl = 記録簿;
                    break;
                case PrintKind.計画書:
                    documentControl = 計画書;
                    break;
                case PrintKind.報告書:
                    documentControl = 報告書;
                    break;
                default:
                    // A value outside the three kinds throws, with the selected value's text as
                    // the message.
                    throw new Exception(this.kindComboBox.SelectedValue?.ToString() ?? "");
            }
            documentControl.Width = PageWidth;
            documentControl.Height = PageHeight;
            // Making the control a focus scope lets Exec履歴入力 find the element focused inside it.
            FocusManager.SetIsFocusScope(documentControl, true);
            view.Child = documentControl;
            // The border is resized to the current zoom for the newly shown control.
            UpdateZoom();
            OnKindChanged(new EventArgs());
        }

        /// <summary>
        /// 表示中の書式種別
        /// </summary>
        public PrintKind Kind
        {
            get
            {
                // The cast and the .Value access assume an item is selected, which holds once the
                // Loaded handler has set SelectedIndex.
                return ((C選択肢<PrintKind>)this.kindComboBox.SelectedItem).Value;
            }
            set
            {
                // Setting SelectedValue raises SelectionChanged, and that handler swaps the shown
                // control.
                this.kindComboBox.SelectedValue = value;
            }
        }

        private void OnKindChanged(EventArgs e)
        {
            // Listeners are told only after the new control is in the view and sized.
            if (KindChanged != null) KindChanged(this, e);
        }

        public event EventHandler KindChanged;
    }
}
