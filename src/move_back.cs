using UnityEngine;

// Plain class, no scene object: a captured token goes back to its yard spot.
public class move_back
{
    public static int cut;

    public static void back(GameObject pot, GameObject yard)
    {
        pot.transform.position = yard.transform.position;
        pot.transform.localScale = new Vector3(1f, 1f, 1f);
        cut = 1;
    }
}
