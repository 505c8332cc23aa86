using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SectionTopScoreScreen : MonoBehaviour
{
	private GameObject loadingScreen;

	public virtual void Start()
	{
		loadingScreen = GameObject.Find("LoadingScreen");
		loadingScreen.active = false;
		// Each entry is "NAME,s1,...,s18" as Global.setHighScore keeps it. The name's pad spaces, like
		// an empty entry, show blank.
		for (int i = 1; i <= 5; i++)
		{
			string entry = PlayerPrefs.GetString("top" + i);
			string[] fields = entry.Split(",".ToCharArray());
			int total = 0;
			for (int t = 1; t < fields.Length; t++)
			{
				total += UnityBuiltins.parseInt(fields[t]);
			}
			string strTotal = entry.Length != 0 ? total + string.Empty : string.Empty;
			for (int j = 1; j <= 3; j++)
			{
				GameObject t = GameObject.Find("Top" + i + "Letter" + j);
				if (t)
				{
					t.SendMessage("setLetter", fields[0].Length >= j ? fields[0].Substring(j - 1, 1) : string.Empty, SendMessageOptions.DontRequireReceiver);
				}
				// As for Global's Total, a zero digit is sent as "10" and a missing one as "0".
				t = GameObject.Find("Top" + i + "Digit" + j);
				if (t)
				{
					if (strTotal.Length < j)
					{
						t.SendMessage("setDigit", "0", SendMessageOptions.DontRequireReceiver);
					}
					else if (strTotal.Substring(j - 1, 1) == "0")
					{
						t.SendMessage("setDigit", "10", SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						t.SendMessage("setDigit", strTotal.Substring(j - 1, 1), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	public virtual void showLoadingScreen()
	{
		loadingScreen.active = true;
	}
}
