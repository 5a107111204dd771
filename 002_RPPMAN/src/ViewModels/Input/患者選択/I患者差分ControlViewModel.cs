/*
 * Exposes DiffList beside a settable, nullable 患者 and SelectedResult; it is IDisposable, so
 * callers must dispose it.
 */
using System;
using System.Collections.Generic;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.資格確認;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I患者差分ControlViewModel
        : IDisposable
    {
        IEnumerable<I患者DiffViewModel?> DiffList { get; }

        I患者? 患者 { get; set; }

        ResultOfQualificationConfirmation? SelectedResult { get; set; }
    }
}
