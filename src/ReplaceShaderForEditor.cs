/*
 * Every frame, looks up the shader of every material on this object and its children by name with
 * Shader.Find. When the found shader is a different object from the one assigned, it replaces it.
 */
using UnityEngine;

public class ReplaceShaderForEditor : MonoBehaviour
{
    void Update()
    {
        Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();

        foreach(Renderer r in renderers)
        {
            if (r == null) continue;
            if (r.materials == null) continue;

            foreach (Material m in r.materials)
            {
                if (m == null) continue;
                if (m.shader == null) continue;
                Shader s = Shader.Find(m.shader.name);
                if (s != null)
                {
                    if (m.shader != s)
                    {
                        m.shader = s;
                    }
                }
            }
        }
    }
}
