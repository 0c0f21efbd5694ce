/*
 * Toggles a looping frame animation on and off with each click on the object's collider.
 * OnMouseDown flips isPlaying and either restarts the SpriteAnimation coroutine or stops it and
 * shows only frame 0. The coroutine shows one frame of the first animation in
 * FrameAnimationImage1.instance at a time. The frame count is read once in Start, so that
 * animation's frame array must already exist then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    public bool isPlaying;
    int size;

    /// <summary>
    /// Keeps the running coroutine so a restart or stop halts that exact loop, rather than leaving
    /// two loops switching the same frames.
    /// </summary>
    IEnumerator routine_Animation;

    void Start()
    {
        size = FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames.Length;
    }

    void OnMouseDown()
    {
        print("Clicked");
        isPlaying = !isPlaying;
        if (isPlaying)
            Start_AnimationX();
        else
            Stop_AnimationX();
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

        // After a stop, frame 0 stays visible and every other frame is hidden, whatever frame was
        // showing.
        FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[0].SetActive(true);
        for (int i = 1; i < size; i++)
        {
            FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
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
                    FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(true);
                }
                else
                {
                    FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames[i].SetActive(false);
                }
            }

            currentFrameNo++;
            if (currentFrameNo >= size)
            {
                currentFrameNo = 0;
            }
            // The delay is 1 minus anim_Speed seconds, so an anim_Speed of 0.75 shows a new frame
            // every 0.25 s. An anim_Speed of 1 or more leaves no positive delay.
            yield return new WaitForSeconds(1.0f - FrameAnimationImage1.instance.list_FrameAnimations[0].anim_Speed);
        }
    }

}
