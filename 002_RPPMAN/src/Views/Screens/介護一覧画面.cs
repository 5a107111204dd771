/*
 * Shows one patient's care records: a grid listing each record by creation date and, beside it,
 * the hosted 介護編集Control editing the selected record. The 患者 setter loads the list and puts the
 * patient as the only item of c患者BindingSource; 介護ListBindingSource follows that item's 介護List,
 * and each change of its current item is pushed to the editor. IsEdit switches between browsing
 * and editing; leaving edit mode goes through SaveConfirm, which saves, reloads or cancels.
 * Function keys are rebuilt by GetFunctionKeys from the mode and the current row, and F5 to F7
 * choose the editor's print kind.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;
using System;
using System.Windows.Forms;

namespace RPPMAN.Views.Screens
{
    public partial class 介護一覧画面 : RPPScreenBase
    {
        /// <summary>
        /// Style for the grid's add row: a copy of the grid's default cell style with a light
        /// yellow background, whose font is resized on FontChanged.
        /// </summary>
        private DataGridViewCellStyle m_介護追加行CellStyle;
        /// <summary>
        /// Patient last given to the 患者 setter; null until then.
        /// </summary>
        private C患者? m_患者 = null;

        public 介護一覧画面()
        {
            InitializeComponent();
            var uiStyle = new UIStyle(this);
            // Ties the UIStyle's lifetime to this screen.
            this.Disposed += delegate { uiStyle.Dispose(); };
            m_介護追加行CellStyle = new DataGridViewCellStyle(介護ListDataGridView.DefaultCellStyle);
            m_介護追加行CellStyle.BackColor = System.Drawing.Color.LightYellow;

            // Both labels bind to 生年月日 and cast the value to DateTime; this one shows the short
            // date, the next the age as of today. With "##", an age of 45 gives "(45歳)" and an age
            // of 0 gives "(歳)".
            生年月日Label1.DataBindings["Text"].Format += delegate (object? _, ConvertEventArgs e)
            {
                e.Value = Util.DateToShortString((DateTime)e.Value!);
            };
            年齢Label1.DataBindings["Text"].Format += delegate (object? _, ConvertEventArgs e)
            {
                e.Value = string.Format("({0:##}歳)",
                    Util.CalcAge((DateTime)e.Value!, DateTime.Today));
            };

            介護編集Control1.KindChanged += 介護編集Control1_KindChanged;
            // F5 starts checked, the same key KindChanged checks for 記録簿.
            FunctionKeyCheck(FunctionKeyType.F5);
        }

        /// <summary>
        /// Keeps the checked function key in step with the editor's print kind; any other kind
        /// throws.
        /// </summary>
        private void 介護編集Control1_KindChanged(object? sender, EventArgs e)
        {
            switch (介護編集Control1.Kind)
            {
                case 介護編集Control.PrintKind.記録簿:
                    FunctionKeyCheck(FunctionKeyType.F5);
                    break;
                case 介護編集Control.PrintKind.計画書:
                    FunctionKeyCheck(FunctionKeyType.F6);
                    break;
                case 介護編集Control.PrintKind.報告書:
                    FunctionKeyCheck(FunctionKeyType.F7);
                    break;
                default:
                    throw new NotImplementedException(介護編集Control1.Kind.ToString());
            }
        }

        internal override void Shown()
        {
            // Runs the false branch of IsEdit, so SaveConfirm reloads or asks to save before
            // browsing starts.
            IsEdit = false;
        }

        /// <summary>
        /// The getter reads the editor's state. Setting true locks the grid and hides its add row.
        /// Setting false returns early without any change if SaveConfirm is cancelled, so the
        /// screen stays in edit mode.
        /// </summary>
        private bool IsEdit
        {
            get { return 介護編集Control1.IsEdit; }
            set
            {
                if (value)
                {
                    介護ListDataGridView.Enabled = false;
                    介護ListDataGridView.AllowUserToAddRows = false;
                    介護編集Control1.IsEdit = true;
                }
                else
                {
                    // Count before SaveConfirm, so a drop shows that Load removed an unsaved
                    // draft: for example 4 rows before and 3 after moves the current cell to the
                    // last row.
                    int n = 介護ListBindingSource.Count;
                    if (!SaveConfirm())
                        return;
                    介護編集Control1.IsEdit = false;
                    介護ListDataGridView.Enabled = true;
                    介護ListDataGridView.AllowUserToAddRows = true;
                    介護ListDataGridView.Focus();
                    if (介護ListBindingSource.Count < n)//下書きが削除された場合
                    {
                        //一行で構成されるDataGridViewは、表示位置をセットしても空白が表示されてしまうので最終行に移動しておく
                        介護ListDataGridView.CurrentCell = 介護ListDataGridView[0, 介護ListDataGridView.RowCount - 1];
                    }
                }
                // Rebuilds the keys so they match the new mode.
                UpdateFunctionKeys();
            }
        }

        /// <summary>
        /// Commits the editor's pending input first so HasChanges sees it. An unchanged list is
        /// reloaded, which discards drafts. Returns false only on Cancel, or on an unexpected
        /// dialog result after the assert.
        /// </summary>
        private bool SaveConfirm()
        {
            介護編集Control1.CommitEdit();
            var 介護List = (c患者BindingSource[0] as I患者).介護List();
            if (!介護List.HasChanges())
            {
                介護List.Load();
                return true;
            }

            switch (RPPMessageBox.Show("介護データが変更されています。保存しますか？", "", MessageBoxButtons.YesNoCancel))
            {
                case DialogResult.Yes:
                    介護List.Save();
                    return true;
                case DialogResult.No:
                    介護List.Load();
                    return true;
                case DialogResult.Cancel:
                    return false;
                default:
                    Logger.Assert(false);
                    return false;
            }
        }

        /// <summary>
        /// F5 to F7 are added in both modes. In edit mode F1, F2 and F12 belong to the editor; in
        /// browse mode delete, print and their shortcuts are added only when the current row is an
        /// existing record.
        /// </summary>
        override protected FunctionKeys GetFunctionKeys()
        {
            FunctionKeys fk = base.GetFunctionKeys();

            //記録簿　F5
            fk.AddFunction(FunctionKeyType.F5, "記録簿", delegate
            {
                介護編集Control1.Kind = 介護編集Control.PrintKind.記録簿;
            });

            //計画書　F6
            fk.AddFunction(FunctionKeyType.F6, "計画書", delegate
            {
                介護編集Control1.Kind = 介護編集Control.PrintKind.計画書;
            });

            //報告書　F7
            fk.AddFunction(FunctionKeyType.F7, "報告書", delegate
            {
                介護編集Control1.Kind = 介護編集Control.PrintKind.報告書;
            });

            //処方せん選択
            //介護編集Control1.Exec処方せん選択()関数で使っているFontしかみない。
            if (IsEdit)
            {
                fk.AddFunction(FunctionKeyType.F1, "処方せん選択", Exec処方せん選択);
                fk.AddFunction(FunctionKeyType.F2, "履歴入力", Exec履歴入力);

                //編集終了　F12
                fk.AddFunction(FunctionKeyType.F12, "戻る", Exec編集終了);

                SetStatusText("編集終了:Ctrl+Q");
            }
            else
            {
                // True only when the current row exists and is not the add row.
                bool b = false;//下書き無しか？
                DataGridViewRow? dr = 介護ListDataGridView.CurrentRow;
                //列見出し押下時はnullになる
                //2011/01/20 見出しのDataGridViewRowは取得できるRowIndexが-1になるのでIsNewRow,nullでも新規のみ削除しない
                if (dr != null && !dr.IsNewRow)
                    b = true;

                //新規　F1
                fk.AddFunction(FunctionKeyType.F1, "新規", Exec新規);

                //編集　F2
                fk.AddFunction(FunctionKeyType.F2, "編集", Exec編集);

                if (b)
                {
                    //削除　F4
                    fk.AddFunction(FunctionKeyType.F4, "削除", Exec削除);
                    //印刷実行　F8
                    fk.AddFunction(FunctionKeyType.F8, "印刷実行", Exec印刷実行);
                }

                //閉じる　F12
                fk.AddFunction(FunctionKeyType.F12, "閉じる", Exec閉じる);

                SetStatusText("印刷:Ctrl+P----新規日付:Ctrl+A----削除日付:Ctrl+D/DEL----患者一覧に戻る:Ctrl+Q");

                //Ctrl+A ショートカットキー
                fk.AddShortcut(this.Exec新規, Keys.A | Keys.Control, Keys.Insert);

                if (b)
                {
                    //Ctrl+P ショートカットキー
                    fk.AddShortcut(this.Exec印刷実行, Keys.P | Keys.Control);
                    //Ctrl+Del ショートカットキー
                    fk.AddShortcut(this.Exec削除, Keys.D | Keys.Control, Keys.Delete);
                }
            }

            return fk;
        }

        /// <summary>
        /// Loads the list from its store before binding. Clear then Add keeps the patient as the
        /// single item at index 0, which SaveConfirm and Exec新規 read. The last record is then
        /// selected, e.g. position 4 of 5.
        /// </summary>
        public C患者 患者
        {
            set
            {
                m_患者 = value;
                m_患者.介護List.Load();
                c患者BindingSource.Clear();
                c患者BindingSource.Add(m_患者);
                介護ListBindingSource.Position = 介護ListBindingSource.Count - 1;
            }
        }

        private void 介護ListDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only in browse mode.
            if (!IsEdit)
                Exec編集();
        }

        private void 介護ListDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the editor and Delete deletes; marking the key handled stops the grid's
            // own handling, such as Enter moving to the next row.
            if (e.KeyCode == Keys.Return)
            {
                Exec編集();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Delete)
            {
                Exec削除();
                e.Handled = true;
            }
        }

        //DataGridView_CellFormatting
        private void 介護ListDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A MinValue date shows "エラー", and CellErrorTextNeeded flags the same cell; other
            // dates use the short form.
            if (e.Value is DateTime)
            {
                if ((DateTime)e.Value == DateTime.MinValue)
                {
                    e.Value = "エラー";
                }
                else
                {
                    e.Value = Util.DateToShortString((DateTime)e.Value);
                }
            }

            // The add row always shows the placeholder and the yellow style, whatever its value.
            if (介護ListDataGridView.Rows[e.RowIndex].IsNewRow)
            {
                e.Value = " ･･/･･/･･";
                e.CellStyle = m_介護追加行CellStyle;
            }
        }

        //DataGridView_CellErrorTextNeeded
        private void 介護ListDataGridView_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            DataGridViewCell cell = dgv[e.ColumnIndex, e.RowIndex];
            // The add row gets no error text.
            if (dgv.Rows[e.RowIndex].IsNewRow) return;

            if (cell.Value is DateTime && (DateTime)cell.Value == DateTime.MinValue)
            {
                e.ErrorText = "作成日データ異常";
            }
        }

        private void Exec閉じる()
        {
            Logger.Assert(!IsEdit);
            Close();
        }

        private void Exec処方せん選択()
        {
            // The screen's Font is passed so the editor's dialogs match it.
            介護編集Control1.Exec処方せん選択(this.Font);
        }

        private void Exec履歴入力()
        {
            介護編集Control1.Exec履歴入力(this.Font);
        }

        private void Exec編集終了()
        {
            Logger.Assert(IsEdit);
            IsEdit = false;
        }

        /// <summary>
        /// With no current row or on the add row this creates a new record instead of editing.
        /// </summary>
        private void Exec編集()
        {
            Logger.Assert(!IsEdit);
            DataGridViewRow? dr = 介護ListDataGridView.CurrentRow;
            if (dr == null || dr.IsNewRow)
                Exec新規();
            else
                IsEdit = true;
        }

        private void Exec削除()
        {
            Logger.Assert(!IsEdit);
            if (介護ListDataGridView.CurrentRow == null || 介護ListDataGridView.CurrentRow.IsNewRow) return;//来ないはず
            // The confirmation names the record by its 作成日.
            C介護 介護 = 介護ListBindingSource.Current as C介護;
            if (RPPMessageBox.Show(string.Format("{0}のデータを削除しますがよろしいですか?", Util.DateToShortString(介護.作成日)), "削除確認", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // The patient is taken before Delete is called, and its list is then saved to persist
            // the deletion.
            var i患者 = 介護.患者;
            介護.Delete();
            i患者.介護List().Save();
        }

        private void Exec新規()
        {
            Logger.Assert(!IsEdit);
            // Cancels any pending edit on the grid's currency manager, such as a started add row,
            // before a record is created.
            BindingContext[介護ListDataGridView.DataSource!, 介護ListDataGridView.DataMember].CancelCurrentEdit();
            // With records present, a new one is copied from the current record, or from the last
            // one when the current is null or a C新規介護 draft. With none, the patient creates one
            // while binding is suspended.
            if (介護ListBindingSource.Count > 0)
            {
                var 介護 = 介護ListBindingSource.Current as C介護;
                if (介護 == null || 介護 is C新規介護)
                {
                    介護 = 介護ListBindingSource[介護ListBindingSource.Count - 1] as C介護;
                }
                介護.同一内容で新規作成();
            }
            else
            {
                介護ListBindingSource.SuspendBinding();
                (c患者BindingSource[0] as I患者).New介護();
                介護ListBindingSource.ResumeBinding();
            }
            介護ListDataGridView.Focus();
            // Selects the last item, where the new record is expected to be, then enters edit
            // mode.
            介護ListBindingSource.Position = 介護ListBindingSource.Count - 1;
            IsEdit = true;
        }

        private void Exec印刷実行()
        {
            Logger.Assert(!IsEdit);
            介護編集Control1.Print();
        }

        private void 介護ListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The editor gets null when the current item is not a C介護.
            介護編集Control1.介護 = 介護ListBindingSource.Current as C介護;
        }

        private void 介護一覧画面_FontChanged(object sender, EventArgs e)
        {
            // Rebuilds the add row font at the screen's new size.
            m_介護追加行CellStyle.Font = Util.CreateFont(m_介護追加行CellStyle.Font!, this.Font.Size);
        }

        /// <summary>
        /// Row index last seen by CurrentCellChanged; it limits key rebuilds to row changes, so
        /// moving from column 0 to 1 on row 2 rebuilds nothing.
        /// </summary>
        private int _currentRowIndex;
        private void 介護ListDataGridView_CurrentCellChanged(object sender, EventArgs e)
        {
            // Skipped until the screen has a MainForm and while there is no current cell.
            if (this.MainForm == null) return;
            if (介護ListDataGridView.CurrentCell == null) return;
            if (_currentRowIndex == 介護ListDataGridView.CurrentCell.RowIndex) return;
            UpdateFunctionKeys();
            _currentRowIndex = 介護ListDataGridView.CurrentCell.RowIndex;
        }

        private void c患者BindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            // Binding errors on the patient are shown in the error dialog.
            ErrorDialog.Show(e.Exception!);
        }

        private void 介護ListBindingSource_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            // Binding errors on the record list are shown the same way.
            ErrorDialog.Show(e.Exception!);
        }
    }
}
