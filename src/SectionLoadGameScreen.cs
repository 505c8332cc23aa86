/*
 * Hides the loading screen, then rewrites the comma-separated "currentScores" preference with its
 * last field set. That field is "1", or the fourth field of "saveState" when a save exists. The
 * list is rejoined and stored. If Global exists it is asked to refresh the score display and play
 * audio.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SectionLoadGameScreen : MonoBehaviour
{
    private GameObject loadingScreen;

    public virtual void Start()
    {
        GameObject global = GameObject.Find("Global");
        loadingScreen = GameObject.Find("LoadingScreen");
        loadingScreen.active = false;
        string currentScores = PlayerPrefs.GetString("currentScores");
        UnityScript.Lang.Array splitScores = currentScores.Split(",".ToCharArray());
        // An empty preference splits into a single empty field, so the result is just the new
        // value.
        splitScores[splitScores.length - 1] = "1";
        string saveState = PlayerPrefs.GetString("saveState");
        if (saveState.Length != 0)
        {
            UnityScript.Lang.Array splitState = saveState.Split(",".ToCharArray());
            // A saveState with fewer than four fields fails here.
            splitScores[splitScores.length - 1] = splitState[3].ToString();
        }
        currentScores = string.Empty;
        for (int i = 0; i < splitScores.length; i++)
        {
            currentScores += splitScores[i].ToString();
            if (i < splitScores.length - 1) currentScores += ",";
        }
        PlayerPrefs.SetString("currentScores", currentScores);
        // A missing Global skips the messages, and receivers are optional.
        if (global)
        {
            global.SendMessage("setScoreDisplay", SendMessageOptions.DontRequireReceiver);
            global.SendMessage("playAudio", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void showLoadingScreen() => loadingScreen.active = true;
}
