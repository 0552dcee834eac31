// Stand-in for the sharing plug-in: prints each post and keeps the last one.
using System;

public static class SocialConector {
	public enum ServiceType { Twitter, LINE }

	/// <summary>The last post, kept for the host.</summary>
	public static string lastPost;

	public static void PostMessage(ServiceType type, string text, string url){
		lastPost = "post to " + type + ": " + text + " " + url;
		Console.WriteLine(lastPost);
	}
}
