/*
 * Both room callbacks share one AudioSource that is found by a scene search on first use. A
 * callback whose clip field is null plays nothing and does not search.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
 
// Plays a sound when a player joins or leaves the room.
public class SoundsForJoinAndLeave : MonoBehaviourPunCallbacks
{
    public AudioClip JoinClip;
    public AudioClip LeaveClip;
    private AudioSource source;

    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        if (this.JoinClip != null)
        {
            // The search runs only while source is null, so later events reuse the first
            // AudioSource found.
            if (this.source == null)
            {
                this.source = FindObjectOfType<AudioSource>();
            }
            this.source.PlayOneShot(this.JoinClip);
        }
    }

    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        if (this.LeaveClip != null)
        {
            if (this.source == null)
            {
                this.source = FindObjectOfType<AudioSource>();
            }
            this.source.PlayOneShot(this.LeaveClip);
        }
    }
}
