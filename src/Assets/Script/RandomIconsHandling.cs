/*
 * Every rate seconds, from StartUpdateIcon until StopUpdateIcon, gives each icon a random sprite
 * from sprites; CancelInvoke stops every invoke on this behaviour, not only this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomIconsHandling : MonoBehaviour
{
    public Image[] icons;
    public Sprite[] sprites;
    public float rate = 0.5f;//seconds between icon changes

    public void StartUpdateIcon()
    {
        InvokeRepeating("UpdateIcon", 0f, rate);
    }

    public void StopUpdateIcon()
    {
        CancelInvoke();
    }

    void UpdateIcon()
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].sprite = sprites[Random.Range(0, sprites.Length)];
        }
    }
}
