using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

// Depends heavily on public static FireGameEventUpdateUI(); from GameEventHandler.cs. This fires the event that updates the UI visuals.
// Depends heavily on public static FireStoreEventOpen() & FireStoreEventClose() from StoreEventHandler.cs.
// Depends heavily on public static FirePlayerEventInteraction() & FirePlayerEventDeath() from PlayerEventHandler.cs.

// Contains the functionality for working with the in-game UI.

public class UIController : MonoBehaviour
{
    #region Editor variables

    [Header("References")]
    [SerializeField]
    private Text ammoText;
    [SerializeField]
    private Text points;
    [SerializeField]
    private Text price;
    [SerializeField]
    private Text hpText;
    public RoundStatsController statsController;
    public GameObject miniMapParent;
    private EventSystem inputEventSystem;
    private bool useGamepad;

    [Space(20)]
    public Text roundNumber;
    public Text scoreNumber;
    public Text killsNumber;

    [Header("Round Text")]
    [SerializeField]
    private Text roundText;
    [SerializeField]
    private float roundBlinkSpeed = 6f;
    [SerializeField]
    private float blinkSinOffset = 0.5f;
    public Color roundTextColorNormal;
    public Color roundTextColorBlinking;

    [Header("Buttons")]
    public Button shootButton;
    public Button reloadButton;
    public Button aimButton;
    public Button switchButton;
    public Button meleeButton;

    public Text shootText;
    public Text reloadText;
    public Text aimText;
    public Text switchText;
    public Text meleeText;

    [Header("Dynamic UI Variables")]
    [SerializeField]
    private float fadeSpeedSlow;
    [SerializeField]
    private float fadeSpeedFast;
    [Header("Seq Variables")]
    [SerializeField]
    private float waitTimeBlackStart = 2f;
    [SerializeField]
    private float waitTimeBlackDeath = 2f;
    [SerializeField]
    private float deathUIDelay = 2f;
    [SerializeField]
    private float waitTimeGameOverUI = 2f;

    [Header("Canvas Groups")]
    [SerializeField]
    private CanvasGroup blackUI;
    [SerializeField]
    private CanvasGroup mainUI;
    [SerializeField]
    private CanvasGroup playerUI;
    [SerializeField]
    private CanvasGroup storeUI01;
    [SerializeField]
    private CanvasGroup storeUI02;
    [SerializeField]
    private CanvasGroup storeUI03;
    [SerializeField]
    private CanvasGroup storeUI04;
    [SerializeField]
    private CanvasGroup deathUI;
    [SerializeField]
    private CanvasGroup pauseUI;
    [SerializeField]
    private CanvasGroup infoUI;

    [Header("Buttons to be activated")]
    public GameObject store01FirstButton;
    public GameObject store02FirstButton;
    public GameObject store03FirstButton;
    public GameObject store04FirstButton;
    [Space(10)]
    public GameObject pauseFirstButton;
    [Space(10)]
    public GameObject gameOverFirstButton;
    #endregion

    #region Script variables
    private string defaultPriceText = "Cost: ";
    #endregion

    #region MonoBehaviour Methods
    // Setup the event handler to subscribe, for the functions we go use.
    private void OnEnable()
    {
        GameEventHandler.onGameUpdateUI += UpdateGUI;

        StoreEventHandler.onStoreOpen += StoreOpen;
        StoreEventHandler.onStoreClose += StoreClose;

        PlayerEventHandler.onPlayerInteraction += ShowPrice;
        PlayerEventHandler.onPlayerDeath += PlayerDeath;
        GameEventHandler.onGameRoundFinished += NewRound;
    }

    // Remove subscription, so that we do not run event functions when not wanted.
    private void OnDisable()
    {
        GameEventHandler.onGameUpdateUI -= UpdateGUI;

        StoreEventHandler.onStoreOpen -= StoreOpen;
        StoreEventHandler.onStoreClose -= StoreClose;

        PlayerEventHandler.onPlayerInteraction -= ShowPrice;
        PlayerEventHandler.onPlayerDeath -= PlayerDeath;
        GameEventHandler.onGameRoundFinished -= NewRound;
    }

    // Enable all canvases, so that scene enabling/disabling does not cause problems with the flow.
    private void Awake()
    {
        Time.timeScale = 1f;
        GlobalVariables.gamePaused = false;
        blackUI.gameObject.SetActive(true);
        playerUI.gameObject.SetActive(true);
        storeUI01.gameObject.SetActive(true);
        storeUI02.gameObject.SetActive(true);
        storeUI03.gameObject.SetActive(true);
        storeUI04.gameObject.SetActive(true);
        mainUI.gameObject.SetActive(true);
        deathUI.gameObject.SetActive(true);
        pauseUI.gameObject.SetActive(true);
        infoUI.gameObject.SetActive(true);
    }

