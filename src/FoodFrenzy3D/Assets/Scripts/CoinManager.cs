/*
 * Keeps coin settings in one instance that lasts across scene loads: the icon and font, and
 * whether coins are earned per elapsed seconds or per taps. Later copies destroy themselves in
 * Awake.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public bool isCoin;
    public Sprite sprite_Coin;
    public Font font_Coin;

    public bool isCoins_For_Time;
    public int Secs_Required_Per_Coin;

    public bool isCoins_For_Tap;
    public int taps_Required_Per_Coin;
    
    public static CoinManager instance;
    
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
}
