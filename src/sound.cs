/*
 * Plays short sound effects through one AudioSource, and each public method plays its own clip
 * only while the static sound_b flag is on. The flags are static so that setting_sound can change
 * them for every instance, and Start resets them from the "1" or "0" strings in player_data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class sound : MonoBehaviour
{
    /// <summary>
    /// These flags are shared by all instances, and the Start of any instance overwrites them from
    /// player_data.
    /// </summary>
    public static bool sound_b,music_b;
    public AudioClip clik,move,cut,six,home,win,lose,rool,pop_up,cancel;
    public AudioSource AudioSource;
    void Start()
    {
        if(player_data.sound=="1")
        {
            sound_b=true;
        }
        else
        {
            sound_b=false;
        }
        if(player_data.music=="1")
        {
            music_b=true;
        }
        else
        {
            music_b=false;
        }
    }
    public void bclik()
    {
        // PlayOneShot lets overlapping clicks layer instead of cutting each other off.
        if(sound_b)
        AudioSource.PlayOneShot(clik);
    }
    
    public void bmove()
    {
       if(sound_b)
        AudioSource.PlayOneShot(move);
    }
    
    
    public void bcut()
    {
        if(sound_b)
        AudioSource.PlayOneShot(cut);
    }
    public void bsix()
    {
         if(sound_b)
        AudioSource.PlayOneShot(six);
    }
    public void bhome()
    {
         if(sound_b)
        AudioSource.PlayOneShot(home);
    }
    
    
    public void bwin()
    {
         if(sound_b)
        AudioSource.PlayOneShot(win);
    }
    public void blose()
    {
         if(sound_b)
        AudioSource.PlayOneShot(lose);
    }
    
    
    public void brool()
    {
         if(sound_b)
        AudioSource.PlayOneShot(rool);
    }
    
    public void bpop_up()
    {
         if(sound_b)
        AudioSource.PlayOneShot(pop_up);
    }
    
    public void bcancel()
    {
         if(sound_b)
        AudioSource.PlayOneShot(cancel);
    }
}
