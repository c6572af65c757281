using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public Text score;
    public bool enableText;
    public string PrefName; // This level's time in PlayerPrefs
    private float time;

    void Update()
    {
        // The time runs once the player leaves the start line and stands still while a hint shows.
        if (enableText && !GameObject.Find("GameManager").GetComponent<TutorialManager>().IsPausedTime) {
            time += Time.deltaTime;
            score.text = time.ToString("##.00") + "s";
            PlayerPrefs.SetFloat(PrefName, time);
        }
    }
}
