/*
 * ProgressInfo describes one progress update, and ProgressWindowViewModel consumes it as an
 * IProgress target. A visible report copies text, count and value into bindable properties and
 * sends a "show" notification tagged with the instance's Token. A report whose Visible is false
 * sends "close" instead.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels
{
    public class ProgressInfo
    {
        /// <summary>
        /// Leaves Visible false, so reporting an instance built this way closes the window.
        /// </summary>
        public ProgressInfo()
        {
        }

        public ProgressInfo(string text, int value, int count)
        {
            Visible = true;
            Text = text;
            Value = value;
            Count = count;
        }

        /// <summary>
        /// A text-only update: Value and Count are both 0, and Visible is true through the chained
        /// constructor.
        /// </summary>
        public ProgressInfo(string text) : this(text, 0, 0)
        {
        }

        public bool Visible { get; set; }
        public string Text { get; set; }
        public int Value { get; set; }
        public int Count { get; set; }
    }

    public class ProgressWindowViewModel : ViewModelBase, IProgress<ProgressInfo>
    {
        private string text;
        private int value;
        private int count;

        public ProgressWindowViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public string Text
        {
            get => text;
            set => SetProperty(ref text, value);
        }
        public int Value
        {
            get => value;
            set => SetProperty(ref this.value, value);
        }
        public int Count
        {
            get => count;
            set => SetProperty(ref count, value);
        }

        public void Report(ProgressInfo info)
        {
            if (info.Visible)
            {
                Text = info.Text;
                Count = info.Count;
                Value = info.Value;
                // "show" is sent on every visible report, not only the first, and the Token
                // restricts it to recipients registered with this instance's token.
                Messenger.Send(new NotificationMessage("show"), Token);
            }
            else
            {
                Messenger.Send(new NotificationMessage("close"), Token);
            }
        }
    }
}
