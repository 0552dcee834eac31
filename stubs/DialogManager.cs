// Stand-in for the native dialog plug-in: prints the dialog and answers as its decide button.
using System;

public class DialogManager {
	public static DialogManager Instance = new DialogManager();
	/// <summary>The last dialog shown, kept for the host.</summary>
	public string lastDialog;
	string decide;

	public void SetLabel(string decide, string cancel, string close){
		this.decide = decide;
	}

	public void ShowSubmitDialog(string title, string message, Action<bool> callback){
		lastDialog = title + ": " + message;
		Console.WriteLine("dialog: " + lastDialog + " [" + decide + "]");
		callback(true);
	}
}
