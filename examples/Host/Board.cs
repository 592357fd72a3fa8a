// The game_play scene's board: the squares of path_controller laid out on a 15x15 grid away from
// the origin, each with a Canvas, and the 16 tokens r1..b4 on their yard spots, wired to their
// colour's script, to board_controll and to player_name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Indexed by seat s alongside letters: s 0..3 pairs red/r, green/g, yellow/y and blue/b,
        /// and each pair builds names such as red_path, red_pot, b1 or Ab1.
        /// </summary>
        static readonly string[] colours = { "red", "green", "yellow", "blue" };
        static readonly string[] letters = { "r", "g", "y", "b" };

        // The 52 squares of the common path, clockwise; index 0 is blue's start, 13 red's, 26
        // green's, 39 yellow's.
        static List<(float x, float y)> track()
        {
            var cells = new List<(float, float)>();
            // Appends n cells from (x, y), moving (dx, dy) each time; run(6, 13, 0, -1, 5) adds
            // (6,13), (6,12), (6,11), (6,10) and (6,9). A run with a zero step and n of 1 adds one
            // corner cell, and the thirteen runs add 5+6+1+6+6+1+6+6+1+6+6+1+1 = 52 cells.
            void run(int x, int y, int dx, int dy, int n) { for (int i = 0; i < n; i++) cells.Add((x + dx * i, y + dy * i)); }
            run(6, 13, 0, -1, 5); run(5, 8, -1, 0, 6); run(0, 7, 0, 0, 1); run(0, 6, 1, 0, 6);
            run(6, 5, 0, -1, 6); run(7, 0, 0, 0, 1); run(8, 0, 0, 1, 6); run(9, 6, 1, 0, 6);
            run(14, 7, 0, 0, 1); run(14, 8, -1, 0, 6); run(8, 9, 0, 1, 6); run(7, 14, 0, 0, 1); run(6, 14, 0, 0, 1);
            return cells;
        }

        static GameObject square(string name, float x, float y, int order)
        {
            var go = new GameObject(name);
            // One grid cell is 40 units and y grows downward, so cell (0, 0) lands at (1000.37,
            // 1577.91) and cell (14, 14) at (1560.37, 1017.91).
            go.transform.position = new Vector3(1000.37f + 40f * x, 1577.91f - 40f * y, 0f);
            go.AddComponent<Canvas>().sortingOrder = order;
            return go;
        }

        /// <summary>
        /// Each square is named NAME_i by its index and gets sorting order (int)y, so a token that
        /// copies a square's order draws at that row; a home cell at y 6.4 gets order 6.
        /// </summary>
        static GameObject[] squares(string name, IEnumerable<(float x, float y)> cells) =>
            cells.Select((c, i) => square(name + "_" + i, c.x, c.y, (int)c.y)).ToArray();

        static void build_board()
        {
            // build adds the table's scripts, path_controller among them, before it calls this, so
            // the object exists here.
            var path = GameObject.Find("path_controller").GetComponent<path_controller>();
            path.common_path = squares("common_path", track());
            // Each colour's lane is a start cell plus a step toward the centre, so red's five
            // squares run (1,7) to (5,7) and blue's run (7,13) to (7,9).
            var column = new[] { (1, 7, 1, 0), (7, 1, 0, 1), (13, 7, -1, 0), (7, 13, 0, -1) };
            var yard = new[] { (1.5f, 1.5f), (10.5f, 1.5f), (10.5f, 10.5f), (1.5f, 10.5f) };
            for (int s = 0; s < 4; s++)
            {
                // The lane gets 5 squares, and the home gets 4 cells placed 5.5 steps along the
                // lane and spread 0.4 apart across it, so red's home cells are (6.5,6.4),
                // (6.5,6.8), (6.5,7.2) and (6.5,7.6).
                var (x, y, dx, dy) = column[s];
                set(path, colours[s] + "_path", squares(colours[s] + "_path", Enumerable.Range(0, 5).Select(i => ((float)x + dx * i, (float)y + dy * i))));
                set(path, colours[s] + "_home", squares(colours[s] + "_home", Enumerable.Range(0, 4).Select(i => (x + dx * 5.5f + (dy != 0 ? i - 1.5f : 0) * 0.4f, y + dy * 5.5f + (dx != 0 ? i - 1.5f : 0) * 0.4f))));
                var (yx, yy) = yard[s];
                // Spot n-1 is where token n starts; the four spots form a 2x2 block with cells two
                // apart.
                var spots = squares(colours[s] + "_yard", new[] { (yx, yy), (yx + 2, yy), (yx, yy + 2), (yx + 2, yy + 2) });
                set(path, colours[s] + "_yard", spots);
                var type = game.GetType(colours[s] + "_pot");
                for (int n = 1; n <= 4; n++)
                {
                    var token = new GameObject(letters[s] + n);
                    token.AddComponent(type);
                    token.AddComponent<Image>();
                    // Tokens start non-interactable, so `click` refuses them until their Button's
                    // interactable is set true.
                    token.AddComponent<Button>().interactable = false;
                    // Order 20 keeps the tokens above every square, whose orders run 0..14, until
                    // a move copies a square's order.
                    token.AddComponent<Canvas>().sortingOrder = 20;
                    token.AddComponent<Animator>();
                    token.transform.position = spots[n - 1].transform.position;
                }
            }
        }

        static void wire_board()
        {
            // board_controll comes from the game_play table entry and player_name from
            // game_play_rest; build adds both before this runs.
            var board = GameObject.Find("board_controll").GetComponent<board_controll>();
            var names = GameObject.Find("player_name").GetComponent<player_name>();
            for (int s = 0; s < 4; s++)
            {
                string c = letters[s];
                // Each colour gets one particle system and one score Text, and all four of that
                // colour's token scripts receive them.
                var home = new GameObject(colours[s] + "_home_effect").AddComponent<ParticleSystem>();
                var score = new GameObject(colours[s] + "_score").AddComponent<Text>();
                for (int n = 1; n <= 4; n++)
                {
                    // blue_pot derives from parent_pot, so this finds a token's colour script.
                    // Every script of a colour receives all four tokens, so b2's script gets
                    // Ab1..Ab4 and b10..b40.
                    var script = GameObject.Find(c + n).GetComponent<parent_pot>();
                    for (int k = 1; k <= 4; k++)
                    {
                        set(script, "A" + c + k, GameObject.Find(c + k).GetComponent<Animator>());
                        set(script, c + k + "0", GameObject.Find(c + k));
                    }
                    set(script, "home", home);
                    set(script, "score", score);
                    set(board, c + "0" + n, GameObject.Find(c + n));
                }
                // Seat s gets the label pt(s+1); player_name holds the Text and board_controll
                // holds its GameObject.
                var label = new GameObject("pt" + (s + 1)).AddComponent<Text>();
                set(names, "pt" + (s + 1), label);
                set(board, "pt" + (s + 1), label.gameObject);
            }
            GameObject.Find("dice").AddComponent<Button>();
            var hands = GameObject.Find("hand_animatio").GetComponent<hand_animatio>();
            foreach (var colour in colours)
                set(hands, "hand_" + colour, new GameObject("hand_" + colour).AddComponent<Animation>().gameObject);
            var prefab = GameObject.Find("voice_chat").GetComponent<voice_chat>();
            var sound_prefab = new GameObject("sound_prefab");
            foreach (var t in new[] { typeof(Photon.Pun.PhotonView), typeof(Photon.Voice.PUN.PhotonVoiceView), typeof(ChangeName), typeof(ChangeColor) })
                sound_prefab.AddComponent(t);
            // The object is kept inactive, so find, show and act's screen listing skip it.
            sound_prefab.SetActive(false);
            prefab.sound_prefab = sound_prefab;
        }

        /// <summary>Where each token stands, for `show` during a game.</summary>
        public static string board_text()
        {
            var where = new List<string>();
            for (int s = 0; s < 4; s++)
                for (int n = 1; n <= 4; n++)
                {
                    // GetValue(null) reads a static field of parent_pot named after the token. A
                    // value of -1 shows as yard, 57 shows as home, and any other value shows as
                    // the number.
                    var f = typeof(parent_pot).GetField(letters[s] + n);
                    int at = (int)f.GetValue(null);
                    // Tokens whose object no longer exists are left out.
                    if (GameObject.Find(letters[s] + n) != null)
                        where.Add(letters[s] + n + "=" + (at < 0 ? "yard" : at == 57 ? "home" : at.ToString()));
                }
            return "board: " + string.Join(" ", where) + "  turn: seat " + parent_pot.dice_number + "  roll: " + parent_pot.nmber_of_step;
        }
    }
}
