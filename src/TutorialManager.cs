/*
 * Shows a tutorial panel after a delay and freezes the player until input dismisses it. Start
 * checks the inspector flag, a global PlayerPrefs int and per-player and per-scene string flags.
 * If any of them rules the tutorial out, Start disables this component. StartDelayForTutorial
 * schedules EnableTutorial, and Update then watches keys, ContinueWithoutPress and touches to call
 * DisableTutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour
{    
    GameObject SceneCanvas;
    GameObject Player;

    public bool IsTutorialRequired;
    private bool IsTutorialEnabled;
    public bool ContinueWithoutPress;
    
    /// <summary>
    /// True while the panel is up; the player's Rigidbody is made kinematic at the same time.
    /// </summary>
    [HideInInspector] public bool IsPausedTime;

    public float TutorialDelayTime = 1.0f;

    string SceneName;
    
    void Start()
    {
        // The global setting defaults to 1, so the tutorial runs unless another value was saved.
        if(IsTutorialRequired && PlayerPrefs.GetInt("GlobalTutorialConfig", 1) == 1) {
            SceneName = SceneManager.GetActiveScene().name;
            DetectLocalEnableConfig();

            // Checked again because DetectLocalEnableConfig may have cleared it.
            if(IsTutorialRequired) {
                SceneCanvas = GameObject.Find("Canvas");
                Player = GameObject.Find("Player");
            }
            else {
                this.gameObject.GetComponent<TutorialManager>().enabled = false;
            }
        }
        else {
            IsTutorialRequired = false;
            this.gameObject.GetComponent<TutorialManager>().enabled = false;
        }
    }

    void Update()
    {
        if(IsTutorialEnabled) {
            // A key or ContinueWithoutPress dismisses the panel unless the left mouse button went
            // down this same frame.
            if(Input.anyKeyDown || ContinueWithoutPress) {
                if(!Input.GetMouseButtonDown(0)) {
                    DisableTutorial();
                }
            }
            if(Input.touchCount >= 1) {
                // Touch y counts up from the bottom of the screen, so only a touch above the
                // bottom 30% dismisses. On a screen 1000 pixels high, y must exceed 300.
                if(Input.GetTouch(0).position.y > 0.3*Screen.height) {
                    DisableTutorial();
                }
            }
        }
    }

    public void StartDelayForTutorial() {
        if(IsTutorialRequired) {
            // Invoke finds the method by its string name, so renaming EnableTutorial breaks this
            // call.
            Invoke("EnableTutorial", TutorialDelayTime);
        }
    }

    void EnableTutorial() {
        PauseGame();
        ConfigTutorialPanel("enable");
        IsTutorialEnabled = true;
    }

    void DisableTutorial() {
        ContinueGame();
        ConfigTutorialPanel("disable");    
        IsTutorialEnabled = false;
    }

    private void PauseGame() {
        IsPausedTime = true;
        Player.GetComponent<Rigidbody>().isKinematic = true;
    }

    private void ContinueGame() {
        IsPausedTime = false;
        Player.GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// Any state other than enable hides the panel and shows Score.
    /// </summary>
    private void ConfigTutorialPanel(string state = "disable") {
        if(state == "enable") {
            SceneCanvas.transform.Find("TutorialPanel").gameObject.SetActive(true);
            SceneCanvas.transform.Find("Score").gameObject.SetActive(false);
        }
        else {
            SceneCanvas.transform.Find("TutorialPanel").gameObject.SetActive(false);
            SceneCanvas.transform.Find("Score").gameObject.SetActive(true);
        }
    }

    private void DetectLocalEnableConfig() {
        // Both flags default to true, so only a saved string false turns the tutorial off.
        if(PlayerPrefs.GetString("IsPlayerTutorialEnabled", "true") == "false") {
            IsTutorialRequired = false;
        }
        TutorialLocalConfig();
    }

    private void TutorialLocalConfig() {
        if(PlayerPrefs.GetString("Is" + SceneName + "TutorialEnabled", "true") == "false") {
            IsTutorialRequired = false;
        }
    }
}
