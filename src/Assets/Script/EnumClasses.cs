using UnityEngine;

/// <summary>
/// These values are used directly as child and array indices, so renumbering changes which UI
/// object gets toggled.
/// </summary>
public enum SteeringInput { Buttons = 0, Steering = 1, Draging = 2 }//pause button index
public enum GameOverOptions { GameOver = 3, GameComplete = 4, EndCredits = 6 }//dialogue child index
public enum Levels { TutorialExcavator = 0, TutorialElectric = 1, IndependencePlaza = 9 }
public enum SelectedVehicle { Excavator = 0, ConstId = 1 }
public enum ConstructVehicle { Road = 0 }//construct road controls child index
   

public class EnumClasses : MonoBehaviour
{
}
