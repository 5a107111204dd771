/*
 * Base for the view models: a messenger recipient with its own Token, plus a
 * single-message-per-property error store that backs INotifyDataErrorInfo. It also provides
 * helpers that raise CanExecuteChanged on relay commands, switching to the WPF dispatcher only
 * when WPF is loaded and the caller is on another thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN.ViewModels
{
    public class ViewModelBase : ObservableRecipient, IViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// A new GUID for each instance, so messages sent with this token reach only recipients
        /// registered under it.
        /// </summary>
        public string Token { get; } = Guid.NewGuid().ToString();

        /// <summary>
        /// Holds at most one message per property name; SetError overwrites any earlier message for
        /// the same property.
        /// </summary>
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();

        // Given no messenger, a view model gets the default one, as ObservableRecipient() does.
        public ViewModelBase(IMessenger messenger) : base(messenger ?? WeakReferenceMessenger.Default)
        {
        }

        /// <summary>
        /// HasErrors is announced before ErrorsChanged so bindings reading HasErrors see the
        /// updated dictionary.
        /// </summary>
        protected void SetError(string message, [CallerMemberName] string propertyName = "")
        {
            errors[propertyName] = message;
            OnPropertyChanged(nameof(HasErrors));
            OnErrorsChanged(propertyName);
        }

        protected void ClearError([CallerMemberName] string propertyName = "")
        {
            errors.Remove(propertyName);
            OnPropertyChanged(nameof(HasErrors));
            OnErrorsChanged(propertyName);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Yields one message for a property that has an error and nothing otherwise.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (errors.ContainsKey(propertyName))
            {
                yield return errors[propertyName];
            }
        }

        public virtual bool HasErrors => errors.Any();

        protected void OnErrorsChanged(DataErrorsChangedEventArgs e)
        {
            ErrorsChanged?.Invoke(this, e);
        }

        protected void OnErrorsChanged(string propertyName)
        {
            OnErrorsChanged(new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns null when there are no errors, because FirstOrDefault gives a default pair whose
        /// Value is null.
        /// </summary>
        protected string GetFirstError()
        {
            return errors.FirstOrDefault().Value;
        }

        /// <summary>
        /// The command must implement IRelayCommand, or the cast throws InvalidCastException. The
        /// call runs directly without WPF, without an Application, or on the dispatcher thread;
        /// otherwise Dispatcher.Invoke runs it synchronously on the UI thread.
        /// </summary>
        protected void NotifyCanExecuteChanged(ICommand command)
        {
            var relayCommand = (IRelayCommand)command;

            if (!HasWpf || CheckAccess())
                relayCommand.NotifyCanExecuteChanged();
            else
                Invoke(() => relayCommand.NotifyCanExecuteChanged());
        }

        /// <summary>
        /// There is an Application only where WPF is loaded. The WPF types are named only in the
        /// two methods below, so that a run without WPF (Mono) never loads them.
        /// </summary>
        private static bool HasWpf => AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "PresentationFramework");

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckAccess() => Application.Current == null || Application.Current.Dispatcher.CheckAccess();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Invoke(Action action) => Application.Current.Dispatcher.Invoke(action);

        /// <summary>
        /// The same dispatch as above, for commands that take a parameter of type T.
        /// </summary>
        protected void NotifyCanExecuteChanged<T>(ICommand command)
        {
            var relayCommand = (IRelayCommand<T>)command;

            if (!HasWpf || CheckAccess())
                relayCommand.NotifyCanExecuteChanged();
            else
                Invoke(() => relayCommand.NotifyCanExecuteChanged());
        }
    }
}
