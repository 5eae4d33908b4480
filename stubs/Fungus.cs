// A plain stand-in for Fungus: flowcharts log their messages and run no blocks.
using UnityEngine;

namespace Fungus;

public class Flowchart : MonoBehaviour
{
    Dictionary<string, bool> booleans = new();
    public List<string> messages = new();

    public bool GetBooleanVariable(string name) => booleans.GetValueOrDefault(name);
    /// <summary>
    /// Adds unknown names; Fungus instead logs a warning and sets nothing.
    /// </summary>
    public void SetBooleanVariable(string name, bool value) => booleans[name] = value;
    public void SendFungusMessage(string message) => messages.Add(message);

    public string SubstituteVariables(string text) =>
        booleans.Aggregate(text, (t, v) => t.Replace("{$" + v.Key + "}", v.Value.ToString()));
}

public static class SetSaveProfile
{
    public static string SaveProfile = "";
}
