/*
 * Fades a full-screen blood image in as health falls, recalculating its alpha each time the player
 * health event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodyScreen : MonoBehaviour {

	[SerializeField]
	private Image bloodyScreen;
	
	void OnEnable(){
		//Subscribe to events
		PlayerEventHandler.onPlayerUpdateHealth += UpdateBlood;
	}
	
	void OnDisable(){
		//Unsubscribe
		PlayerEventHandler.onPlayerUpdateHealth -= UpdateBlood;
	}

	void UpdateBlood(){
		float newHealth = GlobalVariables.currentHealth / 100f;
		// This reduces to 1 - newHealth, so health 75 gives an alpha of 0.25.
		float bloodAlpha = newHealth - ((newHealth - (1f - newHealth)));

		bloodyScreen.color = new Color(1,1,1, bloodAlpha);
	}
}
