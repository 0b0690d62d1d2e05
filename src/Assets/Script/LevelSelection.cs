/*
 * Shows ten level buttons against the stored count of unlocked levels and loads the next scene for
 * the picked one. Levels up to level_range are playable. The one right after can be unlocked
 * through a rewarded video, whose completion callback raises the range. current_level is -1
 * whenever no playable level is picked, which blocks Select.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    /*var and objects*/
    public GameObject[] levels;
    public Sprite[] pressed_sprites, unpressed_sprites;
    public GameObject panel;
    public AudioSource[] audio_source;
    public AudioClip button_press_clip;
    int level_range;
    int current_level;

    /*All the Positions*/
    public float[] positions = new float[5];

    void Start()
    {
        // Index of the highest playable level, which also starts out selected.
        level_range = DataStorage.Level();
        current_level = level_range;
        LevelUpdate();
        // Two levels share one panel position: with level_range 5, positions[2] is used.
        panel.transform.localPosition = new Vector3(positions[level_range / 2], -30f, 0f);

        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();
    }

    void OnEnable()
    {
        Debug.Log("Enable");
        UHMobileNative.instance.onRewardedVideoCompleted.AddListener(VideoComplete);//Video complete handles the watchded video conditional functions        
    }

    public void LevelUpdate()
    {
        // Starts at current_level, which equals level_range here, so buttons below it are left
        // untouched; 10 is the fixed button count.
        for (int i = current_level; i < 10; i++)
        {
            if (i == level_range)
            {
                levels[i].transform.GetComponent<Image>().sprite = pressed_sprites[i];
            }
            else if (i == level_range + 1)
            {
                levels[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (i > level_range + 1)
            {
                levels[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    public void LevelSelect(int value)
    {
        audio_source[1].PlayOneShot(button_press_clip);

        // At -1 nothing is highlighted, so there is no sprite to reset.
        if (current_level != -1)
        {
            levels[current_level].transform.GetComponent<Image>().sprite = unpressed_sprites[current_level];
        }
        if (value <= level_range)
        {
            current_level = value;
            levels[current_level].transform.GetComponent<Image>().sprite = pressed_sprites[current_level];
        }
        else if (value == (level_range + 1))
        {
            // The first locked level only starts the video; the unlock happens in VideoComplete.
            current_level = -1;
            UHMobileNative.instance.showRewardedVideo();
        }
        else if (value > (level_range + 1))
        {
            current_level = -1;
        }
    }

    public void VideoComplete()
    {
        // Stored and local range both rise by one. The newly playable button loses child 0, and
        // the following button, if below 10, shows child 0 instead of child 1.
        DataStorage.Level(DataStorage.Level() + 1);
        level_range += 1;
        levels[level_range].transform.GetChild(0).gameObject.SetActive(false);
        if (level_range + 1 < 10)
        {
            levels[level_range + 1].transform.GetChild(0).gameObject.SetActive(true);
            levels[level_range + 1].transform.GetChild(1).gameObject.SetActive(false);
        }
        
    }

    /*Setting Buttons handling*/
    public void ControlsHandling(string name)
    {
        audio_source[1].PlayOneShot(button_press_clip);
        // The chosen index reaches the next scene through DataStorage.current_level.
        if (name == "Select" && current_level != -1)
        {
            DataStorage.current_level = current_level;
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (name == "Back")
        {
           Application.LoadLevel(Application.loadedLevel - 1);
        }
        else if (name =="Ok")
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    void OnDisable()
    {
        Debug.Log("Disable");
        UHMobileNative.instance.onRewardedVideoCompleted.RemoveListener(VideoComplete);//Removing event
    }   

}
