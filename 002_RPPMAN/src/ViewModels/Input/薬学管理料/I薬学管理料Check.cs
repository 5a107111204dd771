/*
 * One checkable 薬学管理料Types item with text, tooltip, 点数 as a string and a settable IsEnabled.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels.Input.薬学管理料
{
    public interface I薬学管理料Check
    {
        薬学管理料Types ID { get; }
        string Text { get; }
        string ToolTip { get; }
        bool IsChecked { get; set; }
        string 点数 { get; }
        bool IsEnabled { get; set; }
    }
}
