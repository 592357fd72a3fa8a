using UnityEngine;
using Photon.Pun;
 
// Changes the name of the game object.
// The name is changed to "ActorNumber" plus the owner's ActorNr.
// Just copy this script to the game object you want to name and attach the PhotonView component to it.
[RequireComponent(typeof(PhotonView))]
public class ChangeName : MonoBehaviour 
{
    void Start()
    {
        PhotonView photonView = GetComponent<PhotonView>(); 
        // The name follows the owner, so owner actor 3 gives "ActorNumber 3".
        name = string.Format("ActorNumber {0}", photonView.OwnerActorNr);
    }
}
