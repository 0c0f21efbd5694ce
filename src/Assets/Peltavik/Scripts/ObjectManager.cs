/*
 * Persistent singleton holding the list of selectable objects; any later copy destroys its own
 * GameObject in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    public List<Object> list_Objects;

    public static ObjectManager instance;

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
