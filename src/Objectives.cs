/*
 * Tracks the mission goal of the current scene and raises the static LevelClear flag that
 * CanvasManager reacts to. Each frame, Update picks a per-scene check by scene name. Each check
 * sets CurrentObjective for the HUD and, once its condition holds, schedules LevelClearInvoke one
 * second later. The script reads PlayerBehaviour and SoundManager from its own object, which makes
 * it the player's transform that the raft stage moves. Progress is kept in PlayerPrefs as a
 * completed-objectives count and a mission index that advances on a first clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Objectives : MonoBehaviour
{
    public int objectivesCompleted;
    string ObjectiveCompletedKey;
    public string[] objectives = { "Find Shelter in a Cave to stay the Night", "Find an Old House and Take the Axe from there", "Cut the tree to get Wood",
                                    "Find Bow and Arrow", "Hunt Animal for Food", "Find the Rope and Build the Raft","Escape in the Raft to the Ship"};
    public string CurrentObjective;
    PlayerBehaviour player;
    public int thisMission;
    /// <summary>
    /// These are static so other scripts can read them without a reference. Start clears them
    /// because static values survive scene loads.
    /// </summary>
    public static bool LevelClear, GameOver;
    public LocationReachedScript Cave , Axe , BowArrow, fruitscollect, shirtcollect, ironcollect, woodcollect, raft, ship;
    public TreesHealth[] health;
    public GameObject oar, RaftObject, playerOar, PlayerRaftPosition, glow, glow1;
    /// <summary>
    /// One-shot latch for the checks that must not count or act twice, since every check runs on
    /// every frame.
    /// </summary>
    bool once;
    public DeerBehaviour[] deers;
    public LocationReachedScript[] ropes;
    public Scene s;
    public SoundManager sound;

    public Material shirtMat;
    public GameObject Body;
    // Use this for initialization
    void Start()
    {
        once = false;
        sound = GetComponent<SoundManager>();
        health = FindObjectsOfType<TreesHealth>();
        player = GetComponent<PlayerBehaviour>();
        ObjectiveCompletedKey = "objectivesCompleted";
        s = SceneManager.GetActiveScene();
        if (!PlayerPrefs.HasKey(ObjectiveCompletedKey))
        {
            PlayerPrefs.SetInt(ObjectiveCompletedKey, 0);
        }
        LevelClear = false;
        GameOver = false;
        objectivesCompleted = PlayerPrefs.GetInt(ObjectiveCompletedKey);
    }

    // Update is called once per frame
    void Update()
    {
        if (LevelClear)
        {
            // Advances the unlocked mission only when it equals this scene's index, so replaying
            // an earlier scene leaves progress alone. With MissionCompleted at 3, clearing scene 3
            // stores 4, but clearing scene 1 keeps 3.
            if(PlayerPrefs.GetInt("MissionCompleted") == s.buildIndex) {
                PlayerPrefs.SetInt("MissionCompleted", s.buildIndex + 1);
            }
        }
        switch (s.name)
        {
            case "scene 0":
                Objective0();
                break;

            case "scene 1":
                Objective1();
                break;

            case "scene 2":

                Objective2();

                break;
            case "scene 3":

                Objective3();

                break;
            case "scene 4":

                Objective4();

                break;
            case "scene 5":

                Objective5();

                break;
            case "scene 6":

                Objective6();

                break;
            case "scene 7":

                Objective7();

                break;
            case "scene 8":

                Objective8();

                break;
            case "scene 9":
                Objective9();
                break;
            case "scene 10":
                Objective10();
                break;
        }

    }
    void Objective0()
    {
        // Runs on every frame while the cave stays reached: it hides the cave's first child marker
        // and saves the count as it stands.
        if (Cave.reached)
        {
            Cave.transform.GetChild(0).gameObject.SetActive(false);
            PlayerPrefs.SetInt(ObjectiveCompletedKey, objectivesCompleted);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[0];
    }
    void Objective1()
    {
        if (Axe.reached && !once)
        {
            once = true;
            objectivesCompleted++;
            player.changeWeapons(PlayerBehaviour.weapons.axe);
            Axe.transform.GetChild(0).gameObject.SetActive(false);
            PlayerPrefs.SetInt(ObjectiveCompletedKey, objectivesCompleted);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[1];
    }

    void LevelClearInvoke()
    {
        LevelClear = true;
    }
    void Objective2()
    {

        // Each frame scans all the trees; the latch stops the count from rising again once every
        // tree is down.
        if (allTreesCut() && !once)
        {
            once = true;
            objectivesCompleted++;
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[2];
    }
    void Objective3()
    {
        if (BowArrow.reached)
        {
            BowArrow.transform.GetChild(0).gameObject.SetActive(false);
            player.changeWeapons(PlayerBehaviour.weapons.bowAndArrow);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[3];
    }
    void Objective4()
    {
        // Both of the first two entries in deers must be at zero health or below.
        if (deers[0].health <= 0 && deers[1].health <= 0 && !once)
        {
            once = true;
            objectivesCompleted++;
            PlayerPrefs.SetInt(ObjectiveCompletedKey, objectivesCompleted);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[4];
    }
    void Objective5()
    {
        if (fruitscollect.reached)
        {
            fruitscollect.transform.GetChild(0).gameObject.SetActive(false);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[5];
    }
    void Objective6()
    {
        if (shirtcollect.reached)
        {
            shirtcollect.transform.GetChild(0).gameObject.SetActive(false);
            // Swaps the body's material for the shirt material as the visible result of the
            // pickup.
            Body.transform.GetComponent<SkinnedMeshRenderer>().material = shirtMat;
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[6];
    }
    void Objective7()
    {
        if (ironcollect.reached)
        {
            ironcollect.transform.GetChild(0).gameObject.SetActive(false);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[7];
    }
    void Objective8()
    {
        if (woodcollect.reached)
        {
            woodcollect.transform.GetChild(0).gameObject.SetActive(false);
            Invoke("LevelClearInvoke", 1f);
        }
        CurrentObjective = objectives[8];
    }
    void Objective9()
    {
        
        if (gotAllRopes()){
            Invoke("LevelClearInvoke", 1f);
            Debug.Log("clearedHow");
        }
        CurrentObjective = objectives[9];
    }
    /// <summary>
    /// Works in three phases while the raft is reached. The first frame boards the player, later
    /// frames steer until the ship is reached, and then the level clears.
    /// </summary>
    void Objective10() {
        CurrentObjective = objectives[10];
        if(raft.reached) {
            if(!once) {
                once = true;
                if(glow.activeInHierarchy) {
                    glow.SetActive(false);
                }
                oar.SetActive(false);
                playerOar.SetActive(true);
                // Switches to the kayak animation and turns root motion off, so the animator no
                // longer moves the body and position comes from the velocity set below.
                if(playerOar.activeInHierarchy && !player.anim.GetBool("kayak")) {
                    player.anim.SetBool("kayak" , true);
                    player.anim.applyRootMotion = false;
                }
                player.transform.position = PlayerRaftPosition.transform.position;
                // Parents the raft to the player so it follows the player's movement.
                RaftObject.transform.SetParent(player.transform);
            }
            else if(!ship.reached){
                float vertical = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
                // This transform belongs to the player, so the raft travels along the player's
                // facing. A full Vertical input of 1 gives 3 units per second, and no input stops
                // it.
                Vector3 movement = transform.forward * vertical * 3f;
                player.body.velocity = movement;
            }
            else {
                // glow1 is the one-shot latch for this phase: clearing is scheduled only while it
                // is still active, and it is turned off right after.
                if(glow1.activeInHierarchy) {
                    Invoke("LevelClearInvoke" , 1);
                }
                glow1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The first loop hides each reached rope once, using its enabled renderer to mark that it has
    /// not been handled; it also hides the rope's first child and disables its map marker
    /// component. The second loop returns true only if every rope is reached, which includes an
    /// empty list.
    /// </summary>
    bool gotAllRopes()
    {
        foreach (LocationReachedScript rope in ropes)
        {
            if (rope.reached)
            {
                MeshRenderer m = rope.GetComponent<MeshRenderer>();
                if (m.enabled)
                {
                    m.enabled = false;
                    m.transform.GetChild(0).gameObject.SetActive(false);
                    m.GetComponent<makeMapObject>().enabled = false;
                }
            }
        }
        foreach (LocationReachedScript rope in ropes)
        {
            if (!rope.reached)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// True when every tree has zero health or less; with no trees it is also true.
    /// </summary>
    bool allTreesCut()
    {
        foreach (TreesHealth hp in health)
        {
            if (hp.Health > 0)
            {
                return false;
            }
        }
        return true;
    }

}
