using System.IO;
using Xunit;

public class MenuTests
{
	[Fact]
	public void theLogoGrowsTheBallPlaysTheWhackAndOpensTheTitle()
	{
		string log = Play.run("show Ball\nwait 1\nshow Ball\nwait 3\n");
		Assert.Contains("Ball active=True position=0,1,0 scale=1,1,1", log);
		Assert.Contains("play AudioWhack volume 1\nBall active=True position=0,1,0 scale=5.5,1,5.5", log);
		Assert.EndsWith("level 2 SectionTitleScreen\nplay Global volume 1\n", log);
	}

	[Fact]
	public void eachMenuOpensFromTheTitleAndBackReturnsWithTheMusicPlaying()
	{
		string script = Play.toTitle;
		foreach (string button in new[] { "BtnControls", "BtnInstructions", "BtnOptions", "BtnTopScores" }) script += "tap " + button + "\nwait 1.2\ntap BtnBack\nwait 1.2\n";
		string log = Play.run(script);
		Assert.EndsWith("level 2 SectionTitleScreen\nplay Global volume 1\nlevel 3 SectionControlsScreen\nlevel 2 SectionTitleScreen\nlevel 5 SectionInstructionsScreen\nlevel 2 SectionTitleScreen\nlevel 6 SectionOptionsScreen\nlevel 2 SectionTitleScreen\nlevel 8 SectionTopScoreScreen\nlevel 2 SectionTitleScreen\n", log);
	}

	[Fact]
	public void theChosenControlsAreStoredAndTheBoxStandsOnThemInTheNextRun()
	{
		string prefs = Path.GetTempFileName();
		string log = Play.run(Play.toTitle + "tap BtnControls\nwait 1.2\ntap SelectAbsolute\nwait 1\nshow SelectBox\n", prefs);
		Assert.Contains("SelectBox active=True position=3,1,0", log);
		log = Play.run(Play.toTitle + "tap BtnControls\nwait 0.1\nshow SelectBox\n", prefs);
		Assert.Contains("SelectBox active=True position=3,1,0", log);
		Assert.Contains("controlType=absolute", File.ReadAllText(prefs));
		File.Delete(prefs);
	}

	[Fact]
	public void theInstructionPagesWrapRoundBothWaysKeepingTheirSpacing()
	{
		string log = Play.run(Play.toTitle + "tap BtnInstructions\nwait 1.2\ntap BtnLeft\nwait 1\nshow Page1\nshow Page9\ntap BtnRight\ntap BtnRight\nwait 1\nshow Page1\nshow Page8\nshow Page9\n");
		Assert.Contains("Page1 active=True position=-9.75,1,1", log);
		Assert.Contains("Page9 active=True position=68.25,1,1", log);
		Assert.Contains("Page1 active=True position=9.75,1,1", log);
		Assert.Contains("Page8 active=True position=-9.75,1,1", log);
		Assert.Contains("Page9 active=True position=0,1,1", log);
	}

	[Fact]
	public void theMusicPlaysAtTheVolumeMusicSettingAfterEachReturnFromAHole()
	{
		string script = Play.newGame;
		for (int i = 0; i < 3; i++) script += "tap BtnPlayPause\nwait 0.3\ntap BtnHome\nwait 1.2\ntap BtnPlay\nwait 1.2\n";
		string log = Play.run(script, Play.prefs("volumeMusic=50\n"));
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(log, "play Global volume 0.5\nlevel 2 SectionTitleScreen\n").Count);
	}
}
