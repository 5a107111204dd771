/*
 * Backs the dialog for choosing, creating or editing the patient attached to a prescription being
 * imported. A filtered collection view over 患者ViewModelList supplies the rows and the current
 * selection. Moving the selection sets or clears a validation error, points the embedded
 * 患者編集Control at the chosen patient and refreshes command states. IsEditing switches between
 * browsing and editing, and every command's availability depends on it. LoadFromModel and
 * SaveToModel move the chosen patient into and out of an 受付, and closing is reported through the
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Views;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class 処方せん取込患者選択DialogViewModel : ViewModelBase, I処方せん取込患者選択DialogViewModel, IInputControl<I受付>
    {
        public RPPMAN.Views.受付内容ListControl OwnerControl { get; set; }
        public IPrescriptionCSV PrescriptionFile { get; set; }

        public event EventHandler ValueChanged;
        protected void RaiseValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        public 処方せん取込患者選択DialogViewModel(IMessenger messenger) : base(messenger)
        {
            _患者List = new 患者ViewModelList(Messenger);
            患者新規Command = new RelayCommand(Execute患者新規, CanExecute患者新規);
            患者編集Command = new RelayCommand(Execute患者編集, CanExecute患者編集);
            患者登録Command = new RelayCommand(Execute患者登録, CanExecute患者登録);
            患者中止Command = new RelayCommand(Execute患者中止, CanExecute患者中止);
            CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);
            EditCommand = new RelayCommand(ExecuteEdit, CanExecuteEdit);
            CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);
            editControl.基準日 = DateTime.Today;
            IsEditing = false;

            _患者ListView = System.Windows.Data.CollectionViewSource.GetDefaultView(_患者List);

            // The marker row has no 患者, so selecting it, or nothing, leaves an error on Selected,
            // which keeps the OK close disabled.
            _患者ListView.CurrentChanged += (_, e) =>
            {
                OnPropertyChanged(nameof(Selected));
                ClearError(nameof(Selected));
                if (Selected?.患者 == null)
                {
                    SetError("患者が選択されていません。", nameof(Selected));
                }
                editControl.DataSource = Selected?.患者;
                NotifyCanExecuteChanged(患者編集Command);
                NotifyCanExecuteChanged(EditCommand);
            };
            this.PropertyChanged += (_, e) =>
            {
                // Typing a search term refilters immediately, because Search raises
                // PropertyChanged on every change.
                if (e.PropertyName == nameof(Search))
                {
                    ExecuteSearch();
                }
            };
            this.ErrorsChanged += (_, e) =>
            {
                // The OK close depends on HasErrors, so it is re-evaluated whenever the error set
                // changes.
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            };

        }

        public void Dispose()
        {
        }


        public void LoadFromModel(I受付 model)
        {
            // Setting Search to the patient's name already refilters through the PropertyChanged
            // handler; the explicit ExecuteSearch call covers a model with no patient. Afterwards
            // the first row of the filtered view becomes current.
            if (model.患者 != null)
            {
                Search = List.First(i => i.患者 == model.患者).氏名;
            }
            ExecuteSearch();
            _患者ListView.MoveCurrentToFirst();
        }

        /// <summary>
        /// Writes the selected patient into the model, which is cast to 受付ForEdit.
        /// </summary>
        public void SaveToModel(I受付 model)
        {
            (model as 受付ForEdit).患者 = Selected.患者;
        }


        private string search;
        public string Search
        {
            get => search;
            set
            {
                SetProperty(ref search, value);
            }
        }

        private readonly 患者ViewModelList _患者List;
        public IEnumerable<I患者ViewModel> List => _患者List;
        public I患者マスタ 患者マスタ
        {
            get => _患者List.患者マスタ;
            set => _患者List.患者マスタ = value;
        }

        private readonly System.ComponentModel.ICollectionView _患者ListView;
        public I患者ViewModel Selected
        {
            get => (I患者ViewModel)_患者ListView.CurrentItem;
            set => _患者ListView.MoveCurrentTo(value);
        }

        private readonly 患者編集Control editControl = new 患者編集Control();
        public Control EditControl { get => editControl; }

        private bool isEditing;
        public bool IsEditing
        {
            get => isEditing;
            set
            {
                SetProperty(ref isEditing, value);
                // The editor's IsEdit mirrors this flag, and every command's availability is
                // recomputed from it.
                this.editControl.IsEdit = value;
                NotifyCanExecuteChanged(患者新規Command);
                NotifyCanExecuteChanged(患者編集Command);
                NotifyCanExecuteChanged(患者登録Command);
                NotifyCanExecuteChanged(患者中止Command);
                NotifyCanExecuteChanged(EditCommand);
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            }
        }

        public ICommand 患者新規Command { get; }
        public ICommand 患者編集Command { get; }
        public ICommand 患者登録Command { get; }
        public ICommand 患者中止Command { get; }
        public ICommand EditCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand CloseCommand { get; }

        private void ExecuteSearch(I患者 新規患者 = null)
        {
            // The term is copied once, so the filter uses its value at the time of this call;
            // Selected is still read for each row while filtering.
            string search = Search;
            // Assigning Filter makes the view re-run it over all rows. A row passes if it is not a
            // 患者ViewModel (the trailing marker), if it is the current selection, or if it is the
            // patient just created. Failing those, it passes only when the term is non-empty and
            // matches 氏名 or カナ. An empty term therefore shows just the marker plus the selected or
            // new patient.
            _患者ListView.Filter = (x) =>
            {
                患者ViewModel 患者vm = x as 患者ViewModel;
                if (患者vm == null)
                {
                    return true;
                }
                if (患者vm.ID == Selected?.ID)
                {
                    return true;
                }
                if (新規患者 != null && 新規患者 == 患者vm.患者)
                {
                    return true;
                }
                if (String.IsNullOrEmpty(search))
                {
                    return false;
                }
                if (Util.Contains(患者vm.氏名, search))
                {
                    return true;
                }
                if (Util.Contains(患者vm.カナ, search))
                {
                    return true;
                }
                return false;
            };
        }

        private bool CanExecute患者新規()
        {
            return !IsEditing;
        }
        private void Execute患者新規()
        {
            // AddNew raises a Reset on the list, so the view sees the new patient. Prescription
            // data, when present, is copied into it before editing starts.
            var 患者 = _患者List.AddNew();
            PrescriptionFile?.Copy患者DataTo(患者);
            // Clearing Search refilters without the new patient, so the next call refilters again
            // with it passed in, which keeps it visible under an empty term.
            Search = "";
            ExecuteSearch(患者);
            // Each enumeration of the list yields new wrapper objects, so the new row is found by
            // comparing the wrapped 患者, not the wrapper reference.
            _患者ListView.MoveCurrentTo(_患者ListView.OfType<I患者ViewModel>().First(i => i.患者 == 患者));
            IsEditing = true;
        }


        private bool CanExecute患者編集()
        {
            return !IsEditing && (Selected?.患者 != null);
        }
        private void Execute患者編集()
        {
            IsEditing = true;
        }

        private bool CanExecute患者登録()
        {
            return IsEditing && !患者HasError();
        }
        private void Execute患者登録()
        {
            // ValidateChildren runs the WinForms editor's validation; on failure, editing
            // continues and nothing is saved.
            if (!editControl.ValidateChildren())
            {
                return;
            }
            ((I患者ViewModel)_患者ListView.CurrentItem).患者.Calc依存フィールド();
            _患者List.SaveChanges();
            IsEditing = false;
        }

        private bool CanExecute患者中止()
        {
            return IsEditing;
        }
        private void Execute患者中止()
        {
            // Discards pending changes in the patient master and leaves edit mode.
            _患者List.RejectChanges();
            IsEditing = false;
        }

        private bool CanExecuteEdit()
        {
            // On the marker row, Edit means creating a patient; on any other row, it means editing
            // the selected one.
            if (Selected is 新規患者MarkerViewModel)
            {
                return CanExecute患者新規();
            }
            else
            {
                return CanExecute患者編集();
            }
        }
        private void ExecuteEdit()
        {
            if (Selected is 新規患者MarkerViewModel)
            {
                Execute患者新規();
            }
            else
            {
                Execute患者編集();
            }
        }

        private bool CanExecuteCancel()
        {
            // Cancel first abandons an edit in progress; only outside edit mode does it close the
            // dialog with a false result.
            if (IsEditing)
            {
                return CanExecute患者中止();
            }
            else
            {
                return CanExecuteClose(false);
            }
        }
        private void ExecuteCancel()
        {
            if (IsEditing)
            {
                Execute患者中止();
            }
            else
            {
                ExecuteClose(false);
            }
        }

        private bool CanExecuteClose(bool dialogResult)
        {
            // Closing is blocked while editing. Otherwise a false result is always allowed, and a
            // true result needs no outstanding errors.
            if (isEditing)
            {
                return false;
            }
            else if (!dialogResult)
            {
                return true;
            }
            else
            {
                return !HasErrors;
            }
        }
        private void ExecuteClose(bool dialogResult)
        {
            Messenger.Send(new DialogResultMessage(dialogResult), Token);
        }


        private bool 患者HasError()
        {
            return false;
        }
    }
}
