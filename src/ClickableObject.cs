/*
 * Gives every Renderer under this object a grey glow while mouseOver is set and the flowchart's
 * disableClicks flag is false, and clears the glow otherwise. Click sends clickMessage as a Fungus
 * message under the same flag.
 */
using UnityEngine;
using Fungus;

public class ClickableObject : MonoBehaviour
{
    public Flowchart flowchart;
    public string clickMessage;

    private bool mouseOver;

    Component[] children;

    // Start is called before the first frame update
    void Start()
    {
        children = GetComponentsInChildren(typeof(Renderer));

        foreach (Renderer child in children)
        {
            // Enabling the _EMISSION keyword lets the _EmissionColor writes in Update take effect,
            // and reading material gives each renderer its own material instance.
            child.material.EnableKeyword("_EMISSION");
            child.gameObject.AddComponent(typeof(ClickableChild));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mouseOver && !flowchart.GetBooleanVariable("disableClicks"))
        {
            foreach (Renderer child in children)
            {
                child.material.SetColor("_EmissionColor", new Color(0.25f, 0.25f, 0.25f));
            }
        }
        else
        {
            foreach (Renderer child in children)
            {
                child.material.SetColor("_EmissionColor", Color.clear);
            }
        }
    }

    public void SetMouseOver(bool b)
    {
        mouseOver = b;
    }

    public void Click()
    {
        // A null or empty clickMessage makes a click do nothing.
        if (!string.IsNullOrEmpty(clickMessage) && !flowchart.GetBooleanVariable("disableClicks"))
        {
            flowchart.SendFungusMessage(clickMessage);
        }
    }
}
