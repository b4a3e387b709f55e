/*
 * Registers and loads the scene, then reads input lines until the input ends. Each line is split
 * on spaces and sent to Engine.Tap, Engine.Slide or Wait; Wait steps frames at 60 per second and
 * prints a status line once per simulated second.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// Does the engine's part: loads GameScene, then reads taps, slides and waits from standard input and
// prints what the screen would show.
SceneManager.Register("GameScene", GameScene.Build);
SceneManager.LoadScene("GameScene");
System.Console.WriteLine("GameScene loaded; type: tap NAME | slide NAME VALUE | wait SECONDS");

string line;
while ((line = System.Console.ReadLine()) != null)
{
    var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    float number = 0f;
    // Only the last word is parsed, with the invariant culture, so "wait 1.5" reads 1.5 in any
    // locale; number stays 0 when parsing fails.
    bool hasNumber = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    if (words.Length == 2 && words[0] == "tap")
        System.Console.WriteLine(Engine.Tap(words[1]) ? $"tapped {words[1]}" : $"{words[1]} cannot be tapped now");
    else if (words.Length == 3 && words[0] == "slide" && hasNumber)
        System.Console.WriteLine(Engine.Slide(words[1], number) ? $"slid {words[1]} to {number}" : $"{words[1]} cannot be moved now");
    else if (words.Length == 2 && words[0] == "wait" && hasNumber)
        Wait(number);
    else if (words.Length > 0)
        System.Console.WriteLine($"cannot read: {line}");
}

static void Wait(float seconds)
{
    // The frame count is rounded: "wait 1.5" runs 90 frames, while "wait 0.005" rounds to 0 and
    // runs none.
    for (int frame = 1; frame <= (int)System.Math.Round(seconds * 60f); frame++)
    {
        Engine.Frame(1f / 60f);
        // A line is printed only on every 60th frame of this call, so "wait 1.5" prints once and
        // "wait 0.5" prints nothing; the count restarts with each wait.
        if (frame % 60 != 0)
            continue;
        // The objects are looked up again for every line because a scene load replaces them.
        var playersManager = Object.FindObjectOfType<PlayersManager>();
        var playerSpeedManager = Object.FindObjectOfType<PlayerSpeedManager>();
        var music = Object.FindObjectOfType<MusicManager>().audioSource;
        System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "t={0:F0}s distance={1:F1} speed={2:F2} music={3} pitch={4:F2} mode={5} score light={6:F1} shadow={7:F1}{8}",
            Time.time, playerSpeedManager.transform.position.x, playerSpeedManager.movingSpeed, music.isPlaying ? music.clip.name : "none",
            music.pitch, PlayerPrefs.GetInt("GameModes"), playersManager.playerLight.thisPlayerScore,
            playersManager.playerShadow.thisPlayerScore, Object.FindObjectOfType<GameManager>().isGameOver ? " GAME OVER" : ""));
    }
}
