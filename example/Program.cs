// Stands in for the Unity player window: plays the scenes from typed lines.
// A button's name clicks it; "wait S" lets S seconds of game time pass.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene("menu");
PlayerLoop.Frame();
// The first pass has an empty line, so the state prints once before any input; end of input ends
// the loop.
for (string line = ""; line != null; line = Console.ReadLine()?.Trim())
{
    if (line.StartsWith("wait "))
    {
        PlayerLoop.Run(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
    }
    else if (line != "")
    {
        Scenes.Click(line);
    }
    Console.WriteLine("> " + GameObject.Find("phaseText")?.GetComponent<Text>().text + " | " + string.Join(" ", Scenes.Clickable().Select(b => b.gameObject.name)));
}
