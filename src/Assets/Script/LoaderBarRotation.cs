/*
 * Each frame eases the local x rotation 5% of the way toward the slider value, read as degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoaderBarRotation : MonoBehaviour
{
    public Slider loader_truck_bar_slider;
  
    // Use this for initialization

    void Start()
    {

    }

    void Update()
    {
        transform.localRotation = Quaternion.Euler(new Vector3(Mathf.Lerp(transform.localRotation.eulerAngles.x, loader_truck_bar_slider.value, 0.05f), 0, 0));
    }
}
