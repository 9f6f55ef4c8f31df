/*
 * Drives a deer on a NavMeshAgent in one of three modes each frame. It patrols walkPoints with a
 * five-second pause at each point. Once the player comes within 13 units it flees along runPoints
 * at runSpeed. After the run route ends, it either chases target or ends the game, depending on
 * whether attacking clips exist. UpdateAnimation runs after the movement step and picks clips from
 * the agent's desired velocity and the run and attackNow flags. The player transform comes from
 * the SoundManager found at Start, so the scene must contain one.
 */
using UnityEngine;
using UnityEngine.AI;

public class DeerBehaviour : MonoBehaviour {

	public Transform[] walkPoints, runPoints;
	public float walkSpeed = 1, runSpeed = 4;
	public int health;
	public NavMeshAgent agent;
	public Transform player;
	public bool waitDuringPatrol;
	public AnimationClip[] idle,walking,running,death,attacking;
	public Animation anim;
	public int currentTarget;
	public bool run;
	public int runTarget;
	public bool once;
	public bool attack;
	public bool attackNow;
	public Transform target;
	public Rigidbody rigid;
    public bool playDead;
    private SoundManager m;

	// Use this for initialization
	void Start () {
        playDead = false;
		run = false;
        m = FindObjectOfType<SoundManager>();
        player = m.transform; 
		attackNow = false;
		currentTarget = 0;
		once = false;
		health=100;
		runTarget = 0;
		waitDuringPatrol = false;
		agent = GetComponent<NavMeshAgent>();
		agent.SetDestination (walkPoints [currentTarget].position);
		anim = GetComponent<Animation> ();
		agent.speed = walkSpeed;
		rigid = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!run)
			Patrol ();
		else if (!attack)
			RunToWayPoints ();
		else
			Attack ();
		UpdateAnimation ();
		// Fleeing only starts while alive, and nothing here sets run back to false, so the deer
		// keeps fleeing after the player first comes close.
		if (health > 0 && Vector3.Distance (player.transform.position, transform.position) < 13)
			run = true;
         // playDead latches so the mission-complete sound plays only on the first frame health is
         // at or below zero.
         if( health <= 0 && !playDead)
        {
            playDead = true;
            m.PlayerAudioSource.PlayOneShot(m.missionComplete);
        }
	}
	void Attack(){
		agent.SetDestination (target.transform.position);
		// UpdateAnimation reads attackNow to choose the attack clip; it is true only inside the
		// agent's stopping distance.
		if (Vector3.Distance(transform.position,target.transform.position)<agent.stoppingDistance)
			attackNow = true;
		else
			attackNow = false;
	}
	void RunToWayPoints(){
		
		// Sets the first flee destination only while still aiming at runPoints[0] and the agent
		// isn't already heading there.
		if(runTarget == 0 && runPoints.Length > 0 && agent.destination != runPoints[runTarget].position  && agent != null)
		{
			agent.SetDestination (runPoints [runTarget].position);

		}
		// If fleeing starts mid-pause, the pending EndWaitTime is cancelled so it can't later send
		// the agent back to a walk point.
		if (waitDuringPatrol) {
			waitDuringPatrol = false;
			agent.Resume ();
			CancelInvoke ("EndWaitTime");
		}
		agent.speed = runSpeed;
		if (runPoints.Length > 0 && Vector3.Distance (transform.position, runPoints [runTarget].position) < agent.stoppingDistance) {
			runTarget++;
			// Past the last run point, a deer with no attack clips sets GameOver and clamps
			// runTarget to the last index so later indexing stays in range. For example, with 3
			// points runTarget goes 3 → 2. Otherwise the deer switches to Attack.
			if (runTarget >= runPoints.Length) {
				if (attacking.Length == 0) {
					Objectives.GameOver = true;
					runTarget = runPoints.Length - 1;
				} else
					attack = true;
			}
			if (agent != null &&! attack && runTarget <= runPoints.Length-1) {
				agent.SetDestination (runPoints [runTarget].position);
			}
		}
	}
	void UpdateAnimation(){
		if (health > 0) {
			Debug.Log (agent.desiredVelocity.magnitude.ToString ());
			// Each branch cross-fades only when its clip isn't already playing, so the 0.2 s fade
			// doesn't restart every frame.
			if (agent.desiredVelocity.magnitude > 0) {
				if (!anim.IsPlaying (walking [0].name) && !run) {
					Debug.Log ("Play");
					anim.CrossFade (walking [0].name, 0.2f, PlayMode.StopAll);
				}
				else if (!anim.IsPlaying (running [0].name) && run) {
					Debug.Log ("run");
					anim.CrossFade (running [0].name, 0.2f, PlayMode.StopAll);
				}
				else if (attackNow && !anim.IsPlaying(walking[0].name)){
					anim.CrossFade(attacking[0].name,0.2f,PlayMode.StopAll);
				}
			
			}
			else{
				// A new random idle is chosen only after the current one ends; the int
				// Random.Range excludes idle.Length.
				if (!anyIdlePlaying()) {
					int temp = Random.Range (0, idle.Length);
					anim.CrossFade (idle [temp].name, 0.2f, PlayMode.StopAll);
				}
			}	

		}
		else {
			// A deer killed while fleeing, or one with a single death clip, uses death[0] plus the
			// death sound. A deer killed while patrolling uses death[1]. The once flag stops
			// either from replaying.
			if (run || death.Length==1) {
				if (!anim.IsPlaying (death [0].name) && !once) {
					anim.CrossFade (death [0].name, 0.2f, PlayMode.StopAll);
					once = true;
                    SoundManager manager = FindObjectOfType<SoundManager>();
                    manager.PlayerAudioSource.PlayOneShot(manager.DeerDeath);
				}
			}
			else if (!anim.IsPlaying(death[1].name) && !once) {
				once = true;
				anim.CrossFade (death [1].name, 0.2f, PlayMode.StopAll);
			}
			agent.Stop ();
		}
	}
	bool anyIdlePlaying(){
		foreach (AnimationClip clip in idle) {
			if (anim.IsPlaying (clip.name))
				return true;
		}
		return false;
	}
	void Patrol(){
		// Advances only on arrival and when not already waiting, so one pause is scheduled per
		// point; the index wraps to 0 after the last point.
		if (walkPoints.Length > 0 && Vector3.Distance (transform.position, walkPoints [currentTarget].position) < agent.stoppingDistance && !waitDuringPatrol) {
			currentTarget++;
			if (currentTarget >= walkPoints.Length) {
				currentTarget = 0;
			}
			waitDuringPatrol = true;
			agent.Stop ();
			Invoke ("EndWaitTime", 5);
		}
	}
	/// <summary>
	/// Called by name from Patrol five seconds after arrival; it heads to the already-advanced
	/// currentTarget.
	/// </summary>
	void EndWaitTime(){
		waitDuringPatrol = false;
		agent.ResetPath ();
		if (agent != null) {
			agent.SetDestination (walkPoints [currentTarget].position);
		}
		agent.Resume ();
	}
}
