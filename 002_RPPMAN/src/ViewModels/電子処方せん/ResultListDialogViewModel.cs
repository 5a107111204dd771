/*
 * Backs a dialog that shows a title, a message and a list of result items. SetData loads all three
 * together, and ResultList converts the stored items into view models only when it is enumerated.
 * CloseCommand sends the chosen bool as a DialogResultMessage over the messenger, using this view
 * model's Token.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.ViewModels.Input;
using System.Collections.Generic;
using System.Windows.Input;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class ResultListDialogViewModel : ViewModelBase, IResultListDialogViewModel
    {
        private string message = null!;
        private string title = null!;
        private IEnumerable<ResultItem>? resultList;

        public ResultListDialogViewModel(IMessenger messenger) : base(messenger)
        {
            CloseCommand = new RelayCommand<bool>(ExecuteClose, CanExecuteClose);
        }

        public string Message { get => message; set => SetProperty(ref message, value); }
        public string Title { get => title; set => SetProperty(ref title, value); }
        /// <summary>
        /// This is an iterator, so it never returns null and yields an empty sequence when no list
        /// is set. It builds new ResultItemViewModel instances on every enumeration, so the
        /// wrappers are not cached.
        /// </summary>
        public IEnumerable<IResultItemViewModel>? ResultList
        {
            get
            {
                if (resultList is null)
                {
                    yield break;
                }

                foreach (var item in resultList)
                {
                    yield return new ResultItemViewModel(Messenger, item);
                }
            }
        }

        public ICommand CloseCommand { get; }

        public void SetData(IEnumerable<ResultItem>? resultList, string message, string title)
        {
            this.resultList = resultList;
            // ResultList has no setter to raise its own change notification, so the notification
            // is raised here, after the field is updated, so that bindings re-enumerate the new
            // list.
            OnPropertyChanged(nameof(ResultList));

            Message = message;
            Title = title;
        }

        private bool CanExecuteClose(bool dialogResult)
        {
            return true;
        }

        private void ExecuteClose(bool dialogResult)
        {
            Messenger.Send(new DialogResultMessage(dialogResult), Token);
        }
    }
}
