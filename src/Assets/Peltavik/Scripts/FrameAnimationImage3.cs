/*
 * Awake stores this component in the static instance, so other code can reach its list of frame
 * animations.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameAnimationImage3 : MonoBehaviour
{
    public List<FrameAnimation> list_FrameAnimations;

    public static FrameAnimationImage3 instance;

    void Awake()
    {
        instance = this;
    }
}
