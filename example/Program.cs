// The example plays Unity's part for the game in src/: it hands the engine stand-in the build list,
// opens the menu, and runs the commands read from standard input, one a line (see the README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start()
    {
        // The invariant culture makes float.Parse read "1.5" as one and a half and makes printed
        // numbers use a dot, whatever the machine's locale. Under a comma-decimal locale, "axis
        // Vertical 0.5" would otherwise be misread.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Both must be set before LoadScene below, which asks for build index 0, the first entry
        // of Scenes.names ("Menu").
        Engine.scenes = Scenes.names;
        Engine.build = Scenes.Build;
        Application.identifier = "com.example.islandsurvival";
        Application.companyName = "Example Games";
        SceneManager.LoadScene(0);
    }

    /// <summary>The object named NAME or PARENT/NAME, an active one first.</summary>
    public static GameObject Find(string path)
    {
        // Only the last part is matched as the name and the first part as the parent. Some scenes
        // have several buttons with the same name, such as the three called Restart, and
        // "PauseMenu/Restart" picks one of them. OrderBy puts active objects first because false
        // sorts before true, and First throws when nothing matches, which Run reports.
        string[] names = path.Split('/');
        return Engine.objects.Where(o => o.name == names.Last() && (names.Length == 1 || o.transform.parent?.name == names[0]))
            .OrderBy(o => !o.activeInHierarchy).First();
    }

    public static void Run(string line)
    {
        // The line is split on single spaces, and every word after the command is joined back into
        // name, so names such as "Mission 3" or "Main Camera" still match.
        string[] words = line.Trim().Split(' ');
        string name = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "frames":
                    // "frames 30" runs thirty engine frames but stops early once Engine.quit is
                    // set.
                    for (int i = int.Parse(name); i > 0 && !Engine.quit; i--)
                        Engine.Frame();
                    break;
                case "click":
                    Button button = Find(name).GetComponent<Button>();
                    // A click on a hidden or non-interactable button is dropped without a message.
                    if (button.gameObject.activeInHierarchy && button.interactable)
                        button.onClick.Invoke();
                    break;
                case "press":
                    // The stub's NextFrame moves pressed into down, so a pressed button reads as
                    // down for one frame only.
                    CrossPlatformInputManager.pressed.Add(name);
                    break;
                case "key":
                    Input.held.Add(Enum.Parse<KeyCode>(name));
                    break;
                case "axis":
                    // "axis Vertical 1" sets words[1] to words[2], and the value stays until it is
                    // set again.
                    CrossPlatformInputManager.axes[words[1]] = float.Parse(words[2]);
                    break;
                case "move":
                    // The last three words are the coordinates and the words between them and the
                    // command are the name. For "move Deer1 5 0 2", Take(5 - 4) keeps "Deer1" and
                    // at becomes {5, 0, 2}.
                    float[] at = words.Skip(words.Length - 3).Select(float.Parse).ToArray();
                    Find(string.Join(" ", words.Skip(1).Take(words.Length - 4))).transform.position = new Vector3(at[0], at[1], at[2]);
                    break;
                case "enter":
                    // The object is sent OnTriggerEnter with the player's collider, so it acts as
                    // if the player walked into it.
                    Find(name).SendMessage("OnTriggerEnter", GameObject.FindWithTag("Player").GetComponent<Collider>());
                    break;
                case "hit":
                    GameObject axe = Find("AxeCollider");
                    // A hit counts only while AxeCollider is active, and it arrives as a collision
                    // from that collider.
                    if (axe.activeInHierarchy)
                        Find(name).SendMessage("OnCollisionEnter", new Collision { collider = axe.GetComponent<Collider>() });
                    break;
                case "look":
                    Camera.main.transform.LookAt(Find(name).transform);
                    break;
                case "event":
                    GameObject.FindWithTag("Player").SendMessage(name);
                    break;
                case "show":
                    Console.WriteLine(Show(Find(name)));
                    break;
                case "get":
                    // The last word is "Type.Member", for example "get Player
                    // PlayerBehaviour.available", and the words before it name the object.
                    Console.WriteLine(Get(Find(string.Join(" ", words.Skip(1).Take(words.Length - 2))), words.Last().Split('.')));
                    break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.values)
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                case "load":
                    SceneManager.LoadScene(int.Parse(name));
                    break;
                // A blank line splits into one empty word and does nothing.
                case "":
                    break;
                default:
                    throw new FormatException("no such command");
            }
        }
        catch (Exception e)
        {
            // Every failure, whether a parse error, a missing object or an unknown command, is
            // printed here, and Main goes on to the next line.
            Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
        }
    }

    static string Show(GameObject go)
    {
        // Each part is added only if the object has that component, so the result is one line per
        // object.
        string shown = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive");
        Text text = go.GetComponent<Text>();
        Slider slider = go.GetComponent<Slider>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text)
            shown += ", text: " + text.text;
        if (slider)
            shown += ", value: " + slider.value;
        if (image)
            shown += ", colour: " + image.color + ", sprite: " + image.sprite;
        if (button)
            shown += ", interactable: " + button.interactable;
        return shown;
    }

    static object Get(GameObject go, string[] typeMember)
    {
        // The type is matched by its simple class name, with no namespace. The member may be
        // public or private, instance or static, and the first of any overloads is taken. A method
        // name makes the PropertyInfo cast throw.
        Component c = go.components.First(k => k.GetType().Name == typeMember[0]);
        MemberInfo member = c.GetType().GetMember(typeMember[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)[0];
        object value = member is FieldInfo field ? field.GetValue(c) : ((PropertyInfo)member).GetValue(c);
        // A collection prints as its count, so Objectives.ropes shows 3. A null value prints as
        // "null".
        return value is ICollection items ? items.Count : value ?? "null";
    }
}
