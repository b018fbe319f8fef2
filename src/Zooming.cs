using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls zoom level 1 to 5, drives the slider, and runs the grow or shrink transition that
/// respawns the microbes.
/// </summary>
public class Zooming : MonoBehaviour
{
    public static int ZoomLevel = 1;
    public GameObject MicrobeSpawner;
    public Slider ZoomBar;
    public float Speed = 1;
    private Text ScoreText;
    private bool Transitioning;

    // Start is called before the first frame update
    public void Start()
    {
        ScoreText = GameObject.Find("ScorePoints").GetComponent<Text>();
        // The level carries over between scene loads, and the slider shows it multiplied by 0.2.
        ZoomBar.value = ZoomLevel * 0.2f;
    }
    /* Functions used to zoom in and out pertect for UI Sliders and Buttons
     ZoomIn and ZoomOut Zoom a bit at a time checking if it is within boundaries.
     DestroyAll destroys the microbes for when they should "disappear"
     Grow and Shrink make them expand and shrink, while GrowOrShrink is used for doing both with little duplication
     SpinnersTo is used to stop the spinners from moving while microbes go away. */
    public void ZoomIn()
    {
        // A press while a transition runs is ignored, so only one transition runs at a time.
        if (Transitioning) return;
        // Unlock new levels if enough points
        int points = int.Parse(ScoreText.text);
        // Because && binds tighter than ||, the ZoomLevel < 5 check applies only to the level 1
        // clause, and levels 1 to 4 may each go up one.
        if (ZoomLevel < 5 && ZoomLevel == 1 && points >= 0 ||
            ZoomLevel == 2 && points >= 0 ||
            ZoomLevel == 3 && points >= 0 ||
            ZoomLevel == 4 && points >= 0)
        {
            // The level changes before the transition ends, so the spawner already reads the new
            // level.
            ZoomLevel += 1;
            Grow(MicrobeSpawner);
            ZoomBar.value = ZoomLevel * 0.2f;
        }
    }

    public void ZoomOut()
    {
        if (Transitioning) return;
        if(ZoomLevel > 1)
        {
            ZoomLevel -= 1;
            Shrink(MicrobeSpawner);
            ZoomBar.value = ZoomLevel * 0.2f;
        }
    }
    public void DestroyAll()
    {
        GameObject[] GameObjects = GameObject.FindGameObjectsWithTag("Microbes");
        foreach(GameObject micro in GameObjects)
        {
            Destroy(micro);
        }
    }
    void Grow(GameObject MicrobeSpawner)
    {
        // Zooming in grows the spawner to scale 10, then respawns 2000 microbes in a small area
        // starting from a tiny scale.
        StartCoroutine(GrowOrShrink(MicrobeSpawner, 10, 0.01f, 1.68f, 0.96f, 2000));
    }
    void Shrink(GameObject MicrobeSpawner)
    {
        // Zooming out shrinks it to 0.001, then respawns 400 microbes across a wide area starting
        // from scale 10.
        StartCoroutine(GrowOrShrink(MicrobeSpawner, 0.001f, 10, 42 * 10, 24 * 10, 400));
    }
    /// <summary>
    /// Sets the HandRotating flag on every object tagged "Spinners", which switches them to the
    /// fast fixed spin.
    /// </summary>
    void SpinnersTo(bool CanSpin)
    {
        GameObject[] GameObjects = GameObject.FindGameObjectsWithTag("Spinners");
        foreach (GameObject hand in GameObjects)
        {
            hand.GetComponent<HandRotating>().CanSpin = CanSpin;
        }
    }
    /// <summary>
    /// Old microbes are destroyed only after the first five-second phase, so they stay visible
    /// while the scale changes.
    /// </summary>
    IEnumerator GrowOrShrink(GameObject MicrobeSpawner, float BigScale, float LittleScale, float boundaryX, float boundaryY, int NumOfMicrobes)
    {
         SpinnersTo(true);
        Transitioning = true;
        float ElapsedTime = 0;
        while (ElapsedTime < 5)
        {
            // Lerp with a small factor each frame eases the scale toward the target without
            // reaching it exactly.
            MicrobeSpawner.transform.localScale = Vector3.Lerp(MicrobeSpawner.transform.localScale, new Vector3(BigScale, BigScale, 0), Speed / 2 * Time.deltaTime);
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        DestroyAll();
        // The scale is reset before spawning so new microbes are created at the starting size of
        // the second phase.
        MicrobeSpawner.transform.localScale = new Vector3(LittleScale, LittleScale, 0);
        MicrobeSpawner.GetComponent<MicrobeSpawner>().Zoom(boundaryX, boundaryY, NumOfMicrobes);
        ElapsedTime = 0;
        while (ElapsedTime < 5)
        {
            // Both directions settle toward a scale of 0.6, which acts as the normal viewing size.
            MicrobeSpawner.transform.localScale = Vector3.Lerp(MicrobeSpawner.transform.localScale, new Vector3(0.6f, 0.6f, 0), Speed / 4 * Time.deltaTime);
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        SpinnersTo(false);
        Transitioning = false;
    }
}
