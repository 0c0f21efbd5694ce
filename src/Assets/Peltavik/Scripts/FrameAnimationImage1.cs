/*
 * Holds a toy's frame animations and exposes the most recently woken component as instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameAnimationImage1 : MonoBehaviour
{
    public List<FrameAnimation> list_FrameAnimations;

    public static FrameAnimationImage1 instance;

    void Awake()
    {
        instance = this;
    }
}
