/*
 * Drives the game's scripts from standard input. Main registers a builder for each of the three
 * scenes and loads MainMenu. It then passes each input line to Run and prints the line that Status
 * builds from the current objects, even after an error. Run turns a command into engine calls
 * (frames, a held key, a tap, a scene load) or changes game state directly, and ChooseLevel fills
 * a new Level. The builders keep references in the static level and progressBar fields, which
 * Status reads and which count as false once a later load destroys their objects.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's and the scenes' part for the game's scripts: it makes the three scenes, loads
/// MainMenu, then runs one command a line from standard input and prints one line of what the
/// screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Unscaled length of one frame; Engine.Frame multiplies it by Time.timeScale, so at timeScale
    /// 0.25 a frame moves the game on by 1/240 s.
    /// </summary>
    const double FrameLength = 1 / 60.0;
    /// <summary>
    /// Set only by BuildGamePlay; after another scene loads it still holds the destroyed object,
    /// which the implicit bool conversion reads as false.
    /// </summary>
    static CustomContoller level;
    static GameObject progressBar;

    public static void Main()
    {
        // The builders must be registered before the first LoadScene, which looks the scene up in
        // Engine.Scenes and throws KeyNotFoundException for a name it lacks.
        Engine.Scenes["MainMenu"] = BuildMainMenu;
        Engine.Scenes["SelectionScene"] = BuildSelectionScene;
        Engine.Scenes["GamePlay"] = BuildGamePlay;
        SceneManager.LoadScene("MainMenu");
        string line;
        // ReadLine returns null at the end of input, which ends the run.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Splitting on single spaces keeps empty tokens, so two spaces in a row give an
                // empty argument.
                Run(line.Trim().Split(' '));
            }
            catch (Exception e)
            {
                // Awake, Start, Update and taps reach scripts through MethodInfo.Invoke, which
                // wraps their exceptions in TargetInvocationException; the inner exception holds
                // the script's own message.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            // Printed after every line, failed and unknown ones included, so each input line gives
            // exactly one status line.
            Console.WriteLine(Status());
        }
    }

    static void Run(string[] command)
    {
        // A command without an argument gets an empty string, which Number and int.Parse reject
        // with FormatException.
        string arg = command.Length > 1 ? command[1] : string.Empty;
        switch (command[0])
        {
            case "load":
                SceneManager.LoadScene(arg);
                break;
            case "wait":
                // Seconds become whole frames: 0.1 s gives 6 frames and 3.9 s gives 234; zero or a
                // negative time runs none.
                for (int i = (int)Math.Round(Number(arg) * 60); i > 0; i--)
                {
                    Engine.Frame(FrameLength);
                }
                break;
            case "press":
                // The key counts as held for this one frame only; Enum.Parse throws on a name that
                // KeyCode lacks.
                Engine.Frame(FrameLength, (KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "tap":
                // The tapped method runs at once, so a scene change it makes already shows in the
                // status that follows.
                if (!Engine.Tap(arg))
                {
                    Console.WriteLine("nothing to tap: " + arg);
                }
                break;
            case "turn":
                // Needs GamePlay to have been built, since level is null until then; the angle is
                // a turn about the vertical axis in degrees.
                level.cameraMain.transform.rotation = Quaternion.Euler(0, Number(arg), 0);
                break;
            case "net":
                Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "screen":
                // GoogleMobileAdBanner.height reads this: 400 gives a 32 px banner, 720 gives 50,
                // and the starting 1280 gives 90.
                Screen.height = int.Parse(arg);
                break;
            case "level":
                ChooseLevel(command);
                break;
            case "shoot":
                GameManager.Instance.Bullets--;
                break;
            case "headshot":
                GameManager.Instance.isHeadShot = true;
                break;
            case "kill":
                DamageManager enemy = new GameObject("Enemy").AddComponent<DamageManager>();
                // Damage equal to the full hit points takes them to 0, so DamageManager counts one
                // kill and destroys the enemy at once, with no frame needed.
                enemy.ApplyDamage(enemy.hitPoints);
                break;
            case "score":
                ScoreManager.AddScore(int.Parse(arg));
                break;
            case "walk":
                splineMove walker = new GameObject("Walker").AddComponent<splineMove>();
                // The mover starts at the origin and reaches its first waypoint at once. At speed
                // 1 it then takes the argument's value in seconds of scaled time before it raises
                // splineMove.onEndDelegate, so walk 0.5 ends after about 30 frames.
                walker.waypoints = new[] { new Vector3(0, 0, 0), new Vector3(Number(arg), 0, 0) };
                break;
            case "step":
                GameManager.Instance.tutorialStep = int.Parse(arg);
                break;
            case "banner":
                if (arg == "show")
                {
                    GameManager.Instance.ShowBanner();
                }
                else
                {
                    // Any argument other than show hides the banner.
                    ADManger.Hide();
                }
                break;
            default:
                Console.WriteLine("unknown command: " + command[0]);
                break;
        }
    }

    /// <summary>
    /// The selection screen's part: the level with only the goals named, or the tutorial.
    /// </summary>
    static void ChooseLevel(string[] command)
    {
        // A new Level, so every goal not named stays disabled at 0 and nothing carries over from
        // the previous choice.
        Level chosen = new Level();
        // Takes the tokens after the command word, drops tutorial and splits name=value: level
        // time=1 score=10 enables Time 1 and Score 10. A repeated goal keeps its last value.
        foreach (string[] goal in command.Skip(1).Where(g => g != "tutorial").Select(g => g.Split('=')))
        {
            // A token without = or with a non-number value throws here, before the assignments
            // below, so the current level and the tutorial flag keep their old values.
            int n = int.Parse(goal[1]);
            switch (goal[0])
            {
                case "time":
                    chosen.isEnableTime = true;
                    chosen.Time = n;
                    break;
                case "kill":
                    chosen.isEnableKilled = true;
                    chosen.Killed = n;
                    break;
                case "score":
                    chosen.isEnableScore = true;
                    chosen.Score = n;
                    break;
                case "escaped":
                    chosen.isEnableEscaped = true;
                    chosen.Escaped = n;
                    break;
                default:
                    throw new ArgumentException("unknown goal: " + goal[0]);
            }
        }
        // Tutorial mode is switched off unless the word appears in the command.
        GameManager.Instance.isToturial = command.Contains("tutorial");
        LevelManager.Instance.currentLevel = chosen;
    }

    static void BuildMainMenu()
    {
        // Find sees only active objects; a MainMusic kept from an earlier visit is reused, so
        // returning to the menu adds no second one.
        if (!GameObject.Find("MainMusic"))
        {
            // Kept objects are spared by LoadScene and get OnLevelWasLoaded after the next scene
            // is built.
            GameObject.DontDestroyOnLoad(new GameObject("MainMusic"));
        }
        new GameObject("Menu").AddComponent<MainMenu>();
    }

    static void BuildSelectionScene()
    {
        progressBar = new GameObject("missionLoadingProgressBar");
        progressBar.AddComponent<Slider>();
        new GameObject("Loading").AddComponent<LoadingScene>().missionLoadingProgressBar = progressBar;
    }

    /// <summary>
    /// Every inspector field of the level holds a new object of its type, named after the field.
    /// </summary>
    static void BuildGamePlay()
    {
        level = new GameObject("Level").AddComponent<CustomContoller>();
        MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");
        // GetFields returns public fields only; types that are neither GameObject nor Component,
        // such as the tutorialImage array, are set after the loop.
        foreach (FieldInfo field in typeof(CustomContoller).GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(level, new GameObject(field.Name));
            }
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
            {
                // The new object and its component both take the field's name, which Shown and the
                // playing list print.
                field.SetValue(level, addComponent.MakeGenericMethod(field.FieldType).Invoke(new GameObject(field.Name), null));
            }
        }
        // Five images, matching the indices 0 to 4 that Status checks.
        level.tutorialImage = Enumerable.Range(0, 5).Select(i => new GameObject("tutorialImage" + i)).ToArray();
        level.progressbarFront.AddComponent<Image>();
        new GameObject("Sounds");
        // Its Awake on the first frame sets Score to 0, so each GamePlay load counts from 0.
        // Frames walk objects in creation order, so the Level's Awake comes first.
        new GameObject("Score").AddComponent<ScoreManager>();
        // The weapon, which is not in this code, starts each level with a full magazine.
        GameManager.Instance.Bullets = 10;
    }

    static string Status()
    {
        string status = "scene=" + Engine.Scene;
        // The level's parts are reported only while the GamePlay objects exist.
        if (level)
        {
            status += " | time=" + level.timeText.text + " | mission=" + level.missionText.text + " | bullets=" + level.Bullets.text
                + " | dialogs=" + Shown(level.winDialog, level.loseDialog, level.pauseDialog)
                + " | headshot=" + (level.AcheivementText.gameObject.activeSelf ? "on" : "off")
                + " | tutorial=" + string.Join(",", Enumerable.Range(0, 5).Where(i => level.tutorialImage[i].activeSelf))
                + " | hud=" + Shown(level.shootButton, level.bulletText, level.tutorialPlay, level.tutorialSkip, level.dialog,
                    level.pauseButton, level.timerText, level.SpawnerParent, level.dummyTargetParent)
                + " | breath=" + Number(level.progressbarFront.GetComponent<Image>().fillAmount)
                + " | playing=" + string.Join(",", new[] { level.announcement, level.holdBreath, level.siran }.Where(a => a.isPlaying).Select(a => a.name));
        }
        if (progressBar)
        {
            // An inactive bar shows as off, an active one as its value, such as 0.9.
            status += " | slider=" + (progressBar.activeSelf ? Number(progressBar.GetComponent<Slider>().value) : "off");
        }
        // Missing PlayerPrefs keys read as 0, so currentLevel=0 and an empty unlocked list mean
        // nothing was stored yet.
        return status + " | timeScale=" + Number(Time.timeScale) + " | ADHight=" + ADManger.ADHight
            + " | currentLevel=" + PlayerPrefs.GetInt("currentLevel")
            + " unlocked=" + string.Join(",", Enumerable.Range(1, 20).Where(n => PlayerPrefs.GetInt("unlockLevel_" + n) == 1))
            + " | MainMusic=" + (GameObject.Find("MainMusic") ? "yes" : "no") + " Sounds=" + (GameObject.Find("Sounds") ? "yes" : "no");
    }

    static string Shown(params Component[] items)
    {
        return Shown(items.Select(c => c.gameObject).ToArray());
    }

    static string Shown(params GameObject[] items)
    {
        return string.Join(",", items.Where(g => g.activeSelf).Select(g => g.name));
    }

    static float Number(string text)
    {
        // Invariant culture makes 0.5 parse the same under any locale; bad text throws
        // FormatException, which Main reports.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static string Number(float value)
    {
        // At most two decimals and no trailing zeros: 0.25 prints 0.25, 1 prints 1, and 1/3 prints
        // 0.33.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// The main menu's script, as the game's menu would have it: it starts the ads.
/// </summary>
public class MainMenu : MonoBehaviour
{
    void Start()
    {
        // Runs on the first frame after MainMenu loads, not during the load.
        ADManger.inter.Init();
    }
}
