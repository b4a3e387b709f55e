/*
 * Owns the music AudioSource: Start loops the menu song, and other scripts swap clips and looping
 * through the public audioSource field.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip menuSong;
    public AudioClip startGameAudio;
    public AudioClip gameSong;
    public AudioClip gameEndSong;
    [HideInInspector]
    public AudioSource audioSource;



    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = menuSong;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void ChangeVolume(float volume)
    {
        audioSource.volume = volume;
    }
}
