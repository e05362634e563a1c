/*
 * Runs the game from the console: it registers the scenes, loads Menu, and for each line of
 * standard input turns the space-separated words into input for one frame. It then runs that frame
 * and prints the frame's state and the text of every active Text, TextMeshProUGUI and Toggle.
 * PlayerLoop.Frame clears Input at its end, so each line's keys and axes last exactly one frame.
 * The loop stops at end of input or once Application.Quit has been called.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The host: loads "Menu", then reads a line of input a frame, runs the frame and prints what a
// player would see. The words of a line are in the README.
Scenes.Register();
PlayerLoop.Load("Menu");
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    bool gizmos = false;
    // Looked up again for every line because a load replaces the scene; while Main is loaded it is
    // null, and click and toggle words then do nothing.
    Menu menu = Scenes.Find("Menu")?.GetComponent<Menu>();
    foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] pair = word.Split('=');
        switch (pair[0])
        {
            // The project's input settings.
            case "W": Input.axes["Vertical"] = 1; break;
            case "S": Input.axes["Vertical"] = -1; break;
            case "A": Input.axes["Horizontal"] = -1; break;
            case "D": Input.axes["Horizontal"] = 1; break;
            case "Shift": Input.buttons.Add("Run"); break;
            case "mouse":
                // For example mouse=1.5,-2 gives Mouse X 1.5 and Mouse Y -2; the invariant culture
                // keeps the dot as the decimal separator.
                float[] delta = pair[1].Split(',').Select(d => float.Parse(d, CultureInfo.InvariantCulture)).ToArray();
                Input.axes["Mouse X"] = delta[0];
                Input.axes["Mouse Y"] = delta[1];
                break;
            case "M": case "Q": case "I": case "P": Input.keys.Add(Enum.Parse<KeyCode>(word)); break;
            // The Menu scene's buttons and toggle.
            case "click" when pair[1] == "Play": menu?.Play(); break;
            case "click" when pair[1] == "Cancel": menu?.Stop(); break;
            case "click" when pair[1] == "MainMenu": menu?.MainMenu(); break;
            case "toggle": menu?.nomsterToggle.GetComponent<Toggle>().isOn ^= true; break;
            case "gizmos": gizmos = true; break;
            default: Console.WriteLine($"unknown input: {word}"); break;
        }
    }
    PlayerLoop.Frame();
    Console.WriteLine($"frame {PlayerLoop.frame}  scene {PlayerLoop.sceneName}  timeScale {Time.timeScale}  cursor {Cursor.lockState}");
    foreach (GameObject shown in PlayerLoop.scene.Where(o => o.activeInHierarchy))
    {
        foreach (Component component in shown.components)
        {
            string text = component switch { Text t => t.text, TextMeshProUGUI t => t.text, Toggle t => t.isOn ? "on" : "off", _ => null };
            if (text != null)
            {
                Console.WriteLine($"{shown.name}: {text}");
            }
        }
    }
    if (gizmos)
    {
        PlayerLoop.DrawGizmos();
        Gizmos.drawn.ForEach(Console.WriteLine);
        Gizmos.drawn.Clear();
    }
}
