/*
 * Lets a keyboard key act like a click: key down sends OnPress(true), and key up sends
 * OnPress(false) then OnClick to this object's components. All of this is skipped while
 * UICamera.inputHasFocus is set.
 */
using UnityEngine;

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	/// <summary>
	/// Button key code that triggers the selection.
	/// </summary>
	
	public KeyCode keyCode;

	void Update ()
	{
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
