using UnityEngine;


   

public class EnumClasses : MonoBehaviour
{
}
