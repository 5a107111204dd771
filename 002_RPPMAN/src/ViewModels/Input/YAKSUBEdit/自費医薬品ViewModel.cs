/*
 * Edits one self-pay medicine through bound string fields, each validated as it is set, and saves
 * it either as a new entry or as an update to the item set in EditingItem. Setting EditingItem
 * copies that item's values into the fields, and leaving it null means add mode. Validation errors
 * raised by the setters fire ErrorsChanged, which re-evaluates whether SaveCommand can run. After
 * a save, Reset clears every field and leaves edit mode, and only then is the result message
 * written to Status.
 */
namespace RPPMAN.ViewModels.Input.YAKSUBEdit
{
    using System.Runtime.CompilerServices;
    using CommunityToolkit.Mvvm.DependencyInjection;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;
    using RPPMAN.Models;

    /// <summary>
    /// 自費医薬品編集ViewModel
    /// </summary>
    public class 自費医薬品ViewModel : ViewModelBase
    {
        private string _名称;
        private string _単価;
        private string _単位数量;
        private string _単位名;
        private string _YJコード;
        private string status;
        private C薬品画像 _薬品画像;
        private bool tabEnabled = true;
        /// <summary>
        /// Null means add mode; a non-null value means the save updates this item instead of adding
        /// a new one.
        /// </summary>
        private ItemViewModel editingItem;

        /// <summary>
        /// 名称
        /// </summary>
        public string 名称
        {
            get => this._名称;
            set
            {
                this.SetProperty(ref this._名称, value);
                this._名称 = value;
                // An empty name, including the one Reset assigns, sets an error and shows the same
                // text in Status.
                if (string.IsNullOrEmpty(this.名称))
                {
                    this.SetError("名称が入力されていません");
                    this.Status = "名称が入力されていません";
                }
                else
                {
                    this.ClearError();
                }
            }
        }

        /// <summary>
        /// 単価
        /// </summary>
        public string 単価
        {
            get => this._単価;
            set
            {
                this.SetProperty(ref this._単価, value);
                // Any text decimal.TryParse rejects, such as "" or "abc", sets an error; "120.5"
                // passes.
                if (!decimal.TryParse(this.単価, out _))
                {
                    this.SetError("単価が数値になっていません");
                    this.Status = "単価が数値になっていません";
                }
                else
                {
                    this.ClearError();
                }
            }
        }

        /// <summary>
        /// 単位数量
        /// </summary>
        public string 単位数量
        {
            get => this._単位数量;
            set
            {
                this.SetProperty(ref this._単位数量, value);
                // Only whole numbers pass: "2" is accepted, while "1.5" or "" sets an error.
                if (!int.TryParse(this.単位数量, out _))
                {
                    this.SetError("単位数量が数値になっていません");
                    this.Status = "単位数量が数値になっていません";
                }
                else
                {
                    this.ClearError();
                }
            }
        }

        /// <summary>
        /// 単位名
        /// </summary>
        public string 単位名
        {
            get => this._単位名;
            set => this.SetProperty(ref this._単位名, value);
        }

        /// <summary>
        /// YJコード
        /// </summary>
        public string YJコード
        {
            get => this._YJコード;
            set => this.SetProperty(ref this._YJコード, value);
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
        /// 薬品画像
        /// </summary>
        public C薬品画像 薬品画像
        {
            get => this._薬品画像;
            set
            {
                this.SetProperty(ref this._薬品画像, value);
                // ImagePath is computed from 薬品画像, so its change must be announced here for
                // bindings to refresh.
                this.OnPropertyChanged(nameof(this.ImagePath));
            }
        }

        /// <summary>
        /// 画像ファイルパス
        /// </summary>
        public string ImagePath => this.薬品画像?.FileName;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 自費医薬品ViewModel(IMessenger messenger)
            : base(messenger)
        {
            this.SaveCommand = new RelayCommand(this.ExecuteSave, this.CanExecuteSave);
            this.SelectImageCommand = new RelayCommand(this.ExecuteSelectImageCommand);

            // Re-evaluates SaveCommand's CanExecute whenever the error set changes, so the button
            // follows validation.
            this.ErrorsChanged += (_, e) =>
            {
                this.NotifyCanExecuteChanged(this.SaveCommand);
            };

            // Runs every setter once so the fields start at their defaults and their validation
            // has already run.
            this.Reset();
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
        /// 装着機器としてセットされている自費医薬品を編集する場合に設定する。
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
                this.SetProperty(ref this.editingItem, value);
                // A null value leaves the fields unchanged; Reset clears them before it sets
                // EditingItem to null.
                if (value is not null)
                {
                    // 自費コードは変更させない
                    this.YJコード = value.Item.manyvol;

                    this.名称 = value.薬品名;
                    this.単価 = value.薬価;
                    // The numeric unit quantity becomes text so it passes through the same
                    // int.TryParse check as typed input.
                    this.単位数量 = value.Item.yakrate.ToString();
                    this.単位名 = value.Item.yakunit;
                }

                // The label reads editingItem, so it must be announced again whenever this
                // property is set.
                this.OnPropertyChanged(nameof(this.SaveCommandLabel));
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

        /// <summary>
        /// 状態をリセットする
        /// </summary>
        public void Reset()
        {
            this.YJコード = "";
            this.名称 = "";
            this.単価 = "";
            this.単位数量 = "1";
            this.単位名 = "";
            this.薬品画像 = null;
            this.EditingItem = null;
        }

        private void ExecuteSelectImageCommand()
        {
            // The candidate images are looked up by the current YJ code, and the image chosen by
            // the selector replaces the current one.
            var models = C薬品画像.FindAllByYJコード(this._YJコード);
            var selector = Ioc.Default.GetService<I薬品画像Selector>();
            this.薬品画像 = selector.Select(models);
        }

        private bool CanExecuteSave()
        {
            // Save is allowed only while HasErrors is false, which keeps the Parse calls below
            // from getting input the setters rejected.
            return !this.HasErrors;
        }

        private void ExecuteSave()
        {
            // Edit mode updates the existing item, and add mode creates a new entry.
            if (this.editingItem is not null)
            {
                this.UpdateItem();
                return;
            }

            this.AddItem();
        }

        private void UpdateItem()
        {
            // Uses the same parse rules as the setters' TryParse checks, relying on those checks
            // to have passed.
            var yen = decimal.Parse(this.単価);
            var improver = int.Parse(this.単位数量);
            this.EditingItem.Item.Update自費医薬品(this.YJコード, this.名称, yen, improver, this.単位名);
            // The chosen image, if any, is copied under the edited item's 医薬品コード.
            this.薬品画像?.CopyToOverride(this.EditingItem.Item.医薬品コード);

            // The name is kept before Reset clears it, so it can still be used in the message.
            var name = this.名称;

            this.Reset();

            // Set after Reset because Reset's empty-name assignment writes an error message to
            // Status, which this line overwrites.
            this.Status = name + "を更新しました";
        }

        private void AddItem()
        {
            var yen = decimal.Parse(this.単価);
            var improver = int.Parse(this.単位数量);
            // The id returned for the new entry is the key the chosen image is copied under.
            var id = Models.YAKMASList.Add自費医薬品(this.YJコード, this.名称, yen, improver, this.単位名);
            this.薬品画像?.CopyToOverride(id);

            var name = this.名称;

            this.Reset();

            // As with updates, the message is written after Reset so Reset's validation text does
            // not replace it.
            this.Status = name + "を追加しました";
        }
    }
}