    // Load player preferences saved in the start menu. These contain UI colour and positions for UI has been created and adjusted in the Start Menu
    private void Start()
    {
        price.enabled = false;

        // In-game UI must be on during gameplay. Make it visible, and set al other UI (storage, store, pause, dead) as hidden.
        blackUI.GetComponent<Canvas>().enabled = true;
        blackUI.alpha = 1;
        playerUI.alpha = 0;
        storeUI01.alpha = 0;
        storeUI02.alpha = 0;
        storeUI03.alpha = 0;
        storeUI04.alpha = 0;
        pauseUI.alpha = 0;

        StartCoroutine(FadeUI(playerUI, true, fadeSpeedSlow));
        StartCoroutine(FadeUI(storeUI01, false, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI02, false, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI03, false, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI04, false, fadeSpeedFast));
        StartCoroutine(FadeUI(deathUI, false, fadeSpeedFast));
        StartCoroutine(FadeUI(pauseUI, false, fadeSpeedFast));

        StartCoroutine(StartSeq());
        GameEventHandler.FireGameEventUpdateUI(); // See GameEventHandler.cs for more.

        // Toggle map:

        if (!SecPlayerPrefs.SecurePlayerPrefs.GetBool("ShowMap"))
        {
            miniMapParent.SetActive(false);
        }

        // Load player preferences. Buttons contain position, colour & text toggle.

        shootButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(SecPlayerPrefs.SecurePlayerPrefs.GetFloat("SBXP"), SecPlayerPrefs.SecurePlayerPrefs.GetFloat("SBYP"));
        reloadButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(SecPlayerPrefs.SecurePlayerPrefs.GetFloat("RBXP"), SecPlayerPrefs.SecurePlayerPrefs.GetFloat("RBYP"));
        aimButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(SecPlayerPrefs.SecurePlayerPrefs.GetFloat("ABXP"), SecPlayerPrefs.SecurePlayerPrefs.GetFloat("ABYP"));
        switchButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(SecPlayerPrefs.SecurePlayerPrefs.GetFloat("CBXP"), SecPlayerPrefs.SecurePlayerPrefs.GetFloat("CBYP"));
        meleeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(SecPlayerPrefs.SecurePlayerPrefs.GetFloat("MBXP"), SecPlayerPrefs.SecurePlayerPrefs.GetFloat("MBYP"));

        Color buttonColor = new Color(SecPlayerPrefs.SecurePlayerPrefs.GetFloat("ButtonsR") / 255, SecPlayerPrefs.SecurePlayerPrefs.GetFloat("ButtonsG") / 255, SecPlayerPrefs.SecurePlayerPrefs.GetFloat("ButtonsB") / 255, SecPlayerPrefs.SecurePlayerPrefs.GetFloat("ButtonsA") / 255);

        shootButton.GetComponent<Image>().color = buttonColor;
        reloadButton.GetComponent<Image>().color = buttonColor;
        aimButton.GetComponent<Image>().color = buttonColor;
        switchButton.GetComponent<Image>().color = buttonColor;
        meleeButton.GetComponent<Image>().color = buttonColor;
        shootText.color = buttonColor;
        reloadText.color = buttonColor;
        aimText.color = buttonColor;
        switchText.color = buttonColor;
        meleeText.color = buttonColor;

        bool showButtonText = SecPlayerPrefs.SecurePlayerPrefs.GetBool("ShowButtonText");

        if (showButtonText)
        {
            shootText.enabled = true;
            reloadText.enabled = true;
            aimText.enabled = true;
            switchText.enabled = true;
            meleeText.enabled = true;
        }
        else
        {
            shootText.enabled = false;
            reloadText.enabled = false;
            aimText.enabled = false;
            switchText.enabled = false;
            meleeText.enabled = false;
        }

        // If controller is used, disable the UI buttons, otherwise buttons will conflict with keyboard/mouse movements.

        useGamepad = SecPlayerPrefs.SecurePlayerPrefs.GetBool("UseGamepad");

        if (useGamepad)
        {
            shootButton.gameObject.SetActive(false);
            reloadButton.gameObject.SetActive(false);
            aimButton.gameObject.SetActive(false);
            switchButton.gameObject.SetActive(false);
            meleeButton.gameObject.SetActive(false);
        }

        // Configure the input modules of the EventSystem depending on whether a gamepad is used,
        // so that the player can interact with the UI by using the gamepad.

        GameObject eventSystemObject = GameObject.Find("EventSystem");
        inputEventSystem = eventSystemObject.GetComponent<EventSystem>();
        inputEventSystem.SetSelectedGameObject(null);
        eventSystemObject.GetComponent<StandaloneInputModule>().allowActivationOnMobileDevice = useGamepad;
        eventSystemObject.GetComponent<TouchInputModule>().allowActivationOnStandalone = useGamepad;
    }

