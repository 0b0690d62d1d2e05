/*
 * Runs the main menu. On start it spawns the DataStorage object if none exists, loads the stored
 * volumes into the sliders and both audio sources, and highlights the stored steering choice.
 * ControlsHandling picks its action from the button name after playing the click sound.
 * audio_source[0] carries music and audio_source[1] carries effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    #region
    public RandomIconsHandling random_icons;
    public GameObject data_storage;
    public GameObject[] dialogues;
    public GameObject remove_ads;
    public AudioSource[] audio_source;
    public AudioClip button_press_clip;
    public Slider music_slider, sound_slider;
    public GameObject[] setting_btns;
    public Sprite[] setting_btn_pressed, setting_btn_unpressed;

    #endregion

    void Start()
    {
        //Instantiate data storage only one time which in not destroyable on loadscene
        //This will be first executer and last
        if (DataStorage.instance == null)
        {
            Debug.Log("instantiate ");
            // Spawned only while DataStorage.instance is null, so an existing instance is reused.
            Instantiate(data_storage); // instantiate if there is no instant of it for the time being
        }

        music_slider.value = DataStorage.MusicVolume();
        sound_slider.value = DataStorage.SoundVolume();

        audio_source[0].volume = DataStorage.MusicVolume();
        audio_source[1].volume = DataStorage.SoundVolume();

        ControlsSwitching(DataStorage.SteeringSelection());
    }

    /*Buttons Clicked event*/
    #region
    public void ControlsHandling(string name)
    {
        audio_source[1].PlayOneShot(button_press_clip);
        if(name=="Exit")
        {
            dialogues[0].SetActive(true);
            random_icons.StartUpdateIcon();
        }
        else if (name=="Quit")
        {
            Application.Quit();
        }
        else if (name=="Cancel")
        {
            // Cancel closes every dialogue and stops the icon movement that Exit started.
            for(int i=0; i<dialogues.Length;i++)
            {
                dialogues[i].SetActive(false);
            }
            random_icons.StopUpdateIcon();
        }
        else if (name =="Moreapp")
        {
            UHMobileNative.instance.openMoreAppsPage();
        }
        else if(name=="RateUs")
        {
            UHMobileNative.instance.openRateUsPage();
        }
        else if (name=="Play")
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (name=="Help")
        {
            // Help and Setting both open dialogues[1].
            dialogues[1].SetActive(true);
        }
        else if(name=="Setting")
        {
            dialogues[1].SetActive(true);
        }
        else if (name == "0" || name == "1" || name == "2")//Change buttons selection and steering
        {
            DataStorage.SteeringSelection(int.Parse(name));
            ControlsSwitching(int.Parse(name));
        }
    }
    #endregion

    //Sounds slidint function
    #region
    /*function to adjust music or sound volume*/
    public void MusicVolume()
    {
        // Stores the slider value first, then reads it back, so the source gets the stored value.
        DataStorage.MusicVolume(music_slider.value);
        audio_source[0].volume = DataStorage.MusicVolume();
    }
    public void SoundVolume()
    {
        DataStorage.SoundVolume(sound_slider.value);
        audio_source[1].volume = DataStorage.SoundVolume();
    }
    #endregion


    /*Setting Function*/
    #region
    void ControlsSwitching(int value)
    {
        // Only button index value gets the pressed sprite: value 2 leaves buttons 0 and 1
        // unpressed.
        for (int i = 0; i < 3; i++)
        {
            if (i == value)
            {
                setting_btns[i].GetComponent<Image>().sprite = setting_btn_pressed[i];
            }
            else
            {
                setting_btns[i].GetComponent<Image>().sprite = setting_btn_unpressed[i];
            }
        }
    }
    #endregion


    //Remote Disable function
    public void RemoveAds()
    {
        // Only hides the remove_ads object.
        remove_ads.SetActive(false);
    }
}
