/*
 * Declares the view model of an edit dialog bound to an I受付. Through IInputControl<I受付> it is
 * filled by LoadFromModel and written back by SaveToModel. In between, the view binds choice lists
 * with their selected items, and check lists for additions.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input.薬学管理料
{
    public interface I薬学管理料R06編集DialogViewModel : IInputControl<I受付>, IViewModel
    {
        IEnumerable<I薬学管理料Choice> 服薬管理指導料List { get; }

        I薬学管理料Choice Selected服薬管理指導料 { get; set; }

        /// <summary>
        /// The variant choices sit beside the main choice list, each with its own selected item.
        /// </summary>
        IEnumerable<I薬学管理料Choice> 服薬管理指導料VariantList { get; }

        I薬学管理料Choice Selected服薬管理指導料Variant { get; set; }

        /// <summary>
        /// 一包化加算、麻薬・向精神薬加算をチェックできるか。
        /// </summary>
        /// <remarks>
        /// 服薬管理指導料１　１．通常の患者の場合
        /// 服薬管理指導料２　届いた先の患者の場合
        /// 以上の場合のみチェックを許可する。
        /// </remarks>
        bool Is服薬管理指導料VariantEnabled { get; }

        /// <summary>
        /// Is服薬管理指導料VariantEnabled gates which of these checks may be ticked.
        /// </summary>
        IEnumerable<I薬学管理料Check> 服薬管理指導料加算List { get; }

        /// <summary>
        /// 調剤管理料老人、調剤管理料麻薬・向精神薬を算定できるか。
        /// </summary>
        /// <remarks>
        /// 現状は、処方箋タイプ1のときのみ。処方箋タイプ2,3の場合、R2点数(薬剤調整料等)で処理してもらう。
        /// ただし、2024/4/30以前は処方箋タイプ1～3の場合も含める。
        /// </remarks>
        bool Is調剤管理料算定 { get; }

        IEnumerable<I薬学管理料Check> 調剤管理料加算List { get; }

        IEnumerable<I薬学管理料Check> その他薬学管理料List { get; }

        ICommand CloseCommand { get; }
    }
}
