/*
 * Plays a logo animation. After 0.1 seconds it plays the whack sound and eases the ball's x and z
 * scale toward 5.5. It then waits 120 fixed steps and loads the title scene once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SectionLogo2Screen : MonoBehaviour
{
    private GameObject ball;
    private GameObject audioWhack;
    private float ballScale;
    private int count;
    private int delay;
    private bool calledLoad;
    private bool playedWhack;
    private bool canScale;

    public SectionLogo2Screen()
    {
        ballScale = 1;
        delay = 120;
    }

    public virtual IEnumerator Start()
    {
        ball = GameObject.Find("Ball");
        audioWhack = GameObject.Find("AudioWhack");
        yield return new WaitForSeconds(0.1f);
        
        canScale = true;
        audioWhack.audio.Play();
    }

    public virtual void FixedUpdate()
    {
        if (!canScale) return;
        // Exact comparison works because tweenValue snaps to 5.5 once within 0.1.
        if (ballScale != 5.5f)
        {
            // With a divisor of 3, starting at 1 the distance is 4.5 and the scale becomes 2.5,
            // then about 3.83.
            ballScale = tweenValue(ballScale, 5.5f, 3f);
            Vector3 scaleX = ball.transform.localScale;
            scaleX.x = ballScale;
            ball.transform.localScale = scaleX;
            Vector3 scaleZ = ball.transform.localScale;
            scaleZ.z = ballScale;
            ball.transform.localScale = scaleZ;
        }
        else if (count < delay)
        {
            if (!playedWhack) playedWhack = true;
            count++;
        }
        else if (!calledLoad)
        {
            Application.LoadLevel("SectionTitleScreen");
            // Setting calledLoad makes later FixedUpdate calls skip LoadLevel while the scene
            // changes.
            calledLoad = true;
        }
    }

    public virtual float tweenValue(float currentValue, float endValue, float divisor)
    {
        float distance = endValue - currentValue;
        float newD = distance / divisor;
        // Distances between -0.1 and 0.1 are covered in one step, giving the exact end value.
        if (!(distance < -0.1f) && !(distance > 0.1f)) newD = distance;
        float val = currentValue + newD;
        if (val == 0) val = 0;
        return val;
    }
}
