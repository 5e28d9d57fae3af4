/*
 * Plays the mission start or button click clip as a one-shot on an AudioSource, which must sit on
 * the same object.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour
{
    [SerializeField] private AudioClip _missionStartSound;
    [SerializeField] private AudioClip _buttonClick;

    public void PlayMissionStartSound()
    {
        GetComponent<AudioSource>().PlayOneShot(_missionStartSound);
    }

    public void PlayButtonClick()
    {
        GetComponent<AudioSource>().PlayOneShot(_buttonClick);
    }
}
