/*
 * Star-rating prompt: clicking a star button shows that many filled stars, then half a second
 * later logs an analytics event, opens the store page, flags the game as rated and removes the
 * prompt.
 */
using UnityEngine;

public class RateUsContoller : MonoBehaviour {

    GameObject filledStarsPanel;
    GameObject emptyStarsPanel;
    // Use this for initialization
    void Start () {
        filledStarsPanel = GameObject.Find("FilledStars");
        emptyStarsPanel = GameObject.Find("EmptyStars");
    }
	
    // Update is called once per frame
    void Update () {
	
    }
    public void BtnOnClick(){
        var name = this.name;
        // The count comes from the last character of the clicked object's name, so "Star4" gives
        // 4; a non-digit gives -1 and both loops are skipped.
        var count = (int)char.GetNumericValue(name[name.Length-1]);

        // Stars are children named Image1 to ImageN; filled ones are shown and matching empty ones
        // hidden.
        for (int i = 1; i <= count; i++) {
            var starName = "Image"+i.ToString();
            filledStarsPanel.transform.FindChild (starName).gameObject.SetActive (true);
        }

        for (int i = 1; i <= count; i++) {
            var starName = "Image"+i.ToString();
            emptyStarsPanel.transform.FindChild (starName).gameObject.SetActive (false);
        }
        // RateUs runs 0.5 seconds later, keeping the lit stars on screen meanwhile.
        Invoke("RateUs",0.5f);
        Variables.neverRateUs = true;
    }
    void RateUs (){
        GAManager.Instance.LogDesignEvent("RateUS:Rate");
        // The build flag picks which store's app scheme is opened.
        if(UserPrefs.isAmazonBuild){
            Application.OpenURL("amzn://apps/android?p=com.brilaro.horse.racingleague");
        }else{
            Application.OpenURL("market://details?id=com.brilaro.horse.racingleague");
        }
        UserPrefs.isRatesUS = true;
        GameObject.Destroy(GameObject.FindWithTag("RateUs"));
    }
    void sendRateUsCall (){
        Debug.Log("sendRateUsCall");
        Application.OpenURL("market://details?id=com.brilaro.horse.racingleague");
    }
}