    private IEnumerator StartSeq()
    {
        blackUI.alpha = 1;
        yield return new WaitForSeconds(waitTimeBlackStart);
        StartCoroutine(FadeUI(blackUI, false, fadeSpeedSlow));
    }
    #endregion

    #region Event functions
    private void UpdateGUI()
    {
        points.text = GlobalVariables.points.ToString();
        ammoText.text = GlobalVariables.bulletsInClip + " / " + GlobalVariables.ammoLeft;
        hpText.text = GlobalVariables.currentHealth + "%";
    }
    #endregion

    #region General functions
    private void SetSelectedButton(GameObject button)
    {
        if (!useGamepad)
            return;
        inputEventSystem.SetSelectedGameObject(button);
    }
    #endregion

    #region Event trigger functions
    private void StoreOpen()
    {
        switch (GlobalVariables.lookAtSKU)
        {
            case "STORE_01":
                StartCoroutine(FadeUI(storeUI01, true, fadeSpeedFast));
                SetSelectedButton(store01FirstButton);
                break;
            case "STORE_02":
                StartCoroutine(FadeUI(storeUI02, true, fadeSpeedFast));
                SetSelectedButton(store02FirstButton);
                break;
            case "STORE_03":
                StartCoroutine(FadeUI(storeUI03, true, fadeSpeedFast));
                SetSelectedButton(store03FirstButton);
                break;
            case "STORE_04":
                StartCoroutine(FadeUI(storeUI04, true, fadeSpeedFast));
                SetSelectedButton(store04FirstButton);
                break;
            default:
                break;
        }

        // Fade out other UI.

        StartCoroutine(FadeUI(playerUI, false, fadeSpeedFast));
    }

    private void StoreClose()
    {
        // Return players UI, and fade out the store UI.
        StartCoroutine(FadeUI(playerUI, true, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI01, false, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI02, false, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI03, false, fadeSpeedFast));
        StartCoroutine(FadeUI(storeUI04, false, fadeSpeedFast));
    }
    #endregion

    #region Store UI
    private void ShowPrice()
    {
        // This function is called through the player interaction event in the event handler.
        // It shows an interaction indicator so the player knows he/she is close enough to interact, in the case of stores as an example.
        // The price is looked up from the purchase list by the SKU of the store.

        if (!GlobalVariables.isInteracting)
        {
            price.enabled = false;
            return;
        }

        price.enabled = true;

        // If allowed to interact, show the price of the interaction UI, in this case price of weapon he/she is looking at.

        string storeSKU = GlobalVariables.lookAtSKU;

        if (storeSKU == null)
        {
            price.enabled = false;
            return;
        }

        float priceToShow = PurchaseList.GetPrice(storeSKU);

        if (priceToShow <= 0)
        {
            price.enabled = false;
            return;
        }

        price.text = defaultPriceText + priceToShow;
    }
    #endregion

