/*
 * Runs the app's screens as a persistent singleton: each Display method tells GameManager the new
 * state and then toggles the privacy, home, selection and gameplay panels. Start builds the link
 * bar and coin panels from other managers' singletons, and Update plus timed invokes award coins
 * during gameplay. Object selection uses 1-based indexes (the index field, button arguments,
 * indexTemp) mapped to 0-based slots in arrays that are walked up to ObjectManager's list count,
 * so those arrays must be at least that long. Unlocks by coins or by rewarded video set
 * DataManager.ObjectStatusX and save. Coroutines show one frame object at a time on the
 * FrameAnimationImage singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour
{
    public GameObject tmp_Image;

    [Header("All UI")]
    public GameObject UI_PrivacyPolicyScreen;
    public GameObject UI_PolicyStatementScreen;
    public GameObject UI_Linkbar;
    public GameObject[] UI_CoinPanel;
    public GameObject UI_HomeScreen;
    public GameObject UI_ObjectSelectionScreen;
    public GameObject UI_LoadingScreen;
    public GameObject UI_Gameplay;
    public GameObject UI_ConfirmationScreen_Coins;
    public GameObject UI_ConfirmationScreen_VideoAd;
    public GameObject prefab_Link;
    public GameObject button_Prev;
    public GameObject button_Next;
    public GameObject button_Chest;
    public Text text_TotalCoins_ObjectSelection;
    public Text text_TotalCoins_Gameplay;
    public Transform trans_AllObjects;
    public Toggle toggle_IAccept;
    public Button button_IAccept;

    [Header("Variables")]
    public GameObject obj_Gameplay;
    public GameObject[] arr_Objects_Gameplay;
    public GameObject[] arr_Objects_ObjectSelection;
    public GameObject[] arr_UI_Controls;
    /// <summary>
    /// 0-based slot of the object chosen in Button_SelectObjectX.
    /// </summary>
    public int current_Object;
    public GameObject prefab_;

    [Header("Ref")]
    public DataManager dataManager;
    public ObjectManager objectManager;
    public GameManager gameManager;
    public CoinManager coinManager;
    public LinkManager linkManager;
    public SoundManager soundManager;


    public static GUIManager instance;

    int tapsCount;
    /// <summary>
    /// 1-based indexes held between a lock button and its follow-up: the coin confirmation for
    /// indexTemp, the video callback for indexTemp_Ad.
    /// </summary>
    int indexTemp, indexTemp_Ad;
    /// <summary>
    /// Number of returns from gameplay to the menu, used to space out interstitials.
    /// </summary>
    int menuCount;
    public bool isPlaying;
    /// <summary>
    /// X position of the next link icon; it grows by 110 per spawned icon.
    /// </summary>
    private int xPos = 55;
    /// <summary>
    /// 1-based position of the object shown on the selection screen, starting at 1.
    /// </summary>
    public int index = 1;

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys its own GameObject, so
    /// instance keeps pointing at the first one.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Assign refs
        dataManager = DataManager.instance;
        objectManager = ObjectManager.instance;
        gameManager = GameManager.instance;
        coinManager = CoinManager.instance;
        linkManager = LinkManager.instance;
        soundManager = SoundManager.instance;

        // LinkBar
        if (linkManager.isLinkBarOn)
        {
            UI_Linkbar.SetActive(true);

            // Set Content's size
            Transform trans_Content = GameObject.Find("Content").transform;
            trans_Content.GetComponent<RectTransform>().sizeDelta = new Vector2(linkManager.list_Links.Count * 110, 100f);

            // Spawn Links
            for (int i = 0; i < linkManager.list_Links.Count; i++)
            {
                GameObject go = Instantiate(prefab_Link);
                go.transform.SetParent(trans_Content, false);
                // Icons start at x 55 and step by 110, the same pitch as the content width, so
                // their centres fall at 55, 165, 275 and so on.
                go.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPos, 0f);
                xPos += 110;
                go.GetComponent<Image>().sprite = linkManager.list_Links[i].sprite_Link;

                // The URL is copied into a variable declared inside the loop, so each listener
                // captures its own link's URL.
                string tmp = linkManager.list_Links[i].str_URL;
                go.GetComponent<Button>().onClick.AddListener(() => Button_Link(tmp));
            }
        }
        else
        {
            UI_Linkbar.SetActive(false);
        }

        // Coins
        if (!coinManager.isCoin)
        {
            // UI_CoinPanel needs at least two entries, because slots 0 and 1 are both used here
            // and below.
            UI_CoinPanel[0].SetActive(false);
            UI_CoinPanel[1].SetActive(false);
        }
        else
        {
            // GetComponentInChildren takes the first matching component in the panel's hierarchy,
            // including the panel itself, so that Image and Text get the coin sprite and font.
            UI_CoinPanel[0].GetComponentInChildren<Image>().sprite = coinManager.sprite_Coin;
            UI_CoinPanel[1].GetComponentInChildren<Image>().sprite = coinManager.sprite_Coin;
            UI_CoinPanel[0].GetComponentInChildren<Text>().font = coinManager.font_Coin;
            UI_CoinPanel[1].GetComponentInChildren<Text>().font = coinManager.font_Coin;
        }
    }

    void Button_Link(string str_URL)
    {
        Application.OpenURL(str_URL);
    }

    // Inputs -------------------------------
    void Update()
    {
        // Only releases of the left button count, and only in the Gameplay state with tap rewards
        // on. Every taps_Required_Per_Coin-th tap earns a coin; with 5, taps 5, 10 and 15 pay out.
        // A value of 0 would raise a DivideByZeroException. Display_Gameplay resets tapsCount.
        if (Input.GetMouseButtonUp(0) && coinManager.isCoins_For_Tap && gameManager.gameState == GameManager.GameState.Gameplay)
        {
            tapsCount++;

            if(tapsCount % coinManager.taps_Required_Per_Coin == 0)
            {
                Increment_Coins();
            }
        }
    }

    // Misc ----------------------------
    public void Load_Scene(int index)
    {
        // Starts an asynchronous load of the scene at this build index and does not keep the
        // returned operation.
        Application.LoadLevelAsync(index);
    }

    // POLICY STATEMENT SCREEN ---------------
    public void Button_PolicyStatement()
    {
        Display_PolicyStatementScreen();
    }

    public void Toggle_IAccept()
    {
        // The accept button stays clickable only while the toggle is on.
        if (toggle_IAccept.isOn)
            button_IAccept.interactable = true;
        else
            button_IAccept.interactable = false;
    }

    public void Button_IAccept()
    {
        // Acceptance is stored as 1 and saved before the home screen opens; the method does
        // nothing while the toggle is off.
        if (toggle_IAccept.isOn)
        {
            dataManager.isAccepted = 1;
            dataManager.SaveData();

            Display_HomeScreen();
        }
    }

    // HOME SCREEN ---------------
    public void Close_UILoading()
    {
        UI_LoadingScreen.SetActive(false);
    }

    public void Button_Start_HomeScreen()
    {
        // With any network reachable, an interstitial is shown and the loading panel covers the
        // screen for 3 seconds until Close_UILoading runs. The selection screen opens either way.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();

            UI_LoadingScreen.SetActive(true);
            Invoke("Close_UILoading", 3f);
        }

        Display_ObjectSelectionScreen();
    }

    public void Button_MoreApps_HomeScreen()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Button_LinkSite()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Button_Exit()
    {
        Application.Quit();
    }

    public void Button_RateUs_HomeScreen()
    {
        Application.OpenURL("market://details?id=com.examplestudio.threedsquishykawaiitoysoftstressreleasegames");
    }


    // OBJECT SELECTION SCREEN --------
    public void Button_Menu_ObjectSelection()
    {
        Display_HomeScreen();
    }

    public void Button_Previous()
    {
        // After the decrement, only slot index-1 is shown and all others are hidden; going from 3
        // to 2, for example, shows slot 1. At index 1 Prev is disabled and the method returns
        // early; otherwise Next is re-enabled.
        index--;


        for (int i = 0; i < objectManager.list_Objects.Count; i++)
        {
            if (i == index - 1)
            {
                arr_Objects_ObjectSelection[i].SetActive(true);
            }
            else
            {
                arr_Objects_ObjectSelection[i].SetActive(false);
            }
        }


        if (index <= 1)
        {
            button_Prev.GetComponent<Button>().interactable = false;
            return;
        }

        button_Next.GetComponent<Button>().interactable = true;
    }

    public void Button_Next()
    {
        // This mirrors Button_Previous. With 4 objects, going from 3 to 4 shows slot 3 and
        // disables Next; below the count, Prev is re-enabled instead.
        index++;

        for (int i = 0; i < objectManager.list_Objects.Count; i++)
        {
            if (i == index - 1)
            {
                arr_Objects_ObjectSelection[i].SetActive(true);
            }
            else
            {
                arr_Objects_ObjectSelection[i].SetActive(false);
            }
        }


        if (index >= objectManager.list_Objects.Count)
        {
            button_Next.GetComponent<Button>().interactable = false;
            return;
        }

        button_Prev.GetComponent<Button>().interactable = true;
    }

    public void Button_SelectObjectX(int index)
    {
        // The parameter is 1-based and hides the index field. Only the chosen gameplay object and
        // its controls stay active.
        current_Object = index - 1;

        Display_Gameplay();
        

        obj_Gameplay.SetActive(true);

        for (int i = 0; i < objectManager.list_Objects.Count; i++)
        {
            if(i == index - 1)
            {
                arr_Objects_Gameplay[i].SetActive(true);
                arr_UI_Controls[i].SetActive(true);
            }
            else
            {
                arr_Objects_Gameplay[i].SetActive(false);
                arr_UI_Controls[i].SetActive(false);
            }
        }

        // The time reward calls Increment_Coins every Secs_Required_Per_Coin seconds after an
        // equal first delay; with 10, coins arrive at 10 s, 20 s, 30 s and so on.
        // Button_Menu_Gameplay cancels it.
        if (CoinManager.instance.isCoins_For_Time)
            InvokeRepeating("Increment_Coins", coinManager.Secs_Required_Per_Coin, coinManager.Secs_Required_Per_Coin);
    }

    public void Increment_Coins()
    {
        // Adds one coin and refreshes both labels without saving; the total is persisted by later
        // SaveData calls, such as on unlock or on quit.
        dataManager.totalCoins++;
        text_TotalCoins_Gameplay.text = string.Empty + dataManager.totalCoins;
        text_TotalCoins_ObjectSelection.text = string.Empty + dataManager.totalCoins;
    }

    public void Button_LockCoinsX(int index)
    {
        // The confirmation opens only when the player can afford the price, and it shows the cost
        // as negative, for example "-50". When the player can't afford it, nothing happens.
        if (dataManager.totalCoins >= objectManager.list_Objects[index - 1].coinsToUnlock)
        {
            UI_ConfirmationScreen_Coins.SetActive(true);
            UI_ConfirmationScreen_Coins.transform.Find("Text").GetComponent<Text>().text = "-" + objectManager.list_Objects[index - 1].coinsToUnlock;
            indexTemp = index;
        }
    }

    public void Button_Yes_Coins()
    {
        // Relies on indexTemp from Button_LockCoinsX. It deducts the price, hides the lock button
        // found by name under the selection entry, marks the 0-based ObjectStatusX slot as 1, and
        // saves.
        dataManager.totalCoins -= objectManager.list_Objects[indexTemp - 1].coinsToUnlock;
        text_TotalCoins_ObjectSelection.text = string.Empty + dataManager.totalCoins;
        text_TotalCoins_Gameplay.text = string.Empty + dataManager.totalCoins;

        Transform trans = arr_Objects_ObjectSelection[indexTemp - 1].transform.Find("Button_LockCoins");
        trans.gameObject.SetActive(false);
        dataManager.ObjectStatusX[indexTemp - 1] = 1;

        dataManager.SaveData();

        UI_ConfirmationScreen_Coins.SetActive(false);
    }

    public void Button_No_Coins()
    {
        UI_ConfirmationScreen_Coins.SetActive(false);
    }

    public void Button_LockAdsX(int index)
    {
        UI_ConfirmationScreen_VideoAd.SetActive(true);
        // The index is kept for CallBack_VideoCompleted, which performs the unlock.
        indexTemp_Ad = index;
    }

    public void Button_Yes_VideoAd()
    {
        // The prompt closes before the video is shown; this method itself unlocks nothing.
        UI_ConfirmationScreen_VideoAd.SetActive(false);
        GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo();
        GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
    }

    public void CallBack_VideoCompleted()
    {
        // Unlocks the object picked in Button_LockAdsX by hiding its ad-lock button and setting
        // its ObjectStatusX entry to 1, then saves.
        Transform trans = arr_Objects_ObjectSelection[indexTemp_Ad - 1].transform.Find("Button_LockAds");
        trans.gameObject.SetActive(false);
        dataManager.ObjectStatusX[indexTemp_Ad - 1] = 1;

        dataManager.SaveData();
    }

    public void Button_No_VideoAd()
    {
        UI_ConfirmationScreen_VideoAd.SetActive(false);
    }

    // GAMEPLAY SCREEN --------
    public void Button_Menu_Gameplay()
    {
        menuCount++;

        // An interstitial with a 3-second loading cover appears when menuCount is a multiple of
        // adFrequency and the network is reachable; with a frequency of 3, that is the 3rd, 6th
        // and 9th return.
        if ((menuCount % GoogleMobileAdsDemoScript.instance.adFrequency) == 0 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();

            UI_LoadingScreen.SetActive(true);
            Invoke("Close_UILoading", 3f);
        }

        Stop_AnimationX_1();
        isPlaying = false;

        if (FrameAnimationImage1.instance)
        {
            FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[0].SetActive(true);
            for (int i = 1, limit = FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames.Length; i < limit; i++)
            {
                FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
            }
        }

        // Stops the repeating time reward started in Button_SelectObjectX, so coins stop accruing
        // off the gameplay screen.
        CancelInvoke("Increment_Coins");

        Display_ObjectSelectionScreen();
    }

    #region Animation Methods
    IEnumerator routine_Animation_1;
    public void Start_AnimationX_1()
    {
        // Stopping any running coroutine before starting a fresh iterator means repeated calls
        // restart the loop instead of stacking several.
        if (routine_Animation_1 != null)
        {
            StopCoroutine(routine_Animation_1);
        }
        routine_Animation_1 = SpriteAnimation_1();
        StartCoroutine(routine_Animation_1);
    }
    public void Stop_AnimationX_1()
    {
        if (routine_Animation_1 != null)
        {
            StopCoroutine(routine_Animation_1);
        }

        // Frame 0 is shown and the rest hidden, but only if a FrameAnimationImage1 instance
        // exists.
        if (FrameAnimationImage1.instance)
        {
            FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[0].SetActive(true);
            for (int i = 1, limit = FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames.Length; i < limit; i++)
            {
                FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
            }
        }
    }

    IEnumerator SpriteAnimation_1()
    {
        // The frame count is read once. The loop shows exactly one frame at a time, cycles through
        // 0 to size-1 and wraps to 0. Each frame lasts 1 - anim_Speed seconds, so a speed of 0.75
        // gives 0.25 s per frame.
        int size = FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames.Length;
        int j = 0;

        while (true)
        {
            print("XxXxX");

            for (int i = 0; i < size; i++)
            {
                if (i == j)
                {
                    FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(true);
                }
                else
                {
                    FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
                }
            }
            j++;
            if (j >= size)
            {
                j = 0;
            }
            yield return new WaitForSeconds(1 - FrameAnimationImage1.instance.list_FrameAnimations[0].anim_Speed);
        }
    }

    // -------------------------------------------------------------------------------------
    IEnumerator routine_Animation_2;
    public void Start_AnimationX_2()
    {
        if (routine_Animation_2 != null)
        {
            StopCoroutine(routine_Animation_2);
        }
        routine_Animation_2 = SpriteAnimation_2();
        StartCoroutine(routine_Animation_2);
    }
    public void Stop_AnimationX_2()
    {
        if (routine_Animation_2 != null)
        {
            StopCoroutine(routine_Animation_2);
        }

        // Resets to frame 0 with every other frame hidden.
        FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[0].SetActive(true);
        for (int i = 1, limit = FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames.Length; i < limit; i++)
        {
            FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
        }
    }

    /// <summary>
    /// Cycles in the same way as SpriteAnimation_1, but on FrameAnimationImage2's first animation.
    /// </summary>
    IEnumerator SpriteAnimation_2()
    {
        int j = 0;
        int size = FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames.Length;

        while (true)
        {
            for (int i = 0; i < size; i++)
            {
                if (i == j)
                {
                    FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(true);
                }
                else
                {
                    FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
                }
            }
            j++;
            if (j >= size)
            {
                j = 0;
            }
            yield return new WaitForSeconds(1f - FrameAnimationImage2.instance.list_FrameAnimations[0].anim_Speed);
        }
    }

    // -------------------------------------------------------------------------------------
    IEnumerator routine_Animation_3;
    /// <summary>
    /// Shared by the forward and reverse coroutines: the forward pass counts it up as frames
    /// advance, and the reverse pass counts it back down.
    /// </summary>
    public int j;
    public void Start_AnimationX_3()
    {
        if (routine_Animation_3 != null)
        {
            StopCoroutine(routine_Animation_3);
        }
        routine_Animation_3 = SpriteAnimation_3();
        StartCoroutine(routine_Animation_3);
    }
    public void Stop_AnimationX_3()
    {
        if (routine_Animation_3 != null)
        {
            StopCoroutine(routine_Animation_3);
        }
        // Instead of snapping back, the animation plays backward from the frame the forward pass
        // reached.
        StartCoroutine(SpriteAnimation_3_Reverse());
    }

    /// <summary>
    /// Plays once: when j reaches size, the loop breaks without waiting, leaving frame size-1 shown
    /// and j equal to size.
    /// </summary>
    IEnumerator SpriteAnimation_3()
    {
        j = 0;
        int size = FrameAnimationImage3.instance.list_FrameAnimations[0].arr_Frames.Length;

        while (true)
        {
            for (int i = 0; i < size; i++)
            {
                if (i == j)
                {
                    FrameAnimationImage3.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(true);
                }
                else
                {
                    FrameAnimationImage3.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
                }
            }
            j++;
            if (j >= size)
            {
                break;
            }
            yield return new WaitForSeconds(1f - FrameAnimationImage3.instance.list_FrameAnimations[0].anim_Speed);
        }
    }

    /// <summary>
    /// Shows frame j-1 and hides the lower frames, then decrements j until it hits 0. From j = 3 it
    /// shows frame 2, waits, frame 1, waits, then frame 0 and ends with j = 0. Frames at or above
    /// the starting j are left alone, and with j = 0 no frame changes.
    /// </summary>
    IEnumerator SpriteAnimation_3_Reverse()
    {
        int size = FrameAnimationImage3.instance.list_FrameAnimations[0].arr_Frames.Length;
        int limit = j;

        while (true)
        {
            for (int i = limit - 1; i >= 0; i--)
            {
                if (i == j - 1)
                {
                    FrameAnimationImage3.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(true);
                }
                else
                {
                    FrameAnimationImage3.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
                }
            }
            j--;
            if (j <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(1f - FrameAnimationImage3.instance.list_FrameAnimations[0].anim_Speed);
        }
    }



    // -------------------------------------------------------------------------------------
    IEnumerator routine_Timer;
    /// <summary>
    /// Seconds accumulated while Timer runs; neither Start_TimerX nor Stop_TimerX resets it.
    /// </summary>
    float t;
    int t_int;
    int coins;
    public void Start_TimerX()
    {
        if (routine_Timer != null)
        {
            StopCoroutine(routine_Timer);
        }
        routine_Timer = Timer();
        StartCoroutine(routine_Timer);
    }
    public void Stop_TimerX()
    {
        if (routine_Timer != null)
        {
            StopCoroutine(routine_Timer);

        }
    }

    /// <summary>
    /// Yielding 0 resumes the loop every frame. The award check therefore fires on each frame whose
    /// whole-second count t_int is a multiple of Secs_Required_Per_Coin, including second 0; with
    /// 5, it fires on every frame from 5.0 s to just under 6 s.
    /// </summary>
    IEnumerator Timer()
    {
        while (true)
        {
            t += Time.deltaTime;
            t_int = (int)t;

            if(t_int % coinManager.Secs_Required_Per_Coin == 0)
            {
                dataManager.totalCoins += coins;
                text_TotalCoins_ObjectSelection.text = string.Empty + dataManager.totalCoins;
                text_TotalCoins_Gameplay.text = string.Empty + dataManager.totalCoins;

            }

            yield return 0;
        }
    }
    #endregion

    // Toggle UI -----------------------------------
    public void Display_PrivacyPolicyScreen()
    {
        // Each Display method sets the GameManager state first and then toggles only the panels it
        // names; any panel it doesn't mention keeps its current state.
        gameManager.Change_State(GameManager.GameState.PrivacyPolicyScreen);

        UI_PrivacyPolicyScreen.SetActive(true);
        UI_PolicyStatementScreen.SetActive(false);
        UI_HomeScreen.SetActive(false);
    }

    public void Display_PolicyStatementScreen()
    {
        gameManager.Change_State(GameManager.GameState.PolicyStatementScreen);

        // The privacy panel stays active beneath the statement panel, so both are visible.
        UI_PrivacyPolicyScreen.SetActive(true);
        UI_PolicyStatementScreen.SetActive(true);
        UI_HomeScreen.SetActive(false);
    }

    public void Display_HomeScreen()
    {
        gameManager.Change_State(GameManager.GameState.HomeScreen);
        // The chest button is hidden on the home screen and shown on object selection.
        button_Chest.SetActive(false);

        UI_PrivacyPolicyScreen.SetActive(false);
        UI_HomeScreen.SetActive(true);
        UI_ObjectSelectionScreen.SetActive(false);
        UI_Gameplay.SetActive(false);

        obj_Gameplay.SetActive(false);
    }

    public void Display_ObjectSelectionScreen()
    {
        gameManager.Change_State(GameManager.GameState.ObjectSelectionScreen);
        button_Chest.SetActive(true);

        UI_HomeScreen.SetActive(false);
        UI_ObjectSelectionScreen.SetActive(true);
        UI_Gameplay.SetActive(false);

        obj_Gameplay.SetActive(false);
    }

    public void Display_Gameplay()
    {
        // Resetting tapsCount makes tap rewards count from zero on each visit. The Gameplay state
        // is what lets Update count taps.
        tapsCount = 0;
        gameManager.Change_State(GameManager.GameState.Gameplay);

        UI_HomeScreen.SetActive(false);
        UI_ObjectSelectionScreen.SetActive(false);
        UI_Gameplay.SetActive(true);

        obj_Gameplay.SetActive(true);

    }

    // Android quit event handling ------------------
    void OnApplicationQuit()
    {
        // Coins added by Increment_Coins and Timer are not saved there, so this save keeps the
        // total.
        dataManager.SaveData();
        Application.Quit();
    }
}
