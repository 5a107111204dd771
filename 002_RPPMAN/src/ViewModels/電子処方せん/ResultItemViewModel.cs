/*
 * Wraps one ResultItem for display, reading each value through to the item on every access.
 */
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.PrescriptionProtocol;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class ResultItemViewModel : ViewModelBase, IResultItemViewModel
    {
        private readonly ResultItem item;

        public ResultItemViewModel(IMessenger messenger, ResultItem item) : base(messenger)
        {
            this.item = item;
        }

        /// <summary>
        /// Gives the enum member name of Kind, or its number if the value has no named member.
        /// </summary>
        public string Kind => item.Kind.ToString();

        /// <summary>
        /// Warning and Error map to Japanese labels; any other level shows as an empty string.
        /// </summary>
        public string Level
        {
            get
            {
                switch (item.Level)
                {
                    case Models.PrescriptionProtocol.ResultItemLevel.Warning:
                        return "警告";
                    case Models.PrescriptionProtocol.ResultItemLevel.Error:
                        return "エラー";
                    default:
                        return "";
                }
            }
        }

        public string Code => item.Code;

        public string Message => item.Message;
    }
}
