using UnityEngine;

public class RendrerPerformanceOptimization : MonoBehaviour
{
    MeshRenderer meshRendrer;
    SkinnedMeshRenderer skinMeshRendrer;
    Animator anim;
    void Awake()
    {
        // Only one renderer is tracked; a MeshRenderer wins if both are present.
        if (GetComponent<MeshRenderer>())
        {
            meshRendrer = GetComponent<MeshRenderer>();

        }
        else if (GetComponent<SkinnedMeshRenderer>())
        {
            skinMeshRendrer = GetComponent<SkinnedMeshRenderer>();
        }
        // The Animator may sit on a parent, so one hidden child can switch off the whole parent's
        // animation.
        if (GetComponentInParent<Animator>())
        {
            anim = GetComponentInParent<Animator>();
        }
    }

    /// <summary>
    /// Unity sends visibility callbacks only to objects with a renderer, so this component belongs
    /// beside one.
    /// </summary>
    void OnBecameVisible()
    {
        if (meshRendrer)
        {
            meshRendrer.enabled = true;
        }
        else if (skinMeshRendrer)
        {
            skinMeshRendrer.enabled = true;
        }

        if (anim)
        {
            anim.enabled = true;
        }
    }
    // The renderer stays enabled: Unity draws nothing off screen anyway, and a disabled renderer
    // would get no OnBecameVisible to bring it back.
    void OnBecameInvisible()
    {
        if (anim)
        {
            anim.enabled = false;
        }
    }
}
