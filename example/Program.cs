/*
 * Drives the game from standard input after Assets.Create, Scenes.Add and Engine.Start, in that
 * order, since Scenes.Add reads the saved LevelManager. Each non-empty line is split into words
 * and handed to Run. An unknown command, or a known one with wrong or unparsable arguments, prints
 * "?" with the line. quit or end of input ends the loop, and PlayerPrefs are saved afterwards.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: builds the assets and scenes, loads scene 0, then turns each typed
/// line into frames, touches, key presses, axes and clicks until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Assets.Create();
        Scenes.Add();
        Engine.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries lets extra spaces pass, so "frames   10" still gives two words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            if (!Run(words))
                Console.WriteLine("? " + line.Trim());
        }
        PlayerPrefs.Save();
    }

    static bool Run(string[] words)
    {
        switch (words[0])
        {
            // A count of 0 or less runs no frames but still counts as handled. "frames x" fails
            // the parse and falls through to the "?" reply.
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int n):
                for (int i = 0; i < n; i++)
                    Engine.Frame();
                return true;
            case "key":
                Input.PressAnyKey();
                return true;
            case "touch" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                Input.SetTouch(new Vector2(x, y));
                return true;
            case "release":
                Input.ReleaseTouch();
                return true;
            case "click" when words.Length == 2:
                Button button = Find<Button>(words[1]);
                // Find sees only active objects, so a button under a hidden panel reports as
                // missing until that panel is shown.
                if (button == null || !button.interactable)
                    Console.WriteLine("no active, interactable button " + words[1]);
                else
                    button.onClick.Invoke();
                return true;
            // Words after the field name are rejoined with single spaces; with none, the field is
            // emptied.
            case "type" when words.Length >= 2:
                InputField field = Find<InputField>(words[1]);
                if (field == null)
                    Console.WriteLine("no input field " + words[1]);
                else
                    field.text = string.Join(" ", words.Skip(2));
                return true;
            case "choose" when words.Length == 3 && int.TryParse(words[2], out int option):
                Dropdown dropdown = Find<Dropdown>(words[1]);
                if (dropdown == null)
                    Console.WriteLine("no dropdown " + words[1]);
                else
                    dropdown.value = option;
                return true;
            case "axis" when words.Length == 3 && float.TryParse(words[2], out float value):
                Input.SetAxis(words[1], value);
                return true;
            case "show":
                Show();
                return true;
        }
        return false;
    }

    static T Find<T>(string name) where T : MonoBehaviour
    {
        // Matches by object name and returns the first active component found, or null.
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
    }

    /// <summary>
    /// Every active UI element, one a line: its name and what it shows.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("-- " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (MonoBehaviour ui in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // The type checks run in order, so a Text prints as text before any other case is
            // tried. A dropdown value past its options prints an empty choice. A missing sprite
            // prints none. Fill below 1 adds a rounded percentage, so 0.456 prints 46%.
            if (ui is Text text)
                Console.WriteLine(ui.name + ": " + text.text.Replace("\n", " | "));
            else if (ui is InputField field)
                Console.WriteLine(ui.name + " [input]: " + field.text);
            else if (ui is Dropdown dropdown)
                Console.WriteLine(ui.name + " [dropdown]: " + (dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : ""));
            else if (ui is Button button)
                Console.WriteLine(ui.name + " [button]" + (button.interactable ? "" : " (off)"));
            else if (ui is Image image)
                Console.WriteLine(ui.name + " [image]: " + (image.sprite ? image.sprite.name : "none") + (image.fillAmount < 1 ? " " + Math.Round(image.fillAmount * 100) + "%" : ""));
        }
    }
}
