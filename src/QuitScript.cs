/*
 * Closes the running application when QuitFunction is called.
 */
using UnityEngine;

public class QuitScript : MonoBehaviour
{
    public void QuitFunction()
    {
        Application.Quit();
    }
}
