// Stand-in for the Unibill billing plug-in: it initialises at once, keeps each virtual currency's
// balance in PlayerPrefs, and answers unpaid (no store is reachable here, so no purchase ever
// completes, purchase counts are 0 and restoring restores nothing).
using System;
using System.Globalization;
using UnityEngine;
using Unibill;
using Unibill.Impl;

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	// No purchase completes here, so this event is never raised.
#pragma warning disable CS0067
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning restore CS0067

	// Nothing goes wrong while initialising here, so no error is ever listed.
	public static UnibillError[] Errors = new UnibillError[0];

	public static void Initialise (object config)
	{
		if (onBillerReady != null)
		{
			onBillerReady(UnibillState.SUCCESS);
		}
	}

	public static int GetPurchaseCount (string id)
	{
		return 0;
	}

	public static void restoreTransactions ()
	{
		Debug.Log("Unibill: no store is reachable, so no transactions are restored.");
		if (onTransactionsRestored != null)
		{
			onTransactionsRestored(false);
		}
	}

	public static void initiatePurchase (string id, string payload)
	{
		Debug.Log("Unibill: the purchase of " + id + " does not complete (no store here).");
	}

	public static void CreditBalance (string currencyId, decimal amount)
	{
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
	}

	public static bool DebitBalance (string currencyId, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyId);
		if (balance < amount)
		{
			return false;
		}
		SetBalance(currencyId, balance - amount);
		return true;
	}

	public static decimal GetCurrencyBalance (string currencyId)
	{
		string key = BalanceKey(currencyId);
		if (!PlayerPrefs.HasKey(key))
		{
			return 0;
		}
		return decimal.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture);
	}

	static void SetBalance (string currencyId, decimal balance)
	{
		PlayerPrefs.SetString(BalanceKey(currencyId), balance.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	static string BalanceKey (string currencyId)
	{
		return "Unibill.Currency." + currencyId;
	}
}
