/*
 * Defines two immutable messenger payloads: DialogResultMessage carries a dialog's true/false
 * result and FocusMessage carries a target string, both fixed at construction and exposed
 * read-only.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace RPPMAN.ViewModels.Input
{
    public class DialogResultMessage
    {
        private readonly bool dialogResult;

        public DialogResultMessage(bool dialogResult)
        {
            this.dialogResult = dialogResult;
        }

        public bool DialogResult { get { return this.dialogResult; } }
    }

    public class FocusMessage
    {
        private readonly string target;

        public FocusMessage(string target)
        {
            this.target = target;
        }

        public string Target { get { return this.target; } }
    }
}
