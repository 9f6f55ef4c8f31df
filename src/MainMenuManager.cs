/*
 * Switches the menu between its main panel, missions panel, exit dialog and rate-us dialog by
 * toggling GameObjects. Button sounds play through source. On first run, Start shows only the main
 * panel and seeds MissionCompleted to 1 and Rated to 0. TestSceneLoader reads both keys to unlock
 * mission buttons and to decide whether to show the rate dialog. Escape on the main panel opens
 * the exit dialog, where Yes quits and No returns.
 */
using UnityEngine;
using Unity.Lang;

public class MainMenuManager : MonoBehaviour {

	public GameObject MainMenu, MissionsMenu,ExitDialog;
	public AudioClip buttonSound;
	public AudioSource source;
    public GameObject RateUsDialog;

	// Use this for initialization
	void Start () {
		
		MainMenu.SetActive (true);
		ExitDialog.SetActive (false);
        MissionsMenu.SetActive(false);
        RateUsDialog.SetActive(false);
        if (!PlayerPrefs.HasKey("MissionCompleted"))
            PlayerPrefs.SetInt("MissionCompleted", 1);
        if (!PlayerPrefs.HasKey("Rated"))
            PlayerPrefs.SetInt("Rated", 0);
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, but the main panel is hidden after the
		// first frame, so the dialog opens once.
		if(Input.GetKey(KeyCode.Escape) &&MainMenu.activeInHierarchy)
		{QuitGame();}
	}
	public void QuitGame()
	{
		ExitDialog.SetActive (true);
		MainMenu.SetActive (false);
	}
	public void Yes()
	{
		Application.Quit();
	}
	public void No()
	{
		MainMenu.SetActive (true);
		ExitDialog.SetActive (false);
	}
	public void Play()
	{
		source.PlayOneShot(buttonSound);
		MissionsMenu.SetActive (true);
		MainMenu.SetActive (false);
	}
	public void share()
	{
		source.PlayOneShot(buttonSound);
		
		string shareSubject = "Share App";
		// The shared text is the store page for this app's identifier.
		string shareMessageText = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		
		// Builds an ACTION_SEND plain-text intent and starts it through a chooser from Unity's
		// current activity, which needs the Android player.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType","text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"),shareSubject);
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),shareMessageText);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser",intentObject,"Share Via");
		currentActivity.Call("startActivity",chooser);
	}
	public void MoreGames()
	{
		source.PlayOneShot(buttonSound);
        Utils.OpenURL("market://search?q=pub:" + Application.companyName);
	}
    public void RateUs()
    {
        // Rated is set to 1 first so TestSceneLoader stops showing the dialog before mission 3.
        PlayerPrefs.SetInt("Rated", 1);
        source.PlayOneShot(buttonSound);
        Utils.OpenURL("market://details?id=" + Application.identifier);
        RateUsDialog.SetActive(false);
    }
    public void RateLater()
    {
        RateUsDialog.SetActive(false); 
    }
	public void BackButton()
	{
		source.PlayOneShot(buttonSound);
		MissionsMenu.SetActive (false);
		MainMenu.SetActive (true);
	}
}
