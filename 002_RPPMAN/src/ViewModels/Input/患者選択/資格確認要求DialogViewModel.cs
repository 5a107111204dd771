/*
 * Backs the dialog where the user reviews and edits the search data for a
 * qualification-confirmation request. Assigning SearchInfo copies its fields into editable string
 * and bool properties. The setters of the four required fields re-raise ValidationError and
 * refresh the OK close. On an accepted close, the edited values are parsed and written back into
 * the same SearchInfo object, and then a dialog result is sent through the messenger.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.資格確認;

namespace RPPMAN.ViewModels.Input.患者選択
{
    public class 資格確認要求DialogViewModel : ViewModelBase, I資格確認要求DialogViewModel
    {
        public 資格確認要求DialogViewModel(IMessenger messenger) : base(messenger)
        {
            CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);
            CancelCommand = new RelayCommand(ExecuteCancel, CanExecuteCancel);
            要求種別 = 要求種別.資格確認;
            // The request-type selector starts hidden, with 資格確認 chosen.
            要求種別Visible = false;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Fixed choices for 要求種別, each paired with its display label.
        /// </summary>
        private readonly C選択肢<要求種別>[] _要求種別List = new C選択肢<要求種別>[]
        {
            new C選択肢<要求種別>(要求種別.資格確認, "資格確認"),
            new C選択肢<要求種別>(要求種別.薬剤情報, "薬剤情報取得"),
            new C選択肢<要求種別>(要求種別.薬剤診療情報, "薬剤情報・診療情報取得"),
        };

        public IEnumerable<C選択肢<要求種別>> 要求種別List => _要求種別List;

        private 要求種別 _要求種別;
        public 要求種別 要求種別
        {
            get => _要求種別;
            set => SetProperty(ref _要求種別, value);
        }

        private bool _要求種別Visible;
        public bool 要求種別Visible
        {
            get => _要求種別Visible;
            set => SetProperty(ref _要求種別Visible, value);
        }

        private QualificationConfirmSearchInfo searchInfo;
        public QualificationConfirmSearchInfo SearchInfo
        {
            get => searchInfo;
            set
            {
                SetProperty(ref searchInfo, value);
                // value must not be null, since its fields are read directly. Dates become short
                // strings, and the consent flag becomes true only for 提供同意.
                資格確認日 = Util.DateToShortString(value.QualificationConfirmationDate);
                保険者番号 = value.InsurerNumber;
                記号 = value.InsuredCardSymbol;
                番号 = value.InsuredIdentificationNumber;
                枝番 = value.InsuredBranchNumber;
                生年月日 = Util.DateToShortString(value.Birthdate);
                限度額適用認定証提供同意 = (value.LimitApplicationCertificateRelatedConsFlg == 限度額適用認定証同意フラグ.提供同意);
            }
        }

        private string _資格確認日;
        public string 資格確認日
        {
            get => _資格確認日;
            set
            {
                SetProperty(ref this._資格確認日, value);
                // Only 資格確認日, 保険者番号, 番号 and 生年月日 feed ValidationError, so only their setters
                // refresh it and the OK close; 記号 and 枝番 are optional.
                OnPropertyChanged(nameof(ValidationError));
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            }
        }
        private string _保険者番号;
        public string 保険者番号
        {
            get => _保険者番号;
            set
            {
                SetProperty(ref this._保険者番号, value);
                OnPropertyChanged(nameof(ValidationError));
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            }

        }
        private string _記号;
        public string 記号
        {
            get => _記号;
            set => SetProperty(ref this._記号, value);
        }
        private string _番号;
        public string 番号
        {
            get => _番号;
            set
            {
                SetProperty(ref this._番号, value);
                OnPropertyChanged(nameof(ValidationError));
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            }
        }
        private string _枝番;
        public string 枝番
        {
            get => _枝番;
            set => SetProperty(ref this._枝番, value);

        }
        private string _生年月日;
        public string 生年月日
        {
            get => _生年月日;
            set
            {
                SetProperty(ref this._生年月日, value);
                OnPropertyChanged(nameof(ValidationError));
                this.NotifyCanExecuteChanged<bool>(CloseCommand);
            }
        }
        private bool _限度額適用認定証提供同意;
        public bool 限度額適用認定証提供同意
        {
            get => _限度額適用認定証提供同意;
            set => SetProperty(ref this._限度額適用認定証提供同意, value);
        }

        public System.Windows.Input.ICommand CloseCommand { get; }

        public System.Windows.Input.ICommand CancelCommand { get; }

        /// <summary>
        /// Returns the message for the first failing check, in this order: confirmation date blank
        /// or unparsable, insurer number blank, card number blank, birth date blank or unparsable.
        /// A null result means every check passed and OK may close.
        /// </summary>
        public string ValidationError
        {
            get
            {
                if (String.IsNullOrWhiteSpace(資格確認日))
                {
                    return "資格確認日が入力されていません";
                }
                else if (!Util.TryParseShortDate(資格確認日, out _))
                {
                    return "資格確認日が正しく入力されていません";
                }
                else if (String.IsNullOrWhiteSpace(保険者番号))
                {
                    return "保険者番号が入力されていません";
                }
                else if (String.IsNullOrWhiteSpace(番号))
                {
                    return "被保険者証の番号が入力されていません";
                }
                else if (String.IsNullOrWhiteSpace(生年月日))
                {
                    return "生年月日が入力されていません";
                }
                else if (!Util.TryParseShortDate(生年月日, out _))
                {
                    return "生年月日の正しく入力されていません";
                }
                else
                {
                    return null;
                }
            }
        }

        private bool CanExecuteClose(bool dialogResult)
        {
            // Cancelling is always allowed; accepting needs a null ValidationError.
            if (!dialogResult)
            {
                return true;
            }
            else
            {
                return (ValidationError == null);
            }
        }

        private void ExecuteClose(bool dialogResult)
        {
            if (dialogResult)
            {
                // Parsing here relies on ValidationError having accepted both date strings before
                // OK could run.
                SearchInfo.QualificationConfirmationDate = Util.ParseShortDate(資格確認日);
                string 保険者番号 = this.保険者番号;
                // Left-pads with spaces to 8 characters; for example, "1234" becomes "    1234". A
                // value of 8 or more characters is written unchanged.
                while (保険者番号.Length < 8)
                {
                    保険者番号 = " " + 保険者番号;
                }
                SearchInfo.InsurerNumber = 保険者番号;
                SearchInfo.InsuredCardSymbol = 記号;
                SearchInfo.InsuredIdentificationNumber = 番号;
                SearchInfo.InsuredBranchNumber = 枝番;
                SearchInfo.Birthdate = Util.ParseShortDate(生年月日);
                // An unchecked box maps to 提供同意なし.
                SearchInfo.LimitApplicationCertificateRelatedConsFlg = (限度額適用認定証提供同意) ? 限度額適用認定証同意フラグ.提供同意 : 限度額適用認定証同意フラグ.提供同意なし;
            }

            // The result is sent for both outcomes, but SearchInfo is changed only when the result
            // is true.
            Messenger.Send(new DialogResultMessage(dialogResult), Token);
        }

        private bool CanExecuteCancel()
        {
            return CanExecuteClose(false);
        }

        private void ExecuteCancel()
        {
            ExecuteClose(false);
        }

    }
}
