/*
 * Tracks a tree's health, which drops by 30 on each collision with an object tagged Axe, and shows
 * it as a fill bar on a canvas. While the tree stands, Update keeps the canvas at its starting
 * height, offset along the line from trunk to player, and turns it to the main camera. At zero
 * health it plays the fall sounds once, hides the glow, sets the box collider height to 28.3 and
 * gives the trunk a Rigidbody after a 5-degree tilt.
 */
using UnityEngine;

public class TreesHealth : MonoBehaviour {

    public int Health = 100;
    public GameObject glow;
    public GameObject TreeTrunk;
    private bool once;
    public GameObject canvas;
    public UnityEngine.UI.Image h;
    public GameObject target;
    private float distance;
    private float y;
    private SoundManager s;
    // Use this for initialization
    void Start()
    {
        s = FindObjectOfType<SoundManager>();
        target = GameObject.FindWithTag("Player");
        y = canvas.transform.position.y;
        distance = canvas.transform.position.z - transform.position.z;

    }

    // Update is called once per frame
    void Update()
    {
        // Health 100 fills the bar, 40 gives 0.4, and negative values clamp to 0.
        h.fillAmount = Mathf.Clamp01(Health / 100f);
        if (!once)
        {
            if (Health <= 0)
            {
                s.PlayerAudioSource.PlayOneShot(s.treeFalling);
                s.PlayerAudioSource.PlayOneShot(s.missionComplete);
                glow.SetActive(false);
                Vector3 v = GetComponent<BoxCollider>().size;
                v.y = 28.3f;
                GetComponent<BoxCollider>().size = v;
                TreeTrunk.AddComponent<Rigidbody>();
                once = true;
                TreeTrunk.transform.RotateAround(TreeTrunk.transform.position, Vector3.right, 5f);
            }
            else
            {
                Vector3 botPoint = transform.position;
                botPoint = new Vector3(botPoint.x, y, botPoint.z);
                Vector3 dir = target.transform.position - botPoint;
                dir.Normalize();
                // The canvas sits on the trunk-to-player line, displaced by the negated starting z
                // gap between canvas and tree.
                Vector3 pos = botPoint + dir * -distance;
                canvas.transform.position = pos;
                canvas.transform.LookAt(Camera.main.transform);
            }
        }
    }
    void OnCollisionEnter(Collision c)
    {
        // Once the tree has fallen, further hits are ignored.
        if (once)
            return;
        if (c.collider.tag == "Axe")
        {
            s.PlayerAudioSource.PlayOneShot(s.woodCut);
            // Starting from 100, hits leave 70, 40, 10 and then -20, so the fourth hit fells the
            // tree.
            Health -= 30;
        }
        if (Health <= 0)
            s.PlayerAudioSource.PlayOneShot(s.falling);
    }
}
