/*
 * Payment editing contract. LoadFromModel reads an I受付 into the fields, and SaveToModel writes
 * them to one. Only some amounts are settable; the others, such as 総点数 and the 累積 totals, are
 * get-only. Is患者負担自動 and Is患者負担手動 are separate settable flags. 負担額List is indexed by
 * Selected負担額Index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.ViewModels.Input.患者負担金額編集
{
    public interface I患者負担金額編集ViewModel
        : INotifyPropertyChanged
    {
        void LoadFromModel(I受付 model);
        void SaveToModel(I受付 model);

        string 国公費種別 { get; }
        int? 国公費月額自己負担上限額 { get; set; }

        string 医療機関 { get; }
        /// <summary>
        /// Nullable date, with read-only Min日付 and Max日付 exposed beside it.
        /// </summary>
        DateTime? 日付 { get; set; }
        DateTime Min日付 { get; }
        DateTime Max日付 { get; }
        bool CanEdit日付 { get; }

        int? 国公費点数 { get; }
        int? 国公費負担金額 { get; set; }
        bool Is国公費負担金額ReadOnly { get; }
        int? 国公費累積金額 { get; }
        int? 総点数 { get; }
        bool Is患者負担自動 { get; set; }
        bool Is患者負担手動 { get; set; }
        int? 患者負担自動金額 { get; }
        int? 患者負担累積金額 { get; }

        int Selected負担額Index { get; set; }
        IEnumerable<C負担額Item> 負担額List { get; }

        /// <summary>
        /// Set-only and nullable: callers can hand in a check but never read it back.
        /// </summary>
        Func<bool>? IsUIValid { set; }

        ICommand DeleteCommand { get; }
        ICommand UpdateCommand { get; }
    }
}
