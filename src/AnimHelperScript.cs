/*
 * Bundles small helpers for a character's animations: turning the character about its Y axis by
 * ±90 degrees spread over a number of frames, playing one of four footstep or landing clips on an
 * optional local AudioSource, and setting or clearing the roll, dive and second-jump flags on the
 * scene's PlayersManager. Start must have run before the flag setters are used, since it looks up
 * PlayersManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimHelperScript : MonoBehaviour
{
    public AudioClip footstepLSound;
    public AudioClip footstepRSound;
    public AudioClip jumpFallLSound;
    public AudioClip jumpFallRSound;

    private AudioSource audioSource;
    private PlayersManager playersManager;


    // Start is called before the first frame update
    void Start()
    {
        // The AudioSource is optional; when it is absent audioSource stays null and every Play
        // method does nothing.
        if (GetComponent<AudioSource>())
            audioSource = GetComponent<AudioSource>();

        playersManager = FindObjectOfType<PlayersManager>();
    }

    public void RotateChar90Left(int numOfFrames)
    {
        StartCoroutine(RotateChar90Routine(numOfFrames, -90));
    }

    public void RotateChar90Right(int numOfFrames)
    {
        StartCoroutine(RotateChar90Routine(numOfFrames, +90));
    }

    /// <summary>
    /// Adds angle/numOfFrames to the Y euler angle once per rendered frame. For example, 90 over 10
    /// frames turns 9 degrees each frame, so the duration depends on frame rate rather than time.
    /// With numOfFrames of 0 the loop body never runs.
    /// </summary>
    IEnumerator RotateChar90Routine(int numOfFrames, float angle)
    {
        int currentFrame = 0;
        float rotIncrementPerFrame = angle / numOfFrames;

        while (currentFrame < numOfFrames)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + rotIncrementPerFrame, transform.eulerAngles.z);
            currentFrame++;
            yield return null;
        }
    }

    public void PlayFootstepLSound()
    {
        if(audioSource != null)
        {
            // Assigning the clip before Play replaces any clip still sounding on this shared
            // source.
            audioSource.clip = footstepLSound;
            audioSource.Play();
        }
    }

    public void PlayFootstepRSound()
    {
        if (audioSource != null)
        {
            audioSource.clip = footstepRSound;
            audioSource.Play();
        }
    }

    public void PlayJumpFallLSound()
    {
        if (audioSource != null)
        {
            audioSource.clip = jumpFallLSound;
            audioSource.Play();
        }
    }

    public void PlayJumpFallRSound()
    {
        if (audioSource != null)
        {
            audioSource.clip = jumpFallRSound;
            audioSource.Play();
        }
    }

    public void SetIsRollRequestedToTrue()
    {
        playersManager.isRollInAction = true;
        playersManager.isDiveInAction = true;
    }

    /// <summary>
    /// Also clears the second-jump request, which the setter leaves untouched.
    /// </summary>
    public void SetIsRollRequestedToFalse()
    {
        playersManager.isRollInAction = false;
        playersManager.isDiveInAction = false;

        playersManager.isSecondJumpRequested = false;
    }

}
