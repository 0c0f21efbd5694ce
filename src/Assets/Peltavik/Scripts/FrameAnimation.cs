/*
 * Serializable settings for one frame animation: frames, speed, looping and audio.
 */
using UnityEngine;

[System.Serializable]
public class FrameAnimation
{
    public GameObject[] arr_Frames;
    [Range(0, 1)] public float anim_Speed;
    public bool isLoop_Animation;
    public AudioClip audioClip;
    public bool isLoop_Audio;
}
