/*
 * Sends setState "on" on mouse press and "off" on release or exit to this object's components;
 * none has to listen.
 */
using UnityEngine;
[System.Serializable]
public class RollOver : MonoBehaviour
{
	public void OnMouseDown() {
		SendMessage("setState", "on", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnMouseUp() {
		SendMessage("setState", "off", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnMouseExit() {
		SendMessage("setState", "off", SendMessageOptions.DontRequireReceiver);
	}
}
