using UnityEngine;
using Photon.Pun;
 
// Changes the color of the material.
// The material that is used in this example has to have _Color parameter for property name
// Just copy this script to the material you want to color and attach the PhotonView component to it.
[RequireComponent(typeof(Renderer))]
[RequireComponent(typeof(PhotonView))]
public class ChangeColor : MonoBehaviour 
{
    private PhotonView photonView;

    void Start()
    {
        photonView = GetComponent<PhotonView>(); 
        if (photonView.IsMine)
        {
            Color randomColor = UnityEngine.Random.ColorHSV();
            // Only the owner picks the color, then sends it to every client, itself included, so
            // all copies show the same color.
            photonView.RPC("ChangeColour", RpcTarget.All, new Vector3(randomColor.r, randomColor.g, randomColor.b ));
        }
    }
 
    [PunRPC]
    void ChangeColour(Vector3 randomColor)
    {
        GetComponent<Renderer>().material.SetColor("_Color", new Color(randomColor.x, randomColor.y, randomColor.z));
    }
}
