/*
 * Read-only row over one I患者; 氏名 and カナ may be null, 生年月日 may not.
 */
using System;
using RPPMAN.ModelInterfaces;

#nullable enable

namespace RPPMAN.ViewModels.Input.患者選択
{
    public interface I患者ViewModel
    {
        I患者 患者 { get; }
        string ID { get; }
        string? 氏名 { get; }
        string? カナ { get; }
        DateTime 生年月日 { get; }
    }
}
