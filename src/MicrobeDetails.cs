using UnityEngine;

/// <summary>
/// Per-microbe data; MicrobeNum links a prefab to its entry in the unlock array.
/// </summary>
public class MicrobeDetails : MonoBehaviour
{
    // Varibles used in bestiary details window
    public int MicrobeNum;
    public int Score;
    public Sprite MicrobeImage;
    public string Species;
    public string Size;
    public string Host;
    public string Rarity;
    public string Fact;
}
