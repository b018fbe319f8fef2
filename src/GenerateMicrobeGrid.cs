/*
 * Builds the bestiary grid with one slot per BestiaryValues entry, in three columns. Only
 * discovered entries get a prefab from microbes, at the same index, placed as a scaled-down child
 * with Movement removed so it stays still. Arrow keys scroll the grid vertically between y 1.5 and
 * 12.3.
 */
using UnityEngine;

public class GenerateMicrobeGrid : MonoBehaviour
{
    public GameObject[] microbes;

    private void Start()
    {
        int i = 0;
        float posx = 0;
        float PosY = 5.5f;

        foreach (bool value in Bestiary.BestiaryValues)
        {
            // The columns sit at x -7.2, -4.7 and -2.2. Each new row lowers y by 2, so indices 0–2
            // are at 3.5 and indices 3–5 are at 1.5.
            posx = (i % 3) * 2.5f - 7.2f;
            if( i % 3 == 0)
            {
                PosY -= 2;
            }
            if (value)
            {
                GameObject microbe = Instantiate(microbes[i], new Vector3( posx, PosY, 0), Quaternion.identity, gameObject.transform);
                Destroy(microbe.GetComponent<Movement>());
                microbe.name = "Microbe" + i.ToString();
                microbe.transform.localScale = new Vector3(0.15f, 0.15f, 0);
                microbe.transform.position = new Vector3(posx, PosY, 0);
            }
            i++;
        }
    }
    private void Update()
    {
        if (Input.GetKey("up"))
        {
            gameObject.transform.position += new Vector3(0, 0.1f, 0);
        }
        if (Input.GetKey("down"))
        {
            gameObject.transform.position -= new Vector3(0, 0.1f, 0);
        }
        // Clamping also resets x to -4.65, so any other x position is lost.
        if (gameObject.transform.position.y > 12.3f)
        {
            gameObject.transform.position = new Vector3(-4.65f, 12.3f, 0);
        }
        if (gameObject.transform.position.y < 1.5f)
        {
            gameObject.transform.position = new Vector3(-4.65f, 1.5f, 0);
        }
    }
}
