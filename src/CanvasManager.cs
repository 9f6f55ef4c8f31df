/*
 * Drives the in-game HUD and menus. It shows the objective text from Objectives and swaps panels
 * when the static LevelClear or GameOver flags turn on. It asks AdsCaller for an ad through its
 * static flags on pause and at a mission's end. Button handlers restore the time scale before
 * loading scenes and decide whether the rate prompt appears between levels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasManager : MonoBehaviour {

    public GameObject info;
    public Image walkRunToggle;
    public Sprite Run;
    public Sprite Walk;
    public Scene scene;
    public GameObject LevelClearMenu;
    public GameObject GameOverMenu;
    public GameObject PauseMenu;
    public GameObject HUD;
    public GameObject RateUs;
    bool infoButton;
    public Text objective;
    public Image aim;
    Objectives o;
    PlayerBehaviour player;
    SoundManager m;
    public Slider HealthBar, StaminaBar;
    /// <summary>
    /// Latches the end-of-mission ad request so it is made once per scene load, even though
    /// LevelClear or GameOver stays set on every frame.
    /// </summary>
    bool onceAd;
    // Use this for initialization
    void Start () {
        onceAd = false;
        RateUs.SetActive(false);
        player = FindObjectOfType<PlayerBehaviour>();
        m = player.GetComponent<SoundManager>();
        HUD.SetActive(true);
        LevelClearMenu.SetActive(false);
        GameOverMenu.SetActive(false);
        PauseMenu.SetActive(false);
        info.SetActive(true);
        Invoke("SetInfoOff", 3f);
        o = FindObjectOfType<Objectives>();
        // Seeds the count of rate-later presses that NextLevel compares against.
        if(!PlayerPrefs.HasKey("RateLater")) {
            PlayerPrefs.SetInt("RateLater" , 0);
        }
        scene = SceneManager.GetActiveScene();
    }

    // Update is called once per frame
    void Update () {
        print(o.CurrentObjective);
        infoButton = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Info");
        if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Pause")){
            Pause();
        }
        if(player != null) {
            // Shows the Run sprite while the player walks and the Walk sprite while running.
            walkRunToggle.sprite = player.user.walk ? Run : Walk;
        }
        if(infoButton){
            if(!info.activeInHierarchy) {
                info.SetActive(true);
                Invoke("SetInfoOff" , 3);
            }
            else {
                // Cancels the pending hide, so that if the panel is reopened, a timer left from an
                // earlier show cannot close it early.
                CancelInvoke("SetInfoOff");
                info.SetActive(false);
            }
        }
        if(info.activeSelf) {
            objective.text = o.CurrentObjective;
        }
        if(Objectives.LevelClear) {
            LevelClearMenu.SetActive(true);
            if(!onceAd) {
                onceAd = true;
                Invoke("invokeLater", 1);
            }
            HUD.SetActive(false);
        }
        if(Objectives.GameOver) {
            if(!onceAd) {
                onceAd = true;
                Invoke("invokeLater", 1);
            }

            GameOverMenu.SetActive(true);
            HUD.SetActive(false);
        }
    }
    /// <summary>
    /// Runs one second after the mission ends. A cleared level sets the video flag and a game over
    /// sets the interstitial flag; AdsCaller handles both the same way.
    /// </summary>
    void invokeLater() {
        if(Objectives.LevelClear) {
            AdsCaller.showVideo = true;
        }
        else {
            AdsCaller.showInterstitial = true;
        }
    }
    void SetInfoOff(){
        info.SetActive(false);
    }
    public void Resume()
    {
        Time.timeScale = 1;
        HUD.SetActive(true);
        PauseMenu.SetActive(false);
    }
    public void Pause()
    {

        AdsCaller.showInterstitial = true;
        m.PlayerAudioSource.PlayOneShot(m.buttonClickSound);
        // Freezes scaled time. Resume, Restart, NextLevel and Exit each set it back to 1, because
        // the value carries over into the next scene.
        Time.timeScale = 0;
        PauseMenu.SetActive(true);
        HUD.SetActive(false);
    }

    public void Restart()
    {
        m.PlayerAudioSource.PlayOneShot(m.buttonClickSound);
        Time.timeScale = 1;
        SceneManager.LoadScene(scene.buildIndex);
    }

    public void NextLevel()
    {
        m.PlayerAudioSource.PlayOneShot(m.buttonClickSound);
        Time.timeScale = 1;
        // The last scene in the build wraps to index 0. After scene 2 or 5, the rate prompt
        // replaces the load until the player rates or defers. With RateLater at 0, scene 2
        // prompts; one deferral makes it 1, so the next press loads scene 3. Scene 5 prompts again
        // because 1 is below 2, and a second deferral stops all prompts.
        if (scene.buildIndex == SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(0);
        }
        else if(scene.buildIndex == 2 && PlayerPrefs.GetInt("Rated") != 1 && PlayerPrefs.GetInt("RateLater") < 1) {
            RateUs.SetActive(true);
        }
        else if(scene.buildIndex == 5 && PlayerPrefs.GetInt("Rated") != 1 && PlayerPrefs.GetInt("RateLater") < 2) {
            RateUs.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene(scene.buildIndex + 1);
        }
    }
    public void Rate() {
        PlayerPrefs.SetInt("Rated" , 1);
        RateUs.SetActive(false);
        m.PlayerAudioSource.PlayOneShot(m.buttonClickSound);
        Unity.Lang.Utils.OpenURL("market://details?id=" + Application.identifier);
    }
    public void RateLater() {
        RateUs.SetActive(false);
        PlayerPrefs.SetInt("RateLater" , PlayerPrefs.GetInt("RateLater") + 1);
    }
    public void Exit()
    {
        m.PlayerAudioSource.PlayOneShot(m.buttonClickSound);
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
}
