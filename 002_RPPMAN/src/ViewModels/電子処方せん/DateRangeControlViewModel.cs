/*
 * Holds a labelled date range for a view. StartDate and EndDate are nullable selections where null
 * means no bound. DisplayStartDate and DisplayEndtDate are non-nullable and both start at today.
 * Two always-enabled commands reset the selections to null. This class does not compare StartDate
 * with EndDate, so either may be later.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels.電子処方せん
{
    public class DateRangeControlViewModel : ViewModelBase, IDateRangeControlViewModel
    {
        private string label;
        private DateTime? startDate;
        /// <summary>
        /// Never null; set to today when the view model is built and changed only by whoever sets
        /// the property.
        /// </summary>
        private DateTime displayStartDate;
        private DateTime? endDate;
        private DateTime displayEndDate;

        public DateRangeControlViewModel(IMessenger messenger) : base(messenger)
        {
            ClearStartDateCommand = new RelayCommand(ExecuteClearStartDate, CanExecuteClearStartDate);
            ClearEndDateCommand = new RelayCommand(ExecuteClearEndDate, CanExecuteClearEndDate);

            // DateTime.Today is read once at construction, so these values do not move forward if
            // the view model outlives the day.
            this.DisplayStartDate = DateTime.Today;
            this.DisplayEndtDate = DateTime.Today;
        }

        public string Label
        {
            get => label;
            set => SetProperty(ref label, value);
        }
        public DateTime? StartDate
        {
            get => startDate;
            set => SetProperty(ref startDate, value);
        }
        public DateTime DisplayStartDate
        {
            get => displayStartDate;
            set => SetProperty(ref displayStartDate, value);
        }
        public ICommand ClearStartDateCommand { get; }
        /// <summary>
        /// Always true, so clearing works even when StartDate is already null; SetProperty then
        /// sees equal values and raises no change.
        /// </summary>
        private bool CanExecuteClearStartDate()
        {
            return true;
        }
        private void ExecuteClearStartDate()
        {
            StartDate = null;
        }

        public DateTime? EndDate
        {
            get => endDate;
            set => SetProperty(ref endDate, value);
        }
        public DateTime DisplayEndtDate
        {
            get => displayEndDate;
            set => SetProperty(ref displayEndDate, value);
        }
        public ICommand ClearEndDateCommand { get; }
        /// <summary>
        /// Like the start-date command, this is always enabled, and clearing an already null
        /// EndDate raises no change.
        /// </summary>
        private bool CanExecuteClearEndDate()
        {
            return true;
        }
        private void ExecuteClearEndDate()
        {
            EndDate = null;
        }
    }
}
