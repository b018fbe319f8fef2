using UnityEngine;

/// <summary>
/// Puts the card back at the lowered position, out of sight, where the slide animation starts and ends.
/// </summary>
public class HideCard : MonoBehaviour
{
    public void Hide()
    {
        gameObject.transform.localPosition = new Vector3(-60, -370, 0);
        Debug.Log("test");
    }
}
