/*
 * Loads the scene named by SceneName when StartGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ChangeScene : MonoBehaviour
{
    public string SceneName;
    public void StartGame()
    {
        SceneManager.LoadScene(SceneName);
    }
}
