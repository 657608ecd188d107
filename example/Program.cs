// The start: does the host's part of Unity. Builds the scenes, loads the main menu and plays the player's commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;

GameScenes.Register();
Host.Load(Scenes.MENU);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    var rest = words.Length > 1 ? words[1] : "";
    switch (words.FirstOrDefault())
    {
        case "click":
            if (!Host.Click(rest))
            {
                Console.WriteLine($"no button to click named {rest}");
            }
            break;
        case "key":
            Host.Key(Enum.Parse<KeyCode>(rest, true));
            break;
        case "touch":
            var xy = rest.Split(' ').Select(float.Parse).ToArray();
            Host.Touch(xy[0], xy[1]);
            break;
        case "wait":
            Host.Run(float.Parse(rest));
            break;
        case "ad":
            Host.nextAd = Enum.Parse<ShowResult>(rest, true);
            break;
        case "show":
            Console.WriteLine($"scene {Host.scene}, time scale {Time.timeScale}, volume {AudioListener.volume}");
            foreach (var o in Host.objects.Where(o => o.activeInHierarchy))
            {
                var text = o.GetComponent<Text>();
                var slider = o.GetComponent<Slider>();
                var button = o.GetComponent<Button>();
                var animator = o.GetComponent<Animator>();
                Console.WriteLine($"  {o.name} {o.transform.position}" + (text ? $" \"{text.text}\"" : "") + (slider ? $" slider {slider.value}" : "")
                    + (button && !button.interactable ? " (not live)" : "") + (animator && animator.GetBool("blink") ? " (blinking)" : ""));
            }
            Console.WriteLine("prefs: " + string.Join(", ", typeof(PlayerPrefsCons).GetFields().Select(f => (string)f.GetValue(null)).Select(k => $"{k}={PlayerPrefs.GetInt(k)}")));
            break;
        default:
            Console.WriteLine("commands: click NAME, key W|S|F, touch X Y, wait SECONDS, ad finished|skipped|failed, show");
            break;
    }
}
