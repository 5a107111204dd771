/*
 * Request dialog contract. The caller picks a 要求種別 from 要求種別List, whose visibility can be toggled,
 * and sets an optional SearchInfo and the string fields. It then reads a nullable ValidationError.
 * Close and cancel commands end it.
 */
using System;
using System.Collections.Generic;
using RPPMAN.Models.資格確認;
using RPPMAN.ModelInterfaces;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    /// <summary>
    /// Values are fixed explicitly at 0, 1 and 2.
    /// </summary>
    public enum 要求種別
    {
        資格確認 = 0,
        薬剤情報 = 1,
        薬剤診療情報 = 2
    }

    public interface I資格確認要求DialogViewModel
        : IViewModel, IDisposable
    {
        IEnumerable<C選択肢<要求種別>> 要求種別List { get; }

        要求種別 要求種別 { get; set; }

        bool 要求種別Visible { get; set; }

        QualificationConfirmSearchInfo? SearchInfo { get; set; }

        string 資格確認日 { get; set; }
        string 保険者番号 { get; set; }
        string 記号 { get; set; }
        string 番号 { get; set; }
        string 枝番 { get; set; }
        string 生年月日 { get; set; }
        bool 限度額適用認定証提供同意 { get; set; }

        string? ValidationError { get; }

        System.Windows.Input.ICommand CloseCommand { get; }
        System.Windows.Input.ICommand CancelCommand { get; }
    }
}
