/*
 * Maintains ammo and door prices in PurchaseList. Start finds the tagged price labels, resets ammo
 * to its base prices and picks door prices by scene name. From round 10 on, each new round raises
 * both ammo prices and rewrites the labels. PowerUpController reads ammoExpensive to decide when
 * to drop rescue ammo.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuntimePriceScript : MonoBehaviour 
{
    GameObject[] priceGo;

	float ammoExpensiveOriginal = 1000;
	float ammoCheapOriginal = 500;
    float ammoExpensiveMax = 5000;
    float ammoCheapMax = 2500;
    int increaseStart = 10;

	void OnEnable()
	{
		GameEventHandler.onGameNewRound += CalcAmmoPrice;
	}

    void OnDisable()
    {
        GameEventHandler.onGameNewRound -= CalcAmmoPrice;
    }

	void Start()
    {
        priceGo = GameObject.FindGameObjectsWithTag("CrateAmmoPrice");
		ResetPrices();
        SetDoorPrices();
    }

	void CalcAmmoPrice(int round)
	{
        if (round < increaseStart)
        {
            return;
        }
        // Each round past 10 adds 100 to both prices. Round 15 gives 1500 and 1000. The caps are
        // reached at round 50 for expensive (5000) and round 30 for cheap (2500).
        float expensivePrice = ammoExpensiveOriginal + 100 * (round - increaseStart);
        float cheapPrice = ammoCheapOriginal + 100 * (round - increaseStart);
        expensivePrice = Mathf.Clamp(expensivePrice, 0, ammoExpensiveMax);
        cheapPrice = Mathf.Clamp(cheapPrice, 0, ammoCheapMax);
        PurchaseList.ammoExpensive = expensivePrice;
        PurchaseList.ammoCheap = cheapPrice;
        UpdateGame();
    }

	void ResetPrices()
	{
		PurchaseList.ammoExpensive = ammoExpensiveOriginal;
		PurchaseList.ammoCheap = ammoCheapOriginal;
		UpdateGame();
    }

    void UpdateGame()
    {
        for (int i = 0; i < priceGo.Length; i++)
        {
            // Every tagged label shows the expensive price.
            priceGo[i].GetComponent<Text>().text = PurchaseList.ammoExpensive.ToString();
        }
    }

    void SetDoorPrices()
    {
        // Only these two scene names set door prices; in any other scene the door prices are left
        // unchanged.
        if (Application.loadedLevelName == "MainScene")
        {
            PurchaseList.obstacle01Price = PurchaseList.obstacle01PriceMap01;
            PurchaseList.obstacle02Price = PurchaseList.obstacle02PriceMap01;
            PurchaseList.obstacle03Price = PurchaseList.obstacle03PriceMap01;
            PurchaseList.obstacle04Price = PurchaseList.obstacle04PriceMap01;
            PurchaseList.obstacle05Price = PurchaseList.obstacle05PriceMap01;
            PurchaseList.obstacle06Price = PurchaseList.obstacle06PriceMap01;
            PurchaseList.obstacle07Price = PurchaseList.obstacle07PriceMap01;
        }
        else if (Application.loadedLevelName == "MainScene_02")
        {
            PurchaseList.obstacle01Price = PurchaseList.obstacle01PriceMap02;
            PurchaseList.obstacle02Price = PurchaseList.obstacle02PriceMap02;
            PurchaseList.obstacle03Price = PurchaseList.obstacle03PriceMap02;
            PurchaseList.obstacle04Price = PurchaseList.obstacle04PriceMap02;
            PurchaseList.obstacle05Price = PurchaseList.obstacle05PriceMap02;
            PurchaseList.obstacle06Price = PurchaseList.obstacle06PriceMap02;
            PurchaseList.obstacle07Price = PurchaseList.obstacle07PriceMap02;
        }
    }
}
