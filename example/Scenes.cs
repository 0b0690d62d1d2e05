// The four scenes in build order (0 main menu, 1 level selection, 2 loading, 3 game), laid out from
// code the way the scripts' fields and child indexes need them; art is blank named sprites.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The index is the build order, 0 to 3, that Application.loadedLevel holds; any other number
    /// throws IndexOutOfRangeException from the array.
    /// </summary>
    public static void LayOut(int scene) => new System.Action[] { MainMenu, LevelSelection, Loading, Game }[scene]();

    static void MainMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        // Created inactive, so the frame loop does not wake it, and DataStorage.Awake waits until
        // the object is switched on.
        menu.data_storage = Obj("DataStorage", null, false);
        menu.data_storage.AddComponent<DataStorage>();
        // Index 0 is the exit dialogue and index 1 the settings one; the sliders and steering
        // buttons below hang under index 1.
        menu.dialogues = new[] { Obj("ExitDialog", null, false), Obj("SettingDialog", null, false) };
        menu.random_icons = Icons(menu.dialogues[0]);
        menu.remove_ads = Obj("RemoveAds");
        menu.audio_source = Audio();
        menu.button_press_clip = Clip("button");
        menu.music_slider = Add<Slider>("MusicSlider", menu.dialogues[1]);
        menu.sound_slider = Add<Slider>("SoundSlider", menu.dialogues[1]);
        // Wired here because the host raises onValueChanged itself after it sets a slider's value.
        menu.music_slider.onValueChanged.AddListener(menu.MusicVolume);
        menu.sound_slider.onValueChanged.AddListener(menu.SoundVolume);
        // Three buttons, SteeringBtn0 to SteeringBtn2, matched by index with the three pressed and
        // three unpressed sprites.
        menu.setting_btns = Images("SteeringBtn", 3, menu.dialogues[1]);
        menu.setting_btn_pressed = Sprites("pressed", 3);
        menu.setting_btn_unpressed = Sprites("unpressed", 3);
    }

    static void LevelSelection()
    {
        var selection = Add<LevelSelection>("LevelSelection");
        selection.panel = Obj("Panel");
        selection.pressed_sprites = Sprites("level_pressed", 10);
        selection.unpressed_sprites = Sprites("level", 10);
        selection.levels = Images("Level", 10, selection.panel);
        // Order matters: each level gets Video as child 0 and Lock as child 1, both inactive, and
        // starts with the unpressed sprite of its own index.
        for (int i = 0; i < 10; i++)
        {
            selection.levels[i].GetComponent<Image>().sprite = selection.unpressed_sprites[i];
            Obj("Video", selection.levels[i], false);
            Obj("Lock", selection.levels[i], false);
        }
        // Five stops 300 apart, from 0 down to -1200.
        selection.positions = new[] { 0f, -300f, -600f, -900f, -1200f };
        selection.audio_source = Audio();
        selection.button_press_clip = Clip("button");
    }

    static void Loading()
    {
        var loading = Add<LoadingScene>("LoadingScene");
        loading.random_icon = Icons(loading.gameObject);
        loading.progress = Add<Text>("Progress", loading.gameObject);
    }

    static void Game()
    {
        // The time and sound scripts share the manager's object, because TimeSystem.Start looks
        // the GameManager up with GetComponent on its own object.
        var manager = Add<GameManager>("GameManager");
        manager.gameObject.AddComponent<VehicleControl>();
        var sound = manager.gameObject.AddComponent<SoundManager>();
        sound.audio_source = Audio();
        sound.button_press_clip = Clip("button");
        sound.level_fail_clip = Clip("level_fail");
        sound.level_complete_clip = Clip("level_complete");
        var time = manager.gameObject.AddComponent<TimeSystem>();
        time.time_text = Add<Text>("Timer");
        // 180 s starts the timer at 3:00.
        time.level_time = 180f;

        manager.levels = Enumerable.Range(0, 10).Select(i => Obj("Level" + i)).ToArray();
        manager.vehicle_controls = Obj("VehicleControls");
        // This order fixes the child indexes 0 to 5 of VehicleControls.
        foreach (var name in new[] { "Pedals", "StartBtn", "LeftBtn", "RightBtn", "DragSurface", "SteeringWheel" })
        {
            Obj(name, manager.vehicle_controls);
        }
        manager.task_controls = Obj("TaskControls");
        manager.task_text = Obj("TaskText");
        manager.construct_road_controls = Obj("ConstructRoadControls");
        Obj("Road", manager.construct_road_controls, false);
        manager.excavator_controls = Obj("ExcavatorControls");
        Obj("Excavator", manager.excavator_controls, false);
        Add<Slider>("BoomSlider", manager.excavator_controls);

        manager.dialogues = Obj("Dialogues");
        // All built inactive. The indexes used below are 0 for the pause buttons, 2 for the
        // reports, 3 for the task text and 6 for the end-credit icons.
        var dialogues = new[] { "Pause", "VideoOffer", "Report", "GameOver", "GameComplete", "Rating", "EndCredits" }
            .Select(name => Obj(name, manager.dialogues, false)).ToArray();
        manager.pause_btns = Images("SteeringBtn", 3, dialogues[0]);
        manager.pause_btn_pressed = Sprites("pressed", 3);
        manager.pause_btn_unpressed = Sprites("unpressed", 3);
        for (int i = 0; i < 2; i++)//report types, each with two repair shapes
        {
            // Report0 and Report1 each get Shape0 and Shape1 as children 0 and 1, all inactive.
            var report = Obj("Report" + i, dialogues[2], false);
            Obj("Shape0", report, false);
            Obj("Shape1", report, false);
        }
        manager.task = Add<Text>("Task", dialogues[3]);
        manager.task_missing_text = new[] { "Drill the repair patch", "Lay the road" };
        manager.random_icon = Icons(dialogues[6]);

        var drill = Add<DrillProcess>("Drill");
        drill.transform.position = new Vector3(0.5f, 0.8f, 2f);
        // An inactive Skid carrying a LineRenderer to copy from; an Instantiate copy of it comes
        // out active and named Skid(Clone).
        drill.prefab = Obj("Skid", null, false);
        drill.prefab.AddComponent<LineRenderer>();
        // The slider sits at the root, where the host's slider line finds it by name.
        Add<LoaderBarRotation>("LoaderBar").loader_truck_bar_slider = Add<Slider>("LoaderSlider");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // The parent is set before SetActive; under an inactive parent a child stays inactive in
        // the hierarchy even when active is true.
        if (parent != null) o.transform.SetParent(parent.transform);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    //Buttons and icons: objects with an Image each
    static GameObject[] Images(string name, int count, GameObject parent) =>
        Enumerable.Range(0, count).Select(i => Add<Image>(name + i, parent).gameObject).ToArray();

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Index 0 is Music and 1 is Sound, the order SoundManager expects; the tests find the two
    /// sources by these names.
    /// </summary>
    static AudioSource[] Audio() => new[] { Add<AudioSource>("Music"), Add<AudioSource>("Sound") };

    static RandomIconsHandling Icons(GameObject parent)
    {
        var icons = Add<RandomIconsHandling>("Icons", parent);
        // Three icons under the Icons object, each drawing from six promo sprites.
        icons.icons = Images("Icon", 3, icons.gameObject).Select(o => o.GetComponent<Image>()).ToArray();
        icons.sprites = Sprites("promo", 6);
        return icons;
    }
}
