/*
 * Picks which fee-edit dialog to resolve from the Ioc container by revision: the four R4 revisions
 * get the R04 dialog, R6_4 and R6_6 get the R06 dialog, and every other value gets the Old dialog.
 */
using CommunityToolkit.Mvvm.DependencyInjection;

using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;

namespace RPPMAN.Views.Input.薬学管理料
{
    public class 薬学管理料編集DialogFactory : I薬学管理料編集DialogFactory
    {
        public IInputControl<I受付> Create(改定 改定)
        {
            switch (改定)
            {
                case 改定.R4_4病:
                case 改定.R4_5診:
                case 改定.R4_5介:
                case 改定.R4_5入:
                    return Ioc.Default.GetService<薬学管理料R04編集Dialog>();
                case 改定.R6_4:
                case 改定.R6_6:
                    return Ioc.Default.GetService<薬学管理料R06編集Dialog>();
                default:
                    return Ioc.Default.GetService<薬学管理料Old編集Dialog>();
            }
        }
    }
}
