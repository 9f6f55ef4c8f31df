/*
 * Marks a location as reached when an object tagged Player enters its collider, which Start forces
 * into trigger mode. Each such entry plays the SoundManager's mission-complete sound.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class LocationReachedScript : MonoBehaviour {
    public SoundManager m;
    public bool reached;
    private Collider c;
	// Use this for initialization
	void Start () {
        m = FindObjectOfType<SoundManager>();
        reached = false;
        c = GetComponent<Collider>();
        if (!c.isTrigger)
            c.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player" )
        {
            reached = true;
            m.PlayerAudioSource.PlayOneShot(m.missionComplete);

        } 
    }
}
