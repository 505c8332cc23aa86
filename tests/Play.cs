using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>Runs the start on a script of commands and returns its log.</summary>
public static class Play
{
	/// <summary>From the start to the title screen, where touches count.</summary>
	public const string toTitle = "wait 5\n";
	/// <summary>From the start through Play to the first second of hole 1, where touches count.</summary>
	public const string newGame = toTitle + "tap BtnPlay\nwait 1.5\n";
	/// <summary>A mulligan from the pause menu: the next hole has loaded.</summary>
	public const string mulligan = "tap BtnPlayPause\nwait 0.3\ntap BtnMulligan\n";

	/// <summary>A drag that begins on the ground, moves to a screen point and is released.</summary>
	public static string shot(string to, float wait = 4)
	{
		return "touch 240 80\nwait 0.1\ntouch " + to + "\nwait 0.1\nrelease\nwait " + wait.ToString(CultureInfo.InvariantCulture) + "\n";
	}

	/// <summary>The line that the last show of that object logged.</summary>
	public static string shown(string log, string name)
	{
		MatchCollection lines = Regex.Matches(log, "^" + name + " active=.*$", RegexOptions.Multiline);
		return lines[lines.Count - 1].Value;
	}

	/// <summary>The first number after that key in the line, as in "position=X,..." or "volume X".</summary>
	public static float number(string line, string key)
	{
		return float.Parse(Regex.Match(line, key + "[= ]([-.0-9]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	/// <summary>A top-five entry as Global.setHighScore keeps it, with that total.</summary>
	public static string entry(string name, int total)
	{
		return name + "," + (total - 17) + ",1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1";
	}

	/// <summary>A preferences file holding these lines.</summary>
	public static string prefs(string lines)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, lines);
		return file;
	}

	public static string run(string script, string prefsFile = null)
	{
		StringWriter log = new StringWriter();
		Engine.output = log;
		Host.Run(new StringReader(script), prefsFile);
		return log.ToString();
	}
}
