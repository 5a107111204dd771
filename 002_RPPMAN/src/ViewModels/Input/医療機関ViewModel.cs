/*
 * Wraps MEDMAS medical-institution rows as editable view models and lists them for binding, like
 * the doctor list but with no delete operation. Setters write changed values into the row, notify,
 * and rerun field validators. Kana and name must be non-blank, telephone and fax follow a digit
 * pattern, prefecture and fee-table codes must map to defined enum values, and the institution
 * code must be seven digits. The list holds the table passed to Load, appends a new-institution
 * marker after the rows on each enumeration, and raises CollectionChanged on load, add and revert.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Enums;
using RPPMAN.ReceptDataSetInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace RPPMAN.ViewModels.Input
{
    public class 医療機関ViewModel : ViewModelBase, I医療機関ViewModel
    {
        private readonly IMEDMASRow row;

        public 医療機関ViewModel(IMEDMASRow row, IMessenger messenger) : base(messenger)
        {
            this.row = row;
            // Running stored values back through their setters validates an existing row at once;
            // a row from AddNew is all blank, so it starts with errors on フリガナ and 医療機関名 only,
            // since the other validators accept empty strings.
            this.フリガナ = フリガナ;
            this.医療機関名 = 医療機関名;
            this.住所1 = 住所1;
            this.住所2 = 住所2;
            this.電話番号 = 電話番号;
            this.FAX番号 = FAX番号;
            this.メモ = メモ;
            this.都道府県 = 都道府県;
            this.点数表 = 点数表;
            this.コード = コード;
        }

        public IMEDMASRow Row { get { return row; } }
        public string ID => row.medcod.ToString();
        public string フリガナ
        {
            get
            {
                return row.medank;
            }

            set
            {
                if (row.medank != value) row.medank = value;
                OnPropertyChanged("フリガナ");
                ClearError("フリガナ");
                if (string.IsNullOrWhiteSpace(value)) this.SetError("入力されていません", "フリガナ");
            }
        }
        public string 医療機関名
        {
            get
            {
                return row.medknj;
            }

            set
            {
                if (row.medknj != value) row.medknj = value;
                OnPropertyChanged("医療機関名");
                ClearError("医療機関名");
                if (string.IsNullOrWhiteSpace(value)) this.SetError("入力されていません", "医療機関名");
            }
        }
        public string 郵便番号
        {
            get => row.郵便番号;

            set
            {
                if (row.郵便番号 != value) row.郵便番号 = value;
                OnPropertyChanged("郵便番号");
            }
        }

        public string 住所1
        {
            get
            {
                return row.medad1;
            }

            set
            {
                if (row.medad1 != value) row.medad1 = value;
                OnPropertyChanged("住所1");
            }
        }
        public string 住所2
        {
            get
            {
                return row.medad2;
            }

            set
            {
                if (row.medad2 != value) row.medad2 = value;
                OnPropertyChanged("住所2");
            }
        }
        public string 電話番号
        {
            get
            {
                return row.telnum;
            }

            set
            {
                if (row.telnum != value) row.telnum = value;
                OnPropertyChanged("電話番号");
                ClearError("電話番号");
                // The row keeps the value even when validation fails, so an invalid number is
                // stored and flagged rather than refused.
                if (!IsValidTel(value)) this.SetError("電話番号の書式に合致しません", "電話番号");
            }
        }
        public string FAX番号
        {
            get
            {
                return row.faxnum;
            }

            set
            {
                if (row.faxnum != value) row.faxnum = value;
                OnPropertyChanged("FAX番号");
                ClearError("FAX番号");
                if (!IsValidTel(value)) this.SetError("電話番号の書式に合致しません", "FAX番号");
            }
        }
        public string メモ
        {
            get { return row.medmem; }
            set
            {
                if (row.medmem != value) row.medmem = value;
                OnPropertyChanged("メモ");
            }
        }

        public string 都道府県
        {
            get
            {
                return row.prefcode;
            }

            set
            {
                if (row.prefcode != value) row.prefcode = value;
                OnPropertyChanged("都道府県");
                ClearError("都道府県");
                if (!IsValid都道府県(value)) this.SetError("正しく入力されていません", "都道府県");
            }
        }

        public string 点数表
        {
            get
            {
                return row.kindcode;
            }

            set
            {
                if (row.kindcode != value) row.kindcode = value;
                OnPropertyChanged("点数表");
                ClearError("点数表");
                if (!IsValid点数表(value)) this.SetError("正しく入力されていません", "点数表");

            }
        }

        public string コード
        {
            get
            {
                return row.orgcode;
            }

            set
            {
                if (row.orgcode != value) row.orgcode = value;
                OnPropertyChanged("コード");
                ClearError("コード");
                if (!IsValid医療機関コード(value)) this.SetError("正しく入力されていません", "コード");
            }
        }

        /// <summary>
        /// Equality follows the wrapped row, so wrappers rebuilt on each enumeration compare equal
        /// for the same row.
        /// </summary>
        public override int GetHashCode() => row.GetHashCode();
        public override bool Equals(object obj) => row.Equals((obj as 医療機関ViewModel)?.Row);

        /// <summary>
        /// Null or empty counts as valid. Otherwise the text needs three consecutive digits
        /// somewhere and may hold only digits, hyphens and parentheses: 03-1234-5678 passes, 12-34
        /// fails for lack of three digits in a row, and 090 1234 fails on the space.
        /// </summary>
        private static bool IsValidTel(string str)
        {
            if (string.IsNullOrEmpty(str)) return true;
            if (!Regex.IsMatch(str, @"\d{3}")) return false;
            return Regex.IsMatch(str, @"^[\d\-\(\)]+$");
        }

        /// <summary>
        /// Empty is valid; otherwise the text needs at least two characters and must parse to a
        /// defined 都道府県コード value, and 99 is accepted even when undefined. So 1 is rejected for its
        /// length, while 01 parses to 1 and passes only if 1 is defined.
        /// </summary>
        private static bool IsValid都道府県(string str)
        {
            if (string.IsNullOrEmpty(str)) return true;
            if (str.Length < 2) return false;

            if (!int.TryParse(str, out int value)) return false;
            Enums.都道府県コード code = (Enums.都道府県コード)value;
            if (!Enum.IsDefined(typeof(Enums.都道府県コード), code))
            {
                if (str != "99") return false;
            }
            return true;
        }

        /// <summary>
        /// Empty is valid; otherwise the text must parse to a defined 点数表コード value, with no length
        /// rule, so 1 and 01 are treated alike.
        /// </summary>
        private static bool IsValid点数表(string str)
        {
            if (string.IsNullOrEmpty(str)) return true;

            if (!int.TryParse(str, out int value)) return false;
            Enums.点数表コード code = (Enums.点数表コード)value;
            if (!Enum.IsDefined(typeof(Enums.点数表コード), code)) return false;
            return true;
        }

        /// <summary>
        /// Empty is valid; otherwise exactly seven digits are required, so 1234567 passes while six
        /// or eight digits fail.
        /// </summary>
        private static bool IsValid医療機関コード(string str)
        {
            if (string.IsNullOrEmpty(str)) return true;
            return Regex.IsMatch(str, @"^\d{7}$");
        }
    }

    public class 医療機関ViewModelList : ViewModelBase, IEnumerable<I医療機関ViewModel>, INotifyCollectionChanged
    {
        private IMEDMASDataTable mEDMAS;
        public 医療機関ViewModelList(IMessenger messenger) : base(messenger)
        {
        }

        public void Load(IMEDMASDataTable mEDMAS)
        {
            this.mEDMAS = mEDMAS;
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public 医療機関ViewModel AddNew()
        {
            // The typed AddMEDMASRow creates and adds the row in one call, taking the next medcod
            // followed by eleven empty strings.
            医療機関ViewModel viewModel = new(mEDMAS.AddMEDMASRow(mEDMAS.GetNextMedcod(),
                "", "", "", "", "", "", "", "", "", "", ""), Messenger);
            // Count - 1 indexes the new row, which sits just before the marker.
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, viewModel, mEDMAS.Count - 1));
            return viewModel;
        }

        public void SaveChanges()
        {
            // Pushes all pending table changes through an adapter that is disposed afterwards.
            using (MEDMASTableAdapter tableAdapter = new MEDMASTableAdapter())
            {
                tableAdapter.Update(mEDMAS as ReceptDataSet.MEDMASDataTable);
            }
        }


        public void RejectChanges()
        {
            // The default view's current position is saved before the revert and reapplied after
            // it, because a Reset rebuilds the view.
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(this);
            int currentPosition = collectionView.CurrentPosition;
            mEDMAS.RejectChanges();
            RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            collectionView.MoveCurrentToPosition(currentPosition);
        }

        public IEnumerator<I医療機関ViewModel> GetEnumerator()
        {
            if (mEDMAS != null)
            {
                foreach (IMEDMASRow row in (IEnumerable<IMEDMASRow>)mEDMAS)
                {
                    yield return new 医療機関ViewModel(row, Messenger);
                }
            }
            // Yielded even when no table is loaded.
            yield return new 新規医療機関MarkerViewModel(Messenger);
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();


        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }

}
