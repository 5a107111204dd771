/*
 * Dialog abstraction: Alert only shows text, Confirm returns a yes/no bool, and Prompt returns
 * entered text.
 */
namespace RPPMAN.Services
{
	public interface ICommonDialogService
	{
		void Alert(string message, string title);
		bool Confirm(string message, string title);
		string Prompt(string message, string title);
	}
}
