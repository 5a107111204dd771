/*
 * Exposes a YAKMASList to WPF bindings as a sequence of ItemViewModel rows. Any ListChanged event
 * of the list becomes a Reset notification, so a bound view re-reads the whole list instead of
 * applying single changes. The rows are not stored: each enumeration wraps every list item in a
 * new ItemViewModel, so row objects are not kept from one refresh to the next.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using RPPMAN.Models;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    public class ItemListViewModel : ViewModelBase, IEnumerable<ItemViewModel>,
        INotifyCollectionChanged
    {
        private readonly YAKMASList list;

        public ItemListViewModel(YAKMASList list, IMessenger messenger) : base(messenger)
        {
            this.list = list;
            list.ListChanged += List_ListChanged;
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public IEnumerator<ItemViewModel> GetEnumerator()
        {
            foreach (var x in list)
                yield return new ItemViewModel(x, Messenger);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
