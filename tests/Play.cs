using System.IO;
using UnityEngine;

/// <summary>Runs the start on a script of commands and returns its log.</summary>
public static class Play
{
	/// <summary>From the start to the title screen, where touches count.</summary>
	public const string toTitle = "wait 5\n";

	public static string run(string script, string prefsFile = null)
	{
		StringWriter log = new StringWriter();
		Engine.output = log;
		Host.Run(new StringReader(script), prefsFile);
		return log.ToString();
	}
}
