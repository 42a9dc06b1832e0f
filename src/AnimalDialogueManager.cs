/*
 * A Unity MonoBehaviour with no fields; Start, Update and the public BtnOnClick method all have
 * empty bodies, so calling any of them does nothing.
 */
using UnityEngine;
using SampleClassLibrary;
using P31.Rest;
using System.Xml.Serialization;
using P31.Rest.Model;
using UnityEngine.UI;
using RestClient = P31.Rest.Implementation.RestClient;

public class AnimalDialogueManager : MonoBehaviour
{
    #region UnityOverrides
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    #endregion //UnityOverrides

    #region Publics
    public void BtnOnClick()
    {

    }
    #endregion //Publics

    #region Privates
    #endregion //Privates
}
