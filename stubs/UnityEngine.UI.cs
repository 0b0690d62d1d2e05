// Stand-in for Unity's UI components: only the members this project calls.
namespace UnityEngine.UI;

public class Text : Component { public string text = ""; }
public class Image : Component { public Sprite sprite; }
public class Slider : Component
{
    /// <summary>
    /// A plain field: setting it raises no onValueChanged, unlike Unity's Slider, whose value
    /// setter does.
    /// </summary>
    public float value;
    public Events.UnityEvent onValueChanged = new Events.UnityEvent();//raised by the host when it moves the slider
}
