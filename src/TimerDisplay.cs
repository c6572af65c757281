/*
 * Shows the finishing time saved under GameUI's PrefName key and keeps a best time under that key
 * plus _BestTime. A new record is flagged when the stored best is missing, zero or slower. The
 * buttons reload this level or load build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerDisplay : MonoBehaviour
{
    public Text ScoreText;
    public Text NewRecord;
    public Text BestTime;
    private float FinalTime;
    private string prefName;
    private string bestTimeName;

    private void Start() {
        prefName = GameObject.FindObjectOfType<GameUI>().PrefName;
        Debug.Log(prefName);
        bestTimeName = prefName + "_BestTime";
        if (PlayerPrefs.HasKey(prefName)) {
            FinalTime = PlayerPrefs.GetFloat(prefName);
        }
        else {
            Debug.LogError("No timing score?!");
        }
        // If no time was saved, FinalTime stays 0 and shows as .00s, because ## prints no leading
        // zeros; 5.3 shows as 5.30s.
        ScoreText.text = FinalTime.ToString("##.00") + "s";
        // A stored best of 0 counts as unset, so the first finish always records.
        if (!PlayerPrefs.HasKey(bestTimeName) || PlayerPrefs.GetFloat(bestTimeName) == 0) {
            PlayerPrefs.SetFloat(bestTimeName, FinalTime);
            NewRecord.enabled = true;
        }
        else if (PlayerPrefs.GetFloat(bestTimeName) > FinalTime) {
            PlayerPrefs.SetFloat(bestTimeName, PlayerPrefs.GetFloat(prefName));
            NewRecord.enabled = true;
        }
        else NewRecord.enabled = false;
        BestTime.text = "Best: " + PlayerPrefs.GetFloat(bestTimeName).ToString("##.00") + "s";
    }

    public void GoToHome() {
        SceneManager.LoadScene(1);
    }

    public void Retry() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
