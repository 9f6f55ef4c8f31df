// The editor's part: the build list, and each scene's objects with the values that the editor would
// have set on them. Build index 0 is the menu; 1 to 11 are "scene 0" to "scene 10".
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

static class Scenes
{
    /// <summary>
    /// Each position in the array is its build index: names[5] is "scene 4", which Build turns into
    /// Mission(4).
    /// </summary>
    public static readonly string[] names = new[] { "Menu" }.Concat(Enumerable.Range(0, 11).Select(i => "scene " + i)).ToArray();

    public static void Build(int index)
    {
        // Every index but 0 builds the mission one lower, so build index 11 gives Mission(10).
        if (index == 0)
            Menu();
        else
            Mission(index - 1);
    }

    // At x and z from its parent's place, or from the island's ground at y 20.
    static GameObject Go(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The position is set before the parent. For example, TreeCanvas under Tree1 at (10, 20,
        // 0) with z 2 ends up at (10, 20, 2).
        go.transform.position = (parent == null ? new Vector3(0, 20, 0) : parent.transform.position) + new Vector3(x, 0, z);
        go.transform.SetParent(parent?.transform);
        return go;
    }

    static GameObject Button(string name, GameObject parent, UnityAction click)
    {
        Button button = Go(name, parent).AddComponent<Button>();
        // A null click adds no listener, so such a button does nothing when the example clicks it.
        if (click != null)
            button.onClick.AddListener(click);
        return button.gameObject;
    }

    /// <summary>
    /// Each call gives a one-clip array whose clip carries the given name.
    /// </summary>
    static AnimationClip[] Clips(string name) { return new[] { new AnimationClip { name = name } }; }

    static void Menu()
    {
        MainMenuManager menu = Go("MainMenuManager").AddComponent<MainMenuManager>();
        menu.source = menu.gameObject.AddComponent<AudioSource>();
        menu.buttonSound = new AudioClip { name = "buttonSound" };
        menu.MainMenu = Go("MainMenu");
        Button("Play", menu.MainMenu, menu.Play);
        Button("Share", menu.MainMenu, menu.share);
        Button("MoreGames", menu.MainMenu, menu.MoreGames);
        Button("Quit", menu.MainMenu, menu.QuitGame);
        menu.MissionsMenu = Go("MissionsMenu");
        // Eleven buttons, "Mission 1" to "Mission 11", have no click listener. Each carries a
        // TestSceneLoader and a child Lock text instead, which can be reached as "Mission 3/Lock".
        for (int i = 1; i <= 11; i++)
        {
            GameObject mission = Button("Mission " + i, menu.MissionsMenu, null);
            mission.AddComponent<TestSceneLoader>();
            Go("Lock", mission).AddComponent<Text>();
        }
        Button("Back", menu.MissionsMenu, menu.BackButton);
        menu.ExitDialog = Go("ExitDialog");
        Button("Yes", menu.ExitDialog, menu.Yes);
        Button("No", menu.ExitDialog, menu.No);
        menu.RateUsDialog = Go("RateUsDialog");
        Button("RateUs", menu.RateUsDialog, menu.RateUs);
        Button("RateLater", menu.RateUsDialog, menu.RateLater);
        IAPManager store = Go("Store").AddComponent<IAPManager>();
        // The first store button is also handed to the store as its RemoveAdsButton.
        store.RemoveAdsButton = Button("RemoveAdsButton", store.gameObject, store.NOAdsButton);
        Button("Buy5000", store.gameObject, store.BuyCoins5000);
        Button("Buy11000", store.gameObject, store.BuyCoins11000);
        Button("Buy17000", store.gameObject, store.BuyCoins17000);
        Button("Buy24000", store.gameObject, store.BuyCoins24000);
        Button("Buy30000", store.gameObject, store.BuyCoins30000);
    }

    static void Mission(int mission)
    {
        GameObject player = Go("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<AudioSource>();
        SoundManager sound = player.AddComponent<SoundManager>();
        // Every public AudioClip field of SoundManager gets its own clip, named after the field.
        foreach (FieldInfo clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });
        PlayerBehaviour behaviour = player.AddComponent<PlayerBehaviour>();
        Objectives o = player.AddComponent<Objectives>();
        // The default list is read first, so it must hold at least seven entries. The new list has
        // eleven, one for each mission 0 to 10, with four new lines set between defaults 4 and 5.
        string[] given = o.objectives;
        o.objectives = new[] { given[0], given[1], given[2], given[3], given[4], "Collect Fruits to Eat", "Find a Shirt to Wear",
                               "Find Iron for the Tools", "Collect Wood for the Raft", given[5], given[6] };
        player.AddComponent<ThirdPersonUserControl>();
        player.AddComponent<ThirdPersonCharacter>();
        behaviour.Axe = Go("Axe", player);
        behaviour.Bow = Go("Bow", player);
        behaviour.Quiver = Go("Quiver", player);
        behaviour.Arrow = Go("Arrow", player);
        behaviour.quiverArrows = Go("QuiverArrows", player);
        behaviour.AxeCollider = Go("AxeCollider", player);
        behaviour.AxeCollider.tag = "Axe";
        behaviour.AxeCollider.AddComponent<BoxCollider>();
        behaviour.surfaceSplash = Go("SurfaceSplash", player);
        behaviour.leftSplashPos = Go("LeftSplashPos", player);
        behaviour.RightSplashPos = Go("RightSplashPos", player);
        behaviour.ArrowTip = Go("ArrowTip", player);
        behaviour.splashPrefab = Engine.Prefab(new GameObject("Splash"));
        o.Body = Go("Body", player);
        o.Body.AddComponent<SkinnedMeshRenderer>();
        o.playerOar = Go("PlayerOar", player);
        o.playerOar.SetActive(false);
        // Missions 0 and 1 give no weapon, 2 and 3 the axe, 4 the bow and 5 to 10 both. For
        // example, mission 3 gives AxeOnly.
        behaviour.available = mission < 2 ? PlayerBehaviour.availableWeapons.none : mission < 4 ? PlayerBehaviour.availableWeapons.AxeOnly
            : mission == 4 ? PlayerBehaviour.availableWeapons.BowAndArrowOnly : PlayerBehaviour.availableWeapons.Both;
        // The tree area is on only in mission 2, the mission that has the trees.
        behaviour.TreeArea = mission == 2;

        GameObject camera = Go("Main Camera");
        // This tag is what lets the stub's Camera.main, and so the example's "look" command, find
        // this camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        CanvasManager canvas = Go("Canvas").AddComponent<CanvasManager>();
        GameObject c = canvas.gameObject;
        canvas.HUD = Go("HUD", c);
        canvas.aim = Go("Aim", canvas.HUD).AddComponent<Image>();
        canvas.HealthBar = Go("HealthBar", canvas.HUD).AddComponent<Slider>();
        canvas.StaminaBar = Go("StaminaBar", canvas.HUD).AddComponent<Slider>();
        canvas.walkRunToggle = Go("WalkRunToggle", canvas.HUD).AddComponent<Image>();
        canvas.Run = new Sprite { name = "Run" };
        canvas.Walk = new Sprite { name = "Walk" };
        canvas.info = Go("Info", c);
        canvas.objective = Go("Objective", canvas.info).AddComponent<Text>();
        canvas.PauseMenu = Go("PauseMenu", c);
        Button("Resume", canvas.PauseMenu, canvas.Resume);
        Button("Restart", canvas.PauseMenu, canvas.Restart);
        Button("Exit", canvas.PauseMenu, canvas.Exit);
        // Restart and Exit are made under several menus, so commands name them with their parent,
        // as in "LevelClearMenu/Next".
        canvas.LevelClearMenu = Go("LevelClearMenu", c);
        Button("Next", canvas.LevelClearMenu, canvas.NextLevel);
        Button("Restart", canvas.LevelClearMenu, canvas.Restart);
        Button("Exit", canvas.LevelClearMenu, canvas.Exit);
        canvas.GameOverMenu = Go("GameOverMenu", c);
        Button("Restart", canvas.GameOverMenu, canvas.Restart);
        Button("Exit", canvas.GameOverMenu, canvas.Exit);
        canvas.RateUs = Go("RateUs", c);
        Button("Rate", canvas.RateUs, canvas.Rate);
        Button("RateLater", canvas.RateUs, canvas.RateLater);
        Go("AdsCaller").AddComponent<AdsCaller>();
        Go("MiniMap").AddComponent<MiniMapController>();
        // One icon prefab is shared by every marker made below.
        Image icon = Engine.Prefab(new GameObject("Icon")).AddComponent<Image>();

        LocationReachedScript Place(string name, float x, float z)
        {
            // A place stands at (x, 20, z), so Place("Ship", 10, 60) is at (10, 20, 60). It has a
            // trigger box, and a child Marker carries the map icon. The returned
            // LocationReachedScript is what Objectives is given.
            GameObject place = Go(name, null, x, z);
            place.AddComponent<BoxCollider>().isTrigger = true;
            Go("Marker", place).AddComponent<makeMapObject>().image = icon;
            return place.AddComponent<LocationReachedScript>();
        }

        // Each mission builds only its own objects, and the rest of the Objectives fields are left
        // unset.
        switch (mission)
        {
            case 0: o.Cave = Place("Cave", 10, 0); break;
            case 1: o.Axe = Place("AxePickup", 10, 0); break;
            case 2:
                foreach (string name in new[] { "Tree1", "Tree2" })
                {
                    // Tree1 stands at x 10 and Tree2 at x -10, each with its health canvas 2 ahead
                    // in z.
                    TreesHealth tree = Go(name, null, name == "Tree1" ? 10 : -10).AddComponent<TreesHealth>();
                    tree.gameObject.AddComponent<BoxCollider>();
                    tree.glow = Go("Glow", tree.gameObject);
                    tree.TreeTrunk = Go("TreeTrunk", tree.gameObject);
                    tree.canvas = Go("TreeCanvas", tree.gameObject, 0, 2);
                    tree.h = Go("TreeHealthBar", tree.canvas).AddComponent<Image>();
                }
                break;
            case 3:
                o.BowArrow = Place("BowPickup", 10, 0);
                // The trap is at x -10, on the opposite side of the start from the bow pickup at x
                // 10.
                TrapScript trap = Go("Trap", null, -10, 0).AddComponent<TrapScript>();
                trap.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                trap.net = Go("Net", trap.gameObject);
                trap.GolNet = Go("GolNet", trap.gameObject);
                trap.playerPos = Go("PlayerPos", trap.GolNet);
                break;
            case 4:
                o.deers = new[] { "Deer1", "Deer2" }.Select(name =>
                {
                    // Deer1 uses x 30 and Deer2 uses x -30. Deer1 walks between (30, 20, 0) and
                    // (30, 20, 10) and runs to x 60, then x 90.
                    float x = name == "Deer1" ? 30 : -30;
                    GameObject deer = Go(name, null, x, 0);
                    deer.AddComponent<NavMeshAgent>().stoppingDistance = 1;
                    deer.AddComponent<Animation>();
                    deer.AddComponent<CapsuleCollider>();
                    DeerBehaviour d = deer.AddComponent<DeerBehaviour>();
                    d.walkPoints = new[] { Go(name + "Walk1", null, x, 0).transform, Go(name + "Walk2", null, x, 10).transform };
                    d.runPoints = new[] { Go(name + "Run1", null, 2 * x, 0).transform, Go(name + "Run2", null, 3 * x, 0).transform };
                    d.idle = Clips("idle");
                    d.walking = Clips("walk");
                    d.running = Clips("run");
                    d.death = Clips("death");
                    d.attacking = new AnimationClip[0];
                    return d;
                }).ToArray();
                break;
            case 5: o.fruitscollect = Place("Fruits", 10, 0); break;
            case 6:
                o.shirtcollect = Place("Shirt", 10, 0);
                o.shirtMat = new Material { name = "Shirt" };
                break;
            case 7: o.ironcollect = Place("Iron", 10, 0); break;
            case 8: o.woodcollect = Place("Wood", 10, 0); break;
            case 9:
                o.ropes = new[] { "Rope1", "Rope2", "Rope3" }.Select((name, i) =>
                {
                    // Ropes are placed at x 10, 20 and 30. Each rope also gets a map object of its
                    // own besides its Marker's.
                    LocationReachedScript rope = Place(name, 10 * (i + 1), 0);
                    rope.gameObject.AddComponent<MeshRenderer>();
                    rope.gameObject.AddComponent<makeMapObject>().image = icon;
                    return rope;
                }).ToArray();
                break;
            case 10:
                // The oar, raft object, player position and Glow share the raft's spot at (10, 20,
                // 0), while Glow1 marks the ship's spot 60 further in z.
                o.raft = Place("Raft", 10, 0);
                o.ship = Place("Ship", 10, 60);
                o.oar = Go("Oar", null, 10, 0);
                o.RaftObject = Go("RaftObject", null, 10, 0);
                o.PlayerRaftPosition = Go("PlayerRaftPosition", null, 10, 0);
                o.glow = Go("Glow", null, 10, 0);
                o.glow1 = Go("Glow1", null, 10, 60);
                break;
        }
    }
}
