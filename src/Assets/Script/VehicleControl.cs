using UnityEngine;

public class VehicleControl : MonoBehaviour
{
    [HideInInspector]
    public int input_choice;//steering mode set by the game manager

    public void StopInput(int value)//1 stops the vehicle input, 0 gives it back
    {
        // Only 0 enables it. Any other value stops it.
        enabled = value == 0;
    }
}
