/*
 * Shows modal dialogs for the app. Alerts and yes/no confirmations go through RPPMessageBox, while
 * text prompts use a new PromptDialog from the injected factory, sized by the configured font.
 */
using RPPMAN.ModelInterfaces;
using RPPMAN.Views.Input;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RPPMAN.Services;

public class CommonDialogService : ICommonDialogService
{
	readonly IConfig config;
	readonly Func<PromptDialog> createPromptDialog;

	public CommonDialogService(IConfig config, Func<PromptDialog> createPromptDialog)
	{
		this.config = config;
		this.createPromptDialog = createPromptDialog;
	}

	public void Alert(string message, string title)
	{
		Views.RPPMessageBox.Show(message, title, MessageBoxButtons.OK);
	}

	public bool Confirm(string message, string title)
	{
		return Views.RPPMessageBox.Show(message, title, MessageBoxButtons.YesNo) == DialogResult.Yes;
	}

	public string Prompt(string message, string title)
	{
		var dialog = createPromptDialog();
		dialog.FontSize = config.FontSizeInDIP();
		dialog.SetLabels(message, title);
		// When the dialog is closed or cancelled, ShowDialog gives false or null, and in either
		// case null is returned instead of the typed text.
		if(!dialog.ShowDialog().GetValueOrDefault())
		{
			return null;
		}

		return dialog.Input;
	}
}
