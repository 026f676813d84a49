/*
 * Handles the infinite-ammo power-up: GlobalVariables.infiniteAmmo stays on for List.infAmmoTime,
 * then it and the type's active flag are cleared so that type can be collected again.
 */
using UnityEngine;
using System.Collections;
    
public class PowerUpManager : MonoBehaviour 
{
	void OnEnable()
    {
        PlayerEventHandler.onPlayerPoweredUp += PoweredUp;
    }

    void OnDisable()
    {
        PlayerEventHandler.onPlayerPoweredUp -= PoweredUp;
    }

    void PoweredUp(int powerUp)
    {
        if (powerUp == List.PUInfAmmo)
        {
            StartCoroutine(InfAmmo());
        }
    }

    IEnumerator InfAmmo()
    {
        GlobalVariables.infiniteAmmo = true;
        yield return new WaitForSeconds(List.infAmmoTime);
        GlobalVariables.infiniteAmmo = false;
        GlobalVariables.powerUpsActive[List.PUInfAmmo] = false;
    }
}
