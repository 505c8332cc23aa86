/*
 * Checks score bookkeeping in Global and texture-sheet placement in the animation components. Each
 * test first rebuilds engine state, and parallel runs are off because that state and PlayerPrefs
 * are static.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreRulesTests
{
	/// <summary>
	/// Resets the engine and points its output at a StringWriter before adding Global.
	/// </summary>
	static Global newGlobal()
	{
		Engine.Reset(null);
		Engine.output = new StringWriter();
		GameObject o = new GameObject("Global");
		o.AddComponent<AudioSource>();
		return o.AddComponent<Global>();
	}

	[Fact]
	public void updateAfterLevelKeepsOnlyALowerStrokeAsTheBest()
	{
		Global g = newGlobal();
		PlayerPrefs.SetString("bests", "0,4,x,4");
		g.scores = new Array(5, 5, 6, 3);
		// Each hole is compared with its stored best: 0 and x give way to 5 and 6, 4 beats 5, and
		// 3 beats 4.
		for (int hole = 1; hole <= 4; hole++)
		{
			g.hole = hole;
			g.updateAfterLevel();
		}
		Assert.Equal("5,4,6,3", PlayerPrefs.GetString("bests"));
		Assert.Equal(5, g.hole);
	}

	[Fact]
	public void setHighScorePutsAnEntryAtItsRankAndATieDoesNotDisplace()
	{
		Global g = newGlobal();
		g.total = 60;
		g.setHighScore(Play.entry("AAA", 60));
		Assert.Equal(Play.entry("AAA", 60), PlayerPrefs.GetString("top1"));
		// The board becomes N1 at 50 through N5 at 90. NEW at 65 then lands after N2, and TIE at
		// 50 goes after N1, which pushes N4 and N5 off.
		for (int i = 1; i <= 5; i++) PlayerPrefs.SetString("top" + i, Play.entry("N" + i, 40 + 10 * i));
		g.total = 65;
		g.setHighScore(Play.entry("NEW", 65));
		g.total = 50;
		g.setHighScore(Play.entry("TIE", 50));
		string[] names = new string[5];
		for (int i = 1; i <= 5; i++) names[i - 1] = PlayerPrefs.GetString("top" + i).Split(',')[0];
		Assert.Equal(new[] { "N1", "TIE", "N2", "NEW", "N3" }, names);
	}

	[Fact]
	public void aDigitOrALetterWokenOnACellOfItsSheetKeepsThatRow()
	{
		Engine.Reset(null);
		GameObject digit = new GameObject("Digit");
		digit.AddComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0.875f));
		NumberAnimation number = digit.AddComponent<NumberAnimation>();
		number.Awake();
		// Digit 3 sets the column to 0.25, while the 0.875 row from before Awake stays.
		number.setDigit("3");
		Assert.Equal(new Vector2(0.25f, 0.875f), digit.renderer.material.GetTextureOffset("_MainTex"));
		GameObject letter = new GameObject("Letter");
		letter.AddComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0.625f));
		letter.AddComponent<LetterAnimation>().Awake();
		Assert.Equal(new Vector2(0, 0.625f), letter.renderer.material.GetTextureOffset("_MainTex"));
	}
}
