using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

public class BossTests
{
	// The penalty popup shows 2.2 to 4.5 s after this shot, whichever firing sound plays, and the reset
	// that hides it comes 4.9 to 9 s after it, whichever boss commentary plays.
	const string shotAtTheBoss = "touch 240 80\nwait 0.1\ntouch 200 160\nwait 0.1\nrelease\n";

	[Fact]
	public void theBossFiresThePlayerWhoIsPenalisedAndSentBackToTheTeeWithAStroke()
	{
		string log = Play.run(Play.newGame + Play.mulligan + "wait 1.8\n" + shotAtTheBoss + "wait 1\nshow Player\nwait 3.7\nshow PopupPenalty\nwait 5\nshow Player\nshow TxtHudStroke\nprefs\n");
		Assert.Matches("play AudioBossFiring[1-6] volume 1\n(.*\n)*play AudioFiredMale volume 1\nplay AudioGroan volume 1\nplay AudioBossFire[1-4] volume 1\n", log);
		Assert.Matches("Player active=True position=-4\\.\\d+,1,0 .* velocity=0,0,0", log);
		Assert.Contains("renderer=True", Play.shown(log, "PopupPenalty"));
		Assert.Contains("position=-5,1,0", Play.shown(log, "Player"));
		Assert.Contains("offset=0.125,0 ", Play.shown(log, "TxtHudStroke"));
		Assert.Contains("saveState=-5,1,0,2\n", log);
	}

	[Fact]
	public void theBossTurnsAtEitherEndOfItsPatrol()
	{
		string script = Play.newGame + Play.mulligan;
		// Sixty samples 0.2 s apart watch the boss for 12 s.
		for (int i = 0; i < 60; i++) script += "wait 0.2\nshow Boss\n";
		List<float> turns = new List<float>();
		float lastSpeed = 0;
		foreach (Match shown in Regex.Matches(Play.run(script), "Boss active=True position=-3.5,1,([-.0-9]+) .*velocity=-?0,0,(-?[.0-9]+)"))
		{
			float z = float.Parse(shown.Groups[1].Value, CultureInfo.InvariantCulture), speed = float.Parse(shown.Groups[2].Value, CultureInfo.InvariantCulture);
			// A turn is a change of sign against the last nonzero speed, so a reading of 0 between
			// two runs does not hide one.
			if (speed * lastSpeed < 0) turns.Add(z);
			if (speed != 0) lastSpeed = speed;
		}
		Assert.Equal(3, turns.Count);
		Assert.All(turns, z => Assert.InRange(System.Math.Abs(z), 1.75f, 2));
		Assert.True(turns[0] > 0 && turns[1] < 0 && turns[2] > 0);
	}

	[Fact]
	public void theSpecialClubPassesTheBossAndIsSpentAfterOneShot()
	{
		string log = Play.run(Play.newGame + Play.mulligan + "wait 1.6\ntap BtnSpecial\n" + shotAtTheBoss + "wait 4\nshow Player\nshow BtnSpecialLock\nprefs\n", Play.prefs("specials=1\n"));
		Assert.Contains("play AudioChooseBoss volume 1", log);
		Assert.DoesNotContain("AudioBossFiring", log);
		// The boss's box ends at x -3 and the player is 0.5 wide, so a centre past -2.75 is clear
		// of it.
		Assert.True(Play.number(Play.shown(log, "Player"), "position") > -2.75f);
		Assert.StartsWith("BtnSpecialLock active=True", Play.shown(log, "BtnSpecialLock"));
		Assert.Contains("currentClub=Iron\n", log);
		Assert.Contains("specials=0\n", log);
	}
}
