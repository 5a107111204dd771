/*
 * One choice with a nullable 薬学管理料Types ID, tooltip and 点数 text.
 */
using RPPMAN.Enums;

namespace RPPMAN.ViewModels.Input.薬学管理料
{
    public interface I薬学管理料Choice
    {
        薬学管理料Types? ID { get; }

        string ToString();

        string ToolTip { get; }

        string 点数 { get; }
    }
}
