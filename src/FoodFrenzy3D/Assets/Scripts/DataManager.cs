/*
 * Keeps the coin total, the policy-acceptance flag and the per-object unlock flags in one instance
 * that lasts across scenes. SaveData writes them to PlayerPrefs and LoadData restores them. Start
 * takes the ObjectManager and GUIManager instances and sizes ObjectStatusX from the object list
 * before loading, so those instances must be set before this Start runs. LoadData also drives the
 * UI: it fills the coin labels, opens the home or privacy screen, and sets each selection slot's
 * sprite and lock buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataManager : MonoBehaviour
{
    public static DataManager instance;

    public ObjectManager objectManager;
    public GUIManager guiManager;
    public DataManager dataManager;

    public int totalCoins;
    public int isAccepted;

    /// <summary>
    /// One entry per object in ObjectManager.list_Objects, in the same order as that list and
    /// GUIManager.arr_Objects_ObjectSelection: 0 is locked and 1 is unlocked.
    /// </summary>
    public int[] ObjectStatusX;

    public GameObject prefab_;

    void Awake()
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
        objectManager = ObjectManager.instance;
        guiManager = GUIManager.instance;
        dataManager = DataManager.instance;
        ObjectStatusX = new int[objectManager.list_Objects.Count];
        LoadData();
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("TotalCoins", totalCoins);
        PlayerPrefs.SetInt("IsAccepted", isAccepted);

        // Stored through PlayerPrefsX under "UnlockObject". PlayerPrefs.Save then writes all the
        // keys at once.
        PlayerPrefsX.SetIntArray("UnlockObject", ObjectStatusX);
        PlayerPrefs.Save();
    }

    public void LoadData()
    {
        //Storing total Coins
        if (!PlayerPrefs.HasKey("TotalCoins"))
        {
            totalCoins = 100; // if total coins key not available in device memory assigning 100 as initial value.
        }
        else
        {
            totalCoins = PlayerPrefs.GetInt("TotalCoins");
        }

        // Data to Ui
        guiManager.text_TotalCoins_ObjectSelection.text = string.Empty + dataManager.totalCoins;
        guiManager.text_TotalCoins_Gameplay.text = string.Empty + dataManager.totalCoins;

        //Storing policy Statement Status
        if (!PlayerPrefs.HasKey("IsAccepted"))
        {
            isAccepted = 0;
        }
        else
        {
            isAccepted = PlayerPrefs.GetInt("IsAccepted");
        }

        // Only a stored value of exactly 1 counts as accepted. Any other value shows the privacy
        // policy screen.
        if (isAccepted == 1)
        {
            guiManager.Display_HomeScreen();
        }
        else
        {
            guiManager.Display_PrivacyPolicyScreen();
        }

        //checking unlocked objects
        if (!PlayerPrefs.HasKey("TotalCoins"))
        {
            for (int i = 0; i < ObjectStatusX.Length; i++)
            {
                ObjectStatusX[i] = 0;
            }
            ObjectStatusX[0] = 1; // the first object which is sphere is always 1 that means it will always unlocked
        }
        else
        {
            ObjectStatusX = PlayerPrefsX.GetIntArray("UnlockObject");
        }

        // The loop runs over list_Objects.Count, so the loaded ObjectStatusX and
        // arr_Objects_ObjectSelection need at least that many entries.
        for (int i = 0; i < objectManager.list_Objects.Count; i++)
        {
            // in object selection screen
            guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_SelectObject").GetComponent<Image>().sprite = objectManager.list_Objects[i].sprite_Object;

            // For a locked object, the first of isUnlock_Coins, isUnlock_Ads and isFree that is
            // true picks which lock button shows. If none is true, both buttons keep their current
            // state.
            if (ObjectStatusX[i] == 0) // 0 means object locked , 1 means unlocked
            {
                if (objectManager.list_Objects[i].isUnlock_Coins)
                {
                    guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockCoins").gameObject.SetActive(true);
                    guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockAds").gameObject.SetActive(false);
                }
                else if (objectManager.list_Objects[i].isUnlock_Ads)
                {
                    guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockCoins").gameObject.SetActive(false);
                    guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockAds").gameObject.SetActive(true);
                }
                else if (objectManager.list_Objects[i].isFree)
                {
                    guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockCoins").gameObject.SetActive(false);
                    guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockAds").gameObject.SetActive(false);
                }
            }
            else
            {
                guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockCoins").gameObject.SetActive(false);
                guiManager.arr_Objects_ObjectSelection[i].transform.Find("Button_LockAds").gameObject.SetActive(false);
            }
        }
    }
}
