/*
 * Runs a wrapping carousel of nine page buttons that scrolls sideways. setScrollingDir moves the
 * target position nextX by whole button steps. Each FixedUpdate eases currentX toward nextX and
 * shifts the buttons by that step's speed. One end button is moved and the others are chained to
 * their neighbours so gaps stay fixed. A button that passes one end is moved to the other end and
 * the array is rotated, so array order matches screen order; Start must fill btns and set startX
 * first.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SectionInstructionsScreen : MonoBehaviour
{
    private GameObject global;
    private GameObject loadingScreen;
    private UnityScript.Lang.Array btns;
    private float btnWidth;
    private float spacing;
    private float speedMax;
    private float speed;
    private float startX;
    private float currentX;
    private float nextX;

    public SectionInstructionsScreen()
    {
        btns = new UnityScript.Lang.Array();
        btnWidth = 9;
        spacing = 0.75f;
        speedMax = 0.1f;
    }

    public virtual void Start()
    {
        global = GameObject.Find("Global");
        loadingScreen = GameObject.Find("LoadingScreen");
        loadingScreen.active = false;
        for (int i = 0; i < 9; i++)
        {
            GameObject go = GameObject.Find("Page" + (i + 1));
            btns.push(go);
            // Page1's starting x becomes the origin for both wrap thresholds in scrollButtons.
            if (i == 0) startX = go.transform.position.x;
        }
        currentX = startX;
        nextX = startX;
    }

    public virtual void FixedUpdate() => scrollButtons();

    public virtual void showLoadingScreen() => loadingScreen.active = true;

    public virtual void setScrollingDir(string dirStr)
    {
        int dir = UnityBuiltins.parseInt(dirStr);
        // With width 9 and spacing 0.75, "1" adds 9.75 and "-1" subtracts it; repeated calls add
        // up before the scroll catches up.
        nextX += dir * (spacing + btnWidth);
    }

    public virtual void scrollButtons()
    {
        if (currentX != nextX)
        {
            float min = 0.025f;
            float divisor = 4;
            float dif = nextX - currentX;
            // Within 0.025 of the target the scroll snaps exactly onto nextX, so the equality test
            // above can end the motion.
            if ((dif > 0 && dif < min) || (dif < 0 && dif > -min))
            {
                speed = dif;
                currentX = nextX;
            }
            else
            {
                // Each step covers a quarter of what remains, e.g. 9.75 to go gives a speed of
                // 2.4375.
                speed = dif / divisor;
                currentX += speed;
            }
        }
        else speed = 0;

        // When moving left, the first button leads and every later one is placed one step right of
        // its left neighbour.
        if (speed < 0)
        {
            GameObject go = btns[0] as GameObject;
            Vector3 goPos = go.transform.position;
            goPos.x += speed;
            go.transform.position = goPos;
            for (int i = 1; i < btns.length; i++)
            {
                GameObject page = btns[i] as GameObject;
                GameObject neighbour = btns[i - 1] as GameObject;
                Vector3 pagePos = page.transform.position;
                pagePos.x = neighbour.transform.position.x + btnWidth + spacing;
                page.transform.position = pagePos;
            }
            // With these sizes the threshold is startX minus 18.75, two page widths plus one gap
            // left of the start.
            if (go.transform.position.x <= -(btnWidth * 2 + spacing) + startX)
            {
                GameObject last = btns[btns.length - 1] as GameObject;
                Vector3 wrapPos = go.transform.position;
                wrapPos.x = last.transform.position.x + btnWidth + spacing;
                go.transform.position = wrapPos;
                // Reversing, popping and reversing again drops the first element; push then
                // appends it, rotating the array left by one.
                btns.reverse();
                btns.pop();
                btns.reverse();
                btns.push(go);
            }
        }
        else if (speed > 0)
        {
            // When moving right, the last button leads and earlier ones are placed one step left
            // of their right neighbour, working backwards.
            GameObject go = btns[btns.length - 1] as GameObject;
            int lenH = btns.length - 2;
            Vector3 goPos = go.transform.position;
            goPos.x += speed;
            go.transform.position = goPos;
            for (int i = lenH; i > -1; i--)
            {
                GameObject page = btns[i] as GameObject;
                GameObject neighbour = btns[i + 1] as GameObject;
                Vector3 pagePos = page.transform.position;
                pagePos.x = neighbour.transform.position.x - btnWidth - spacing;
                page.transform.position = pagePos;
            }
            // For nine buttons the threshold is startX plus 73.5 (9 × 8 + 0.75 × 2).
            if (go.transform.position.x > btnWidth * (btns.length - 1) + spacing * 2 + startX)
            {
                GameObject first = btns[0] as GameObject;
                Vector3 wrapPos = go.transform.position;
                wrapPos.x = first.transform.position.x - btnWidth - spacing;
                go.transform.position = wrapPos;
                // Popping the last button and pushing it between two reversals puts it at index 0,
                // rotating the array right by one.
                btns.pop();
                btns.reverse();
                btns.push(go);
                btns.reverse();
            }
        }
    }
}
