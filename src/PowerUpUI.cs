/*
 * Reacts to the player power-up event by showing a description that shrinks into place and then
 * fades out. For timed power-ups, it also shows that power-up's icon for its duration and blinks
 * it near the end. PoweredUp picks the text, duration and icon from the power-up id, then starts
 * the two coroutines independently of each other. Start must have cached the description's
 * RectTransform before the first event arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SecPlayerPrefs;

public class PowerUpUI : MonoBehaviour {

	public Image doubleSpeedIcon;
	public Image doubleDmgIcon;
	public Image slowMoIcon;
	public Image infAmmoIcon;
	public Text powerUpDesc;
	private RectTransform powerUpDescRT;
	private Vector3 normalSize = new Vector3(1f, 1f, 1f);
	private Vector3 largeSize = new Vector3(5f, 5f, 1f);
	private float sizeSpeed = 0.5f;
	private float alphaSpeed = 0.2f;
	public float waitTime = 0.8f;

	private string maxAmmoDesc = "Ammo!";
	private string doubleSpeedDesc = "Double Movement Speed!";
	private string doubleDamageDesc = "Extra Damage!";
	private string slowMoDesc = "Slow motion!";
	private string infiniteAmmoDesc = "Infinite Ammo!";

	void OnEnable(){
		//Subscribe to events
		PlayerEventHandler.onPlayerPoweredUp += PoweredUp;
	}
	
	void OnDisable(){
		//Unsubscribe
		PlayerEventHandler.onPlayerPoweredUp -= PoweredUp;
	}

	// Use this for initialization
	void Start () {
		doubleSpeedIcon.enabled = false;
		doubleDmgIcon.enabled = false;
		slowMoIcon.enabled = false;
		infAmmoIcon.enabled = false;

		powerUpDescRT = powerUpDesc.rectTransform;
		powerUpDesc.enabled = false;
	}

	void PoweredUp(int powerUp){
		float time = 0;
		// Defaults to the speed icon so the variable is always assigned; the max-ammo case keeps
		// this default but never starts a timer.
		Image icon = doubleSpeedIcon;
		bool hasTimer = false;
		// An id that matches no case leaves the description empty, and ShowDesc still runs.
		string desc = string.Empty;

		switch(powerUp){
		case List.PUMaxAmmo:
			hasTimer = false;
			desc = maxAmmoDesc;
			break;
			case List.PUDoubleSpeed:
			time = List.doubleSpeedTime;
			icon = doubleSpeedIcon;
			hasTimer = true;
			desc = doubleSpeedDesc;
			break;
		case List.PUDoubleDamage:
			time = List.doubleDmgTime;
			icon = doubleDmgIcon;
			hasTimer = true;
			desc = doubleDamageDesc;
			break;
		case List.PUSlowMo:
			time = List.slowMoTime;
			icon = slowMoIcon;
			hasTimer = true;
			desc = slowMoDesc;
			break;
		case List.PUInfAmmo:
			time = List.infAmmoTime;
			icon = infAmmoIcon;
			hasTimer = true;
			desc = infiniteAmmoDesc;
			break;
    	}

		powerUpDesc.text = desc;
		StartCoroutine(ShowDesc());

		if(hasTimer){
			StartCoroutine(PowerUpInstance(time, icon));
		}
	}

	private IEnumerator PowerUpInstance(float time, Image icon){
		//Calculate the blink
		time--;
		icon.enabled = true;
		// Time was first cut by one second, so 9 becomes 8, which is split into 6 seconds shown
		// steadily and 2 seconds of blinking.
		float preBlink = (time / 4) * 3;
		float timeStamp = Time.time + preBlink;
		//Wait for preBlink until blinking the icon
		while(Time.time < timeStamp){
			yield return null;
		}

		float ttimeStamp = Time.time + (time / 4);
		while(Time.time < ttimeStamp){
			//Toggle the icon
			icon.enabled = !icon.enabled;
			// Each toggle lasts 0.3 seconds, and the icon is forced off afterwards whatever state
			// the last toggle left it in.
			yield return new WaitForSeconds(0.3f);
		}

		icon.enabled = false;
		yield return null;
	}

	IEnumerator ShowDesc(){
		powerUpDesc.enabled = true;
		powerUpDesc.color = new Color(1f, 1f, 1f, 1f);

		powerUpDescRT.localScale = largeSize;

		// Shrinks by 0.5 per frame, so it goes from scale 5 to 1 in eight frames; the line after
		// the loop snaps away any float drift.
		while(powerUpDescRT.localScale.x > normalSize.x){
			powerUpDescRT.localScale -= new Vector3(sizeSpeed, sizeSpeed, 0f);
			yield return null;
		}

		powerUpDescRT.localScale = normalSize;

		yield return new WaitForSeconds(waitTime);

		while(powerUpDesc.color.a > 0f){
			// Alpha falls by 0.2 per frame, so the fade takes about five frames.
			powerUpDesc.color -= new Color(0f, 0f, 0f, 1 * alphaSpeed);
			yield return null;
		}

		powerUpDesc.enabled = false;
	}
}
