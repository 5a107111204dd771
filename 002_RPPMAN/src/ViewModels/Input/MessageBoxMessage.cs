/*
 * Holds a single text string, fixed once by the constructor and read-only afterwards.
 */
namespace RPPMAN.ViewModels.Input
{
    public class MessageBoxMessage
    {
        public string MessageText { get; }

        public MessageBoxMessage(string messageText)
        {
            this.MessageText = messageText;
        }
    }
}
