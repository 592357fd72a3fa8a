/*
 * Settings toggles for sound effects and music. Start shows the on or off icon for each setting
 * from player_data. Each control flips its setting, saving "1" or "0" to both player_data and
 * PlayerPrefs and updating the static flags on sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class setting_sound : MonoBehaviour
{
    public GameObject on_music,off_music,on_sound,off_sound;
    void Start()
    {
        // Only "1" counts as on, and any other stored value shows the off icon and clears the
        // flag.
        if(player_data.sound=="1")
        {
            sound.sound_b=true;
            on_sound.SetActive(true);
            off_sound.SetActive(false);
        }
        else
        {
            sound.sound_b=false;
            on_sound.SetActive(false);
            off_sound.SetActive(true);
        }
        
        if(player_data.music=="1")
        {
            sound.music_b=true;
            on_music.SetActive(true);
            off_music.SetActive(false);
        }
        else
        {
            sound.music_b=false;
            on_music.SetActive(false);
            off_music.SetActive(true);
        }
        
    }
    
    public void sound_control()
    {
        // The new state is the opposite of player_data.sound, so the PlayerPrefs key, the
        // in-memory value and sound.sound_b stay in step.
        if(player_data.sound=="1")
        {
            sound.sound_b=false;
            PlayerPrefs.SetString("sound","0");
            player_data.sound="0";
            on_sound.SetActive(false);
            off_sound.SetActive(true);
        }
        else
        {
            sound.sound_b=true;
            PlayerPrefs.SetString("sound","1");
            player_data.sound="1";
            on_sound.SetActive(true);
            off_sound.SetActive(false);
        }
    }
    
    public void music_control()
    {
        if(player_data.music=="1")
        {
            sound.music_b=false;
            PlayerPrefs.SetString("music","0");
            player_data.music="0";
            on_music.SetActive(false);
            off_music.SetActive(true);
        }
        else
        {
            sound.music_b=true;
            PlayerPrefs.SetString("music","1");
            player_data.music="1";
            on_music.SetActive(true);
            off_music.SetActive(false);
        }
    }
}
