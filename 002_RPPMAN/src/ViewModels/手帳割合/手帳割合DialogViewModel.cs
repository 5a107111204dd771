/*
 * Builds a per-month table of reception counts (手帳あり, 対象 and total) and the resulting rate, each
 * counted over the three months before the row's month. ItemListViewModel finds the earliest
 * parseable stmday in RPPSTMHIST and creates one ItemViewModel per month, from the following month
 * through the current one. It then computes them on a background task, newest first. Each row
 * shows "-" until its Calc stores a result and raises change notifications. The dialog view model
 * wraps the list in a collection view and offers commands that open a separate dialog and close
 * this one.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views;
using static RPPMAN.Models.RPPCFG;
using static RPPMAN.ModelInterfaces.ConfigExtension;
using RPPMAN.ViewModels.Input;

namespace RPPMAN.ViewModels.手帳割合
{
    /// <summary>
    /// <see cref="後発医薬品使用割合の集計Dialog"/> ビューモデル
    /// </summary>
    public class 手帳割合DialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Default collection view over the row list, so bound controls see rows in ascending month
        /// order.
        /// </summary>
        public ICollectionView Items { get; private set; }

        readonly Func<I後発品割合Errors> create後発品割合Errors;
        readonly ItemListViewModel items;

        public RelayCommand CalcByTermCommand { get; }
        public RelayCommand CloseCommand { get; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 手帳割合DialogViewModel(IMessenger messenger, Func<I後発品割合Errors> create後発品割合Errors) : base(messenger)
        {
            this.create後発品割合Errors = create後発品割合Errors;

            this.items = new ItemListViewModel(this.Messenger);
            this.Items = CollectionViewSource.GetDefaultView(this.items);

            this.CalcByTermCommand = new RelayCommand(ExecuteCalcByTermCommand);
            this.CloseCommand = new RelayCommand(ExecuteCloseCommand);
        }
        private void ExecuteCalcByTermCommand()
        {
            // The dialog is disposed as soon as ShowDialog returns; its font takes the point size
            // from Instance.FontSizeInPoint().
            using (後発医薬品使用割合Dialog dialog = new 後発医薬品使用割合Dialog(this.create後発品割合Errors))
            {
                dialog.Font = new Font(FontFamily.GenericSansSerif, Instance.FontSizeInPoint(), FontStyle.Regular);
                dialog.ShowDialog();
            }
        }

        private void ExecuteCloseCommand() => Messenger.Send(new DialogResultMessage(false), this.Token);
    }
    public class ItemViewModel : ViewModelBase
    {
        private readonly DateTime targetMonth;
        private RPPMAN.Models.C手帳あり割合.Result result;

        public ItemViewModel(DateTime targetMonth, IMessenger messenger) : base(messenger)
        {
            this.targetMonth = targetMonth;
        }

        public string 年月
        {
            get
            {
                var culture = Util.Get和暦Culture();
                // Era name, year in era and month come from the culture returned by
                // Util.Get和暦Culture; the year and month strings are right-aligned to width 2, so a
                // month of 5 shows as " 5".
                return $"{this.targetMonth.ToString("%g", culture)}{this.targetMonth.ToString("%y", culture),2:##}年{this.targetMonth.ToString("%M", culture),2:##}月";
            }
        }
        /// <summary>
        /// Called on a background task from ItemListViewModel; replaces the result and raises
        /// change notifications for every property that reads it.
        /// </summary>
        public void Calc()
        {
            this.result = Models.C手帳あり割合.Create(this.BeginDate, this.EndDate).Calc();
            this.OnPropertyChanged(nameof(this.手帳あり受付回数));
            this.OnPropertyChanged(nameof(this.対象受付回数));
            this.OnPropertyChanged(nameof(this.全受付回数));
            this.OnPropertyChanged(nameof(this.手帳あり割合));
            this.OnPropertyChanged(nameof(this.IsWarn));
        }

        /// <summary>
        /// The counting window is the three months before the target month: for a target of 1
        /// April, BeginDate is 1 January and EndDate is 31 March.
        /// </summary>
        private DateTime BeginDate => this.targetMonth.AddMonths(-3);
        private DateTime EndDate => this.targetMonth.AddDays(-1);

        public string 手帳あり受付回数 => this.result == null ? @"-" : $"{this.result.手帳あり回数:####0}";
        public string 対象受付回数 => this.result == null ? @"-" : $"{this.result.対象回数:####0}";
        public string 全受付回数 => this.result == null ? @"-" : $"{this.result.全受付回数:####0}";
        /// <summary>
        /// Rate is floored to four decimals before percent formatting, so 0.56789 becomes 0.5678
        /// and shows as 56.78%; a NaN rate shows "-".
        /// </summary>
        public string 手帳あり割合 => this.result == null || double.IsNaN(this.result.Rate) ? @"-" : $"{Math.Floor(this.result.Rate * 10000) / 10000:##0.00%}";
        /// <summary>
        /// Warns at 50% or below; a NaN rate compares false and so never warns.
        /// </summary>
        public bool IsWarn => this.result != null && this.result.Rate <= 0.5;
    }

    public class ItemListViewModel : ViewModelBase, IEnumerable<ItemViewModel>, INotifyCollectionChanged
    {
        private readonly List<ItemViewModel> list = new List<ItemViewModel>();

        public ItemListViewModel(IMessenger messenger) : base(messenger)
        {
            // begin is the first day of the current month; end adds one minute, so the loop's
            // month <= end test still includes the current month.
            DateTime begin = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            DateTime end = begin.AddMinutes(1);

            // Takes the earliest stmday that Util.TryParseShortDate accepts, skipping values it
            // rejects; if none parses, the list stays empty and nothing is calculated.
            DateTime beginTarget = DateTime.MinValue;
            using (OleDbConnection con = new OleDbConnection(Properties.Settings.Default.ReceptConnectionString))
            using (OleDbCommand cmd = new OleDbCommand(@"SELECT stmday FROM RPPSTMHIST WHERE stmday IS NOT NULL ORDER BY stmday asc", con))
            {
                con.Open();
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        if (Util.TryParseShortDate(reader.GetString(0), out beginTarget))
                            break;
                }
            }
            if (beginTarget == DateTime.MinValue)
                return;

            // Rows run from the month after the earliest stmday up to the current month; an
            // earliest stmday in January gives rows from February onward.
            for (DateTime month = new DateTime(beginTarget.Year, beginTarget.Month, 1).AddMonths(1); month <= end; month = month.AddMonths(1))
                this.list.Add(new ItemViewModel(month, this.Messenger));
            Task.Run(() => this.Calc());
        }
        private void Calc()
        {
            // The explicit generic argument selects LINQ's Enumerable.Reverse, which leaves the
            // list's order intact while rows are computed newest month first.
            foreach (ItemViewModel item in this.list.Reverse<ItemViewModel>())
                item.Calc();
        }

        public IEnumerator<ItemViewModel> GetEnumerator() => this.list.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e) => this.CollectionChanged?.Invoke(this, e);
    }
}
