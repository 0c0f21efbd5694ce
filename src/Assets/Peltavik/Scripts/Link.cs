/*
 * Serializable pair of an icon sprite and a URL for one link-bar button.
 */
using UnityEngine;

[System.Serializable]
public class Link
{
    public Sprite sprite_Link;
    public string str_URL;
}
