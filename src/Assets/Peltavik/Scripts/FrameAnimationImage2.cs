/*
 * Exposes its frame-animation list to other code through a static instance that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameAnimationImage2 : MonoBehaviour
{
    public List<FrameAnimation> list_FrameAnimations;

    public static FrameAnimationImage2 instance;

    void Awake()
    {
        instance = this;
    }
}
