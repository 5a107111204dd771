/*
 * Edits one special-equipment entry made of a name, a unit, an image path and a master chosen from
 * a filtered list. Saving adds a new entry through the chosen master, or updates the existing item
 * when EditingItem is set. Each input setter revalidates its own field, errors feed HasErrors, and
 * ErrorsChanged re-queries SaveCommand so the button follows validity. Typing into SearchMaster
 * restarts a one-shot timer whose callback runs UpdateFilter on the UI thread, so the list is
 * refiltered only after a short pause. After a save, Reset clears every input and the status line
 * reports the result.
 */
namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Data;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;
    using Microsoft.Win32;

    /// <summary>
    /// 特定器材編集用ViewModel
    /// </summary>
    public class 特定器材ViewModel : ViewModelBase
    {
        /// <summary>
        /// Built with the callback-only Timer constructor, so it has no due time and no period and
        /// fires only after SearchMaster calls Change.
        /// </summary>
        private readonly Timer filterTimer;
        private string _名称;
        private string _単位;
        private string imagePath;
        private string searchMaster;
        private string status;
        private bool isMasterOpen;
        private bool tabEnabled = true;
        private ItemViewModel editingItem;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 特定器材ViewModel(
            IMessenger messenger)
            : base(messenger)
        {
            this.SaveCommand = new RelayCommand(this.ExecuteSaveCommand, this.CanExecuteSaveCommand);
            this.SelectImageCommand = new RelayCommand(this.ExecuteSelectImageCommand);

            this.Masters = new ListCollectionView(new 特定器材MasterListViewModel());
            // Hides every master until UpdateFilter installs the search predicate, which Reset
            // does at the end of construction.
            this.Masters.Filter = _ => false;
            // Every selection change revalidates, so the "no master selected" error always tracks
            // the list's current item.
            this.Masters.CurrentChanged += (_, e) =>
            {
                this.ValidateCurrentMaster();
            };

            TimerCallback timerCallback = _ =>
            {
                // The timer callback runs on a thread-pool thread; Invoke runs UpdateFilter on the
                // UI thread, which owns the collection view and the bound properties.
                Application.Current.Dispatcher.Invoke(this.UpdateFilter);
            };
            this.filterTimer = new Timer(timerCallback);

            this.ErrorsChanged += (_, e) =>
            {
                // Keeps SaveCommand's enabled state in step with validation, because
                // CanExecuteSaveCommand reads HasErrors.
                this.NotifyCanExecuteChanged(this.SaveCommand);
            };

            // Records errors for the empty initial state before any input. Reset then assigns ""
            // over the null fields, which validates again and installs the search filter.
            this.Validate名称();
            this.Validate単位();
            this.ValidateCurrentMaster();
            this.Reset();
        }

        private void UpdateFilter()
        {
            // Only a non-empty search opens the list; an empty search does not close it here.
            if (!string.IsNullOrEmpty(this.SearchMaster))
            {
                this.IsMasterOpen = true;
            }

            // Assigning a new Filter refreshes the view and replaces any single-item filter set by
            // EditingItem. IsMatch reads SearchMaster each time it filters, not a copied value.
            this.Masters.Filter = x => ((特定器材MasterViewModel)x)?.IsMatch(this.SearchMaster) ?? false;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string 名称
        {
            get => this._名称;
            set
            {
                // An equal value returns early, so there is no revalidation and no notification.
                if (this._名称 == value)
                {
                    return;
                }

                this._名称 = value;
                // Validation runs before the change notification, so errors are already current
                // when bindings read the new value.
                this.Validate名称();
                this.OnPropertyChanged(nameof(this.名称));
            }
        }

        /// <summary>
        /// 単位
        /// </summary>
        public string 単位
        {
            get => this._単位;
            set
            {
                if (this._単位 == value)
                {
                    return;
                }

                this._単位 = value;
                this.Validate単位();
                this.OnPropertyChanged(nameof(this.単位));
            }
        }

        /// <summary>
        /// 画像ファイルパス
        /// </summary>
        public string ImagePath
        {
            get => this.imagePath;
            set => this.SetProperty(ref this.imagePath, value);
        }

        /// <summary>
        /// Masters
        /// </summary>
        public ICollectionView Masters { get; private set; }

        /// <summary>
        /// CurrentMaster
        /// </summary>
        public 特定器材MasterViewModel CurrentMaster
        {
            // There is no backing field; the view's current item is the selection, so
            // CurrentChanged is the only change signal.
            get => (特定器材MasterViewModel)this.Masters.CurrentItem;
            set => this.Masters.MoveCurrentTo(value);
        }

        /// <summary>
        /// CurrentMaster変更可能か?
        /// </summary>
        public bool IsMasterSelectionEnabled => this.EditingItem is null;

        /// <summary>
        /// 特定器材マスター選択時の検索文字列
        /// </summary>
        public string SearchMaster
        {
            get => this.searchMaster;
            set
            {
                if (this.searchMaster == value)
                {
                    return;
                }

                this.searchMaster = value;
                // Each change restarts a 55 ms countdown with an infinite period, so the timer
                // fires once. Rapid typing therefore gives a single refilter, 55 ms after the last
                // change.
                this.filterTimer.Change(55, Timeout.Infinite);
                this.OnPropertyChanged(nameof(this.SearchMaster));
            }
        }

        /// <summary>
        /// ステータス文
        /// </summary>
        public string Status
        {
            get => this.status;
            set => this.SetProperty(ref this.status, value);
        }

        /// <summary>
        /// マスター一覧表示
        /// </summary>
        public bool IsMasterOpen
        {
            get => this.isMasterOpen;
            set => this.SetProperty(ref this.isMasterOpen, value);
        }

        /// <summary>
        /// SelectImageCommand
        /// </summary>
        public RelayCommand SelectImageCommand { get; private set; }

        /// <summary>
        /// SaveCommand
        /// </summary>
        public RelayCommand SaveCommand { get; private set; }

        /// <summary>
        /// SaveCommandのラベル
        /// </summary>
        public string SaveCommandLabel => this.editingItem is null ? "追加" : "保存";

        /// <summary>
        /// 編集モード中か?
        /// </summary>
        /// <remarks>
        /// <para>
        /// 装着機器としてセットされている特定器材を編集する場合に設定する。
        /// </para>
        /// <para>
        /// 編集解除時にはNullに設定する。
        /// </para>
        /// </remarks>
        public ItemViewModel EditingItem
        {
            get => this.editingItem;
            set
            {
                // The return value of SetProperty is ignored, so the code below runs on every
                // assignment, including one that repeats the current value.
                this.SetProperty(ref this.editingItem, value);
                if (value is not null)
                {
                    // Searches the unfiltered SourceCollection, since the current filter may hide
                    // the master whose Code equals the edited item's code.
                    var selected = this.Masters.SourceCollection
                        .OfType<特定器材MasterViewModel>()
                        .FirstOrDefault(x => x.Code == value.Item.Code);
                    // With no matching master, the filter and selection stay as they were, but the
                    // name, unit and image are still copied into the inputs.
                    if (selected is not null)
                    {
                        // 編集対象の薬品名だけに絞る
                        // そして自動で選択する
                        this.Masters.Filter = x => x == selected;
                        this.CurrentMaster = selected;
                    }

                    this.名称 = value.薬品名;
                    this.単位 = value.Item.yakunit;
                    this.ImagePath = value.Item.image_path;
                }

                // The save label and the master lock both depend on EditingItem, so they are
                // re-announced on every assignment, including when it is cleared.
                this.OnPropertyChanged(nameof(this.SaveCommandLabel));
                this.OnPropertyChanged(nameof(this.IsMasterSelectionEnabled));
            }
        }

        /// <summary>
        /// Tab使用可能か?
        /// </summary>
        public bool TabEnabled
        {
            get => this.tabEnabled;
            set => this.SetProperty(ref this.tabEnabled, value);
        }

        private bool CanExecuteSaveCommand()
        {
            // HasErrors covers the 名称, 単位 and CurrentMaster errors recorded by the Validate
            // methods.
            return !this.HasErrors;
        }

        private void ExecuteSelectImageCommand()
        {
            var dialog = new OpenFileDialog();
            // The dialog opens on the YAKIMG_NOW folder built from the data directory; the filter
            // allows png, jpg, bmp and gif files.
            dialog.InitialDirectory = Util.GetDataDirectory() + "YAKIMG_NOW";
            dialog.Filter = "画像ファイル(*.png,*.jpg,*.bmp,*.gif)|*.png;*.jpg;*.bmp;*.gif";
            // ShowDialog returns a nullable bool, so only true changes ImagePath; a cancel keeps
            // the previous path.
            if (dialog.ShowDialog() == true)
            {
                this.ImagePath = dialog.FileName;
            }
        }

        private void ExecuteSaveCommand()
        {
            // A non-null EditingItem means update mode; otherwise the inputs become a new entry.
            if (this.editingItem is not null)
            {
                this.UpdateItem();
                return;
            }

            this.AddItem();
        }

        private void UpdateItem()
        {
            this.EditingItem.Item.Update特定器材(
                this.名称,
                this.単位,
                this.ImagePath);

            // The name is captured before Reset empties 名称.
            var name = this.名称;

            this.Reset();

            // Status is set after Reset, so the success text replaces the validation messages that
            // Reset's setters write.
            this.Status = name + "を更新しました。";
        }

        private void AddItem()
        {
            // The enabled command requires no errors, and a null CurrentMaster records an error,
            // so a master is selected whenever the save runs through the enabled command.
            this.CurrentMaster.AddToYAKSUB(
                this.名称,
                this.単位,
                this.ImagePath);

            var name = this.名称;

            this.Reset();

            this.Status = name + "を追加しました";
        }

        /// <summary>
        /// Clears the text fields, which revalidate and write Status, then clears the selection,
        /// empties the search (restarting the timer) and leaves edit mode.
        /// </summary>
        private void Reset()
        {
            this.名称 = "";
            this.単位 = "";
            this.CurrentMaster = null;
            this.SearchMaster = "";
            this.ImagePath = null;
            this.EditingItem = null;

            // Refilters immediately instead of waiting for the timer, and replaces the single-item
            // filter that edit mode may have installed.
            this.UpdateFilter();
        }

        private void Validate名称()
        {
            this.ClearError(nameof(this.名称));
            // Null and empty both fail; a value of only spaces passes.
            if (string.IsNullOrEmpty(this.名称))
            {
                this.SetError("名称が入力されていません", nameof(this.名称));
                // Each Validate method overwrites Status, so the line shows the most recent
                // failure.
                this.Status = "名称が入力されていません";
            }
        }

        private void Validate単位()
        {
            this.ClearError(nameof(this.単位));
            if (string.IsNullOrEmpty(this.単位))
            {
                this.SetError("単位が入力されていません", nameof(this.単位));
                this.Status = "単位が入力されていません";
            }
        }

        private void ValidateCurrentMaster()
        {
            this.ClearError(nameof(this.CurrentMaster));
            // CurrentItem is null when nothing is selected, including after Reset assigns null.
            if (this.CurrentMaster is null)
            {
                this.SetError("マスターが選択されていません", nameof(this.CurrentMaster));
                this.Status = "マスターが選択されていません";
            }
        }
    }
}
