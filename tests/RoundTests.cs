using System.Globalization;
using Xunit;

public class RoundTests
{
	static string round()
	{
		string script = Play.newGame;
		for (int i = 0; i < 18; i++) script += Play.mulligan + "wait 1.2\n";
		return script;
	}

	[Fact]
	public void afterHoleEighteenARankingTotalAsksANameAndTheTopScoresScreenShowsTheTable()
	{
		string prefs = Play.prefs("top1=" + Play.entry("BOB", 100) + "\ntop2=" + Play.entry("ZED", 130) + "\n");
		string log = Play.run(round() + "show Total1\nshow Total2\nshow Total3\nshow EnterName\ntype ab\ndone\nwait 0.1\nprefs\n"
			+ "tap BtnGameOverHome\nwait 1.2\ntap BtnTopScores\nwait 0.1\nshow Top2Letter1\nshow Top2Letter2\nshow Top2Letter3\nshow Top2Digit1\nshow Top2Digit2\nshow Top2Digit3\nshow Top3Digit3\nshow Top4Letter1\nshow Top4Digit1\n", prefs);
		Assert.Contains("level 28 SectionGameplayHole18\n", log);
		Assert.Contains("offset=0.625,0 ", Play.shown(log, "Total3"));
		Assert.StartsWith("EnterName active=True", Play.shown(log, "EnterName"));
		Assert.Contains("top1=" + Play.entry("BOB", 100) + "\ntop2=ab ,6,6,8,8,6,8,8,6,8,8,8,8,8,6,6,6,6,6\ntop3=" + Play.entry("ZED", 130) + "\n", log);
		Assert.Contains("offset=0,0.875 ", Play.shown(log, "Top2Letter1"));
		Assert.Contains("offset=0.125,0.875 ", Play.shown(log, "Top2Letter2"));
		Assert.Contains("renderer=False", Play.shown(log, "Top2Letter3"));
		Assert.Contains("offset=0,0 ", Play.shown(log, "Top2Digit1"));
		Assert.Contains("offset=0.125,0 ", Play.shown(log, "Top2Digit2"));
		Assert.Contains("offset=0.625,0 ", Play.shown(log, "Top2Digit3"));
		Assert.Contains("offset=1.125,0 ", Play.shown(log, "Top3Digit3"));
		Assert.Contains("renderer=False", Play.shown(log, "Top4Letter1"));
		Assert.Contains("renderer=False", Play.shown(log, "Top4Digit1"));
	}

	[Fact]
	public void aTotalThatDoesNotBeatAFullTableAsksNoName()
	{
		string prefs = "";
		for (int i = 1; i <= 5; i++) prefs += "top" + i + "=" + Play.entry("N" + i, 126) + "\n";
		string log = Play.run(round() + "show EnterName\n", Play.prefs(prefs));
		Assert.Contains("level 28 SectionGameplayHole18\n", log);
		Assert.Contains("error: no object EnterName", log);
	}

	[Fact]
	public void aGameLeftAfterAStrokeIsOfferedAndContinuesAtTheSavedSpotAndStrokeOrStartsOver()
	{
		string prefs = Play.prefs("");
		// On a device whose locale writes decimal commas, the shot and the saved spot come out the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Play.run(Play.newGame + Play.shot("137.3 187.7", 3), prefs); }
		finally { CultureInfo.CurrentCulture = culture; }
		string log = Play.run(Play.toTitle + "tap BtnPlay\nwait 1.2\nshow Score1\ntap BtnContinue\nwait 1.2\nshow Player\nshow TxtHudStroke\n", prefs);
		Assert.Contains("level 9 SectionLoadGameScreen\n", log);
		Assert.Contains("offset=0.125,0 ", Play.shown(log, "Score1"));
		Assert.Contains("position=-3.273,1,0.835 ", Play.shown(log, "Player"));
		Assert.Contains("offset=0.125,0 ", Play.shown(log, "TxtHudStroke"));
		log = Play.run(Play.toTitle + "tap BtnPlay\nwait 1.2\ntap BtnNewGame\nwait 1.2\nshow Player\nshow TxtHudStroke\nprefs\n", prefs);
		Assert.Contains("position=-5,1,0", Play.shown(log, "Player"));
		Assert.Contains("offset=0,0 ", Play.shown(log, "TxtHudStroke"));
		Assert.Contains("saveState=\n", log);
	}

	[Fact]
	public void theLoadScreenRebuildsTheScoresWithTheSavedStrokeAndResumesThatHole()
	{
		string log = Play.run(Play.toTitle + "tap BtnPlay\nwait 1.2\nshow Score1\nshow Score2\nshow Score3\nshow Total2\ntap BtnContinue\nwait 1.2\nshow Player\nshow TxtHudStroke\n",
			Play.prefs("currentScores=6,8,0\nsaveState=1,1,0,3\n"));
		Assert.Contains("offset=0.625,0 ", Play.shown(log, "Score1"));
		Assert.Contains("offset=0.875,0 ", Play.shown(log, "Score2"));
		Assert.Contains("offset=0.25,0 ", Play.shown(log, "Score3"));
		Assert.Contains("offset=0.75,0 ", Play.shown(log, "Total2"));
		Assert.Contains("level 13 SectionGameplayHole3\n", log);
		Assert.Contains("position=1,1,0", Play.shown(log, "Player"));
		Assert.Contains("offset=0.25,0 ", Play.shown(log, "TxtHudStroke"));
	}

	[Fact]
	public void fromThePauseMenuControlsReturnIntoTheHoleRetryStartsOverAndHomeOpensTheTitle()
	{
		string log = Play.run(Play.newGame + Play.shot("140 160", 3) + "tap BtnPlayPause\nwait 0.3\ntap BtnControls2\nwait 1.2\ntap BtnBack\nwait 1.2\nshow Player\nshow TxtHudStroke\n"
			+ "tap BtnPlayPause\nwait 0.3\ntap BtnRetry\nwait 1.2\nshow Player\nshow TxtHudStroke\ntap BtnPlayPause\nwait 0.3\ntap BtnHome\nwait 0.1\nprefs\n");
		Assert.Contains("play Global volume 1\nlevel 4 SectionControlsScreen2\nstop Global\nlevel 11 SectionGameplayHole1\nPlayer active=True position=-3.299,1,0 ", log);
		Assert.Contains("offset=0.125,0 ", Play.shown(log.Substring(0, log.LastIndexOf("level 11")), "TxtHudStroke"));
		Assert.Contains("position=-5,1,0", Play.shown(log, "Player"));
		Assert.Contains("offset=0,0 ", Play.shown(log, "TxtHudStroke"));
		Assert.Contains("level 2 SectionTitleScreen\nplay Global volume 1\n", log);
		Assert.Contains("currentScores=0\n", log);
	}
}
