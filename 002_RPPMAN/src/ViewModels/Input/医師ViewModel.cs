/*
 * Wraps MEDDOC doctor rows as editable view models and exposes them as a bindable list.
 * 医師ViewModel reads and writes row columns directly, and its setters raise change notifications
 * and validation errors. 医師ViewModelList enumerates the table given to Load, builds a new wrapper
 * per row on each pass and always ends with a new-doctor marker. Load must come before AddNew,
 * SaveChanges, RejectChanges and Delete, which use the table without a null check.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace RPPMAN.ViewModels.Input
{
    public class 医師ViewModel : ViewModelBase, I医師ViewModel
    {
        private readonly IMEDDOCRow row;
        public 医師ViewModel(IMEDDOCRow row, IMessenger messenger) : base(messenger)
        {
            this.row = row;
            // Passing each stored value back through its setter leaves the row unchanged but runs
            // validation, so a blank kana or name, like the empty strings AddNew writes, is
            // flagged as soon as the wrapper exists.
            this.フリガナ = フリガナ;
            this.医師名 = 医師名;
        }

        public IMEDDOCRow Row { get { return row; } }
        public int 医療機関ID => row.medcod;
        public string ID => row.doccod.ToString();
        public string フリガナ
        {
            get
            {
                return row.docank;
            }

            set
            {
                // The row is written only when the value differs, but the notification and
                // revalidation run on every assignment; an empty or whitespace value ends with the
                // 入力されていません error.
                if (row.docank != value) row.docank = value;
                OnPropertyChanged("フリガナ");
                ClearError("フリガナ");
                if (string.IsNullOrWhiteSpace(value)) this.SetError("入力されていません", "フリガナ");
            }
        }
        public string 医師名
        {
            get
            {
                return row.docknj;
            }

            set
            {
                if (row.docknj != value) row.docknj = value;
                OnPropertyChanged("医師名");
                ClearError("医師名");
                if (string.IsNullOrWhiteSpace(value)) this.SetError("入力されていません", "医師名");
            }
        }

        public string 診療科コード
        {
            get
            {
                return row.診療科コード;
            }

            set
            {
                if (row.診療科コード != value) row.診療科コード = value;
                OnPropertyChanged("診療科コード");
            }
        }

        public string 診療科名
        {
            get
            {
                return row.診療科名;
            }

            set
            {
                if (row.診療科名 != value) row.診療科名 = value;
                OnPropertyChanged("診療科名");
            }
        }

        public bool IsDeleted
        {
            // A null deleted_at means the row is live; deleting stamps the local time instead of
            // removing the row.
            get => !row.Isdeleted_atNull();
            set
            {
                if (value)
                    Row.deleted_at = DateTime.Now;
                else
                    Row.Setdeleted_atNull();
                OnPropertyChanged(nameof(IsDeleted));
            }
        }

        /// <summary>
        /// Equality and hash follow the wrapped row, so the new wrappers built by each enumeration
        /// match earlier ones for the same row.
        /// </summary>
        public override int GetHashCode() => row.GetHashCode();
        public override bool Equals(object obj) => row.Equals((obj as 医師ViewModel)?.Row);
    }

    public class 医師ViewModelList : ViewModelBase, IEnumerable<I医師ViewModel>, INotifyCollectionChanged
    {
        private IMEDDOCDataTable mEDDOC;
        public 医師ViewModelList(IMessenger messenger) : base(messenger)
        {
        }

        public void Load(IMEDDOCDataTable mEDDOC)
        {
            this.mEDDOC = mEDDOC;
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public 医師ViewModel AddNew(int medcod)
        {
            // ID comes from the table-wide counter, while doccod is numbered within the given
            // medcod; names start empty and deleted_at null, so the row is live.
            IMEDDOCRow newRow = mEDDOC.NewMEDDOCRow();
            newRow.ID = mEDDOC.GetNextID();
            newRow.medcod = medcod;
            newRow.doccod = mEDDOC.GetNextDoccod(medcod);
            newRow.docank = "";
            newRow.docknj = "";
            newRow.Setdeleted_atNull();

            mEDDOC.AddMEDDOCRow(newRow);
            医師ViewModel viewModel = new(newRow, Messenger);
            // Count - 1 is the new row's index, which sits just before the marker that enumeration
            // appends last.
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, viewModel, mEDDOC.Count - 1));
            return viewModel;
        }

        public void SaveChanges()
        {
            using (MEDDOCTableAdapter tableAdapter = new MEDDOCTableAdapter())
            {
                tableAdapter.Update(mEDDOC as ReceptDataSet.MEDDOCDataTable);
            }
        }

        public void RejectChanges()
        {
            // A Reset makes the default view rebuild, so its current position is captured first
            // and reapplied after the table reverts.
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(this);
            int currentPosition = collectionView.CurrentPosition;
            mEDDOC.RejectChanges();
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            collectionView.MoveCurrentToPosition(currentPosition);
        }

        public void Delete(医師ViewModel 医師)
        {
            // Marks the row deleted and at once pushes the table through a new adapter, which
            // sends every pending change in the table, not only this deletion.
            医師.IsDeleted = true;
            using (MEDDOCTableAdapter tableAdapter = new MEDDOCTableAdapter())
            {
                tableAdapter.Update(mEDDOC as ReceptDataSet.MEDDOCDataTable);
            }
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }


        public IEnumerator<I医師ViewModel> GetEnumerator()
        {
            if (mEDDOC != null)
            {
                foreach (IMEDDOCRow row in (IEnumerable<IMEDDOCRow>)mEDDOC)
                {
                    yield return new 医師ViewModel(row, Messenger);
                }
            }
            // The marker is yielded even when no table is loaded, so an unloaded list has exactly
            // one entry.
            yield return new 新規医師MarkerViewModel(Messenger);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();


        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }

}
