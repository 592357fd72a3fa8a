// Stand-in for Photon Voice's Unity recorder (namespace Photon.Voice.Unity): there is no microphone;
// the recorder only keeps whether it would transmit.
using UnityEngine;

namespace Photon.Voice.Unity
{
    public class Recorder : MonoBehaviour
    {
        public bool TransmitEnabled { get; set; }
    }
}
