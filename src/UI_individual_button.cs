/*
 * Menu button that, when clicked, asks its nearest ancestor UI_individual_page to switch to
 * NextPage. The listener is added in Awake, and the ancestor is found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

// when choosing different pages in game menu
public class UI_individual_button : MonoBehaviour
{
    public UI_individual_page NextPage;//我接下来要到的page
    private UI_individual_page parentPage;//我上一个page
    void Awake()
    {//当button被点击时，执行ToNextPage函数
        GetComponent<Button>().onClick.AddListener(ToNextPage);
    }
    void Start() 
    {
        // The search starts at the direct parent, so a page component on this same object is
        // ignored. If no ancestor has one, a warning is logged.
        Transform currentObject = transform.parent;
        while (currentObject != null) 
        {
            if (currentObject.GetComponent<UI_individual_page>() != null) 
            {
                parentPage = currentObject.GetComponent<UI_individual_page>();
                return;
            }
            currentObject = currentObject.transform.parent;
        }
        Debug.LogWarning("UI_individual_button: Unworkable button [" + gameObject.name +
            "] detected. No UI_individual_page component on any of its parent gameobjects.");
    }
    public void ToNextPage() 
    {
        parentPage.GoToNextPage(NextPage);
    }
}
