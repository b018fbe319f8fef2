using UnityEngine;

/// <summary>
/// Static, so unlocks carry over between scene loads but are lost when the game closes.
/// </summary>
public class Bestiary : MonoBehaviour
{
    //One value per microbe, so 39 inputs
    public static bool[] BestiaryValues = new bool[39];
}
