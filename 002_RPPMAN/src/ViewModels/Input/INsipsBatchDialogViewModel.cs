/*
 * Batch dialog contract. Each raw date input has a parsed, nullable DateTime beside it and a
 * formatted string. Targets and 受付 entries are checkable lists, each with check-all and check-none
 * commands. SendCommand sits beside the read-only ProgressValue, ProgressMax and StatusText.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Input
{
    public interface INsipsBatchDialogViewModel
    {
        string StartDateInput { get; set; }
        DateTime? StartDate { get; }
        string StartDateFormatted { get; }
        string EndDateInput { get; set; }
        DateTime? EndDate { get; }
        string EndDateFormatted { get; }

        ICommand LoadCommand { get; }
        ICommand CheckAllTargetCommand { get; }
        ICommand CheckNoneTargetCommand { get; }
        IEnumerable<INsipsBatchTargetViewModel> BatchTargets { get; }

        ICommand CheckAll受付Command { get; }
        ICommand CheckNone受付Command { get; }
        IEnumerable<INsips受付ViewModel> 受付List { get; }

        ICommand SendCommand { get; }

        ICommand CloseCommand { get; }

        int ProgressValue { get; }
        int ProgressMax { get; }
        string StatusText { get; }
    }
}
