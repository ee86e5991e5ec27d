// The start: does the engine's part for scene 0. It reads standard input a line at a time, feeds the words
// to the frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// PrintScreen indexes this string with GetBlockType, so a block type above 12 would throw
    /// IndexOutOfRangeException there.
    /// </summary>
    const string BlockCharacters = " :w#~sf78b-$L"; // one character a block type, 0 (air) to 12 (lava)

    public static void Main()
    {
        // Two frames run before the first print, so the built scene's scripts have had Start and
        // at least one Update by the time the screen is shown.
        SceneManager.RegisterScene(0, Scene0.Build);
        SceneManager.LoadScene(0);
        Engine.RunFrame();
        Engine.RunFrame();
        PrintScreen();
        string Line;
        while (!Application.HasQuit && (Line = Console.ReadLine()) != null)
        {
            // Each input line starts from nothing held. The axes and presses of the previous line
            // are dropped, so "left" moves only during the frames of its own line.
            Input.ResetInputAxes();
            // A line with no number runs one frame. A number word sets the count and the last one
            // wins, so "right 10" holds right for ten frames.
            int Frames = 1;
            string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < Words.Length; i++)
            {
                switch (Words[i])
                {
                    case "left": Input.SetAxis("Horizontal", -1); break;
                    case "right": Input.SetAxis("Horizontal", 1); break;
                    case "up": Input.SetAxis("Vertical", 1); break;
                    case "down": Input.SetAxis("Vertical", -1); break;
                    case "jump": Input.SetAxis("Jump", 1); break;
                    // A pressed key becomes down on the next RunFrame only, through
                    // Input.NextFrame. With "esc 5", Escape is down in the first of the five
                    // frames and up in the other four.
                    case "esc": Input.PressKey(KeyCode.Escape); break;
                    case "f": Input.PressKey(KeyCode.F); break;
                    case "g": Input.PressKey(KeyCode.G); break;
                    case "r": Input.PressKey(KeyCode.R); break;
                    case "fire": Input.PressMouseButton(0); break;
                    case "throw": Input.PressMouseButton(1); break;
                    // The next two words are read as x and y. A missing word or a word that is not
                    // a number throws and ends the program.
                    case "mouse": Input.mousePosition = new Vector3(float.Parse(Words[++i]), float.Parse(Words[++i]), 0); break;
                    case "play": Click(Scene0.PlayButton); break;
                    case "quit": Click(Scene0.QuitButton); break;
                    // Any word not matched above is parsed as a frame count, so an unknown word
                    // throws FormatException.
                    default: Frames = int.Parse(Words[i]); break;
                }
            }
            // The loop stops early once a frame sets Application.HasQuit, and no further frames of
            // that line run.
            for (int Frame = 0; Frame < Frames && !Application.HasQuit; Frame++)
            {
                Engine.RunFrame();
            }
            PrintScreen();
        }
        Console.WriteLine("The end.");
    }

    // A button can be clicked only while the pause menu shows.
    static void Click(ButtonScript Button)
    {
        if (Button.gameObject.activeInHierarchy)
        {
            Button.OnButtonClicked();
        }
    }

    static void PrintScreen()
    {
        // FindGameObjectWithTag returns active objects only, so this needs the manager object to
        // be live.
        GameManager Manager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        if (Scene0.UICanvas.scaleFactor > 0)
        {
            Console.WriteLine(string.Join(" | ", Array.ConvertAll(Scene0.UITexts, t => t.text)));
        }
        Vector3 Centre = Manager.Player.transform.position;
        // A destroyed enemy compares equal to null through Object's == operator, so only enemies
        // still alive are counted.
        int Enemies = Manager.AllEnemies.FindAll(e => e != null).Count;
        Console.WriteLine("Pause menu: " + (Manager.PauseMenuCanvas.activeInHierarchy ? "shows" : "hidden") + " | Enemies: " + Enemies + " | Player at " + Centre.x.ToString("0.0") + ", " + Centre.y.ToString("0.0"));

        Dictionary<(int, int), char> Marks = new Dictionary<(int, int), char>();
        // A later tag overwrites an earlier one in the same cell. The player '@' therefore hides
        // an enemy 'E', and an enemy hides projectiles, explosives and pickups.
        string[] Tags = { "Pickup", "Explosive", "EnemyProjectile", "PlayerProjectile", "Enemy", "Player" };
        string TagMarks = "go**E@";
        for (int t = 0; t < Tags.Length; t++)
        {
            foreach (GameObject Marked in GameObject.FindGameObjectsWithTag(Tags[t]))
            {
                // Positions are floored to whole cells, so a body at 50.5, 52.5 is marked in cell
                // (50, 52).
                Marks[((int)Math.Floor(Marked.transform.position.x), (int)Math.Floor(Marked.transform.position.y))] = TagMarks[t];
            }
        }
        // Twelve rows are printed top first, from the centre's y + 5 down to y − 6, because y
        // grows upward. Each row has 41 columns, from x − 20 to x + 20, and x − centre + 20 maps
        // them to indices 0..40.
        for (int y = (int)Centre.y + 5; y >= (int)Centre.y - 6; y--)
        {
            char[] Row = new char[41];
            for (int x = (int)Centre.x - 20; x <= (int)Centre.x + 20; x++)
            {
                char Shown = ' ';
                // Cells outside the manager's Width by Height grid print as blank.
                if (x >= 0 && x < Manager.Width && y >= 0 && y < Manager.Height)
                {
                    Block B = Manager.BlockArrays[x].Blocks[y];
                    // A burning block shows '^' whatever its type.
                    Shown = B.GetIsOnFire() ? '^' : BlockCharacters[B.GetBlockType()];
                }
                Row[x - (int)Centre.x + 20] = Marks.TryGetValue((x, y), out char Mark) ? Mark : Shown;
            }
            Console.WriteLine("|" + new string(Row) + "|");
        }
    }
}
