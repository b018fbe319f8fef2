using UnityEngine;

/// <summary>
/// Puts the card back at the raised position used by the slide animation.
/// </summary>
public class HideCard : MonoBehaviour
{
    public void Hide()
    {
        gameObject.transform.localPosition = new Vector3(-60, 47, 0);
        Debug.Log("test");
    }
}
