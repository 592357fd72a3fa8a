/*
 * Holds the board's square objects, set in the scene, which the token code reads by index.
 */
using UnityEngine;

public class path_controller : MonoBehaviour
{
    // 52 squares: 0 is blue's start, 13 red's, 26 green's, 39 yellow's.
    public GameObject[] common_path;

    /// <summary>
    /// Each colour's home column, read at index square minus 52.
    /// </summary>
    public GameObject[] red_path;
    public GameObject[] green_path;
    public GameObject[] yellow_path;
    public GameObject[] blue_path;

    public GameObject[] red_home;
    public GameObject[] green_home;
    public GameObject[] yellow_home;
    public GameObject[] blue_home;

    public GameObject[] red_yard;
    public GameObject[] green_yard;
    public GameObject[] yellow_yard;
    public GameObject[] blue_yard;
}
