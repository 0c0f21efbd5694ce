/*
 * Runs a reward chest with a cooldown. The chest button stays disabled until hours, mins and secs
 * have passed since the last opening, which is stored as DateTime ticks under "LastChestOpen".
 * While the button is disabled, Update shows the time left each frame, and re-enables the button
 * once the time has passed. A click opens a video-ad confirmation screen, and accepting shows the
 * ad. CallBack_VideoCompleted then adds rewardCoins, refreshes both coin labels and stores the new
 * opening time, which restarts the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;


public class Chest : MonoBehaviour
{
    public GameObject UI_ConfirmationScreen_VideoAd;
    public GameObject obj_GAMEPLAY;

    public int hours;
    public int mins;
    public int secs;

    [Header("Reward")]
    public int rewardCoins;

    ulong lastChestOpen;
    Button button_Chest;
    Text text_Timer;

    float msToWait = 5000f;

    public static Chest instance;
    public bool isChestClicked;
 
    void Start()
    {
        instance = this;
        // Turns the inspector values into milliseconds and replaces the 5000 default. For example,
        // 1 h 2 m 3 s gives 3723000.
        msToWait = (secs * 1000) + (mins * 60 * 1000) + (hours * 3600 * 1000);

        button_Chest = GetComponent<Button>();
        text_Timer = GetComponentInChildren<Text>();

        // With no stored key, lastChestOpen stays 0. The elapsed time is then the whole tick
        // count, so the chest starts ready.
        if (PlayerPrefs.HasKey("LastChestOpen"))
        {
            lastChestOpen = ulong.Parse(PlayerPrefs.GetString("LastChestOpen"));
        }

        if (!IsChestReady())
        {
            button_Chest.interactable = false;
        }
    }

    void Update()
    {
        if (!button_Chest.IsInteractable())
        {
            if (IsChestReady())
            {
                button_Chest.interactable = true;
                text_Timer.text = "Ready!";
            }
            else
            {
                // Turns the remaining time into h: mm: ss. For example, 3723.4 s gives "1: " and
                // then 123.4 s left, which gives "02: " and "03", so the label reads "1: 02: 03".
                ulong diff = ulong.Parse(System.DateTime.Now.Ticks.ToString()) - lastChestOpen;
                ulong m = diff / System.TimeSpan.TicksPerMillisecond;
                float secondsLeft = (msToWait - m) / 1000.0f;
                string r = "";
                r += ((int)secondsLeft / 3600).ToString() + ": ";
                secondsLeft -= ((int)secondsLeft / 3600) * 3600;
                r += ((int)secondsLeft / 60).ToString("00") + ": ";
                r += (secondsLeft % 60).ToString("00");
                text_Timer.text = r;
            }
        }
    }

    public void ChestClick()
    {
        UI_ConfirmationScreen_VideoAd.SetActive(true);
        obj_GAMEPLAY.SetActive(false);
    }

    public bool IsChestReady()
    {
        ulong diff = ulong.Parse(System.DateTime.Now.Ticks.ToString()) - lastChestOpen;
        ulong m = diff / System.TimeSpan.TicksPerMillisecond;
        // A negative value means the wait is over. On that path the method also writes "Ready!" to
        // the label, even when called only as a check.
        float secondsLeft = (msToWait - m) / 1000.0f;
        if (secondsLeft < 0)
        {
            text_Timer.text = "Ready!";
            return true;
        }
        return false;
    }


    public void Button_Yes_VideoAd()
    {
        UI_ConfirmationScreen_VideoAd.SetActive(false);
        // Shows the loaded video and then requests the next one. In this class the coins are
        // granted only in CallBack_VideoCompleted.
        GoogleMobileAdsDemoScript.instance.ShowRewardBasedVideo();
        GoogleMobileAdsDemoScript.instance.RequestRewardBasedVideo();
        isChestClicked = true;
        obj_GAMEPLAY.SetActive(true);
    }


    public void Button_No_VideoAd()
    {
        UI_ConfirmationScreen_VideoAd.SetActive(false);
        obj_GAMEPLAY.SetActive(true);
    }

    public void CallBack_VideoCompleted() // callback
    {
        DataManager.instance.totalCoins += rewardCoins;
        GUIManager.instance.text_TotalCoins_Gameplay.text = string.Empty + DataManager.instance.totalCoins;
        GUIManager.instance.text_TotalCoins_ObjectSelection.text = string.Empty + DataManager.instance.totalCoins;
        // Disabling the button hands the countdown back to Update, which measures from the
        // lastChestOpen set just below.
        button_Chest.interactable = false;
        lastChestOpen = ulong.Parse(System.DateTime.Now.Ticks.ToString());
        PlayerPrefs.SetString("LastChestOpen", lastChestOpen.ToString());
    }
}
