// Stand-in for the Android Native plugin's native message popup: the popup is written to standard error.
using System;

public class AndroidMessage {

	public static void Create (string title, string message) {
		Console.Error.WriteLine("message: " + title + ": " + message);
	}
}
