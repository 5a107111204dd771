/*
 * Declares a factory that returns an I受付 input control for a given 改定 value.
 */
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;

namespace RPPMAN.Views.Input.薬学管理料
{
    /// <summary>
    /// 薬学管理料編集ダイアログのファクトリ。
    /// </summary>
    public interface I薬学管理料編集DialogFactory
    {
        IInputControl<I受付> Create(改定 改定);
    }
}
