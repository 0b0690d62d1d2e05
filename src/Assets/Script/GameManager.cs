using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    //All the variable,
    #region
    public RandomIconsHandling random_icon;
    private VehicleControl vehicle_control;
    private SoundManager sound_manager;
    private TimeSystem time_system;
    #endregion

    public GameObject vehicle_controls, task_controls, dialogues, construct_road_controls, excavator_controls;
    public GameObject task_text;
    public GameObject[] levels, pause_btns;
    public Sprite[] pause_btn_pressed, pause_btn_unpressed;
    public Text task;//task to be diplayed when user is not responding to game
    public string[] task_missing_text;//array of texts
    [HideInInspector]
    public int task_index = -1;//Variable to detect which task to display

    void Start()
    {
        vehicle_control = GetComponent<VehicleControl>();        //Retriving script via Getcomponent
        sound_manager = GetComponent<SoundManager>();
        time_system = GetComponent<TimeSystem>();

        // Only the level whose index equals DataStorage.current_level stays active. An
        // out-of-range value leaves every level inactive.
        for (int i = 0; i < levels.Length; i++)
        {
            if (i == DataStorage.current_level)//storage some information about which level is the current level
            {
                levels[i].SetActive(true);
            }
            else
            {
                levels[i].SetActive(false);
            }
        }

        /*
         *Below is code that work to seet the vehile game control according to vehical selected, for this purpose 
         *we have mad another game object called vehicle controls that also have child items having seperate controls for vehicles
         *
         */
        VehicleControlsSet();
        //turn that turn of extra controls and prupties required by pervious vehicle
        ControlSwitching(DataStorage.SteeringSelection());
        //each time when the level start previos gameovers settings are turned off

        DataStorage.count_task = 0;
        DataStorage.game_end = false;
        DataStorage.is_video_watch = false;
    }
    void OnEnable()
    {
        // Paired with the RemoveListener in OnDisable, so a disabled manager gets no
        // video-complete callbacks. UHMobileNative.instance must already exist here.
        UHMobileNative.instance.onRewardedVideoCompleted.AddListener(VideoComplete);//Video complete handles the watchded video conditional functions        
    }
    //Control Switching
    #region
    //Gamemanaer event that switch the gameplay game controls between arrows and steering
    void ControlSwitching(int input_choice)
    {
        vehicle_control.input_choice = input_choice;
        for (int i = 1; i < 6; i++)
        {
            if (input_choice == (int)SteeringInput.Buttons && i < 4)
            {
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(true);
            }
            else if (input_choice == (int)SteeringInput.Steering)
            {
                if (i == 5 || i == 1)//only leaving startbtn and pausebtn as telfer and twister dont need steering during game play
                {
                    vehicle_controls.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    vehicle_controls.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else if (input_choice == (int)SteeringInput.Draging && i == 4)//sets the draging surface after pause input
            {
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                vehicle_controls.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // pause_btns and both sprite arrays are indexed by SteeringInput value, so each needs at
        // least 3 entries.
        for (int i = 0; i < 3; i++)
        {
            if (i == input_choice)
            {
                pause_btns[i].GetComponent<Image>().sprite = pause_btn_pressed[i];
            }
            else
            {
                pause_btns[i].GetComponent<Image>().sprite = pause_btn_unpressed[i];
            }
        }
    }

    #endregion
    //End

    void VehicleControlsSet()
    {
        // Any other vehicle value sets up no task controls.
        if (DataStorage.current_vehicle == (int)SelectedVehicle.Excavator)
        {
            ExcavatorControls(0, true);//setting excavator controls
        }
        else if (DataStorage.current_vehicle == (int)SelectedVehicle.ConstId)
        {
            VehicleControl(false);
            ConstructRoadControls((int)ConstructVehicle.Road, true);//setting construct road controls
        }
    }

    //Panel Handling Functions
    #region
    public void PanelsHandling(int index, bool value)
    {
        dialogues.transform.GetChild(index).gameObject.SetActive(value);
    }
    #endregion

    //Button Clicks Handling Function
    public void ControlsHandling(string name)
    {
        sound_manager.ButtonPress();//Button Pressed Musical sound
        // These names must match the string arguments wired on the buttons exactly.
        if (name == "ReportCheck")
        {
            Report(false, -1, -1);//close the Report boards
            TaskControls(true);//Get all the task controls alive    
        }

        else if (name == "0" || name == "1" || name == "2")
        {
            // Only "0", "1" and "2" reach this point, so int.Parse cannot throw. The choice is
            // stored before the controls are switched.
            DataStorage.SteeringSelection(int.Parse(name));
            ControlSwitching(int.Parse(name));
        }
        else if (name == "Pause")
        {
            sound_manager.SoundHandling(false);
            PanelsHandling(0, true);//load Pause UI
        }
        else if (name == "Resume")
        {
            sound_manager.SoundHandling(true);
            PanelsHandling(0, false);//exit Pause UI
        }
        else if (name == "Retry")
        {
            // Loads the scene one build index back rather than the loaded one. Next uses the same
            // path after raising current_level.
            Application.LoadLevel(Application.loadedLevel - 1);//Procud retry the same level by loading previous scene
        }
        else if (name == "Home")
        {
            Application.LoadLevel(0);//Jump to Mainscreen;
        }
        else if (name == "Next")
        {
            DataStorage.current_level++;
            Application.LoadLevel(Application.loadedLevel - 1);//Jump to nextlevel;
        }
        else if (name == "Like")
        {
            PanelsHandling(5, false);//Close Ad dialogue which ask for rating.
            DataStorage.Rating(1);//Sets rating to 1 mean youser eitehr proceeded to rating or it's the end of rating.
            UHMobileNative.instance.openRateUsPage();//Opens rating page at google play.
        }
        else if (name == "Dismiss")
        {
            PanelsHandling(5, false);//Close Ad dialogue which ask for rating.
            PanelsHandling(1, false);//Close video ad dialgue
        }
        else if (name == "VideoCancel")
        {
            PanelsHandling(1, false);//Close video ad dialgue which provide extra time relsted function
            GameEnd((int)GameOverOptions.GameOver);//Opens game over dialogues.
        }
        else if (name == "Watch")
        {
            Debug.Log("Watch");
            UHMobileNative.instance.showRewardedVideo();
        }

        // Time.timeScale is global and outlives scene loads, so it is restored to 1 before Home
        // and Retry leave a paused game.
        if (name == "Pause")
        {
            Time.timeScale = 0;//game time controls to pause time after loading pause dialgue
        }
        else if (name == "Resume" || name == "Home" || name == "Retry")
        {
            Time.timeScale = 1;//game time controls back to run time after resyming  from pause dialogue
        }
    }

    /// <summary>
    /// index is a child index of dialogues. GameOver (3) and GameComplete (4) also stop all audio
    /// and the timer.
    /// </summary>
    public void GameEnd(int index)//called after game ended either gameover or gamecomplete
    {
        if (index == (int)GameOverOptions.GameOver || index == (int)GameOverOptions.GameComplete)
        {
            if (DataStorage.current_level == (int)Levels.TutorialExcavator || DataStorage.current_level == (int)Levels.TutorialElectric)//These two are tutorial levels if user completes the tutorial he will get Ad mesaage
            {
                if (DataStorage.Rating() != 1)//this has val 1 if the rating complete
                {
                    PanelsHandling(5, true);//loads rating dialogue
                }
            }
            sound_manager.MusicHandling(false);//stops game music when game should end either gamerover or gamecomplete
            sound_manager.SoundHandling(false);//stops game sound when game should end either gamerover or gamecomplete
            time_system.GameOverTime();
        }
        if (index == (int)GameOverOptions.GameOver)
        {
            // -1 means no missing task was recorded, so the task text is left unchanged.
            if (task_index != -1)
            {
                task.text = task_missing_text[task_index];//if game over this loads missing task text due to user never filled the task.
            }
            sound_manager.LevelFail();//if game should end either gamerover or gamecomplete this udpates UI and sound according.
        }
        if (index == (int)GameOverOptions.GameComplete)
        {
            // Progress only advances when the highest unlocked level is completed. Replaying an
            // earlier level unlocks nothing.
            if (DataStorage.current_level == DataStorage.Level())//User play till the time game reaches to highest proceeded level then it increment the level
            {
                if (DataStorage.current_level != ((int)Levels.IndependencePlaza))
                {
                    DataStorage.Level(DataStorage.Level() + 1);

                }
                else
                {
                    // Completing the last level shows dialogue child 6 (EndCredits) instead of 4.
                    index = (int)GameOverOptions.EndCredits;//sets the index to endcredits
                    random_icon.enabled = true;//loads the end credit icon screen
                    random_icon.StartUpdateIcon();//starts the icons movement
                }
            }
            sound_manager.LevelComplete();
        }
        PanelsHandling(index, true);//executing the gamemanager events
    }
    public void VehicleControl(bool value)//turns on or off the verhilce controls that are usually game pause controls
    {
        vehicle_controls.SetActive(value);
    }
    public void TaskControls(bool value)//turns on or off the task controls that are usally task controls for the task.
    {
        task_controls.SetActive(value);
    }
    public void ConstructRoadControls(int index, bool value)//turns on or off the road task controls for the task.
    {
        construct_road_controls.transform.GetChild(index).gameObject.SetActive(value);
    }
    public void ExcavatorControls(int index, bool value)//turns on or off the excavator task controls for the task.
    {
        excavator_controls.transform.GetChild(index).gameObject.SetActive(value);
    }
    public void SliderMaxValues(int index, int value)//update this slider to match the task in course for the cordination
    {
        excavator_controls.transform.GetChild(index).GetComponent<Slider>().value = value;//filling the slider according to the value in the task
    }
    /// <summary>
    /// Dialogue child 2 is the report board, and task_text is always set to the opposite state. For
    /// example, Report(true, 1, 0) shows type child 1 and hides 0, and in both type children it
    /// shows shape child 0 and hides 1. With value false, the unmatched children are switched on,
    /// but they stay hidden because the board itself is off.
    /// </summary>
    public void Report(bool value, int type, int shape)//this method tells the game manger what kind of report should be loaded on screen. Report types are either maintainence or enviroment
    {
        dialogues.transform.GetChild(2).gameObject.SetActive(value);
        task_text.SetActive(!value);
        for (int i = 0; i < 2; i++)
        {
            if (i == type)
            {
                dialogues.transform.GetChild(2).GetChild(i).gameObject.SetActive(value);
            }
            else
            {
                dialogues.transform.GetChild(2).GetChild(i).gameObject.SetActive(!value);
            }

            //sub screens spercification from main report screen
            for (int j = 0; j < 2; j++)// this method tells the game manger what kind of report should be loaded on screen. Report types are either repair screens shape
            {
                if (j == shape)
                {
                    dialogues.transform.GetChild(2).GetChild(i).GetChild(j).gameObject.SetActive(value);
                }
                else
                {
                    dialogues.transform.GetChild(2).GetChild(i).GetChild(j).gameObject.SetActive(!value);
                }
            }
        }
    }

    #region
    /// <summary>
    /// Stops input, timer and audio before opening the video dialogue. VideoComplete undoes each of
    /// these steps.
    /// </summary>
    public void RewardedPanel()
    {
        vehicle_control.StopInput(1);//stops gameinput vehicle gameplay on
        time_system.TimeStopResume(false);//stops timer in game 
        sound_manager.MusicHandling(false);//turn off the game music
        sound_manager.SoundHandling(false);//turn off game sound
        PanelsHandling(1, true);//open the video ad dialogue on panel 1
    }
    public void VideoComplete()
    {
        // Gives the game timer a fresh 120 after the rewarded video.
        time_system.ResetTime(120f);//specified time for the rewarded video 
        PanelsHandling(1, false);//close the video ad dialogue
        vehicle_control.StopInput(0);//resume game play after video comnpletion
        sound_manager.MusicHandling(true);//turn on game music in game
        sound_manager.SoundHandling(true);//turn on game sound in game
    }
    #endregion
    void OnDisable()
    {
        // Unsubscribes the listener added in OnEnable.
        UHMobileNative.instance.onRewardedVideoCompleted.RemoveListener(VideoComplete);//Removing event
    }
}
