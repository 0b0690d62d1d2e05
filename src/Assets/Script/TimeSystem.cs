/*
 * Counts a level's time down each frame and shows it as minutes and seconds. Start sets the count
 * from level_time. When it reaches zero the clock stops: the first time it offers a video through
 * the game manager, and after that it ends the game. TimeStopResume pauses or resumes, ResetTime
 * restarts with new seconds, and GameOverTime stops the clock and marks the game ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSystem : MonoBehaviour
{
    public Text time_text;
    public float level_time;//seconds to finish the level
    private float time_left;
    private bool time_run = true;
    private GameManager game_manager;

    void Start()
    {
        game_manager = GetComponent<GameManager>();
        time_left = level_time;
    }

    void Update()
    {
        if (!time_run)
        {
            return;
        }
        time_left -= Time.deltaTime;
        if (time_left <= 0f)
        {
            time_left = 0f;
            time_run = false;
            if (!DataStorage.is_video_watch)//first time out: offer a video for extra time
            {
                DataStorage.is_video_watch = true;
                game_manager.RewardedPanel();
            }
            else
            {
                game_manager.GameEnd((int)GameOverOptions.GameOver);
            }
        }
        // Whole seconds only: 119.95 left truncates to 119 and shows 1:59, and 65 shows 1:05.
        time_text.text = (int)time_left / 60 + ":" + ((int)time_left % 60).ToString("00");
    }

    public void TimeStopResume(bool value)
    {
        time_run = value;
    }

    public void ResetTime(float seconds)
    {
        time_left = seconds;
        time_run = true;
    }

    public void GameOverTime()
    {
        time_run = false;
        DataStorage.game_end = true;
    }
}
