/*
 * When a collider tagged Player enters this trigger, the score text shows the localized
 * startdisplay string. When it leaves, GameUI's enableText is set and AppearClone runs on the
 * Clone object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartLine : MonoBehaviour
{
    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            GameObject.FindObjectOfType<GameUI>().score.text = GameObject.Find("GameManager").GetComponent<LanguageManagement>().GetChangableText("startdisplay");
        }
    }
    
    private void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            GameObject.FindObjectOfType<GameUI>().enableText = true;
            GameObject.FindObjectOfType<Clone>().AppearClone();
        }
    }
}
