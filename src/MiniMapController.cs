using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps an icon on the minimap for each object that a makeMapObject registers, at its owner's x and z.
/// </summary>
public class MiniMapController : MonoBehaviour {

    public static List<MapObject> mapObjects = new List<MapObject>();

    public static void RegisterMapObject(GameObject owner, Image icon)
    {
        mapObjects.Add(new MapObject() { owner = owner, icon = Instantiate(icon) });
    }

    public static void RemoveMapObject(GameObject owner)
    {
        foreach (MapObject mapObject in mapObjects.FindAll(m => m.owner == owner))
        {
            Destroy(mapObject.icon.gameObject);
            mapObjects.Remove(mapObject);
        }
    }

    // Update is called once per frame
    void Update () {
        foreach (MapObject mapObject in mapObjects)
        {
            Vector3 position = mapObject.owner.transform.position;
            mapObject.icon.transform.position = new Vector3(position.x, position.z, 0);
        }
    }
}
