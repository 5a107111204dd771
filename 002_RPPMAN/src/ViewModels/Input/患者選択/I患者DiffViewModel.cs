/*
 * One compared field: old and new values, HasDiff, an IsApply flag, and an ApplyProc taking a
 * nullable IPersonModelBase.
 */
using System;
using RPPMAN.ModelInterfaces;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I患者DiffViewModel
    {
        string Name { get; }
        string? OldValue { get; }
        string? NewValue { get; }
        bool HasDiff { get; }
        bool IsApply { get; set; }
        Action<IPersonModelBase?> ApplyProc { get; }
    }
}
