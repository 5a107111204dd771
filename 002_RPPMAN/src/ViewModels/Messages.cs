/*
 * Defines message types for the messenger: one pairs a qualification search info with an action
 * that takes the same type, and one carries a child view model constrained to IViewModel.
 */
using System;
using RPPMAN.Models.資格確認;

namespace RPPMAN.ViewModels
{
    class 資格確認要求Message
    {
        public QualificationConfirmSearchInfo SearchInfo { get; }
        public Action<QualificationConfirmSearchInfo> Action { get; }

        public 資格確認要求Message(QualificationConfirmSearchInfo searchInfo, Action<QualificationConfirmSearchInfo> action)
        {
            this.SearchInfo = searchInfo;
            this.Action = action;
        }
    }

    public class ShowChildScreenMessage<T> where T : IViewModel
    {
        private readonly T viewModel;

        public T ViewModel => viewModel;

        public ShowChildScreenMessage(T viewModel)
        {
            this.viewModel = viewModel;
        }
    }
}
