/*
 * A Unity MonoBehaviour whose only method, Update, has an empty body; the component keeps no
 * fields and has no effect when attached.
 */
using UnityEngine;
using SampleClassLibrary;
using P31.Rest;
using System.Xml.Serialization;
using P31.Rest.Model;
using UnityEngine.UI;
using RestClient = P31.Rest.Implementation.RestClient;

public class LocationServiceListner : MonoBehaviour
{
    #region UnityOverrides
    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion //UnityOverrides

    #region Privates
    #endregion //Privates
}
