/*
 * Wraps a single notification string; ProgressWindowViewModel sends "show" and "close" with it.
 */
namespace RPPMAN.ViewModels
{
    public class NotificationMessage
    {
        public NotificationMessage(string notification)
        {
            Notification = notification;
        }

        public string Notification { get; }
    }
}
