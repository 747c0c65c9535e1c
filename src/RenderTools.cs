/*
 * Recolours, shows or hides every renderer found under this object, searching the hierarchy again
 * on each call.
 */
using UnityEngine;

/// <summary>
/// Acts on every renderer of this object and its children.
/// </summary>
public class RenderTools : MonoBehaviour {

    public void RandomColorChildren()
    {
        SetColor(new Color(Random.value, Random.value, Random.value));
    }

    public void GoGreen()
    {
        SetColor(Color.green);
    }

    public void DisableRenderers()
    {
        SetEnabled(false);
    }

    public void EnableRenderers()
    {
        SetEnabled(true);
    }

    void SetColor(Color color)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            // Reading material gives this renderer its own material instance, so recolouring it
            // leaves other users of a shared material unchanged.
            r.material.color = color;
        }
    }

    void SetEnabled(bool value)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.enabled = value;
        }
    }
}
