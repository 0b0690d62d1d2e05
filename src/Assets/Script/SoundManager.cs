/*
 * Plays the game's sounds: source 1 carries the one-shot clips and source 0 the music, and Start
 * sets their volumes from the saved settings. The Handling methods mute with false and unmute with
 * true, and the level-end sounds unmute source 1 before playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource[] audio_source;//0 music, 1 game sound
    public AudioClip button_press_clip, level_fail_clip, level_complete_clip;

    void Start()
    {
        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
    }

    public void ButtonPress()
    {
        audio_source[1].PlayOneShot(button_press_clip);
    }

    public void MusicHandling(bool value)
    {
        audio_source[0].mute = !value;
    }

    public void SoundHandling(bool value)
    {
        audio_source[1].mute = !value;
    }

    public void LevelFail()
    {
        SoundHandling(true);//heard although the game end turned the sound off
        audio_source[1].PlayOneShot(level_fail_clip);
    }

    public void LevelComplete()
    {
        SoundHandling(true);
        audio_source[1].PlayOneShot(level_complete_clip);
    }
}
