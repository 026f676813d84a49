using UnityEngine;
using UnityEngine.UI;
using Unibill.Impl;
using SecPlayerPrefs;

public class StoreButtonController : MonoBehaviour
{
	public string weaponName;
	private Button btn;

	public Image lockedIcon;

	void Start ()
	{
		//Disable the locked icon, only seen in editor
		lockedIcon.enabled = false;

		//Get the player prefs and check if locked or unlocked
		if (!SecurePlayerPrefs.GetBool (weaponName + "_UNLOCKED")) {
			LockButton ();
		}
	}

	private void LockButton ()
	{
		btn = GetComponent<Button> ();
		btn.interactable = false;
		lockedIcon.enabled = true;
	}
}
