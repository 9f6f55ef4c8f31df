/*
 * Holds an Image icon together with the GameObject that owns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObject  {

    public Image icon
    {
        get;
        set;
    }

    public GameObject owner
    {
        get;
        set;
    }
}
