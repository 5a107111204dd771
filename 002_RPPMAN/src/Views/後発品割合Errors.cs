/*
 * Collects error entries in memory, each holding a drug name, a dispensing date, a knpplus value
 * and a message. When any exist, it shows them in a WPF dialog that is bound to this collector.
 */
using System;
using System.Collections.Generic;
using RPPMAN.Models;
using System.Windows;

namespace RPPMAN.Views
{
    public class 後発品割合Errors : I後発品割合Errors
    {
        public IEnumerable<Item> Items => items;
        readonly List<Item> items = new List<Item>();
        public void Add(string 薬品名, DateTime 調剤日, string knpplus, string message)
        {
            items.Add(new Item(薬品名, 調剤日, knpplus, message));
        }
        public void Show()
        {
            // With no entries, Show returns without opening a dialog, so callers can call it every
            // time.
            if (items.Count == 0)
            {
                return;
            }
            // Dispatcher.Invoke runs the modal dialog synchronously on the UI thread. Show can
            // therefore be called from a worker thread and blocks until the dialog closes.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var dialog = new 後発品割合ErrorsDialog()
                {
                    DataContext = this,
                };
                dialog.ShowDialog();
            }));
        }
        public class Item
        {
            public Item(string 薬品名, DateTime 調剤日, string knpplus, string message)
            {
                this.薬品名 = 薬品名;
                // The date is stored already formatted as a string, using Util.DateToShortString.
                this.調剤日 = Util.DateToShortString(調剤日);
                Knpplus = knpplus;
                Message = message;
            }
            public string 薬品名 { get; }
            public string 調剤日 { get; }
            public string Knpplus { get; }
            public string Message { get; }
        }
    }
}
