/*
 * Push-to-talk: pressing the attached UI element turns on the Photon Voice Recorder's transmission
 * and shows mic_anim, and releasing it turns both off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Photon.Voice.Unity;

public class mic_transmit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Recorder recorder;
    public GameObject mic_anim;

    void Start()
    {
        mic_anim.SetActive(false);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        mic_anim.SetActive(true);
        recorder.TransmitEnabled = true;
        Debug.Log("ok");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        mic_anim.SetActive(false);
        recorder.TransmitEnabled = false;
        Debug.Log("not");
    }
}
