/*
 * Gives a microbe a repeating idle cycle with a random period of 3–10 s. After a random start
 * delay of 0–2 s, it spins for 1 s, waits 0.2 s, drifts for 2 s and then stays still. The invoked
 * methods only set speeds, and Update applies them each frame. If isAnimated, the Animator plays
 * only while drifting.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    float RotationSpeed = 0;
    float MaxRotationSpeed = 1;
    float TranslateSpeedx = 0;
    float TranslateSpeedy = 0;
    float MaxTranslateSpeed = 1;

    Animator anim;
    public bool isAnimated = false;

    void Start()
    {
        if (isAnimated)
        {
            anim = GetComponent<Animator>();
            anim.enabled = false;
        }
        float timer = Random.Range(3f, 10f);
        float delay = Random.Range(0f, 2f);
        MaxRotationSpeed = Random.Range(0.5f, 1.2f);
        MaxTranslateSpeed = Random.Range(0.6f, 1.5f);
        InvokeRepeating("Rotation", delay, timer);
        InvokeRepeating("RotationEnd", delay + 1, timer);
        InvokeRepeating("Move", delay + 1.2f, timer);
        InvokeRepeating("MoveEnd", delay + 3.2f, timer);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0,0, RotationSpeed));
        transform.Translate(new Vector3(TranslateSpeedx, TranslateSpeedy, 0));
    }
    void Rotation()
    {
        RotationSpeed = MaxRotationSpeed;
        // The integer Range(0, 3) yields 0, 1 or 2, so the spin reverses only on 2, in about a
        // third of cycles.
        if (Random.Range(0, 3) > 1)
        {
            RotationSpeed = -RotationSpeed;
        }
    }
    void RotationEnd()
    {
        RotationSpeed = 0;
    }
    void Move()
    {
        // deltaTime is sampled once here, so the step per frame stays fixed for the 2 s drift. The
        // x and y steps are equal, so the drift is diagonal along local axes, which turn as the
        // microbe spins.
        TranslateSpeedx = MaxTranslateSpeed * Time.deltaTime * 2;
        TranslateSpeedy = MaxTranslateSpeed * Time.deltaTime * 2;
        if (isAnimated)
        {
            anim.enabled = true;
        }
    }
    void MoveEnd()
    {
        TranslateSpeedx = 0;
        TranslateSpeedy = 0;
        if (isAnimated)
        {
            anim.enabled = false;
        }
    }
}
