using System;

/// <summary>
/// Reads typed commands, one to a line, until quit or the end of the input. Saved progress is
/// kept in progress.txt in the working folder.
/// </summary>
public static class Program {
	public static void Main() {
		Host pHost = new Host("progress.txt");
		string sLine;
		while(!pHost.Quit && (sLine = Console.ReadLine()) != null) {
			Console.Write(pHost.Run(sLine));
		}
	}
}
