/*
 * Drives the dialog that lists returned receipts for one dispensing month and lets the user import
 * a return file or delete an entry. The month starts at the newest month stored in ReturnReceipt.
 * The list is re-queried when a month is chosen in the calendar, when a file is loaded and when a
 * row is deleted. Each listed row is built from a joined ReturnReceipt/PATMAS record and loads its
 * own reasons. File picking and closing are requested through the messenger with the view model's
 * token.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models;
using RPPMAN.Properties;
using RPPMAN.Records;
using RPPMAN.Views;

namespace RPPMAN.ViewModels.Input.ReturnReceipt
{
    public class ReturnReceiptDialogViewModel : ViewModelBase, IReturnReceiptDialogViewModel
    {
        public ReturnReceiptDialogViewModel(IMessenger messenger) : base(messenger)
        {
            LoadCommand = new RelayCommand(ExecuteLoad);
            CloseCommand = new RelayCommand(ExecuteClose);
            DeleteCommand = new RelayCommand(ExecuteDelete, CanExecuteDelete);
            調剤年月 = GetNewest調剤年月();
            // The 調剤年月 setter does not query, so the list is fetched explicitly once the starting
            // month is known.
            FetchList();
        }

        public ICommand CloseCommand { get; }
        public ICommand LoadCommand { get; }
        public ICommand DeleteCommand { get; }

        private DateTime _調剤年月;
        public DateTime 調剤年月
        {
            get => _調剤年月;
            set
            {
                SetProperty(ref _調剤年月, value);
            }
        }

        private bool is調剤年月Open;
        public bool Is調剤年月Open
        {
            get => is調剤年月Open;
            set
            {
                SetProperty(ref is調剤年月Open, value);
                if (value)
                {
                    // Opening the picker starts it in year view, so the user picks a month rather
                    // than a day.
                    調剤年月CalendarMode = CalendarMode.Year;
                }
            }
        }

        private CalendarMode calendarMode;
        public CalendarMode 調剤年月CalendarMode
        {
            get => calendarMode;
            set
            {
                SetProperty(ref calendarMode, value);
                // Drilling down from year view to month view means a month was chosen, so the
                // popup closes and the list is reloaded for that month.
                if (value == CalendarMode.Month)
                {
                    Is調剤年月Open = false;
                    FetchList();
                }
            }
        }

        private readonly ObservableCollection<IReturnReceiptViewModel> returnReceiptList = new ObservableCollection<IReturnReceiptViewModel>();
        public System.Collections.Generic.IEnumerable<IReturnReceiptViewModel> ReturnReceiptList { get => returnReceiptList; }

        private IReturnReceiptViewModel selectedItem;
        public IReturnReceiptViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                SetProperty(ref selectedItem, value);
                // Delete is enabled only while a row is selected, so its state is refreshed on
                // every selection change.
                NotifyCanExecuteChanged(DeleteCommand);
            }
        }

        private string statusText;
        public string StatusText
        {
            get => statusText;
            private set => SetProperty(ref statusText, value);
        }

        private void ExecuteLoad()
        {
            // Clearing first removes the message from an earlier load, so a cancelled pick leaves
            // no stale status.
            StatusText = "";
            SelectLoadFileMessage message = new SelectLoadFileMessage();
            // The receiver of this message fills FileName; null means no file was chosen, and
            // nothing is loaded.
            Messenger.Send(message, Token);
            if (message.FileName == null)
            {
                return;
            }
            ReturnReceiptFile file = new ReturnReceiptFile();
            file.LoadFromFile(message.FileName);
            file.SaveToDB();
            // Switching to the file's month makes the freshly saved receipts the ones listed.
            調剤年月 = file.調剤年月;
            FetchList();
            StatusText = "返戻レセプトファイルを読み込みました";
        }
        private void ExecuteClose()
        {
            Messenger.Send(new DialogResultMessage(false), Token);
        }

        private void ExecuteDelete()
        {
            DialogResult result = RPPMessageBox.Show($"{selectedItem.氏名}:{selectedItem.調剤年月}の返戻データを削除しますがよろしいですか?", "削除確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }
            using (var connection = new System.Data.OleDb.OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                // Reason rows are removed before their receipt so that none remain keyed to a
                // deleted ID. OleDb binds the ? placeholders by position, not by parameter name.
                using (var command = new System.Data.OleDb.OleDbCommand("DELETE FROM ReturnReason WHERE ReturnReceiptID = ?", connection))
                {
                    command.Parameters.AddWithValue("@ReturnReceiptID", selectedItem.ID);
                    command.ExecuteNonQuery();
                }
                using (var command = new System.Data.OleDb.OleDbCommand("DELETE FROM ReturnReceipt WHERE ID = ?", connection))
                {
                    command.Parameters.AddWithValue("@ID", selectedItem.ID);
                    command.ExecuteNonQuery();
                }
            }
            FetchList();
        }
        private bool CanExecuteDelete()
        {
            return selectedItem != null;
        }

        private DateTime GetNewest調剤年月()
        {
            string query = @"
                SELECT TOP 1 調剤年月 FROM ReturnReceipt
                ORDER BY 調剤年月 DESC
            ";
            using (var connection = new System.Data.OleDb.OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                using (var command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    object result = command.ExecuteScalar();
                    if (result == null || Convert.IsDBNull(result))
                    {
                        // With no stored receipts, the dialog opens on the first day of the
                        // current month.
                        return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    }
                    else
                    {
                        return Convert.ToDateTime(result);
                    }
                }
            }
        }

        private void FetchList()
        {
            // The collection is emptied first so the bound list shows only rows for the current
            // 調剤年月.
            returnReceiptList.Clear();
            // The left join keeps receipts whose 患者ID has no PATMAS row; for those rows the
            // patient name column reads as null.
            string query = @"
                SELECT * FROM  ReturnReceipt
                LEFT JOIN PATMAS ON ReturnReceipt.患者ID = PATMAS.patcod
                WHERE 調剤年月 = ?
            ";
            using (var connection = new System.Data.OleDb.OleDbConnection(Settings.Default.ReceptConnectionString))
            {
                connection.Open();
                using (var command = new System.Data.OleDb.OleDbCommand(query, connection))
                {
                    command.Parameters.AddWithValue("@調剤年月", 調剤年月);
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each row's view model opens its own connection to load its reasons while
                        // this reader is still open.
                        var item = new ReturnReceiptViewModel(reader);
                        returnReceiptList.Add(item);
                    }
                }
            }
        }
    }
}
