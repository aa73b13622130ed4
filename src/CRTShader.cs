/*
 * Post-processing effect that blits the camera image through a material built from the assigned
 * shader. Each frame it passes the ChromaticAbberation value to the shader as _AberrationOffset.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class CRTShader : MonoBehaviour
{
    #region Variables
    
    public Shader shader;
	public float ChromaticAbberation = 1.0f;
	Material _material;

    #endregion
    #region Properties

    protected Material material
    {
        get
        {
            // Created on first use and hidden so it is neither shown nor saved with the scene.
            // OnDisable destroys it, and the next access builds a new one.
            if (_material == null)
            {
                _material = new Material(shader);
                _material.hideFlags = HideFlags.HideAndDontSave;
            }
            
            return _material;
        }
    }

    #endregion
    #region MonoBehaviour functions

    void OnRenderImage(RenderTexture source,RenderTexture destination)
    {
        if (shader == null)
        {
            return;
        }
        
        var mat = material;

		material.SetFloat("_AberrationOffset",ChromaticAbberation);
        Graphics.Blit(source, destination, mat);
    }

    void OnDisable ()
    {
        if (_material)
        {
            DestroyImmediate(_material);
        }
    }

    #endregion
}
