/*
 * Persistent singleton holding the link-bar switch and its links; any later copy destroys its own
 * GameObject in Awake, so the first instance is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinkManager: MonoBehaviour
{
    public bool isLinkBarOn;
    public List<Link> list_Links;

    public static LinkManager instance;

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
}
