using System;
using UnityEngine;

/// <summary>
/// Spawns random microbes within a range of prefab indices set by the current zoom level.
/// </summary>
public class MicrobeSpawner : MonoBehaviour
{
    public GameObject[] Microbes;
    int min = 0;
    int max = 0;

    private void Start()
    {
        // On start it uses the current zoom level, 1 on the first load, spawning within ±42 by ±24.
        Zoom(42, 24, 1000);
    }
    public void Zoom(float x, float y, int toSpawn)
    {
        //Check zoom level, chose which microbes to spawn
        switch (Zooming.ZoomLevel)
        {
            // Index ranges per level together cover 0 to 38, one for each unlock slot.
            case 4:
                min = 0;
                max = 10;
                break;
            case 3:
                min = 11;
                max = 20;
                break;
            case 2:
                min = 21;
                max = 28;
                break;
            case 1:
                min = 29;
                max = 38;
                break;
        }
        // The limit is drawn again on every pass, so the count varies, and the <= allows one extra
        // spawn.
        for (int i = 0; i <= UnityEngine.Random.Range(toSpawn*5/8, toSpawn); i++)
        {
            // Adding 1 to max is needed because Random.Range with ints excludes the upper bound.
            GameObject microbe = Microbes[UnityEngine.Random.Range(min, max + 1)];
            float x1 = UnityEngine.Random.Range(-x, x);
            float y1 = UnityEngine.Random.Range(-y, y);
            Instantiate(microbe, new Vector3(x1, y1, 0), Quaternion.identity, gameObject.transform);
        }
    }
}
