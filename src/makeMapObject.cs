using UnityEngine;
using UnityEngine.UI;

public class makeMapObject : MonoBehaviour {
    public Image image;
	// Use this for initialization
	void OnEnable () {

        // Registers on every enable and removes on disable, so the minimap only tracks active
        // objects.
        MiniMapController.RegisterMapObject(gameObject, image);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnDisable()
    {
        MiniMapController.RemoveMapObject(gameObject);
    }
}
