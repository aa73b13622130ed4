/*
 * Slides an object between an off position and an on position while fading its colour, using the
 * AnimateOn and AnimateOff coroutines. Non-text objects move along z and tint material.color; text
 * objects move along y and tint _TintColor. Start parks the object at the off end, fully
 * transparent. Update keeps the other axis tracking the current transform, so only the animated
 * axis is driven.
 */
using System.Collections;
using UnityEngine;

public class TransparencyManager : MonoBehaviour
{
	// Set wherther this is a text object or not    
	public bool isText;

	// Change color values in the inspector
	public Color offColour;
	public Color onColour;
    public Color[] textureColors = new Color[9];

	// Set animation positions
	public float offPositionZ = 1.0f;
	public float onPositionZ  = 1.0f;
	/// <summary>
	/// Set from _GLOBAL.animSpeed when the component is created; a value set in the inspector
	/// replaces it.
	/// </summary>
	public float timeToFinish = _GLOBAL.animSpeed;
	float colorTime = 0.3f;
	private Vector3 offPos;
	private Vector3 onPos;
	private float elapsedTime;

	void Start(){
		offPos = transform.position;
		onPos  = transform.position;

        // Update offPos & onPos to fit the form of a text object or not
        if (!isText)
        {
            offPos.z = offPositionZ;
            onPos.z  = onPositionZ;
        }
        else
        {
            offPos.y = offPositionZ;
            onPos.y  = onPositionZ;
        }
		
		// The colour fade takes half the move. With timeToFinish 0.6, it fades in over the first
		// 0.3 s of AnimateOn and out over the last 0.3 s of AnimateOff.
		colorTime = timeToFinish / 2;

		transform.position = offPos;
		
		// offColour takes the inspector's onColour before onColour is replaced below, so the off
		// state is that colour with zero alpha.
		offColour = onColour;
		offColour.a = 0;

        // Set colour based on whether its text or not and animate its color or tint
        if (isText)
        {
            // Text color fade in/out
            onColour            = _GLOBAL.color[0];
            // Color uses the 0 to 1 range, so 1 is fully opaque.
            onColour.a          = 1;

            GetComponent<Renderer>().material.SetColor("_TintColor", offColour);
        }
        else
        {
            // Animate sprite material setting its tint
            onColour = textureColors[_GLOBAL.colorNum];
            // _GLOBAL.colorNum must be a valid index into textureColors.
            GetComponent<Renderer>().material.color = offColour;
        }        
	}

    /// <summary>
    /// Copying the current y (or z for text) each frame stops the lerp from overriding movement on
    /// the axis it does not animate.
    /// </summary>
    void Update()
    {
        // Keep the unanimated axis at its current position
        if (!isText)
        {
            // Follow current Y position
            onPos.y  = transform.position.y;
            offPos.y = transform.position.y;
        }
        else
        {
            // Follow current Z position
            onPos.z  = transform.position.z;
            offPos.z = transform.position.z;
        }
    }

	IEnumerator AnimateOn()
	{

		elapsedTime = 0;
		
		while (elapsedTime < timeToFinish)
		{
            // Fade color in
            if (elapsedTime < colorTime)
            {
                if (!isText)
                {
                    // Applying SmoothStep twice eases harder than once: at a quarter of colorTime,
                    // 0.25 becomes 0.156 and then about 0.066.
                    GetComponent<Renderer>().material.color = Color.Lerp(offColour, onColour, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedTime / colorTime)));
                }
                else
                {
                    GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(offColour, onColour, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedTime / colorTime))));
                }
            }
            else
            {
                if (!isText)
                {
                    GetComponent<Renderer>().material.color = onColour;
                }
                else
                {
                    GetComponent<Renderer>().material.SetColor("_TintColor", onColour);
                }
            }
            
			transform.position = Vector3.Lerp(offPos, onPos, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedTime / timeToFinish)));
			// Time is added after the lerp, so the last frame stops short of 1. The assignments
			// after the loop snap to the end state.
			elapsedTime += Time.deltaTime;
			yield return 0f;	
		}

        GetComponent<Renderer>().material.color  = onColour;
        
		transform.position  = onPos;

	}

	IEnumerator AnimateOff()
	{
        elapsedTime = 0;
        // A separate counter that starts only once the colour phase begins, so the fade runs from
        // 0 to 1 across the second half.
        float elapsedColorTime = 0;

		while (elapsedTime < timeToFinish)
		{
			if (elapsedTime < colorTime)
			{
                if (!isText)
                {
                    GetComponent<Renderer>().material.color  = onColour;
                }
                else
				{
                        GetComponent<Renderer>().material.SetColor("_TintColor", onColour);
				}
            }
            else
            {
                if (!isText)
                {
                    GetComponent<Renderer>().material.color = Color.Lerp(onColour, offColour, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedColorTime / colorTime)));   
                }
                else
                {
                    GetComponent<Renderer>().material.SetColor("_TintColor", Color.Lerp(onColour, offColour, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedColorTime / colorTime))));
                }
                
                elapsedColorTime += Time.deltaTime;
            }
			
			transform.position = Vector3.Lerp(onPos, offPos, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, elapsedTime / timeToFinish)));
			elapsedTime += Time.deltaTime;
			yield return 0f;
		}

		transform.position = offPos;

        // Text objects also need _TintColor set, because they are faded through that property.
        GetComponent<Renderer>().material.color  = offColour;
        if (isText)
        {
            GetComponent<Renderer>().material.SetColor("_TintColor", offColour);
        }
    }

}
