// Builds each scene of the game in code, as the scenes made in Unity's editor would hold it: every
// script on an object named after it, every serialized field left empty given a fresh object
// named after the field, list prefabs with the rows their lists read, and the board.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// These scripts are shared by the prize_open scenes; each variant below appends set_token
        /// or login_chk.
        /// </summary>
        static readonly string[] prize_open = { "prize_script", "head_script", "coin_check", "menu_script1", "prize_open_btn", "button", "updategames", "get_bot_df", "setting_sound", "back_exit" };

        /// <summary>
        /// Maps each scene name, exactly as build receives it, to the scripts build adds, each on
        /// its own object. A name missing here builds nothing.
        /// </summary>
        static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]>
        {
            ["first_page"] = new[] { "player_status", "tournament_details", "name_list", "btn_script", "notification_push", "back_exit", "instruction" },
            ["instruction"] = new[] { "instruction_close" },
            ["login"] = new[] { "login" },
            ["email_login"] = new[] { "login" },
            ["resgister"] = new[] { "register" },
            ["reset_password"] = new[] { "otp" },
            ["help_login"] = new[] { "login_help" },
            ["help"] = new[] { "login_help" },
            ["prize_open"] = prize_open.Append("set_token").ToArray(),
            ["prize_open_1"] = prize_open.Append("login_chk").ToArray(),
            ["prize_open_2"] = prize_open.Append("login_chk").ToArray(),
            ["prize_open_3"] = prize_open.Append("login_chk").ToArray(),
            ["prize_open_4"] = prize_open.Append("login_chk").ToArray(),
            ["user"] = new[] { "user", "totalandwin", "game_history_sc" },
            ["game_history"] = new[] { "game_history_sc" },
            ["game_hist_2player"] = new[] { "gs_two" },
            ["game_hist_4players"] = new[] { "gs_four" },
            ["pkt"] = new[] { "pkt_btn" },
            ["m_history"] = new[] { "history_pkt" },
            ["coin_out"] = new[] { "coin_out_his" },
            ["coin_out_choose"] = new[] { "coin_out" },
            ["web"] = new[] { "web", "UniWebView" },
            ["refer&earn"] = new[] { "reffer", "share", "reffer_entry" },
            ["referhistory"] = new[] { "reffer_his" },
            ["notification_history 1"] = new[] { "n_his" },
            ["support"] = new[] { "support", "whatsapp" },
            ["tournament"] = new[] { "tournament_page" },
            ["active_tournament"] = new[] { "btn_tournament" },
            ["joined_tournament"] = new[] { "joinned_t" },
            ["view_more"] = new[] { "view_more" },
            ["tournament_match"] = new[] { "match_script", "score" },
            ["tournament color"] = new[] { "free_chose_color" },
            ["online"] = new[] { "free_chose_color", "photon_mp", "game_con_mp" },
            ["private_room"] = new[] { "free_chose_color", "photon_conn", "game_controller" },
            ["game_play"] = new[] { "board_controll", "path_controller", "same_postition_size" },
            // support's back answers the result's cross: it loads prize_open.
            ["result"] = new[] { "result_cross_control", "support" },
        };

        /// <summary>
        /// These scripts are added to game_play after the board and before wire_board, which looks
        /// up player_name, dice, hand_animatio and voice_chat among them.
        /// </summary>
        static readonly string[] game_play_rest = { "pot_control", "dice", "dice_activate", "time", "hand_animatio", "sound", "player_name", "pot_1_color", "pot_2_color", "pot_3_color", "pot_4_color", "game_play_mode", "gameplay_photon", "chat_p_brd", "chat_n_brd", "game_play_pop", "min_time_loose", "min_time_loose_all", "voice_chat", "mic_transmit", "PointersController", "SoundsForJoinAndLeave" };

        // The rows of each list screen: the children the list script reads by index, with the
        // per-row scripts its buttons run.
        static readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>
        {
            ["btn_tournament"] = new[] { "bg", "total_match:act_btn", "total_entry:act_join", "t_name", "prize", "join_last_date", "t_type", "entry_coin", "players", "row_9", "progress" },
            ["joinned_t"] = new[] { "bg", "row_1", "t_name", "open:play_now", "start_date", "last_date" },
            ["whatsapp"] = new[] { "group:whatsapp_holder", "caption" },
            ["gs_two"] = new[] { "bg", "date", "result", "th" },
            ["gs_four"] = new[] { "bg", "date", "result", "th" },
            ["history_pkt"] = new[] { "bg", "row_1", "status", "amount", "date" },
            ["coin_out_his"] = new[] { "bg", "row_1", "status", "amount", "date" },
            ["score"] = new[] { "bg", "row_1", "rank", "player", "points" },
            ["n_his"] = new[] { "notice" },
            ["reffer_his"] = new[] { "bg", "row_1", "reward", "status" },
        };

        // Fields whose objects the scene holds inactive until the script shows them (the script does
        // not hide them on start): otp's later steps, wrong-OTP notice, popup and spinner, the
        // popups of head_script and login_chk, and the private room's popups.
        static readonly Dictionary<string, string[]> start_hidden = new Dictionary<string, string[]>
        {
            ["otp"] = new[] { "otp_in", "done", "new_p", "con", "confirm", "chng_btn", "invalid_otp", "pop", "loading" },
            ["head_script"] = new[] { "pop" },
            ["login_chk"] = new[] { "pop" },
            ["game_controller"] = new[] { "sameidpop" },
            ["photon_conn"] = new[] { "pop" },
        };

        // Fields that name the same object as an earlier script's field of that name in the scene:
        // the private room's second-player text, written by photon_conn and game_controller, and
        // time's game-over panel, its cross and its loading sign, shown by min_time_loose(_all).
        static readonly Dictionary<string, string[]> shared = new Dictionary<string, string[]>
        {
            ["game_controller"] = new[] { "player2" },
            ["min_time_loose"] = new[] { "crossvv", "game_over", "loading" },
            ["min_time_loose_all"] = new[] { "crossvv", "game_over", "loading" },
        };

        /// <summary>
        /// Scripts are looked up by name in this assembly, and fill stops walking base types when
        /// it reaches Runtime's assembly.
        /// </summary>
        static readonly Assembly game = typeof(btn_script).Assembly;

        public static IEnumerable<string> names => table.Keys;

        /// <summary>Runtime.scene_builder: makes the named scene's objects (Runtime wakes them).</summary>
        public static void build(string scene)
        {
            // The message goes through Runtime.output, so act lists it among its printed lines.
            if (!table.TryGetValue(scene, out var scripts)) { Runtime.output("(scene " + scene + " has no scripts)"); return; }
            foreach (var script in scripts) add_script(script);
            // Order matters: build_board needs path_controller from the table, and wire_board
            // needs the tokens and the rest scripts.
            if (scene == "game_play")
            {
                build_board();
                foreach (var script in game_play_rest) add_script(script);
                wire_board();
            }
            // Rows are built before fill runs, so prefabButton and mRect are already set and fill
            // leaves them. ToList takes the scripts before the loop, so objects made inside the
            // loop are not visited in this pass.
            foreach (var mb in Runtime.all_objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
                if (rows.TryGetValue(mb.GetType().Name, out var row)) build_rows(mb, row);
            foreach (var mb in Runtime.all_objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
                fill(mb);
        }

        static GameObject add_script(string script)
        {
            // Looks up the name in the game assembly first, then falls back to a type of that
            // simple name in Runtime's assembly; if neither exists, First throws.
            var type = game.GetType(script) ?? typeof(Runtime).Assembly.GetTypes().First(t => t.Name == script);
            var go = new GameObject(script);
            go.AddComponent(type);
            go.AddComponent<Image>();
            return go;
        }

        static void build_rows(MonoBehaviour list, string[] children)
        {
            // Builds one row template per list, with a child for each entry. Each child has Image,
            // Text, Button and a NAME_code Text child, and "open:play_now" puts play_now on child
            // open and hands it open_code's Text through code_txt when that public field exists.
            var row = new GameObject("prefabButton");
            foreach (var child in children)
            {
                var parts = child.Split(':');
                var go = new GameObject(parts[0]);
                go.AddComponent<Image>();
                go.AddComponent<Text>();
                go.AddComponent<Button>();
                // Passing false keeps the local position, rotation and scale instead of the world
                // ones.
                go.transform.SetParent(row.transform, false);
                var code = new GameObject(parts[0] + "_code");
                code.AddComponent<Text>();
                code.transform.SetParent(go.transform, false);
                if (parts.Length > 1)
                {
                    var script = go.AddComponent(game.GetType(parts[1]));
                    var code_txt = script.GetType().GetField("code_txt");
                    code_txt?.SetValue(script, code.GetComponent<Text>());
                }
            }
            set(list, "prefabButton", row);
            set(list, "mRect", new GameObject("mRect").transform);
        }

        /// <summary>Gives every serialized field left empty a fresh object named after it.</summary>
        static void fill(MonoBehaviour mb)
        {
            // Walks the script's type and its base types, with DeclaredOnly so each field is met
            // once, at its declaring type. shared and start_hidden are looked up by that type's
            // name, so a field declared in a base class is keyed under the base class.
            for (var t = mb.GetType(); t != null && t.Assembly != typeof(Runtime).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields the Unity serializer would fill are handled: public ones and
                    // those marked [SerializeField].
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Values already set by build_rows, build_board or wire_board are kept.
                    if (f.GetValue(mb) != null) continue;
                    // A shared field takes the first object in all_objects that has the field's
                    // name. fill visits scripts in all_objects order, so the earlier script's fill
                    // must already have made that object.
                    var owner = shared.TryGetValue(t.Name, out var names) && names.Contains(f.Name) ? Runtime.all_objects.FirstOrDefault(o => o.name == f.Name) : null;
                    // GameObject fields take the object itself, and component fields take its
                    // component of that type; a missing one falls back to a fresh value.
                    object same = f.FieldType == typeof(GameObject) ? owner : owner?.GetComponent(f.FieldType);
                    var value = same ?? fresh(f.FieldType, f.Name);
                    // fresh returns null for types it cannot make, such as strings or numbers, and
                    // those fields stay null.
                    if (value != null) f.SetValue(mb, value);
                    // Hiding applies only to GameObject values, whether shared or fresh.
                    if (value is GameObject go && start_hidden.TryGetValue(t.Name, out var hidden) && hidden.Contains(f.Name)) go.SetActive(false);
                }
        }

        static object fresh(Type type, string name)
        {
            if (type.IsArray)
            {
                var element = type.GetElementType();
                // Only Sprite and AudioClip arrays are made, each with 24 elements named
                // NAME_0..NAME_23; other arrays stay null.
                if (element != typeof(Sprite) && element != typeof(AudioClip)) return null;
                var array = Array.CreateInstance(element, 24);
                for (int i = 0; i < array.Length; i++) array.SetValue(fresh(element, name + "_" + i), i);
                return array;
            }
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name);
                go.AddComponent<Image>();
                return go;
            }
            // Script types are never created: the field takes the first existing component of that
            // type, or null when the scene has none.
            if (type.Assembly == game)
                return Runtime.all_objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
            // Checked before the general Component case, so Transform fields get the new object's
            // own transform instead of an added one.
            if (type == typeof(Transform) || type == typeof(RectTransform)) return new GameObject(name).transform;
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
            return null;
        }

        static void set(object target, string field, object value)
        {
            // Finds public or non-public instance fields on the runtime type, which leaves out
            // private fields declared in base classes. When no field is found, GetField returns
            // null and SetValue throws NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
