using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GoalCollision : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.name == "Player")
		{
			// "true" on enter and "false" on exit tell the section whether the player is over the
			// goal.
			GameObject.FindWithTag("Section").SendMessage("setPlayerOverGoal", "true", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void OnTriggerExit(Collider c)
	{
		if (c.gameObject.name == "Player")
		{
			GameObject.FindWithTag("Section").SendMessage("setPlayerOverGoal", "false", SendMessageOptions.DontRequireReceiver);
		}
	}
}
