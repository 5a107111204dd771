/*
 * Wraps one CheckResult so a view can bind to it: the flat properties feed list columns and
 * Details supplies label and value rows for a detail pane. Nothing is cached, so each property
 * read and each enumeration of Details goes back to the wrapped result, and Details builds new
 * item view models every time. Dates go through FormatOptionDate and then FormatDate, which
 * combine two cultures from Util to show both calendars. The wrapped result is fixed at
 * construction and cannot be replaced.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.PrescriptionProtocol;

namespace RPPMAN.ViewModels.電子処方せん
{
    /// <summary>
    /// Shows one check result; every property reads directly from the wrapped CheckResult.
    /// </summary>
    public class CheckResultViewModel : ViewModelBase, ICheckResultViewModel
    {
        /// <summary>
        /// Readonly and set only in the constructor, with no null check; a null result throws
        /// NullReferenceException on the first property read, not at construction.
        /// </summary>
        private readonly CheckResult result;

        public CheckResultViewModel(IMessenger messenger, CheckResult result) : base(messenger)
        {
            this.result = result;
        }
        /// <summary>
        /// Converted on every read; the first Details row uses the same conversion, so the list
        /// column and the detail row show the same text.
        /// </summary>
        public string MessageId => result.MessageId.ToString();
        public string MessageCategory => result.MessageCategory;
        public string PharmaceuticalsIngredientName => result.PharmaceuticalsIngredientName;
        /// <summary>
        /// Empty string when the result has no past date, so the column shows blank rather than a
        /// placeholder.
        /// </summary>
        public string PastDate => FormatOptionDate(result.PastDate);
        public string PastPharmaceuticalName => result.PastPharmaceuticalName;
        public string Message => result.Message;
        /// <summary>
        /// The order of the yields sets the row order in the detail view: message fields first,
        /// then the current medication, then the past one. A missing past date shows as an empty
        /// string.
        /// </summary>
        public IEnumerable<ICheckResultDetailItemViewModel> Details
        {
            get
            {
                // Lazy iterator: no row exists until a caller enumerates, and a view that
                // enumerates twice gets two separate sets of instances.
                yield return new CheckResultDetailItemViewModel(Messenger, "メッセージID", result.MessageId.ToString());
                yield return new CheckResultDetailItemViewModel(Messenger, "メッセージ分類", result.MessageCategory);
                yield return new CheckResultDetailItemViewModel(Messenger, "対象医薬品・成分名称", result.PharmaceuticalsIngredientName);
                yield return new CheckResultDetailItemViewModel(Messenger, "メッセージ", result.Message);
                // The code type is shown through 宣言名(), not ToString, and the past code type on
                // the later row uses the same call.
                yield return new CheckResultDetailItemViewModel(Messenger, "今回 対象薬品コード種別", result.TargetPharmaceuticalCodeType.宣言名());
                yield return new CheckResultDetailItemViewModel(Messenger, "今回 対象薬品コード", result.TargetPharmaceuticalCode);
                yield return new CheckResultDetailItemViewModel(Messenger, "今回 対象薬品名称", result.TargetPharmaceuticalName);
                yield return new CheckResultDetailItemViewModel(Messenger, "今回 調剤数量", result.TargetDispensingQuantity.ToString());
                yield return new CheckResultDetailItemViewModel(Messenger, "今回 用法", result.TargetUsage);
                yield return new CheckResultDetailItemViewModel(Messenger, "今回 剤形", result.TargetDosageForm);
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 調剤実施日", FormatOptionDate(result.PastDate));
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 対象薬品コード種別", result.PastPharmaceuticalCodeType.宣言名());
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 対象薬品コード", result.PastPharmaceuticalCode);
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 対象薬品名称", result.PastPharmaceuticalName);
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 医療機関名称", result.PastMedicalInstitutionName);
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 保険薬局名称", result.PastInsurancePharmacyName);
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 調剤数量", result.PastDispensingQuantity.ToString());
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 用法", result.PastUsage);
                yield return new CheckResultDetailItemViewModel(Messenger, "過去 剤形", result.PastDosageForm);
            }
        }

        /// <summary>
        /// Same format as CheckResultBodyViewModel.FormatDate; for example 2024-04-01 becomes
        /// "2024年(令和06年)04月01日".
        /// </summary>
        private string FormatDate(DateTime date)
        {
            // "gg" gives the era name and "yy" the two-digit year within the era, so 2024-04-01
            // gives 令和06.
            string era = date.ToString("ggyy", Util.Get和暦Culture());
            string format = string.Format("yyyy年({0}年)MM月dd日", era);
            // The era text contains no format letters, so it is copied literally, while yyyy, MM
            // and dd come from the Western calendar.
            return date.ToString(format, Util.Get西暦Culture());
        }

        private string FormatOptionDate(DateTime? date)
        {
            // A null date returns an empty string rather than throwing, and only a non-null date
            // reaches FormatDate.
            if (date != null)
                return FormatDate(date.Value);
            return "";
        }
    }
}
