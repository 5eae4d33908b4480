using UnityEngine;

// Hands the mouse messages that a part of the model gets on to its ClickableObject.
public class ClickableChild : MonoBehaviour
{
    void OnMouseEnter()
    {
        GetComponentInParent<ClickableObject>().SetMouseOver(true);
    }

    void OnMouseExit()
    {
        GetComponentInParent<ClickableObject>().SetMouseOver(false);
    }

    void OnMouseDown()
    {
        GetComponentInParent<ClickableObject>().Click();
    }
}
