/*
 * Each test drives the menu scenes as a player would. The Play base constructor resets DataStorage
 * and starts the host, and Run passes command lines such as "ControlsHandling Play" or "wait 1" to
 * Host.Line. Results are read from scene objects found by name, from DataStorage, from
 * Application.loadedLevel and from console output captured in Log. Scene 0 is the main menu and
 * scene 1 is level selection. Ok and Select both load scene 2, which shows loading progress.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Main menu, level selection and loading
public class MenuTests : Play
{
    [Fact]//with DataStorage made from its prefab only once across a return to the main menu
    public void Start_takes_saved_settings_and_makes_storage_once()
    {
        // Settings are stored before Run, so the menu has to read them when it starts.
        DataStorage.SoundVolume(0.6f);
        DataStorage.SteeringSelection(2);
        Run("ControlsHandling Play", "ControlsHandling Back");
        // Going to level selection and back starts the menu again. A single clone shows the second
        // start did not instantiate the prefab again.
        Assert.Single(PlayerLoop.objects, o => o.name == "DataStorage(Clone)");
        Assert.Equal((0.6f, 1f), (Find("SoundSlider").GetComponent<Slider>().value, Find("MusicSlider").GetComponent<Slider>().value));
        Assert.Equal(0.6f, Source("Sound").volume);
        // Steering choice 2 shows as the third button pressed and the other two unpressed.
        Assert.Equal("unpressed0 unpressed1 pressed2", Buttons());
    }

    [Fact]
    public void Exit_changes_icons_until_cancel_and_quit_ends()
    {
        Run("ControlsHandling Exit", "wait 1");
        Assert.True(Active("ExitDialog"));
        Assert.StartsWith("promo", Sprite("Icon0"));
        Run("ControlsHandling Setting", "ControlsHandling Cancel");
        Assert.False(Active("ExitDialog") || Active("SettingDialog"));
        // Clearing the sprite and waiting two more seconds shows the icon no longer changes after
        // Cancel.
        Find("Icon0").GetComponent<Image>().sprite = null;
        Run("wait 2");
        Assert.Null(Sprite("Icon0"));
        // Host.Run reads lines from a reader as its input loop. The Play after Quit must not load
        // a scene, so loadedLevel stays 0.
        Host.Run(new StringReader("ControlsHandling Quit\nControlsHandling Play\n"));
        Assert.Equal((true, 0), (Application.quit, Application.loadedLevel));
    }

    [Theory]
    [InlineData("Help")]
    [InlineData("Setting")]
    public void Help_and_setting_open_the_settings(string button)
    {
        Run("ControlsHandling " + button);
        Assert.True(Active("SettingDialog"));
    }

    [Fact]
    public void Steering_choice_is_saved_and_pressed()
    {
        Run("ControlsHandling 1");
        Assert.Equal(1, DataStorage.SteeringSelection());
        Assert.Equal("unpressed0 pressed1 unpressed2", Buttons());
    }

    [Fact]
    public void Sliders_save_and_set_the_volumes()
    {
        Run("slider MusicSlider 0.4", "slider SoundSlider 0.2");
        Assert.Equal((0.4f, 0.2f), (DataStorage.MusicVolume(), DataStorage.SoundVolume()));
        Assert.Equal((0.4f, 0.2f), (Source("Music").volume, Source("Sound").volume));
    }

    [Fact]
    public void Moreapp_and_rate_us_open_the_store_pages()
    {
        Run("ControlsHandling Moreapp", "ControlsHandling RateUs");
        // The pattern requires the more apps message before the rate us message. (.|\n)* is used
        // because . alone does not cross newlines.
        Assert.Matches("more apps page(.|\n)*rate us page", Log);
    }

    [Fact]//through the host's own input loop
    public void Play_opens_level_selection_and_remove_ads_hides_its_button()
    {
        Run("RemoveAds");
        Assert.False(Active("RemoveAds"));
        // The show line is expected to write the current scene's objects into Log, which the next
        // asserts search.
        Host.Run(new StringReader("ControlsHandling Play\nshow\n"));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("== scene 1", Log);
        Assert.Contains("  Level0 sprite=level_pressed0", Log);
    }

    [Fact]
    public void Level_selection_opens_levels_up_to_the_highest()
    {
        DataStorage.Level(3);
        DataStorage.MusicVolume(0.5f);
        Run("ControlsHandling Play");
        // With the highest level at 3, levels 0 to 2 show plain sprites and level 3 shows the
        // pressed one.
        Assert.Equal(new[] { "level0", "level1", "level2", "level_pressed3" }, Enumerable.Range(0, 4).Select(i => Sprite("Level" + i)));
        // Level 4, one past the highest, has child 0 active and child 1 off. Levels 5 to 9 keep
        // child 1 active.
        Assert.False(Child("Level3", 1) || Child("Level4", 1));
        Assert.True(Child("Level4", 0));
        Assert.All(Enumerable.Range(5, 5), i => Assert.True(Child("Level" + i, 1)));
        // The stored music volume of 0.5 also applies in level selection.
        Assert.Equal((-300f, 0.5f), (Find("Panel").transform.localPosition.x, Source("Music").volume));
    }

    [Fact]//an open level, the next locked one by video, one further on; then Select with nothing chosen
    public void LevelSelect_presses_unlocks_by_video_or_selects_nothing()
    {
        DataStorage.Level(3);
        Run("ControlsHandling Play", "LevelSelect 1");
        Assert.Equal(("level_pressed1", "level3"), (Sprite("Level1"), Sprite("Level3")));
        // Choosing level 4, one past the highest, raises the stored Level to 4. The child 0 marker
        // moves on to level 5.
        Run("LevelSelect 4");
        Assert.Equal(4, DataStorage.Level());
        Assert.False(Child("Level4", 0) || Child("Level5", 1));
        Assert.True(Child("Level5", 0));
        // Level 6 lies beyond that marker, so nothing is chosen. Select then stays in scene 1, and
        // Level stays 4.
        Run("LevelSelect 6", "ControlsHandling Select");
        Assert.Equal((4, 1), (DataStorage.Level(), Application.loadedLevel));
    }

    [Fact]
    public void Select_stores_the_level_and_back_returns()
    {
        DataStorage.Level(2);
        Run("ControlsHandling Play", "ControlsHandling Back");
        Assert.Equal(0, Application.loadedLevel);
        Run("ControlsHandling Play", "LevelSelect 1", "ControlsHandling Select");
        // Select stores only current_level, 1 here, and loads scene 2.
        Assert.Equal((1, 2), (DataStorage.current_level, Application.loadedLevel));
    }

    [Fact]//reached by Ok
    public void Loading_shows_progress_until_the_game_opens()
    {
        // After 0.5 seconds progress should be 40 to 60. After a further 0.6 seconds GameManager
        // exists.
        Run("ControlsHandling Play", "ControlsHandling Ok", "wait 0.5");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Contains("banner hidden", Log);
        Assert.StartsWith("promo", Sprite("Icon0"));
        Assert.InRange(int.Parse(Text("Progress")), 40, 60);
        Run("wait 0.6");
        Assert.NotNull(Find("GameManager"));
    }
}
