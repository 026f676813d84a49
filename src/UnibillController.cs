/*
 * Starts the Unibill billing service, logs its setup and restore results through Logger, and gives
 * first-time players 300 credits. It also exposes static helpers for purchases and for the
 * "Credits" currency balance.
 */
using UnityEngine;
using Unibill;
using Unibill.Impl;
using SecPlayerPrefs;

public class UnibillController : MonoBehaviour
{
	private void Awake ()
	{
		//Initiate the billing
		Unibiller.onBillerReady += (UnibillState state) => {
			if (state == UnibillState.SUCCESS || state == UnibillState.SUCCESS_WITH_ERRORS)
				Logger.AddLogMsg ("billing:INIT_SUCCESS");
			else if (state == UnibillState.CRITICAL_ERROR) {

				Logger.AddLogMsg ("billing:INIT_FAILED");

				//Try to print out some errors...
				if (Unibiller.Errors.Length <= 0)
					return;

				for (int i = 0; i < Unibiller.Errors.Length; i++) {
					Logger.AddLogMsg (Unibiller.Errors [i].ToString ());
				}
			}
		};
	
		Unibiller.onTransactionsRestored += (bool success) => {
			if (success)
				Logger.AddLogMsg ("billing:TRANSACTIONS_RESTORED");
		};

		//Event being called when purchase is complete
		Unibiller.onPurchaseCompleteEvent += (Unibill.PurchaseEvent purchaseEvent) => {
		};

		//Start the purchases
		Unibiller.Initialise (null);


		// The HasPlayed flag makes the 300-credit starter balance a one-time grant.
		if(!SecurePlayerPrefs.GetBool("HasPlayed")){
			CreditBalance(300);
			SecurePlayerPrefs.SetBool("HasPlayed", true);
		}
	}

	public static bool CheckPurchase (string id)
	{
		int count = Unibiller.GetPurchaseCount (id);
		// Any nonzero purchase count counts as owned.
		if (count == 0)
			return false;
		return true;
	}

	public static void RestoreTransactions ()
	{
		Unibiller.restoreTransactions ();
	}

	public static void InitiatePurchase(string id)
	{
		print(id);
		Unibiller.initiatePurchase(id, string.Empty);
	}

	public static void CreditBalance(int credits){
		Unibiller.CreditBalance("Credits", credits);

		// This runs on every credit while the balance is 5000 or more, so the Frugal flag and the
		// achievement check repeat each time.
		if(GetBalance() >= 5000){
			//Handle Achievements
			SecurePlayerPrefs.SetBool("Frugal", true);
			SocialController.CheckAchievements();
		}
	}

	public static bool DebitBalance(int credits){
		return Unibiller.DebitBalance("Credits", credits);
	}

	public static int GetBalance(){
		// The currency balance is truncated to an int.
		return (int)Unibiller.GetCurrencyBalance("Credits");
	}
}
