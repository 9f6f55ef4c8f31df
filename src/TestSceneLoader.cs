/*
 * Turns each mission button into a locked or unlocked scene launcher. Start sets the mission
 * number to the button's sibling index plus one. The button is unlocked, and its child Text lock
 * marker hidden, when MissionCompleted is at least that number. A click loads the scene with that
 * build index, except that mission 3 shows the rate-us dialog until Rated is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TestSceneLoader : MonoBehaviour {
    public int childNumber;
    public Button thisButton;
    public int totalMissionUnlocked;
    private MainMenuManager manager;
    
    public void SceneLoad()
    {
        if (childNumber == 3)
        {
            if (PlayerPrefs.GetInt("Rated") != 1)
                manager.RateUsDialog.SetActive(true);
            else
                SceneManager.LoadScene(childNumber);
        }
        else
            SceneManager.LoadScene(childNumber);
    }
	void Start () {
        GameObject lockImage = GetComponentInChildren<Text>().gameObject;
        manager = FindObjectOfType<MainMenuManager>();
        totalMissionUnlocked = PlayerPrefs.GetInt("MissionCompleted");
        // For example, the third sibling has index 2, so childNumber is 3.
        childNumber = transform.GetSiblingIndex() + 1;
        thisButton = GetComponent<Button>();
        thisButton.onClick.AddListener(SceneLoad);
        if (totalMissionUnlocked >= childNumber)
        {
            thisButton.interactable = true;
            lockImage.SetActive(false);
        }
        else
        {
            thisButton.interactable = false;
            lockImage.SetActive(true); 
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
