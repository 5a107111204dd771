/*
 * Builds a tree of dispensing-act master entries that are valid on a chosen date, for display.
 * Setting Date rebuilds Items. The roots are masters whose 調剤行為種類1 is 薬剤管理指導料親フラグ and whose 注加算.連番
 * is 0, and each node's children come recursively from Get子List for the same date.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models;

namespace RPPMAN.ViewModels.Debug
{
    public class 薬学管理料ControlViewModel : ViewModelBase
    {
        public 薬学管理料ControlViewModel(IMessenger messenger) : base(messenger)
        {
            // Assigning the property rather than the field runs CalcItems, so Items is filled as
            // soon as the object exists.
            Date = DateTime.Today;
        }

        private DateTime date;
        public DateTime Date
        {
            get => date;
            set
            {
                // The field must be stored before CalcItems runs, because CalcItem reads Date when
                // it fetches children.
                SetProperty(ref date, value);
                CalcItems(value);
            }
        }

        private List<TreeItem> items;
        public List<TreeItem> Items
        {
            get => items;
        }

        private void CalcItems(DateTime date)
        {
            List<TreeItem> newItems = new List<TreeItem>();
            foreach (C調剤行為マスター master in C調剤行為マスター.GetList(date))
            {
                if (master.調剤行為種類1 == Enums.調剤行為種類1コード.薬剤管理指導料親フラグ && master.注加算.連番 == 0)
                {
                    newItems.Add(CalcItem(master));
                }
            }
            // Items has no setter, so the whole new list is swapped in and change notification is
            // raised by name.
            SetProperty(ref items, newItems, nameof(Items));
        }

        private TreeItem CalcItem(C調剤行為マスター master)
        {
            TreeItem treeItem = new TreeItem(master);
            foreach(C調剤行為マスター child in master.Get子List(Date))
            {
                treeItem.Children.Add(CalcItem(child));
            }
            return treeItem;
        }


        public class TreeItem
        {
            private C調剤行為マスター master;

            public TreeItem(C調剤行為マスター master)
            {
                this.master = master;
                this.Children = new List<TreeItem>();
            }

            public string Text
            {
                get => $"{master.注加算.コード} {master.注加算.連番} {master.漢字名称}";
            }
            public List<TreeItem> Children { get; }
        }
    }
}
