/*
 * Shared base for the prescription, dispensing-line and remarks row view models. Each subclass
 * supplies Parsed and may override Selected, the edit action and its availability. Per-property
 * warnings sit beside the errors inherited from ViewModelBase. ToolTip shows the first error, or
 * else the first warning, and is re-announced whenever HasErrors or HasWarnings is announced.
 */
namespace RPPMAN.ViewModels.Input.処方せん取込
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Input;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;

    /// <summary>
    /// 処方せん・調剤行・備考ViewModelの基底クラス
    /// </summary>
    public abstract class 処方せんItemViewModelBase : ViewModelBase, I処方せんItemViewModel
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public 処方せんItemViewModelBase(
            IMessenger messenger)
            : base(messenger)
        {
            this.EditCommand = new RelayCommand(this.ExecuteEdit, this.CanExecuteEdit);

            // Subclasses announce HasErrors after validating, and this handler turns that into a
            // ToolTip refresh.
            this.PropertyChanged += (_, e) =>
            {
                // エラーまたは警告が変わったらToolTipを再計算する
                if (e.PropertyName is nameof(this.HasErrors)
                    or nameof(this.HasWarnings))
                {
                    this.OnPropertyChanged(nameof(this.ToolTip));
                }
            };
        }

        /// <summary>
        /// パース結果
        /// </summary>
        public abstract string Parsed { get; }

#pragma warning disable SA1600 // Elements should be documented

        public virtual string Selected => "";

        public bool IsCommand => false;

        public ICommand EditCommand { get; private set; }

#pragma warning restore SA1600 // Elements should be documented

        protected virtual void ExecuteEdit()
        {
        }

        protected virtual bool CanExecuteEdit()
        {
            return true;
        }

        /// <summary>
        /// Keyed by property name, so there is one warning per property and a later SetWarning for
        /// the same name replaces the message.
        /// </summary>
        private readonly Dictionary<string, string> warnings = new Dictionary<string, string>();

        /// <summary>
        /// パースに失敗した旨の警告を登録する
        /// </summary>
        protected void SetWarning(string message, [CallerMemberName] string propertyName = "")
        {
            this.warnings[propertyName] = message;
            // HasWarnings is announced even if it did not change, which in turn refreshes ToolTip
            // through the constructor's handler.
            this.OnPropertyChanged(nameof(this.HasWarnings));
        }

        /// <summary>
        /// 警告を解除する
        /// </summary>
        protected void ClearWarning([CallerMemberName] string propertyName = "")
        {
            // Removing an absent key does nothing, but the notification is still raised.
            this.warnings.Remove(propertyName);
            this.OnPropertyChanged(nameof(this.HasWarnings));
        }

        public virtual bool HasWarnings => this.warnings.Any();

        public virtual string ToolTip
        {
            get
            {
                var error = this.GetFirstError();
                // An error takes precedence over any warning.
                return error is not null ? error : this.FirstWarningMessage;
            }
        }

        /// <summary>
        /// On an empty dictionary FirstOrDefault yields a default pair whose Value is null, so
        /// ToolTip is null when there is no error and no warning.
        /// </summary>
        private string FirstWarningMessage =>
            this.warnings.FirstOrDefault().Value;
    }
}
