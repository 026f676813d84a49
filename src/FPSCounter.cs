/*
 * Tracks a smoothed frame time every frame and writes it as fps and milliseconds on a slower
 * coroutine, colouring the text by speed. When ShowFPSCounter is off, it hides the text and
 * removes the component, which also stops Update.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SecPlayerPrefs;

public class FPSCounter : MonoBehaviour {

	public Text fpsCounter;
	private float deltaTime = 0.0f;
	private float msec = 0.0f;
	private float fps = 0.0f;
	private float updateRate = 0.3f;

	void Start(){
		bool showCounter = SecurePlayerPrefs.GetBool("ShowFPSCounter");
		//Destroy the script if not showing
		if(!showCounter){
			fpsCounter.enabled = false;
			Destroy(this);
		}else{

			StartCoroutine (UpdateFpsDisplay ());
		}
	}
	
	void Update(){
		// Each frame moves deltaTime 10% toward the latest unscaled frame time, so changes to the
		// time scale don't affect the reading.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
		msec = deltaTime * 1000.0f;
		fps = 1.0f / deltaTime;
	}

	private IEnumerator UpdateFpsDisplay ()
	{
		while (true) {
			// The argument indices put fps first, so a deltaTime of 0.02 shows "50 fps (20.0 ms)"
			// in green.
			fpsCounter.text = string.Format ("{1:0.} fps ({0:0.0} ms)", msec, fps);

			if (fps < 20) {
				fpsCounter.color = Color.red;
			}
			else if (fps < 40) {
				fpsCounter.color = Color.yellow;
			}
			else {
				fpsCounter.color = Color.green;
			}

			yield return new WaitForSeconds (updateRate);
		}
	}
}
