using UnityEngine;
[System.Serializable]
public class ButtonMessage : MonoBehaviour
{
	public string target;
	public string message;
	public string value;
	
	/// <summary>
	/// Global.checkTouchedObj sends OnMouseDown to what a tap hits; the button passes its message on.
	/// </summary>
	public void OnMouseDown() {
		GameObject t = GameObject.Find(target);
		if (t) t.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