    #region Pause UI
    private void Update()
    {
        // Escape and the menu key both pause the game, or resume it when paused.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Pause(!GlobalVariables.gamePaused);
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            Pause(!GlobalVariables.gamePaused);
        }
    }

    // This function handles pausing of the game, as well as fading out UI and fading in pause UI.
    // It pauses or unpauses based on the boolean parameter.
    public void Pause(bool pause)
    {
        if (pause)
        {
            // When player pauses game, update stats, insert new live values, and pause game through the TimeController.
            // Also handles fading of UI.
            roundNumber.text = GlobalVariables.currentRound.ToString();
            scoreNumber.text = StatsController.score.ToString();
            killsNumber.text = StatsController.kills.ToString();

            TimeController.PauseGame(true);
            GlobalVariables.gamePaused = true;

            StartCoroutine(FadeUI(pauseUI, true, fadeSpeedFast));
            StartCoroutine(FadeUI(playerUI, false, fadeSpeedFast));
            SetSelectedButton(pauseFirstButton);
        }
        else
        {
            // Unpause, disabling the pause UI and re-enabling gameplay UI.

            TimeController.PauseGame(false);
            GlobalVariables.gamePaused = false;

            StartCoroutine(FadeUI(pauseUI, false, fadeSpeedFast));
            StartCoroutine(FadeUI(playerUI, true, fadeSpeedFast));
        }
    }

    // These two functions restart the scene (restart entire game), or loads the main scene on index 0 (which is the main menu scene).

    public void Restart()
    {
        GlobalVariables.gamePaused = false;
        StartCoroutine(RestartSeq());
    }

    private IEnumerator RestartSeq()
    {
        // Transition to black, and restart the scene.
        StartCoroutine(FadeUI(blackUI, true, fadeSpeedFast));
        AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel);
        async.allowSceneActivation = true;
        yield return async;
    }

    public void Menu()
    {
        GlobalVariables.gamePaused = false;
        StartCoroutine(MenuSeq());
    }

    private IEnumerator MenuSeq()
    {
        StartCoroutine(FadeUI(blackUI, true, fadeSpeedFast));
        AsyncOperation async = Application.LoadLevelAsync(0);
        async.allowSceneActivation = true;
        yield return async;
    }
    #endregion

    #region Death UI
    // This function is called through the player death event, as this script subscribes to the player event handler.
    private void PlayerDeath()
    {
        StartCoroutine(DeathSeq());
    }

    // The purpose of this sequence is to fade out the player UI, fade to black and back, and then show the game over UI, each step on a timer.
    // The round stats are shown once the game over UI fades in.
    private IEnumerator DeathSeq()
    {
        playerUI.GetComponent<GraphicRaycaster>().enabled = false;
        StartCoroutine(FadeUI(playerUI, false, fadeSpeedFast));
        yield return new WaitForSeconds(waitTimeBlackDeath);
        StartCoroutine(FadeUI(blackUI, true, fadeSpeedSlow));
        yield return new WaitForSeconds(deathUIDelay);
        StartCoroutine(FadeUI(blackUI, false, fadeSpeedFast));
        yield return new WaitForSeconds(waitTimeGameOverUI);
        StartCoroutine(FadeUI(deathUI, true, fadeSpeedSlow));
        SetSelectedButton(gameOverFirstButton);
        statsController.ShowRoundStats();
    }
    #endregion

    #region Round UI
    // This function is called through the round finished event, as this script subscribes to the Game Event Handler.
    private void NewRound()
    {
        StartCoroutine(_NewRound());
    }

    // The purpose of this sequence is to blink the round text during the pause between rounds, and then show the new round number.
    private IEnumerator _NewRound()
    {
        roundText.color = roundTextColorBlinking;
        roundText.fontSize = 200;

        float pauseTime = GlobalVariables.roundPauseTime;
        yield return new WaitForSeconds((pauseTime / 10) * 2);

        float timeStamp = Time.time + (pauseTime / 10) * 6;

        while (Time.time < timeStamp)
        {
            roundText.color = new Color(roundText.color.r, roundText.color.g, roundText.color.b,  Mathf.Sin(Time.time * roundBlinkSpeed) + blinkSinOffset);
            yield return null;
        }

        roundText.color = roundTextColorNormal;
        roundText.fontSize = 100;
        roundText.text = GlobalVariables.currentRound.ToString();
    }
    #endregion

    #region Coroutines
    // In this function, we pass in a canvasgroup to be faded in or out, a speed, and a boolean to determine which direction we want.
    // The function keeps going until the alpha reaches either 1 or 0. A faded out canvas group is deactivated.
    private IEnumerator FadeUI(CanvasGroup can, bool fadeIn, float speed)
    {
        int targetAlpha;

        if (fadeIn)
        {
            can.gameObject.SetActive(true);
            can.alpha = 0;
            targetAlpha = 1;
        }
        else
        {
            can.alpha = 1;
            targetAlpha = 0;
        }

        if (fadeIn)
        {
            while (can.alpha < targetAlpha)
            {
                can.alpha += (Time.unscaledDeltaTime) * speed;
                yield return null;
            }
        }
        else
        {
            while (can.alpha > targetAlpha)
            {
                can.alpha -= (Time.unscaledDeltaTime) * speed;
                yield return null;
            }
        }

        if (!fadeIn)
            can.gameObject.SetActive(false);

        yield return null;
    }
    #endregion
}
