/*
 * Menu page that shows a next page and hides itself unless it has been told to stay visible.
 */
using UnityEngine;

// when choosing different pages in game menu
public class UI_individual_page : MonoBehaviour
{
    bool keep_displaying = false;
    public void KeepDisplay() 
    {
        keep_displaying = true;
    }
    public void GoToNextPage(UI_individual_page NextPage) 
    {
        NextPage.gameObject.SetActive(true);
        if (!keep_displaying)
            gameObject.SetActive(false);
        // Reset so that KeepDisplay only affects the next switch.
        keep_displaying = false;
    }


    public void DeactivatePage() 
    {
        gameObject.SetActive(false);
    }
}
