/*
 * Declares the contract for a dialog that pairs each fee choice list with a selected item, exposes
 * check lists of add-ons for guidance, dispensing management and other fees, and offers a close
 * command.
 */
using System;
using System.Collections.Generic;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;

namespace RPPMAN.ViewModels.Input.薬学管理料
{
    /// <summary>
    /// Pharmaceutical management fee editor for one reception.
    /// </summary>
    public interface I薬学管理料R04編集DialogViewModel
        : IInputControl<I受付>,  IDisposable, IViewModel
    {
        IEnumerable<I薬学管理料Choice> 服薬管理指導料List { get; }
        I薬学管理料Choice Selected服薬管理指導料 { get; set; }

        IEnumerable<I薬学管理料Choice> 服薬管理指導料VariantList { get; }
        /// <summary>
        /// Used only when Is服薬管理指導料VariantEnabled is true.
        /// </summary>
        I薬学管理料Choice Selected服薬管理指導料Variant { get; set; }
        bool Is服薬管理指導料VariantEnabled { get; }

        IEnumerable<I薬学管理料Check> 服薬管理指導料加算List { get; }

        /// <summary>
        /// Only a getter is exposed, so callers of this interface can read, but not set, whether
        /// the dispensing management fee is counted.
        /// </summary>
        bool Is調剤管理料算定 { get; }

        IEnumerable<I薬学管理料Check> 調剤管理料加算List { get; }

        IEnumerable<I薬学管理料Check> その他薬学管理料List { get; }

        System.Windows.Input.ICommand CloseCommand { get; }
    }
}
