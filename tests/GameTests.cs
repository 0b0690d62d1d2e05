/*
 * Plays the game scene through lines in the host's input language, as a player would, and checks
 * the objects, texts, sounds and saved settings that result. Each test starts a level and then
 * feeds it lines such as wait, enter, slider and the names of public script methods with their
 * arguments. Host.Line turns these into frames, drill contacts and method calls, and runs one more
 * frame after each line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game scene, reached from the main menu
public class GameTests : Play
{
    [Fact]
    public void Start_shows_the_level_and_resets_the_game_state()
    {
        // Both values are set before the level starts, so the asserts show that starting applies
        // the saved steering choice 1 and clears game_end.
        DataStorage.SteeringSelection(1);
        DataStorage.game_end = true;
        PlayLevel(2);
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => Active("Level" + i)));
        Assert.True(Active("Excavator") && Active("SteeringWheel"));
        Assert.False(Active("Road"));
        Assert.Equal("pressed1", Sprite("SteeringBtn1"));
        Assert.False(DataStorage.game_end);
    }

    [Fact]//the construct-road vehicle as a level would set it
    public void Construct_road_vehicle_gets_the_road_controls()
    {
        DataStorage.current_vehicle = (int)SelectedVehicle.ConstId;
        PlayLevel(0);
        Assert.False(Active("VehicleControls") || Active("Excavator"));
        Assert.True(Active("Road"));
    }

    [Theory]//the three steering modes
    [InlineData(0, "StartBtn LeftBtn RightBtn")]
    [InlineData(1, "StartBtn SteeringWheel")]
    [InlineData(2, "DragSurface")]
    public void Steering_choice_switches_controls_and_pause_buttons(int choice, string controls)
    {
        // (choice + 1) % 3 saves a different mode first, for example 2 for choice 1, so the assert
        // on the saved value shows that the call stored it.
        DataStorage.SteeringSelection((choice + 1) % 3);
        PlayLevel(0);
        Run("ControlsHandling " + choice);
        Assert.Equal(choice, DataStorage.SteeringSelection());
        Assert.Equal(controls, string.Join(" ", new[] { "StartBtn", "LeftBtn", "RightBtn", "DragSurface", "SteeringWheel" }.Where(Active)));
        Assert.Equal("pressed" + choice, Sprite("SteeringBtn" + choice));
    }

    [Fact]
    public void Pause_stops_time_and_sound_until_resume()
    {
        PlayLevel(0);
        Run("ControlsHandling Pause");
        var time = Text("Timer");
        Assert.True(Active("Pause") && Source("Sound").mute);
        // While paused, the timer keeps the same text through 100 frames.
        Run("wait 5");
        Assert.Equal(time, Text("Timer"));
        Run("ControlsHandling Resume", "wait 5");
        Assert.False(Active("Pause") || Source("Sound").mute);
        Assert.NotEqual(time, Text("Timer"));
    }

    [Fact]
    public void Retry_home_and_next_load_their_scenes()
    {
        PlayLevel(0);
        Run("ControlsHandling Pause", "ControlsHandling Retry");
        Assert.Equal((2, 1f), (Application.loadedLevel, Time.timeScale));
        // 1.1 s is 22 frames, more than the 20 the stub needs to bring an async load to progress 1
        // at 0.05 a frame.
        Run("wait 1.1", "ControlsHandling Next", "wait 1.1");
        Assert.Equal(1, DataStorage.current_level);
        Assert.True(Active("Level1"));
        Run("ControlsHandling Pause", "ControlsHandling Home");
        Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
    }

    [Fact]//the first time out offers the video, Watch gives 120 s, the second time out ends the game
    public void Time_out_offers_a_video_then_ends_the_game()
    {
        PlayLevel(0);
        // 180 s at 0.05 s a frame is 3600 frames, enough to run the 180 s level_time down to zero,
        // where TimeSystem clamps it and shows 0:00.
        Run("wait 180");
        Assert.True(Active("VideoOffer") && Source("Music").mute && Source("Sound").mute);
        Assert.False(Find("GameManager").GetComponent<VehicleControl>().enabled);
        Assert.Equal("0:00", Text("Timer"));
        Run("ControlsHandling Watch");
        Assert.False(Active("VideoOffer") || Source("Music").mute);
        Assert.True(Find("GameManager").GetComponent<VehicleControl>().enabled);
        // 120 s less the 0.05 s frame run after the Watch line leaves 119.95, which the timer
        // truncates to 1:59.
        Assert.Equal("1:59", Text("Timer"));
        Run("wait 120");
        Assert.True(Active("GameOver") && DataStorage.game_end);
    }

    [Fact]
    public void VideoCancel_ends_in_game_over()
    {
        PlayLevel(0);
        Run("wait 180", "ControlsHandling VideoCancel");
        Assert.True(Active("GameOver") && !Active("VideoOffer"));
    }

    [Fact]
    public void Game_over_shows_the_missed_task_and_plays_the_fail_sound()
    {
        PlayLevel(2);
        // task_index 1 picks the second entry of task_missing_text as Scenes sets it, Lay the
        // road.
        Find("GameManager").GetComponent<GameManager>().task_index = 1;//as a task would
        Run("GameEnd 3");
        Assert.Equal("Lay the road", Text("Task"));
        Assert.Contains("Sound plays level_fail", Log);
        Assert.False(Active("Rating"));
        Assert.True(DataStorage.game_end);
    }

    [Fact]//only the highest level unlocks the next
    public void Completing_the_highest_level_unlocks_the_next_once()
    {
        PlayLevel(2);
        Run("GameEnd 4");
        Assert.True(Active("GameComplete") && Log.Contains("Sound plays level_complete"));
        // Finishing level 2 saves 3 as the highest level; finishing it again leaves the saved
        // level at 3.
        Assert.Equal(3, DataStorage.Level());
        Run("ControlsHandling Retry", "wait 1.1", "GameEnd 4");
        Assert.Equal(3, DataStorage.Level());
    }

    [Fact]
    public void Completing_the_last_level_shows_the_end_credits()
    {
        PlayLevel(9);
        Run("GameEnd 4", "wait 1");
        Assert.True(Active("EndCredits"));
        // Icon sprites start null; after wait 1, which is 20 frames, the cycling icons hold one of
        // the promo sprites.
        Assert.StartsWith("promo", Sprite("Icon0"));
        // After the last of the ten levels, the saved level stays at 9.
        Assert.Equal(9, DataStorage.Level());
    }

    [Fact]//after a tutorial level, until rated
    public void Tutorial_level_asks_for_a_rating_until_rated()
    {
        PlayLevel(1);
        Run("GameEnd 4", "ControlsHandling Dismiss");
        Assert.False(Active("Rating"));
        // GameEnd 3 brings the rating up here as well, as long as no rating has been given.
        Run("ControlsHandling Retry", "wait 1.1", "GameEnd 3");
        Assert.True(Active("Rating"));
        Run("ControlsHandling Like");
        Assert.True(!Active("Rating") && DataStorage.Rating() == 1 && Log.Contains("rate us page"));
        Run("ControlsHandling Retry", "wait 1.1", "GameEnd 3");
        Assert.False(Active("Rating"));
    }

    [Fact]
    public void Report_shows_its_type_and_shape_until_checked()
    {
        PlayLevel(0);
        // Report true 0 1 calls the public Report method with a bool and two ints parsed from the
        // words; type 0 shows child Report0, and shape 1 shows that report's Shape1.
        Run("TaskControls false", "Report true 0 1");
        Assert.False(Active("TaskText"));
        Assert.True(Child("Report", 0) && Child("Report0", 1));
        Assert.False(Child("Report", 1) || Child("Report0", 0));
        Run("ControlsHandling ReportCheck");
        Assert.True(!Active("Report") && Active("TaskText") && Active("TaskControls"));
    }

    [Fact]
    public void Controls_switch_on_call_and_a_slider_takes_its_value()
    {
        PlayLevel(0);
        Run("VehicleControl false", "ConstructRoadControls 0 true", "ExcavatorControls 0 false", "SliderMaxValues 1 30");
        Assert.False(Active("VehicleControls") || Active("Excavator"));
        Assert.True(Active("Road"));
        Assert.Equal(30f, Find("BoomSlider").GetComponent<Slider>().value);
    }

    [Fact]
    public void Drill_draws_a_skid_on_a_repair_patch_until_it_leaves()
    {
        PlayLevel(0);
        // wait 0.52 rounds to 10 frames. The skid ends with 5 points, each 0.3 above the Drill's y
        // of 0.8.
        Run("enter RepairPatch", "wait 0.52", "exit RepairPatch", "wait 1");
        var points = Find("Skid(Clone)").GetComponent<LineRenderer>().points;
        Assert.Equal(5, points.Length);
        Assert.All(points, p => Assert.Equal(new Vector3(0.5f, 1.1f, 2f), p));
    }

    [Fact]//other tags, and the ended game
    public void Drill_does_nothing_for_other_tags_or_once_the_game_ended()
    {
        PlayLevel(0);
        // No object is named Ground, so Host makes a collider tagged Ground; after GameEnd 3 even
        // a repair patch draws no skid.
        Run("enter Ground", "wait 1", "GameEnd 3", "enter RepairPatch", "wait 1");
        Assert.Null(Find("Skid(Clone)"));
    }

    [Fact]
    public void Loader_bar_turns_a_twentieth_of_the_way_to_its_slider_each_frame()
    {
        PlayLevel(0);
        // One frame runs between the slider line and the printout; a twentieth of 40 is 2, the x
        // rotation that Show prints.
        Run("slider LoaderSlider 40", "show");
        Assert.Contains("LoaderBar rotation=(2, 0, 0)", Log);
    }
}
