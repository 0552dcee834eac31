// Stand-in for the native dialog plug-in: prints the dialog and answers as its decide button.
using System;

public class DialogManager {
	public static DialogManager Instance = new DialogManager();
	/// <summary>The last dialog shown, kept for the host.</summary>
	public string lastDialog;

	// The buttons' labels; nothing is drawn, so they are not kept.
	public void SetLabel(string decide, string cancel, string close){ }

	public void ShowSubmitDialog(string title, string message, Action<bool> callback){
		lastDialog = title + ": " + message;
		Console.WriteLine("dialog: " + lastDialog);
		callback(true);
	}
}
