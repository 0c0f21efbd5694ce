/*
 * Plays a looping frame animation only while the pointer is held on the object's collider, and
 * returns to the first frame on release. It works like ButtonClick but drives the first animation
 * of FrameAnimationImage2.instance, whose frame count is cached in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonHold : MonoBehaviour
{
    int size;
    IEnumerator routine_Animation;
    bool isHolding;
    void Start()
    {
        size = FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames.Length;
    }

    void Update()
    {
    }

    void OnMouseDrag()
    {
        print("Hold");
        // OnMouseDrag is called on every frame of a hold. isHolding makes the coroutine start once
        // per press instead of restarting each frame and sticking on frame 0.
        if(!isHolding)
        {
            isHolding = true;
            Start_AnimationX();
        }
    }

    void OnMouseUp()
    {
        // Halts the loop and shows frame 0 alone. Clearing isHolding afterwards lets the next
        // press start the animation again.
        Stop_AnimationX();
        isHolding = false;
    }

    public void Start_AnimationX()
    {

        if (routine_Animation != null)
        {
            StopCoroutine(routine_Animation);
        }
        routine_Animation = SpriteAnimation();
        StartCoroutine(routine_Animation);
    }

    public void Stop_AnimationX()
    {
        if (routine_Animation != null)
        {
            StopCoroutine(routine_Animation);
        }

        FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[0].SetActive(true);
        for (int i = 1; i < size; i++)
        {
            FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
        }
    }

    IEnumerator SpriteAnimation()
    {
        int currentFrameNo = 0;
        while (true)
        {
            for (int i = 0; i < size; i++)
            {
                if (i == currentFrameNo)
                {
                    FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(true);
                }
                else
                {
                    FrameAnimationImage2.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
                }
            }

            currentFrameNo++;
            if (currentFrameNo >= size)
            {
                currentFrameNo = 0;
            }
            // Each frame lasts 1 minus anim_Speed seconds, so an anim_Speed of 0.9 gives 0.1 s per
            // frame.
            yield return new WaitForSeconds(1.0f - FrameAnimationImage2.instance.list_FrameAnimations[0].anim_Speed);
        }
    }

}
