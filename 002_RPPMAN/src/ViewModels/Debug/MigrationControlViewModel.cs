/*
 * Runs migrations from a debug panel. Each command adds a header to Log, then runs a new Migrator
 * that sends progress through Report and messages through ShowMessage, so all output ends up in
 * the same Log text. The Migrator is disposed when the command finishes.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;

namespace RPPMAN.ViewModels.Debug;

public class MigrationControlViewModel : ViewModelBase, IProgress<ProgressInfo>
{
	string log;
	public string Log
	{
		get => log;
		set => SetProperty(ref log, value);
	}

	string version;
	public string Version
	{
		get => version;
		set => SetProperty(ref version, value);
	}

	bool isSourceCode;
	public bool IsSourceCode
	{
		get => isSourceCode;
		set
		{
			SetProperty(ref isSourceCode, value);
			string path = null;
			if(value)
			{
				// Appending ..\ three times to the assembly's file path first strips the file
				// name, so the data directory becomes two folders above the assembly's folder.
				path = Path.GetFullPath(Assembly.GetExecutingAssembly().Location + @"\..\..\..\");
			} else
			{
				path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\RPPCAL\";
			}

			// The data directory is reset on every set, even when the value is unchanged, because
			// SetProperty's result is ignored.
			Util.SetDataDirectory(path);
		}
	}

	public MigrationControlViewModel(IMessenger messenger) : base(messenger)
	{
		StatusCommand = new RelayCommand(ExecuteStatus);
		ClearLogCommand = new RelayCommand(ExecuteClearLog);
		UpCommand = new RelayCommand(ExecuteUp);
		DownCommand = new RelayCommand(ExecuteDown);
	}

	public ICommand StatusCommand { get; }
	public ICommand ClearLogCommand { get; }
	public ICommand UpCommand { get; }
	public ICommand DownCommand { get; }

	void ExecuteStatus()
	{
		Log += $"\r\nstatus:\r\n";
		using Migrator migrator = new(this, ShowMessage);
		migrator.Status();
	}

	void ExecuteClearLog()
	{
		Log = "";
	}

	void ExecuteUp()
	{
		Log += $"\r\nup:{Version}\r\n";
		using Migrator migrator = new(this, ShowMessage);
		migrator.Up(Version);
	}

	void ExecuteDown()
	{
		Log += $"\r\ndown:{Version}\r\n";
		using Migrator migrator = new(this, ShowMessage);
		migrator.Down(Version);
	}

	void ShowMessage(string message, System.Windows.Forms.MessageBoxIcon icon)
	{
		Log += $"{icon}:{message}\r\n";
	}

	public void Report(ProgressInfo progress)
	{
		// Each progress step adds a line such as "text:3/10".
		Log += $"{progress.Text}:{progress.Value}/{progress.Count}\r\n";
	}
}
