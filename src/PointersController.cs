/*
 * Each frame, shows pointerDown while the attached PhotonVoiceView reports speaking and pointerUp
 * while it reports recording.
 */
using UnityEngine;
using Photon.Voice.PUN;

[RequireComponent(typeof(PhotonVoiceView))]
public class PointersController : MonoBehaviour
{
    [SerializeField]
    private GameObject pointerDown;

    [SerializeField]
    private GameObject pointerUp;

    private PhotonVoiceView photonVoiceView;

    void Start()
    {
        this.photonVoiceView = this.GetComponent<PhotonVoiceView>();
    }

    void Update()
    {
        SetActiveSafe(this.pointerDown, this.photonVoiceView.IsSpeaking);
        SetActiveSafe(this.pointerUp, this.photonVoiceView.IsRecording);
    }

    /// <summary>
    /// Null objects are skipped, and SetActive runs only when the state actually differs.
    /// </summary>
    private void SetActiveSafe(GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }
}
