/*
 * Springs a net trap when a collider under a PlayerBehaviour enters it. The player is frozen, its
 * capsule collider disabled, and it is parented to and snapped onto playerPos before the Trapped
 * trigger fires. The open net is swapped for GolNet, which Update eases toward a point 2 units
 * above its start. Two seconds later GameOver is set.
 */
using UnityEngine;

public class TrapScript : MonoBehaviour {
    public GameObject playerPos;
    public GameObject net;
    public GameObject GolNet;
    private bool TranslateUP;
    private Vector3 pos;
    private Vector3 UpPos;
    void Start()
    {
        pos = GolNet.transform.position;
        UpPos = new Vector3(pos.x, pos.y+2, pos.z);
        GolNet.SetActive(false);
    }
    void Update()
    {
       // Each frame covers deltaTime/2 of the remaining gap, about 1/120 at 60 fps, so the net
       // slows as it nears UpPos.
       if(TranslateUP)
       GolNet.transform.position = Vector3.Lerp(GolNet.transform.position, UpPos, Time.deltaTime/2);       
    }
    void OnTriggerEnter(Collider c)
    {
        if(c.GetComponentInParent<PlayerBehaviour>()!=null)
        {
            GameObject player = c.GetComponentInParent<PlayerBehaviour>().gameObject;
            net.SetActive(false);
            GolNet.SetActive(true);
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            player.GetComponent<CapsuleCollider>().enabled = false;
            player.transform.SetParent(playerPos.transform);
            player.transform.position = playerPos.transform.position;
            player.transform.rotation = playerPos.transform.rotation;
            player.GetComponent<Animator>().SetTrigger("Trapped");
            TranslateUP = true;
            Invoke("GameOver", 2);
        }
    }
    void GameOver()
    {
        Objectives.GameOver = true;
    }
	
}
