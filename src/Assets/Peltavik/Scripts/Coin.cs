/*
 * Empty serializable class that declares no fields or methods.
 */
using UnityEngine;

[System.Serializable]
public class Coin
{
    
}
