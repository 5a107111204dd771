/*
 * Presents the patients of an 患者マスタ as a live sequence for WPF views, always ending with a
 * 新規患者MarkerViewModel entry. Each enumeration wraps the master's current Items in new 患者ViewModel
 * objects. Replacing the master, adding a patient and rejecting changes each raise a Reset so
 * bound views re-read the whole sequence.
 */
using System.Collections;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class 患者ViewModelList : ViewModelBase, IEnumerable<I患者ViewModel>, System.Collections.Specialized.INotifyCollectionChanged
    {
        public 患者ViewModelList(IMessenger messenger) : base(messenger)
        {
        }


        private I患者マスタ _患者マスタ;
        public I患者マスタ 患者マスタ
        {
            get => _患者マスタ;
            set
            {
                SetProperty(ref _患者マスタ, value);
                // Replacing the master changes every row, so bound views are told to re-enumerate.
                RaiseCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }

        public IEnumerator<I患者ViewModel> GetEnumerator()
        {
            if (_患者マスタ != null)
            {
                foreach (var 患者 in _患者マスタ.Items)
                {
                    yield return new 患者ViewModel(患者);
                }
            }
            // The marker is yielded even with no master, so an empty list still offers a row for
            // creating a patient.
            yield return new 新規患者MarkerViewModel();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        public I患者 AddNew()
        {
            var 患者 = _患者マスタ.AddNew();
            // The Reset makes bound views re-enumerate, so they include the added patient.
            RaiseCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            return 患者;
        }

        public void SaveChanges()
        {
            // Saving raises no Reset, so views keep their current rows.
            _患者マスタ.SaveChanges();
        }
        public void RejectChanges()
        {
            _患者マスタ.RejectChanges();
            // After rejecting, views are reset so they re-read the master's rows.
            RaiseCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }
}
