/*
 * Drives a loadout menu in Unity: it switches between the weapon, credits and power-up panels with
 * fades, and shows and spends the player's credit balance. It also unlocks weapons, sights and
 * upgrade levels. Progress is read from and written to SecurePlayerPrefs under keys built from the
 * current weapon name, such as NAME_UNLOCKED, NAME_SIGHT or NAME_DAMAGE. SelectWeapon must run
 * before the sight and upgrade methods, because it stores the weapon name and its unlock state in
 * MenuGlobalVariables and those methods read them. Real-money purchases go out through
 * UnibillController and come back through HandleonPurchaseCompleteEvent, which shares the same
 * unlock path as credit purchases.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SecPlayerPrefs;
using Unibill;


public class LoadoutController : MonoBehaviour {

	/// <summary>
	/// Set to this instance in Start, so other code can reach the controller after the scene has
	/// started.
	/// </summary>
	public static LoadoutController current;

	public Text				weaponTitle;
	public Text 			credits;
	public Text 			creditsMain;


	[Header("Purchase Effects")]
	public Image 			flash;
	public ParticleSystem	aurora;


	[Header("Buttons to blink")]
	public Image 			creditsButtonImage;
	public Image 			armoryButtonImage;
	public Image 			leadButtonImage;
	public Image 			achButtonImage;
	public Image			earnCreditsButton;

	public Color 			altColorYellow;
	public Color 			altColorWhite;
	
	public Image			creditsIcon;
	public Button			unlockButton;
	public Text				priceText;
	/// <summary>
	/// Anchored position of the weapon price label captured in Start; SelectWeapon moves the label
	/// back here for credit-priced weapons after centring it for others.
	/// </summary>
	Vector3					priceTextOriginalPos;
	public GameObject		offer;

	public Text 			redDotPriceText;
	public Text				acogPriceText;

	public GameObject		redDotLocked;
	public GameObject		acogLocked;

	public GameObject[] 	sightSelections;
	public GameObject		attatchmentWall;

	public GameObject		upgradeWall;
	public Animation		weaponAnim;

	public CanvasGroup 		weaponGroup;
	public CanvasGroup 		creditsGroup;
	public CanvasGroup 		powerUpsGroup;
	/// <summary>
	/// The panel currently shown; FadeCanvasGroup fades it out and replaces it only after the new
	/// panel is fully visible.
	/// </summary>
	CanvasGroup				activeGroup;

	/// <summary>
	/// Filled in Start with the three panels, so they can all be hidden in one loop.
	/// </summary>
	List<CanvasGroup> groups = new List<CanvasGroup>();

	[Header("Upgrade Variables")]
	public GameObject		muricanWarning;

	[Space(10)]
	public Image			dmgBar;
	public Image			ammoBar;
	public Image			clipBar;

	public Text				dmgPriceText;
	public Text				ammoPriceText;
	public Text				clipPriceText;

	/// <summary>
	/// Start captures these positions before it first calls CheckUpgrades, because CheckUpgrades
	/// restores a label to them whenever its level is below 10.
	/// </summary>
	Vector3					dmgPriceTextOriginal;
	Vector3					ammoPriceTextOriginal;
	Vector3					clipPriceTextOriginal;

	public Image			dmgCreditsIcon;
	public Image			ammoCreditsIcon;
	public Image			clipCreditsIcon;
	
	[Header("Upgrade Power Ups Variables")]
	public Image			ammoImageBar;
	public Image			speedImageBar;
	public Image			damageImageBar;
	public Image			slowmoImageBar;
	public Image			infammoImageBar;

	[Space(10)]
	public Text				moreammoPriceText;
	public Text				speedPriceText;
	public Text				damagePriceText;
	public Text				slowmoPriceText;
	public Text				infammoPriceText;

    [Space(10)]
    Vector3					moreammoPriceTextOriginal;
	Vector3					speedPriceTextOriginal;
	Vector3					damagePriceTextOriginal;
	Vector3					slowmoPriceTextOriginal;
	Vector3					infammoPriceTextOriginal;

    [Space(10)]
    public Image			moreammoCreditsIcon;
    public Image			speedCreditsIcon;
    public Image			damageCreditsIcon;
    public Image			slowmoCreditsIcon;
    public Image			infammoCreditsIcon;

    /// <summary>
    /// Joins weapon name and sight name into a sight key, for example PISTOL_01 and REDDOT give
    /// PISTOL_01_REDDOT.
    /// </summary>
    string					separator = "_";
	public float			fadeSpeed = 8f;
	/// <summary>
	/// False while a fade runs, so ShowCanvasGroup ignores clicks until the current switch has
	/// finished.
	/// </summary>
	bool					canSwitch = true;

    #region Initialisation
    /// <summary>
    /// Handlers are added here and removed in OnDisable, so a disabled menu gets no canvas-switch
    /// or purchase callbacks.
    /// </summary>
    void OnEnable(){
		MenuEventHandler.onMenuSwitchCanvas += SwitchedCanvas;
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
	}

	void OnDisable(){
		MenuEventHandler.onMenuSwitchCanvas -= SwitchedCanvas;
		Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
	}

	void Start(){

		current = this;


		//init groups
		flash.enabled = false;

		unlockButton.gameObject.SetActive(false);
		groups.Add(weaponGroup);
		groups.Add(creditsGroup);
		groups.Add(powerUpsGroup);

		// Each panel's Canvas is switched on and only the CanvasGroup hides it, so fading alpha is
		// the only way panels appear or vanish.
		for (int i=0;i<groups.Count;i++){
			groups[i].GetComponent<Canvas>().enabled=true;
			groups[i].alpha=0;
			groups[i].interactable =false;
			groups[i].blocksRaycasts =false;
		}

		weaponGroup.alpha=1;
		weaponGroup.interactable =true;
		weaponGroup.blocksRaycasts =true;

		activeGroup = weaponGroup;

		//loadout init

		UpdateLoadoutUI();

		// Each blink runs for the life of this object; BlinkImage returns at once for buttons that
		// are inactive at this moment.
		StartCoroutine(BlinkImage(creditsButtonImage,altColorYellow));
		StartCoroutine(BlinkImage(armoryButtonImage,altColorWhite));
		StartCoroutine(BlinkImage(achButtonImage,altColorYellow));
		StartCoroutine(BlinkImage(leadButtonImage,altColorYellow));
		StartCoroutine(BlinkImage(earnCreditsButton,altColorYellow));

		dmgPriceTextOriginal = dmgPriceText.rectTransform.anchoredPosition;
		ammoPriceTextOriginal = ammoPriceText.rectTransform.anchoredPosition;
		clipPriceTextOriginal = clipPriceText.rectTransform.anchoredPosition;
		priceTextOriginalPos = priceText.rectTransform.anchoredPosition;

        CheckUpgrades();

        moreammoPriceTextOriginal = moreammoPriceText.rectTransform.anchoredPosition;
        speedPriceTextOriginal = speedPriceText.rectTransform.anchoredPosition;
        damagePriceTextOriginal = damagePriceText.rectTransform.anchoredPosition;
        slowmoPriceTextOriginal = slowmoPriceText.rectTransform.anchoredPosition;
        infammoPriceTextOriginal = infammoPriceText.rectTransform.anchoredPosition;

        
		// These are full PERK_ keys, unlike UpgradePowerUp, which takes the name without the
		// prefix.
		string[] powerUpNames = new string[]{"PERK_AMMO","PERK_SPEED","PERK_DAMAGE","PERK_SLOWMO","PERK_INFAMMO"};

		for (int i=0;i< powerUpNames.Length;i++){
			CheckPowerUpUpgrades(powerUpNames[i]);
		}
	}

	/// <summary>
	/// On every canvas switch, the selection is reset to PISTOL_01 and the credit and upgrade
	/// displays are redrawn.
	/// </summary>
	void SwitchedCanvas(){
		UpdateLoadoutUI();
		SelectWeapon("PISTOL_01");
		CheckUpgrades();

	}
	#endregion Initialisation



	#region canvasSwitching
	/// <summary>
	/// Clicks that arrive during a fade are dropped, not queued.
	/// </summary>
	public void ShowCanvasGroup(CanvasGroup canvasGroup){
		
		if (!canSwitch){
			return;
		}
		StartCoroutine(FadeCanvasGroup(canvasGroup));
		
	}

	/// <summary>
	/// Uses unscaled time, so fades still run when Time.timeScale is 0. With fadeSpeed 8 each half
	/// takes about 1/8 s, so a full switch takes about a quarter second. The old panel stops taking
	/// input before it starts to fade.
	/// </summary>
	IEnumerator FadeCanvasGroup(CanvasGroup can){
		canSwitch=false;
		activeGroup.interactable=false;
		activeGroup.blocksRaycasts =false;

		while (activeGroup.alpha>0){

			activeGroup.alpha-=Time.unscaledDeltaTime*fadeSpeed;
			yield return null;
		}
		
		can.interactable=true;
		can.blocksRaycasts =true;
		while (can.alpha<1){
			can.alpha+=Time.unscaledDeltaTime*fadeSpeed;
			yield return null;
			
		}
		// activeGroup and canSwitch change only after the new panel is fully faded in.
		activeGroup=can;
		canSwitch =true;
		yield return null;		
	}

	#endregion


	/// <summary>
	/// The colour pulses between the image's starting colour and lightColor. t = (sin(3·time)+1)/2
	/// stays in 0..1 and completes one cycle about every 2.09 seconds.
	/// </summary>
	IEnumerator BlinkImage(Image img,Color lightColor){

		if (!img.gameObject.activeInHierarchy){
			yield break;
		}

		Color originalColor = img.color;
		while (true){
			float t = (Mathf.Sin(Time.time*3f)+1)/2;
			img.color = Color.Lerp(originalColor,lightColor,t);
			yield return null;
		}
	}

	#region purchasing
	/// <summary>
	/// Completion handler for store purchases. Ids containing "weapon" add 1000 credits and unlock
	/// the weapon through the split-id path. Ids containing "credits" only redraw the balance.
	/// Every completed purchase sets CoolKid and plays the sound and flash.
	/// </summary>
	void HandleonPurchaseCompleteEvent (Unibill.PurchaseEvent obj)
	{	
		SecurePlayerPrefs.SetBool("CoolKid",true);

		string id = obj.PurchasedItem.Id;

		if (id.Contains("weapon")){
			UnibillController.CreditBalance(1000);
			UnlockWeaponCallback(id,true);
			UpdateLoadoutUI();
		}else if (id.Contains("credits")){
			UpdateLoadoutUI();
		}

		AudioController.PlayUnlockSound.Invoke();
		StartCoroutine(FlashEffect());

	}

	/// <summary>
	/// Shows the flash image for 0.05 s of scaled time.
	/// </summary>
	IEnumerator FlashEffect(){
		flash.enabled=true;
		yield return new WaitForSeconds(0.05f);
		flash.enabled=false;
	}

	public void RestoreTransactions(){
		UnibillController.RestoreTransactions();
	}

	/// <summary>
	/// The tier number is appended to the credits product id, so the store must define one product
	/// per tier.
	/// </summary>
	public void PurchaseCredits(int tier){
		string s = "com.pribetix.arenashooter.credits."+tier;
		UnibillController.InitiatePurchase(s);
		Logger.AddLogMsg("billing:INITIATING_"+s);
	}

	/// <summary>
	/// Acts on the weapon stored by the last SelectWeapon. A credit-priced weapon is unlocked at
	/// once if the debit succeeds; otherwise the credits panel opens. Other weapons map to a store
	/// item id and start a store purchase, and the unlock happens later in
	/// HandleonPurchaseCompleteEvent.
	/// </summary>
	public void UnlockWeapon(){
		string sku = MenuGlobalVariables.currentWeaponName;

		if (GetSKUInfo.CreditsPurchase(sku)){

			if (!UnibillController.DebitBalance(GetSKUInfo.GetCreditsPurchasePrice(sku))){
				ShowCanvasGroup(creditsGroup);
				return;
			}

			UnlockWeaponCallback(sku,false);
			UpdateLoadoutUI();
		}else{
			string itemID = string.Empty;		
			if (sku.Contains("SMG_03")){

				itemID="quaternion";
			}else if (sku.Contains("RIFLE_03")){

				itemID = "scarred";
			}else if (sku.Contains("PISTOL_03")){
				itemID ="magnum";
			}
			string s = "com.pribetix.arenashooter.weapon."+itemID;
			MonoBehaviour.print(s);
			UnibillController.InitiatePurchase(s);
		}
	}

	/// <summary>
	/// Shared by credit unlocks (splitString false, sku is already a weapon name) and store
	/// purchases (splitString true, sku is a store product id). Any non-MELEE unlock sets American,
	/// which UpgradePowerUp requires. Each call also adds one to WeaponsOwned.
	/// </summary>
	public void UnlockWeaponCallback(string sku, bool splitString){

		print (sku);
		AudioController.PlayUnlockSound.Invoke();
		StartCoroutine(CockingSound());
		StartCoroutine(FlashEffect());
		aurora.Play();

		if (!sku.Contains("MELEE")){
			SecurePlayerPrefs.SetBool("American",true);
		}

		int weaponsOwned = SecurePlayerPrefs.GetInt("WeaponsOwned");
		SecurePlayerPrefs.SetInt("WeaponsOwned",weaponsOwned+1);
		SocialController.CheckAchievements();


		if (splitString){
			// Keeps only the last dot-separated segment, then maps the store names back to weapon
			// names; for example an id ending in ".magnum" becomes PISTOL_03.
			string[] arr = sku.Split('.');
			sku = arr[arr.Length-1];

			//fix ID's for cash SKU's
			if (sku == "quaternion"){
				sku = "SMG_03";
			}
			if (sku == "scarred"){
				sku = "RIFLE_03";
			}
			if (sku == "magnum"){
				sku = "PISTOL_03";
			}


		}


		SecurePlayerPrefs.SetBool(sku+"_UNLOCKED",true);
		// Re-selecting refreshes MenuGlobalVariables.currentWeaponUnlocked. Setting _IRON before
		// SelectSight makes the iron sight count as owned, so SelectSight stores it instead of
		// starting a sight purchase.
		SelectWeapon(MenuGlobalVariables.currentWeaponName);
		SecurePlayerPrefs.SetBool(sku+"_IRON",true);
		SelectSight("IRON");
		
		MenuEventHandler.FireMenuEventUnlockedWeapon();

		weaponAnim.Play();
		

	}

	IEnumerator CockingSound(){
		yield return new WaitForSeconds(0.5f);
		AudioController.PlayCockingSound.Invoke();
	}

	#endregion purchasing

	/// <summary>
	/// Also called from SwitchedCanvas and UnlockWeaponCallback. MELEE weapons hide the attachment
	/// and upgrade sections.
	/// </summary>
	public void SelectWeapon(string sku){

		if (activeGroup!=weaponGroup){
			ShowCanvasGroup(weaponGroup);
		}

		muricanWarning.SetActive(false);
		if (sku.Contains("MELEE")){
			attatchmentWall.SetActive(false);
			upgradeWall.SetActive(false);
		}else{
			attatchmentWall.SetActive(true);
			upgradeWall.SetActive(true);
		}

		MenuGlobalVariables.currentWeaponName = sku;
		Logger.AddLogMsg("select:"+sku);
		bool isWeapUnlocked = GetSKUInfo.IsWeaponUnlocked(sku);

		// The sight and upgrade methods check this cached flag instead of looking up the unlock
		// state again.
		MenuGlobalVariables.currentWeaponUnlocked = isWeapUnlocked;		//cache this for bulk operations


		unlockButton.gameObject.SetActive(!isWeapUnlocked);

		priceText.text = GetSKUInfo.GetSKUPriceString(sku);

		// Credit-priced weapons show the credits icon with the label at its saved position. Others
		// centre the label at x = 0 with no icon and show the offer object.
		if (GetSKUInfo.CreditsPurchase(sku)){
			creditsIcon.enabled=true;
			priceText.rectTransform.anchoredPosition = priceTextOriginalPos;
			offer.SetActive(false);
		}else{

			creditsIcon.enabled=false;
			priceText.rectTransform.anchoredPosition = new Vector3(0,priceText.rectTransform.anchoredPosition.y,0);
			offer.SetActive(true);
		}

		// Runs after the cached name and unlock state are set, because CheckSights and
		// CheckUpgrades read them.
		UpdateWeaponLoadoutUI(sku);
		CheckSights();
		MenuEventHandler.FireMenuEventSelectedWeapon(sku);
		CheckUpgrades();
	}

	/// <summary>
	/// The price comes from the sight name alone, so a sight costs the same on every weapon. If the
	/// debit fails, the credits panel opens and nothing is unlocked.
	/// </summary>
	public void UnlockSight(string sightName){

		if (MenuGlobalVariables.currentWeaponName.Contains("MELEE")){
			return;
		}

		string sku = MenuGlobalVariables.currentWeaponName+separator+sightName;


		//purchase with credits
		if (!UnibillController.DebitBalance(GetSKUInfo.GetCreditsPurchasePrice(sightName))){
			ShowCanvasGroup(creditsGroup);
			return;
		}

		MenuEventHandler.FiremenuEventUnlockedSight();

		UpdateLoadoutUI();
		// The key is saved before CheckSights and SelectSight run, so both already see the sight
		// as owned.
		SecurePlayerPrefs.SetBool(sku,true);
		CheckSights();
		SelectSight(sightName);



		AudioController.PlayUnlockSound.Invoke();
		StartCoroutine(FlashEffect());
	}
	
	/// <summary>
	/// Does nothing for MELEE or locked weapons. If the sight is not owned yet, the call goes to
	/// UnlockSight instead, which buys it and then calls back here.
	/// </summary>
	public void SelectSight(string sightName){

		if (MenuGlobalVariables.currentWeaponName.Contains("MELEE")){
			return;
		}

		if (!MenuGlobalVariables.currentWeaponUnlocked){
			return;
		}
		string sku = MenuGlobalVariables.currentWeaponName+separator+sightName;
		Logger.AddLogMsg("select:"+sku);
		bool isSightUnlocked = SecurePlayerPrefs.GetBool(sku);
		if (!isSightUnlocked){
			UnlockSight(sightName);
			return;
		}
		int sight;
		// The stored index picks an entry in sightSelections, so that array needs at least three
		// entries. Unknown names fall back to 0.
		switch(sightName){
		case "IRON":
			sight = 0;
			break;
		case "REDDOT":
			sight = 1;
			break;
		case "ACOG":
			sight = 2;
			break;
		default:
			sight = 0; //if a string is invalid, default to iron sight. to be safe.
			break;
		}
		SecurePlayerPrefs.SetInt(MenuGlobalVariables.currentWeaponName +"_SIGHT",sight);
		CheckSights();

		MenuEventHandler.FireMenuEventChangedSight();
	}

	/// <summary>
	/// Refreshes the sight prices, the lock overlays and the single active selection marker from
	/// the current weapon's saved keys.
	/// </summary>
	public void CheckSights(){

		redDotPriceText.text = GetSKUInfo.GetSKUPriceString("REDDOT");
		acogPriceText.text = GetSKUInfo.GetSKUPriceString("ACOG");

		if (!MenuGlobalVariables.currentWeaponUnlocked){
			SecurePlayerPrefs.SetBool(MenuGlobalVariables.currentWeaponName+"_REDDOT",false);
			SecurePlayerPrefs.SetBool(MenuGlobalVariables.currentWeaponName+"_ACOG",false);
			SelectSight("IRON");
		}

		bool redDotUnlocked = SecurePlayerPrefs.GetBool(MenuGlobalVariables.currentWeaponName+"_REDDOT");
		bool acogUnlocked = SecurePlayerPrefs.GetBool(MenuGlobalVariables.currentWeaponName+"_ACOG");
		redDotLocked.SetActive(!redDotUnlocked);
		acogLocked.SetActive(!acogUnlocked);

		for (int i=0;i<sightSelections.Length;i++){
			sightSelections[i].SetActive(false);
		}

		// A weapon with no saved _SIGHT reads as 0, which marks the first entry.
		sightSelections[SecurePlayerPrefs.GetInt(MenuGlobalVariables.currentWeaponName +"_SIGHT")].SetActive(true);

	}

	/// <summary>
	/// The same balance string goes to both credit labels.
	/// </summary>
	public void UpdateLoadoutUI(){
		string value = UnibillController.GetBalance().ToString();
		credits.text = value;
		creditsMain.text = value;
	}

	void UpdateWeaponLoadoutUI(string sku){
		weaponTitle.text = GetSKUInfo.GetWeaponName(sku);
	}

	#region weaponUpgrade
	/// <summary>
	/// Levels run from 0 to 10. The current level v indexes the price of the next level, so
	/// dmgUpgradePrices needs at least 10 entries. The balance is checked before the level is
	/// raised and the credits debited.
	/// </summary>
	public void UpgradeDamage(){

		if (MenuGlobalVariables.currentWeaponName.Contains("MELEE")){
			return;
		}

		if (!MenuGlobalVariables.currentWeaponUnlocked){
			return;
		}

		string key = MenuGlobalVariables.currentWeaponName+"_DAMAGE";
		int v = SecurePlayerPrefs.GetInt(key);
		// Level 10 is the cap; further clicks do nothing.
		if (v>=10){
			return;
		}

		if (UnibillController.GetBalance()<MenuList.dmgUpgradePrices[v]){
			ShowCanvasGroup(creditsGroup);
			return;
		}

		Logger.AddLogMsg("event:UPGRADE_DMG_"+MenuGlobalVariables.currentWeaponName);

		SecurePlayerPrefs.SetInt(key,v+1);
		UnibillController.DebitBalance(MenuList.dmgUpgradePrices[v]);
		UpdateLoadoutUI();
		AudioController.PlayUnlockSound.Invoke();
		CheckUpgrades();

	}

	/// <summary>
	/// Follows the same level rules as UpgradeDamage, but a low balance makes it return without
	/// opening the credits panel.
	/// </summary>
	public void UpgradeAmmo(){
		if (MenuGlobalVariables.currentWeaponName.Contains("MELEE")){
			return;
		}
		if (!MenuGlobalVariables.currentWeaponUnlocked){
			return;
		}


		string key = MenuGlobalVariables.currentWeaponName+"_AMMO";
		int v = SecurePlayerPrefs.GetInt(key);
		if (v>=10){
			return;
		}

		if (UnibillController.GetBalance()<MenuList.ammoUpgradePrices[v]){
			return;
		}

		Logger.AddLogMsg("event:UPGRADE_AMMO_"+MenuGlobalVariables.currentWeaponName);

		SecurePlayerPrefs.SetInt(key,v+1);
		UnibillController.DebitBalance(MenuList.ammoUpgradePrices[v]);
		UpdateLoadoutUI();
		AudioController.PlayUnlockSound.Invoke();
		CheckUpgrades();
	}

	/// <summary>
	/// Follows the same rules as UpgradeAmmo, using the _CLIPSIZE key and clipUpgradePrices.
	/// </summary>
	public void UpgradeClip(){

		if (MenuGlobalVariables.currentWeaponName.Contains("MELEE")){
			return;
		}
		if (!MenuGlobalVariables.currentWeaponUnlocked){
			return;
		}

		string key = MenuGlobalVariables.currentWeaponName+"_CLIPSIZE";
		int v = SecurePlayerPrefs.GetInt(key);
		if (v>=10){
			return;
		}

		if (UnibillController.GetBalance()<MenuList.clipUpgradePrices[v]){
			return;
		}

		Logger.AddLogMsg("event:UPGRADE_CLIP_"+MenuGlobalVariables.currentWeaponName);

		SecurePlayerPrefs.SetInt(key,v+1);
		UnibillController.DebitBalance(MenuList.clipUpgradePrices[v]);
		UpdateLoadoutUI();
		AudioController.PlayUnlockSound.Invoke();
		CheckUpgrades();
	}

	/// <summary>
	/// Draws the three upgrade rows for the current weapon; a weapon with no saved level reads as
	/// level 0.
	/// </summary>
	void CheckUpgrades(){
		int dv = SecurePlayerPrefs.GetInt(MenuGlobalVariables.currentWeaponName+"_DAMAGE");
		// The bar's width scale is 0.1 per level, so level 4 fills 40% and level 10 fills it
		// completely.
		dmgBar.rectTransform.localScale = new Vector3(0.1f*(dv),1,1);

		Logger.AddLogMsg("stat:"+MenuGlobalVariables.currentWeaponName+"_dmgLevel:"+dv);

		// At the cap, the label reads MAX, the credits icon is hidden and the label is centred at
		// x = 0. Below the cap, it shows the next level's price at the saved position.
		if (dv>=10){
			dmgPriceText.text ="MAX";
			dmgCreditsIcon.enabled = false;
			dmgPriceText.rectTransform.anchoredPosition = new Vector3(0,dmgPriceText.rectTransform.anchoredPosition.y,0);
		}else{
			dmgPriceText.text = MenuList.dmgUpgradePrices[dv].ToString();
			dmgCreditsIcon.enabled = true;
			dmgPriceText.rectTransform.anchoredPosition = dmgPriceTextOriginal;
		}

		int av = SecurePlayerPrefs.GetInt(MenuGlobalVariables.currentWeaponName+"_AMMO");
		ammoBar.rectTransform.localScale = new Vector3(0.1f*(av),1,1);

		if (av>=10){
			ammoPriceText.text = "MAX";
			ammoCreditsIcon.enabled = false;
			ammoPriceText.rectTransform.anchoredPosition = new Vector3(0,ammoPriceText.rectTransform.anchoredPosition.y,0);
		}else{
			ammoPriceText.text = MenuList.ammoUpgradePrices[av].ToString();
			ammoCreditsIcon.enabled = true;
			ammoPriceText.rectTransform.anchoredPosition = ammoPriceTextOriginal;
		}

		int cv = SecurePlayerPrefs.GetInt(MenuGlobalVariables.currentWeaponName+"_CLIPSIZE");
		clipBar.rectTransform.localScale = new Vector3(0.1f*(cv),1,1);

		if (cv>=10){
			clipPriceText.text = "MAX";
			clipCreditsIcon.enabled = false;
			clipPriceText.rectTransform.anchoredPosition =new Vector3(0,clipPriceText.rectTransform.anchoredPosition.y,0);
		}else{
			clipPriceText.text = MenuList.clipUpgradePrices[cv].ToString();
			clipCreditsIcon.enabled = true;
			clipPriceText.rectTransform.anchoredPosition = clipPriceTextOriginal;
		}

		// Sets Tactical once all three stats of the current weapon reach 10. This runs on every
		// refresh, not only after an upgrade.
		if (dv>=10 && av>=10 && cv>=10){
			SecurePlayerPrefs.SetBool("Tactical",true);
			SocialController.CheckAchievements();
		}
	}
	#endregion weaponUpgrade
	#region Power Up Upgrade


    /// <summary>
    /// name is given without the PERK_ prefix. Until some non-MELEE weapon has been unlocked
    /// (American set), only the warning is shown. Otherwise it follows the same cap, price index
    /// and debit steps as the weapon upgrades, using powerUpUpgradePrices.
    /// </summary>
    public void UpgradePowerUp(string name)
    {

        if (SecurePlayerPrefs.GetBool("American") == false)
		{
			muricanWarning.SetActive(true);
			return;
		}

		string key = "PERK_"+name;
		int v = SecurePlayerPrefs.GetInt(key);
		if (v>=10){
			return;
		}

        if (UnibillController.GetBalance()<MenuList.powerUpUpgradePrices[v])
        {
			ShowCanvasGroup(creditsGroup);
			return;
		}

		Logger.AddLogMsg("event:UPGRADE_"+name);

		SecurePlayerPrefs.SetInt(key,v+1);
		UnibillController.DebitBalance(MenuList.powerUpUpgradePrices[v]);
		UpdateLoadoutUI();
		AudioController.PlayUnlockSound.Invoke();
		CheckPowerUpUpgrades(key);
	}

	/// <summary>
	/// Takes the full PERK_ key. The switch swaps in that row's bar, label, icon and saved
	/// position; any key not listed keeps the ammo row's widgets.
	/// </summary>
	void CheckPowerUpUpgrades(string name){

        int v = SecurePlayerPrefs.GetInt(name);

		Image bar = ammoImageBar;
		Text priceText = moreammoPriceText;
		Image creditIcon = moreammoCreditsIcon;
		Vector3 priceTextOriginal = moreammoPriceTextOriginal;

		switch (name){
		case "PERK_AMMO":
			break;
		case "PERK_SPEED":
			bar = speedImageBar;
			priceText = speedPriceText;
			creditIcon = speedCreditsIcon;
			priceTextOriginal = speedPriceTextOriginal;
			break;
		case "PERK_DAMAGE":
			bar = damageImageBar;
			priceText = damagePriceText;
			creditIcon = damageCreditsIcon;
			priceTextOriginal = damagePriceTextOriginal;
			break;
		case "PERK_SLOWMO":
			bar = slowmoImageBar;
			priceText = slowmoPriceText;
			creditIcon = slowmoCreditsIcon;
			priceTextOriginal = slowmoPriceTextOriginal;
			break;
		case "PERK_INFAMMO":
			bar = infammoImageBar;
			priceText = infammoPriceText;
			creditIcon = infammoCreditsIcon;
			priceTextOriginal = infammoPriceTextOriginal;
			break;
		}

		// Uses the same 0.1-per-level bar width and MAX display as CheckUpgrades.
		bar.rectTransform.localScale = new Vector3(0.1f*(v),1,1);

		if (v>=10){
			priceText.text ="MAX";
			creditIcon.enabled = false;
			priceText.rectTransform.anchoredPosition = new Vector3(0,priceText.rectTransform.anchoredPosition.y,0);
		}else{
            priceText.text = MenuList.powerUpUpgradePrices[v].ToString();
			creditIcon.enabled = true;
			priceText.rectTransform.anchoredPosition = priceTextOriginal;
		}
	}
	#endregion Power up upgrades
}
