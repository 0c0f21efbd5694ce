/*
 * Serializable per-object settings: sprite, free flag, coin or ad unlock options, and coin price.
 */
using UnityEngine;

[System.Serializable]
public class Object
{
    public Sprite sprite_Object;
    public bool isFree;
    public bool isUnlock_Coins;
    public int coinsToUnlock;
    public bool isUnlock_Ads;
}
