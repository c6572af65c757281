using System.Collections.Generic;
using UnityEngine;

public class LanguageManagement : MonoBehaviour
{
    // Each key's text in English, then in Chinese.
    static Dictionary<string, string[]> texts = new() {
        { "startdisplay", new[] { "Leave the line to start!", "离开起跑线开始计时！" } }
    };

    public string GetChangableText(string key) {
        // The player's language is read from PlayerPrefs "Language"; English by default.
        return texts[key][PlayerPrefs.GetString("Language", "English") == "Chinese" ? 1 : 0];
    }
}
