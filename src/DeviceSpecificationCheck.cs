/*
 * Records system memory, graphics memory and shadow support into StaticVariables once per run,
 * then picks quality level 0 or 1 from system memory; ShadowsPerDevice reads these values in its
 * Awake.
 */
using UnityEngine;

public class DeviceSpecificationCheck : MonoBehaviour
{
    int memorySize;

    // Use this for initialization
    void Start()
    {
        // The static flag set below keeps this from running again when a later scene loads another
        // copy.
        if (!StaticVariables.onlyOnce)
        {
            memorySize = 1024;
            StaticVariables.SystemMemorySize = SystemInfo.systemMemorySize;
            StaticVariables.videoGraphicsMemorySize = SystemInfo.graphicsMemorySize;
            StaticVariables.supportShadows = SystemInfo.supportsShadows;
            // 1024 MB gives level 0 and 2048 MB gives level 1, so the boundary value counts as low
            // memory.
            if (StaticVariables.SystemMemorySize <= memorySize)
            {
                QualitySettings.SetQualityLevel(0, true);
            }
            else
            {
                QualitySettings.SetQualityLevel(1, true);
            }

            StaticVariables.onlyOnce = true;
        }

    }
}
