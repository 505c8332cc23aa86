/*
 * Once Global is found, restores normal time scale and asks its Global component to load whatever
 * section it holds as next.
 */
using System;
using UnityEngine;

[Serializable]
public class SectionLoadingScreen : MonoBehaviour
{
    private GameObject global;
    private Global globalScript;

    public virtual void Start()
    {
        global = GameObject.Find("Global");
        // Without Global, nothing is loaded.
        if (!global) return;
        globalScript = global.GetComponent(typeof(Global)) as Global;
        loadSection();
    }

    public virtual void loadSection()
    {
        Time.timeScale = 1f;
        globalScript.loadSection(globalScript.nextSection);
    }
}
