// The start plays the engine's part: it builds the clock scene that a scene file would hold, wires the
// scripts' [SerializeField] fields as the engine does, starts the loop and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the clock scene in code, fills the scripts' [SerializeField] fields, starts them, and
/// then turns typed commands into engine input and the scene's state into one line of text. The
/// constructor's order matters: Engine.NewScene clears the engine's static state first, objects and
/// colliders come next, fields are filled after that, and Engine.Start runs last so Awake and Start
/// already see their fields. Objects is the shared lookup: the wiring reads it by field name, Run
/// finds click targets in it, and Screen reads anchors, hands and walls from it.
/// </summary>
public class ClockScene
{
    /// <summary>The anchors under which the question's hour, minute, second and sign are shown.</summary>
    public static readonly string[] Anchors = { "Q_hour_Text_Pos", "Q_minute_Text_Pos", "Q_second_Text_Pos", "Q_plus_minus_Text_Pos" };

    /// <summary>
    /// Only these objects get a position and a collider, so they are the only ones a click can hit.
    /// </summary>
    private static readonly string[] Buttons =
        { "AM_PM_Button", "hour_Hand_Button", "minute_Hand_Button", "second_Hand_Button", "Answer_Button" };

    /// <summary>The scene's objects by name; the prefabs by the name of the field that takes them.</summary>
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

    /// <summary>
    /// Each script type must appear exactly once, because the wiring and Script&lt;T&gt; both pick
    /// with Single, which throws on none or on two.
    /// </summary>
    public readonly MonoBehaviour[] Scripts =
    {
        new Question_Generator(), new Times_Button_Contoroller(), new TimesHand_Set_Controller(), new Ans_Judgement_Director()
    };

    public ClockScene()
    {
        // This clears colliders, pending invokes and the quit flag left by any earlier scene, so
        // it must run before the BoxColliders below register themselves. A second ClockScene, as
        // each test makes, therefore starts fresh.
        Engine.NewScene();
        foreach (string name in new[] { "hour_Hand", "minute_Hand", "second_Hand", "Canvas", "Button_Wall", "Time_Wall" }.Concat(Anchors))
        {
            Objects[name] = new GameObject(name);
        }
        for (int i = 0; i < Buttons.Length; i++)
        {
            var button = Objects[Buttons[i]] = new GameObject(Buttons[i]);
            // Button i sits at x = 100(i+1), y = 100; for example, hour_Hand_Button at index 1
            // sits at (200, 100). Boxes 80 wide leave 20-unit gaps, so one click hits at most one
            // button.
            button.transform.localPosition = new Vector3(100 * (i + 1), 100, 0);
            // The collider adds itself to Physics, so keeping no reference to it is enough.
            new BoxCollider(button, new Vector3(80, 80, 1));
        }
        foreach (string name in new[] { "hint_Button", "hint_Panel" })
        {
            Objects[name] = new GameObject(name);
            // hint_Button becomes Canvas's child 0 and hint_Panel its child 1, in this order.
            Objects[name].transform.parent = Objects["Canvas"].transform;
        }
        for (int i = 1; i <= 12; i++)
        {
            // Each prefab is keyed Q_time_N but named only by its digit, which is the name Screen
            // prints once a copy sits under an anchor.
            Objects["Q_time_" + i] = new GameObject(i.ToString());
        }
        Objects["Q_plus"] = new GameObject("+");
        Objects["Q_minus"] = new GameObject("-");

        foreach (MonoBehaviour script in Scripts)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                // Only private instance fields marked SerializeField are set. A GameObject field
                // takes the object keyed by its own name and throws if there is no such key. Any
                // other field type must match exactly one script's type.
                if (field.IsDefined(typeof(SerializeField)))
                {
                    field.SetValue(script, field.FieldType == typeof(GameObject)
                        ? Objects[field.Name]
                        : Scripts.Single(other => other.GetType() == field.FieldType));
                }
            }
        }
        Engine.Start(Scripts);
    }

    public T Script<T>() where T : MonoBehaviour => Scripts.OfType<T>().Single();

    /// <summary>Carries out one typed command; false when it is not known.</summary>
    public bool Run(string command)
    {
        string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The key name must match a KeyCode member exactly, so "return" is unknown. The key is
        // down for the single Step that follows.
        if (words.Length == 1 && Enum.GetNames<KeyCode>().Contains(words[0]))
        {
            Engine.Press(Enum.Parse<KeyCode>(words[0]));
            Engine.Step();
        }
        else if (words.Length == 2 && words[0] == "click" && Objects.TryGetValue(words[1], out GameObject target))
        {
            // The Camera maps a screen point straight to x and y, so clicking at a button's
            // localPosition aims at its box centre. An object without a collider gives a miss.
            Engine.Click(target.transform.localPosition);
            Engine.Step();
        }
        else if (words.Length == 1 && words[0] == "hint")
        {
            // Calls the handler directly, with no frame run, as a UI button event would.
            Script<Times_Button_Contoroller>().Hint_ButtonDown();
        }
        else if (words.Length == 2 && words[0] == "wait"
                 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
        {
            // Seconds become fixed steps: "wait 1" gives 1 / 0.02 = 50 steps. The loop stops early
            // once the game quits. Anything under 0.01 gives zero steps and still counts as known.
            for (long step = (long)Math.Round(seconds / Engine.FixedDeltaTime); step > 0 && Engine.Running; step--)
            {
                Engine.Step();
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>One line of what the screen shows.</summary>
    public string Screen()
    {
        // For each anchor, this joins the names of its children with commas, then joins the
        // anchors with spaces. An anchor with no child gives an empty entry.
        string question = string.Join(" ", Anchors.Select(name => Objects[name].transform)
            .Select(anchor => string.Join(",", Enumerable.Range(0, anchor.childCount).Select(i => anchor.GetChild(i).gameObject.name))));
        Quaternion amPm = Objects["AM_PM_Button"].transform.localRotation;
        // For a rotation about x alone, 2·atan2(x, w) gives its angle; for a half turn, x = ±1 and
        // w = 0 give ±180, which Round turns into 180.
        return $"question {question} | hands {Angle("hour_Hand", 2)} {Angle("minute_Hand", 2)} {Angle("second_Hand", 2)}"
            + $" | am_pm {Round(2 * Math.Atan2(amPm.x, amPm.w) * 180 / Math.PI)}"
            + $" | hint {(Objects["hint_Panel"].activeSelf ? "shown" : "hidden")}"
            + $" | walls {Angle("Time_Wall", 1)} {Angle("Button_Wall", 1)}";
    }

    private string Angle(string name, int axis)
    {
        Vector3 angles = Objects[name].transform.rotation.eulerAngles;
        // Axis 1 reads y, as the walls turn; any other value reads z, as the hands turn.
        return Round(axis == 1 ? angles.y : angles.z);
    }

    /// <summary>
    /// Folds into 0 to 359: −30 gives −30 % 360 = −30, then +360 = 330, then % 360 = 330; 359.6
    /// rounds to 360 and folds to 0.
    /// </summary>
    private static string Round(double degrees) => ((Math.Round(degrees) % 360 + 360) % 360).ToString(CultureInfo.InvariantCulture);
}
