/*
 * Replaces all open scenes with the scene named in the inspector field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

    public string sceneToLoad;

    public void LoadScene() {
        SceneManager.LoadScene(sceneToLoad, LoadSceneMode.Single);
    }
}
