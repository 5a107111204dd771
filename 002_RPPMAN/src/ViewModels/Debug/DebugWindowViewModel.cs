/*
 * Backs a debug window. It holds the migration and 薬学管理料 child view models, which share this
 * messenger, and exposes commands that show ToastText as an info toast or throw a test exception.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.ModelInterfaces;
using RPPMAN.Views;
using System;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Debug;

public class DebugWindowViewModel : ViewModelBase
{
	string toastText;

	public DebugWindowViewModel(IMessenger messenger) : base(messenger)
	{
		Migration = new(messenger);
		薬学管理料 = new(messenger);
		ToastCommand = new RelayCommand(ExecuteToast);
		RaiseErrorCommand = new RelayCommand(ExecuteRaiseError);
	}

	public MigrationControlViewModel Migration { get; }

	public 薬学管理料ControlViewModel 薬学管理料 { get; }


	public string ToastText
	{
		get => toastText;
		set => SetProperty(ref toastText, value);
	}

	public ICommand ToastCommand { get; }

	void ExecuteToast()
	{
		// The toast service is looked up from the global Ioc container on each run rather than
		// injected.
		Ioc.Default.GetService<IToast>().Info(ToastText);
	}

	public ICommand RaiseErrorCommand { get; }

	void ExecuteRaiseError()
	{
		throw new InvalidOperationException("テスト内部エラー");
	}
}
