/*
 * Holds game state in static fields, which outlive scene loads, and reads and writes saved
 * settings through PlayerPrefs. Awake records the instance and keeps its object across loads;
 * Scenes creates that object inactive, so Awake runs only once the object is switched on.
 */
using UnityEngine;

public class DataStorage : MonoBehaviour
{
    public static DataStorage instance;
    public static int current_level, current_vehicle, count_task;
    public static bool game_end, is_video_watch;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);//stays for the whole game
    }

    //Saved settings, each read with no argument and saved with one
    #region
    public static int Level() { return PlayerPrefs.GetInt("Level", 0); }
    public static void Level(int value) { PlayerPrefs.SetInt("Level", value); }
    /// <summary>
    /// Unsaved volumes read as 1; an unsaved level, steering choice or rating reads as 0.
    /// </summary>
    public static float MusicVolume() { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
    public static void MusicVolume(float value) { PlayerPrefs.SetFloat("MusicVolume", value); }
    public static float SoundVolume() { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
    public static void SoundVolume(float value) { PlayerPrefs.SetFloat("SoundVolume", value); }
    public static int SteeringSelection() { return PlayerPrefs.GetInt("SteeringSelection", 0); }
    public static void SteeringSelection(int value) { PlayerPrefs.SetInt("SteeringSelection", value); }
    public static int Rating() { return PlayerPrefs.GetInt("Rating", 0); }
    public static void Rating(int value) { PlayerPrefs.SetInt("Rating", value); }
    #endregion
}
