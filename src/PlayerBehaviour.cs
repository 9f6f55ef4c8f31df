/*
 * Runs the player's per-frame state: water detection with stamina and health, walk/run toggling
 * with footstep sounds, the crosshair tint, and use of whichever weapon is current. Update pushes
 * Health and Stamina to CanvasManager's sliders, then calls the running, swimming and weapon
 * routines in that order. Several methods are animation events, and a death in the water is
 * reported through the static Objectives.GameOver flag. Objectives also calls changeWeapons when a
 * weapon is picked up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

[RequireComponent(typeof(Animator))]
public class PlayerBehaviour : MonoBehaviour
{

    public float Health, Stamina;
    public GameObject leftSplashPos, RightSplashPos, splashPrefab, surfaceSplash;
    public Animator anim;
    public bool swimming, attack;
    public GameObject Axe, Bow, Quiver, Arrow, quiverArrows;
    public bool TreeArea;
    public ThirdPersonUserControl user;
    ThirdPersonCharacter character;
    public bool AxeSwing;
    public Rigidbody body;
    public bool RunToggle;
    public static bool GameOver, LevelClear;
    public GameObject AxeCollider;
    SoundManager sounds;
    public enum weapons { axe, bowAndArrow, none }
    public enum availableWeapons { none, AxeOnly, BowAndArrowOnly, Both }
    public weapons CurrentWeapon;
    public availableWeapons available;
    public CanvasManager manager;
    public GameObject ArrowTip;
    bool positive;
    bool oncedone;
    // Use this for initialization
    void Start()
    {
        Health = 100;
        Stamina = 100;
        positive = true;
        sounds = GetComponent<SoundManager>();
        body = GetComponent<Rigidbody>();
        manager = FindObjectOfType<CanvasManager>();
        character = GetComponent<ThirdPersonCharacter>();
        // The starting weapon follows the availability set in the inspector; with Both, the
        // CurrentWeapon chosen in the inspector is kept.
        switch (available)
        {
            case availableWeapons.none:
                changeWeapons(weapons.none);
                break;

            case availableWeapons.AxeOnly:
                changeWeapons(weapons.axe);
                break;

            case availableWeapons.BowAndArrowOnly:
                changeWeapons(weapons.bowAndArrow);
                break;

            case availableWeapons.Both:
                changeWeapons(CurrentWeapon);
                break;
        }
        anim = GetComponent<Animator>();
        user = GetComponent<ThirdPersonUserControl>();

    }

    /// <summary>
    /// Only hides the items the chosen weapon does not use. The axe, bow and quiver of an equipped
    /// weapon are shown each frame by AXEManagement or BOWandArrowManagement, which also hide them
    /// while swimming.
    /// </summary>
    public void changeWeapons(weapons weapon)
    {
        if (weapon == weapons.none)
        {
            CurrentWeapon = weapons.none;
            Axe.SetActive(false);
            Bow.SetActive(false);
            Quiver.SetActive(false);
            quiverArrows.SetActive(false);
            Arrow.SetActive(false);
        }
        else if (weapon == weapons.axe)
        {
            CurrentWeapon = weapons.axe;
            Bow.SetActive(false);
            Quiver.SetActive(false);
            Arrow.SetActive(false);
            quiverArrows.SetActive(false);

        }
        else if (weapon == weapons.bowAndArrow)
        {
            CurrentWeapon = weapons.bowAndArrow;
            quiverArrows.SetActive(true);
            Axe.SetActive(false);
        }
    }

    /// <summary>
    /// LeftSplash and RightSplash are animation events of the swimming strokes. Each splash object is
    /// destroyed after 1 second.
    /// </summary>
    void LeftSplash()
    {
        sounds.PlayerAudioSource.PlayOneShot(sounds.swimSound);
        GameObject splash = Instantiate(splashPrefab, leftSplashPos.transform.position, Quaternion.identity);
        Destroy(splash, 1);
    }
    void RightSplash()
    {
        sounds.PlayerAudioSource.PlayOneShot(sounds.swimSound);
        GameObject splash = Instantiate(splashPrefab, RightSplashPos.transform.position, Quaternion.identity);
        Destroy(splash, 1);
    }
    void Update()
    {
        // Casts a ray from the crosshair's screen point up to 200 units. A hit on anything with a
        // DeerBehaviour among its parents turns the crosshair red, any other hit turns it white,
        // and a miss leaves the last color.
        Ray ray = RectTransformUtility.ScreenPointToRay(Camera.main, manager.aim.transform.position);
        RaycastHit hit;
        if(Physics.Raycast(ray,out hit, 200)) {
            if(hit.collider.gameObject.GetComponentInParent<DeerBehaviour>()) {
                manager.aim.color = Color.red;
            }
            else {
                manager.aim.color = Color.white;
            }
        }
        manager.HealthBar.value = Health;
        manager.StaminaBar.value = Stamina;
        RUNNINGManagement();
        SwimmingManagement();
        switch (CurrentWeapon)
        {
            case weapons.axe:
                AXEManagement();

                break;
            case weapons.bowAndArrow:
                BOWandArrowManagement();

                break;
            default:
                break;
        }
    }

    void RUNNINGManagement()
    {
        RunToggle = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("RunToggle");
        if(!swimming) {
            float legoffset = anim.GetFloat("JumpLeg");
            // Plays a footstep each time the JumpLeg float changes sign, with positive holding the
            // last side. Starting from positive true, a value of -0.3 plays a step and sets it
            // false, and nothing plays again until the value goes above 0; exactly 0 never
            // triggers a step.
            if(((legoffset >0) && !positive) || ((legoffset < 0) && positive)) {
                sounds.PlayerAudioSource.PlayOneShot(sounds.FootStep,0.45f);
                positive = !positive;
            }
        }
        if (RunToggle)
        {
            // Walk and run cannot be swapped in water.
            if(!swimming) {
                user.walk = !user.walk;
            }
            
        }
    }
    void BOWandArrowManagement()
    {
        if (!manager.aim.gameObject.activeInHierarchy)
        {
            manager.aim.gameObject.SetActive(true);
        }
        Bow.SetActive(!swimming);
        Quiver.SetActive(!swimming);
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Axe"))
        {
            Invoke("InvokeSound", 0.4f);
            Arrow.SetActive(true);
            anim.SetTrigger("ShootArrow");
        }
    }

    void InvokeSound() {
        sounds.PlayerAudioSource.PlayOneShot(sounds.ArrowFiring);
    }

    /// <summary>
    /// Animation event of the shot. It reuses the crosshair ray, and 100 damage per hit matches the
    /// deer check of health 0 or less.
    /// </summary>
    void FireArrow()
    {
        Arrow.SetActive(false);
        Ray ray = RectTransformUtility.ScreenPointToRay(Camera.main, manager.aim.transform.position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 200))
        {
            print(hit.collider.name);
            if(hit.collider.gameObject.GetComponentInParent<DeerBehaviour>()) {
                hit.collider.gameObject.GetComponentInParent<DeerBehaviour>().health -= 100;
            }
        }

    }
    void SwimmingManagement()
    {
        // The animator receives the swimming value from the previous frame, because it is set
        // before the height check below.
        anim.SetBool("Swimming", swimming);
        // Any height at or below 12.85 counts as being in water.
        if (transform.position.y <= 12.85f)
        {
            swimming = true;
        }
        else
        {
            swimming = false;
            oncedone = false;
        }
        if (swimming)
        {
            if (Mathf.Abs(anim.GetFloat("Forward")) > 0.5)
            {
                // Moving in water drains stamina twice: first by Forward times deltaTime times
                // 0.5, then by a lerp toward 0 at deltaTime/10. At 60 frames per second with
                // Forward 1 and Stamina 100, that removes about 0.008 plus 0.167 per frame,
                // roughly 10 per second, and it slows as stamina falls.
                Stamina -= anim.GetFloat("Forward") * Time.deltaTime * 0.5f;
                Stamina = Mathf.Clamp(Stamina, 0, 100);
                if (Stamina <= 1)
                {
                    // At stamina 1 or below, health falls by Forward times 3 per second, so full
                    // forward empties 100 health in about 33 seconds.
                    Health -= anim.GetFloat("Forward") * Time.deltaTime * 3;
                }


                Stamina = Mathf.Lerp(Stamina, 0, Time.deltaTime / 10);
            }
            else
            {
                // Slow or still swimming refills stamina at (1 - Forward) times 3 per second,
                // which is 3 per second when still.
                Stamina += (1 - anim.GetFloat("Forward")) * Time.deltaTime * 3;
                Stamina = Mathf.Clamp(Stamina, 0, 100);
            }
            if (Health <= 0)
            {
                Objectives.GameOver = true;
            }
            if (!surfaceSplash.activeInHierarchy)
            {
                surfaceSplash.SetActive(true);
            }
            if(body.velocity.magnitude < 0.5f) {
                sounds.PlayerAudioSource.pitch = -0.76f;
                sounds.PlayerAudioSource.panStereo = 0;
            }
            else {
                sounds.PlayerAudioSource.pitch = 1;
            }
            // Assigning and playing the swim loop only when the clip differs stops it from
            // restarting on every frame.
            if (sounds.PlayerAudioSource.clip != sounds.SwimmingSound1)
            {
                sounds.PlayerAudioSource.clip = sounds.SwimmingSound1;
                sounds.PlayerAudioSource.Play();
                sounds.PlayerAudioSource.loop = true;
            }
        }

        else
        {
            if (surfaceSplash.activeInHierarchy)
            {
                surfaceSplash.SetActive(false);
            }
            // The background clip replaces the swim loop only if the swim loop is the current
            // clip, so leaving the water switches clips once rather than on every frame.
            if (sounds.PlayerAudioSource.clip == sounds.SwimmingSound1)
            {
                sounds.PlayerAudioSource.clip = sounds.ArabicMusic;
                sounds.PlayerAudioSource.Play();
            }
        }
    }
    void AXEManagement()
    {
        AxeSwing = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("Axe");
        // The axe's hit collider is live only while the Wood float is exactly 1, which is during a
        // chop.
        AxeCollider.SetActive(anim.GetFloat("Wood") == 1);
        if (swimming)
        {
            Axe.SetActive(false);
        }
        else
        {
            Axe.SetActive(true);
        }
        // Outside a tree area, a swing attacks: while the axe is visible, attack mirrors the
        // one-frame button press. Inside a tree area, a swing sets Wood to 1 and restarts a
        // one-second timer; cancelling any pending TurnOff means repeated swings extend the chop
        // instead of ending it early.
        if (!TreeArea)
        {
            if (Axe.activeInHierarchy)
            {
                attack = AxeSwing;
            }
        }
        else
        {
            if (AxeSwing)
            {
                anim.SetFloat("Wood", 1);
                CancelInvoke("TurnOff");
                Invoke("TurnOff", 1);
            }
        }

        anim.SetBool("attack", attack);
    }
    void TurnOff()
    {
        anim.SetFloat("Wood", 0);
    }

    /// <summary>
    /// Animation event that ends the attack state.
    /// </summary>
    void attackEnd()
    {
        attack = false;
    }
}
