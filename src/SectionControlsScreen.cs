/*
 * Runs the control-scheme choice screen. It restores the saved scheme, defaulting to relative, and
 * snaps the highlight box over that option. On each fixed step it then eases the box toward
 * whichever option selectControls last chose. It also hides the loading screen at start until
 * showLoadingScreen is called.
 */
using UnityEngine;
[System.Serializable]
public class SectionControlsScreen : MonoBehaviour
{
	private GameObject global;
	private GameObject selectAbsolute;
	private GameObject selectRelative;
	private GameObject selectBox;
	private string controlType;
	private GameObject currentSelect;
	private GameObject loadingScreen;

	public void Start() {
		global = GameObject.Find("Global");
		selectBox = GameObject.Find("SelectBox");
		selectAbsolute = GameObject.Find("SelectAbsolute");
		selectRelative = GameObject.Find("SelectRelative");

		string prefType = PlayerPrefs.GetString("controlType");
		if (string.IsNullOrEmpty(prefType)) {
			prefType = "relative";
		}
		selectControls(prefType);
        positionBoxOverSelect(currentSelect, true);

		loadingScreen = GameObject.Find("LoadingScreen");
		loadingScreen.active = false;
	}

	public void FixedUpdate() {
		if (currentSelect) {
			positionBoxOverSelect(currentSelect, false);
		}
	}
	
	public void showLoadingScreen() {
		loadingScreen.active = true;
	}
	
	public void selectControls(string type) {
		switch (type) {
		case "absolute": currentSelect = selectAbsolute; break;
		case "relative": currentSelect = selectRelative; break;
		default: break;
		}
		
		// The type is saved even when it matches neither option, in which case the highlighted
		// option stays unchanged.
		PlayerPrefs.SetString("controlType", type);
	}
	
	public void positionBoxOverSelect(GameObject select, bool instant) {
		if (instant) {
			float value = select.transform.position.x;
			Vector3 pos = selectBox.transform.position;
			pos.x = value;
			selectBox.transform.position = pos;
		} else {
			float value = tweenValue(selectBox.transform.position.x, select.transform.position.x, 4);
			Vector3 pos = selectBox.transform.position;
			pos.x = value;
			selectBox.transform.position = pos;
		}
	}
	
	public float tweenValue(float currentValue, float endValue, float divisor) {
		float diff = endValue - currentValue;		
		float newValue = diff / divisor;
		// With divisor 4 each call moves a quarter of the remaining distance, snapping when within
		// 0.1: from 0 toward 2 gives 0.5, while a gap of 0.08 lands exactly on the end.
		if (!(diff < -0.1f) && !(diff > 0.1f)) newValue = diff;

		float rtn = currentValue + newValue;
		if (rtn == 0) rtn = 0;
		return rtn;
	}
}
