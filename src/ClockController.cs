/*
 * Shows the device's local time as hour:minute and refreshes it every 30 seconds. When the
 * ShowClock preference is off, it hides the text and removes only this component.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using SecPlayerPrefs;

public class ClockController : MonoBehaviour {

	public Text clock;

	void Start () {

		bool showClock = SecurePlayerPrefs.GetBool("ShowClock");

		if(!showClock){
			clock.enabled = false;
			Destroy(this);
		}else{
			StartCoroutine(UpdateClock());
		}
	
	}

	IEnumerator UpdateClock(){
		while(true){
			DateTime currentTime = DateTime.Now;
			string hour = currentTime.Hour.ToString();
			string minute = currentTime.Minute.ToString();

			// Only minutes are zero-padded, so five past nine shows as "9:05".
			if(minute.Length < 2){
				minute = "0" + minute;
			}

			clock.text = hour + ":" + minute;
			yield return new WaitForSeconds(30f);
		}
	}
}
