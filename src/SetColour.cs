/*
 * Applies palette colours from _GLOBAL.color in Awake, before other scripts' Start reads them.
 * Objects tagged "Text" get their font material tinted, and all others get _Color, _ShadowColor
 * and MainColor set on their renderer.
 */
using UnityEngine;

public class SetColour : MonoBehaviour 
{
    public int colorNum;
    public int shadowColorNum = 1;

	void Awake () 
    {
        // Change color in Awake() so other scripts can access theyre own colors in Start();
        if (this.gameObject.tag != "Text")
        {
            ChangeColor();
        }
        else
        {
            ChangeTextColor();
        }
	}

    void ChangeColor () 
    {
        GetComponent<Renderer>().material.SetColor("_Color", _GLOBAL.color[colorNum]);
        GetComponent<Renderer>().material.SetColor("_ShadowColor", _GLOBAL.color[shadowColorNum]);
        GetComponent<Renderer>().material.SetColor("MainColor", _GLOBAL.color[colorNum]);
	}

    void ChangeTextColor()
    {
        GetComponent<TextMesh>().font.material.color = _GLOBAL.color[colorNum];
    }
}
