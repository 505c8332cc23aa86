using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BossCollision : MonoBehaviour
{
	/// <summary>
	/// Enter and Stay both report the hit, so the section keeps hearing it every physics step while
	/// the player overlaps.
	/// </summary>
	public virtual void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.name == "Player")
		{
			GameObject.FindWithTag("Section").SendMessage("setPlayerHitBoss", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnTriggerStay(Collider c)
	{
		if (c.gameObject.name == "Player")
		{
			GameObject.FindWithTag("Section").SendMessage("setPlayerHitBoss", SendMessageOptions.DontRequireReceiver);
		}
	}
}
