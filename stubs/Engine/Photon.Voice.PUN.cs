// Stand-in for Photon Voice's view on a networked object (namespace Photon.Voice.PUN): it records
// while the scene's Recorder transmits; nobody is ever heard speaking (there is no sound).
using Photon.Voice.Unity;
using UnityEngine;

namespace Photon.Voice.PUN
{
    public class PhotonVoiceView : MonoBehaviour
    {
        public bool IsRecording => FindObjectOfType<Recorder>()?.TransmitEnabled == true;
        public bool IsSpeaking => false;
    }
}
