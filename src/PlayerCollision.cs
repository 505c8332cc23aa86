using System;
using System.Globalization;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerCollision : MonoBehaviour
{
	/// <summary>
	/// A wall hit tells the section how fast the player hit it, so the thud is louder with speed.
	/// </summary>
	public virtual void OnCollisionEnter(Collision c)
	{
		GameObject.FindWithTag("Section").SendMessage("playWallCollisionSound", c.relativeVelocity.magnitude.ToString(CultureInfo.InvariantCulture), SendMessageOptions.DontRequireReceiver);
	}
}
