/*
 * Detail screen for one tournament. Start copies each field at index code from the
 * tournament_details arrays into its labels, converting the integer entries to text. The back
 * handler returns to the active tournament list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class view_more : MonoBehaviour
{
    public Text t_name;
    public Text total_prize;
    public Text entry_fee;
    public Text J_last_date;
    public Text S_date;
    public Text e_date;
    public Text team_size;
    public Text no_of_match;
    public Text t_type;
    public Text details;
    /// <summary>
    /// Index into the tournament_details arrays. It holds whatever value was stored before Start
    /// runs, and 0 if none was.
    /// </summary>
    public static int code;

    void Start()
    {


        t_name.text = tournament_details.name[code];
        total_prize.text = tournament_details.total_prize[code];
        entry_fee.text = tournament_details.coin[code].ToString();
        J_last_date.text = tournament_details.last_date[code];
        S_date.text = tournament_details.start_date[code];
        e_date.text = tournament_details.close_date[code];
        team_size.text = tournament_details.team_size[code].ToString();
        no_of_match.text = tournament_details.no_of_match[code].ToString();
        t_type.text = tournament_details.type[code];
        details.text = tournament_details.details[code];




    }
    public void view_more_back()
    {

        SceneManager.LoadScene("active_tournament");
    }

}
