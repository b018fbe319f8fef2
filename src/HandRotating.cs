using UnityEngine;

/// <summary>
/// Spins an object, sometimes reversing direction and choosing a new speed.
/// </summary>
public class HandRotating : MonoBehaviour
{
    public bool CanSpin;

    int Flipper = 1;
    float Speed = 0.1f;
    public float MaxSpeed = 1f;
    public float ChanceToFlip = 98;

    // Update is called once per frame
    void Update()
    {
        // With the default threshold of 98, a reversal happens on about 2% of frames.
        if(Random.Range(0f, 100f) > ChanceToFlip)
        {
            Flipper = -Flipper;
            Speed = Random.Range(1f, MaxSpeed);
        }
        if (CanSpin)
        {
            // During zoom transitions it spins at a fixed 10 degrees per frame.
            transform.Rotate(new Vector3(0, 0, 10 * Flipper));
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, Speed * Flipper));
        }
    }
}
