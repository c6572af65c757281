/*
 * Switches off the tutorial for the active scene and lets the current hint close without a key
 * press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetTutorialLocalConfig : MonoBehaviour
{
    public void NoMoreHintOnThisLevel()
    {
        string SceneName = SceneManager.GetActiveScene().name;
        // The key must match the one TutorialManager reads; only the exact string false disables
        // it.
        PlayerPrefs.SetString("Is" + SceneName + "TutorialEnabled", "false");

        GameObject.Find("GameManager").GetComponent<TutorialManager>().ContinueWithoutPress = true;
    }
}
