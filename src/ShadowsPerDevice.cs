/*
 * Switches shadows on or off for the assigned casters, receivers and lights, using the device data
 * in StaticVariables. Awake caches the array lengths, then calls DisableShadows when shadows are
 * unsupported or system memory is under 1000 MB, and EnableShadows otherwise.
 */
using UnityEngine;

public class ShadowsPerDevice : MonoBehaviour
{
    public MeshRenderer[] ObjectsCastingShadows;
    public MeshRenderer[] ObjectsReciveingShadows;
    public Light[] Lights;
    /// <summary>
    /// These cached lengths are zero for an unassigned array, so the loops then run no iterations
    /// instead of touching a null array.
    /// </summary>
    int CastShadowsLength;
    int ReciveShadowsLength;
    int LightsLength;
    // Use this for initialization
    void Awake()
    {
        CastShadowsLength = ObjectsCastingShadows != null ? ObjectsCastingShadows.Length : 0;
        ReciveShadowsLength = ObjectsReciveingShadows != null ? ObjectsReciveingShadows.Length : 0;
        LightsLength = Lights != null ? Lights.Length : 0;
        // With shadows supported, 800 MB disables them and 1000 MB enables them.
        if (!StaticVariables.supportShadows || StaticVariables.SystemMemorySize < 1000)
        {
           DisableShadows();
        }
        else if (StaticVariables.supportShadows || StaticVariables.SystemMemorySize >= 1000)
        {
            EnableShadows();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void DisableShadows()
    {
        for (int i = 0; i < CastShadowsLength; i++)
        {

            ObjectsCastingShadows[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        for (int i = 0; i < ReciveShadowsLength; i++)
        {

            ObjectsReciveingShadows[i].receiveShadows = false;
        }
        for (int i = 0; i < LightsLength; i++)
        {

            Lights[i].shadows = LightShadows.None;
        }
    }

    /// <summary>
    /// Turns casting and receiving back on and gives each light hard shadows rather than soft ones.
    /// </summary>
    void EnableShadows()
    {
        for (int i = 0; i < CastShadowsLength; i++)
        {

            ObjectsCastingShadows[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        for (int i = 0; i < ReciveShadowsLength; i++)
        {

            ObjectsReciveingShadows[i].receiveShadows = true;
        }
        for (int i = 0; i < LightsLength; i++)
        {

            Lights[i].shadows = LightShadows.Hard;
        }
    }
}
