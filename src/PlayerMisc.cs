/*
 * Marks the player active and followed while enabled, plays sounds for purchase, store open, store
 * close and power-up events, and keeps the minimap camera looking straight down, turned to the
 * head's heading.
 */
using UnityEngine;

public class PlayerMisc : MonoBehaviour {

	[SerializeField] private Transform miniMapCam;
	[SerializeField] private Transform head;
    private AudioSource[] sources;

	void OnEnable()
	{
		GlobalVariables.playerIsActive = true;
		GlobalVariables.shouldFollow = true;
		// The flags are set before the event fires so listeners read the new state.
		PlayerEventHandler.FirePlayerEventUpdateActiveState();
		StoreEventHandler.onStoreRemoveFunds += PlayPurchaseSound;
		StoreEventHandler.onStoreOpen += PlayOpenStoreSound;
		StoreEventHandler.onStoreClose += PlayCloseStoreSound;
		PlayerEventHandler.onPlayerPoweredUp += PlayPoweredUpSound;
	}

	void OnDisable()
	{
		GlobalVariables.playerIsActive = false;
		GlobalVariables.shouldFollow = false;
		PlayerEventHandler.FirePlayerEventUpdateActiveState();
		StoreEventHandler.onStoreRemoveFunds -= PlayPurchaseSound;
		StoreEventHandler.onStoreOpen -= PlayOpenStoreSound;
		StoreEventHandler.onStoreClose -= PlayCloseStoreSound;
		PlayerEventHandler.onPlayerPoweredUp -= PlayPoweredUpSound;
	}

    void Start()
    {
        // The handlers use slots 1 to 4, so the object needs at least five AudioSource components
        // in that order.
        sources = GetComponents<AudioSource>();
    }

    void PlayPurchaseSound(float price)
    {
        sources[1].Play();
    }

    void PlayOpenStoreSound()
    {
        sources[2].Play();
    }

    void PlayCloseStoreSound()
    {
        sources[3].Play();
    }

    void PlayPoweredUpSound(int i)
    {
        sources[4].Play();
    }

	void Update()
	{
		// A pitch of 90 points the camera down, and copying only the head's yaw rotates the map
		// with heading; a yaw of 45 gives (90, 45, 0).
		miniMapCam.eulerAngles =  new Vector3(90,head.eulerAngles.y,0);
	}

}
