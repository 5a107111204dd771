/*
 * Declares a date range control with nullable start and end dates, non-null display dates, and a
 * command to clear each end.
 */
using System;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    public interface IDateRangeControlViewModel : IViewModel
    {
        /// <summary>
        /// Label is settable, so the one type can serve several ranges.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// 範囲対象の開始日
        /// </summary>
        DateTime? StartDate { get; set; }

        /// <summary>
        /// 範囲対象の開始日表示用
        /// </summary>
        DateTime DisplayStartDate { get; set; }

        ICommand ClearStartDateCommand { get; }

        /// <summary>
        /// 範囲対象の終了日
        /// </summary>
        DateTime? EndDate { get; set; }
        /// <summary>
        /// 範囲対象の終了日表示用
        /// </summary>
        DateTime DisplayEndtDate { get; set; }

        ICommand ClearEndDateCommand { get; }
    }
}
