/*
 * Process-wide device data and run-once flag, written by DeviceSpecificationCheck and read by
 * ShadowsPerDevice.
 */
using UnityEngine;

public class StaticVariables
{
    public static  int SystemMemorySize ;
    public static int videoGraphicsMemorySize ;
    public static bool supportShadows ;
    public static bool onlyOnce ;
}
