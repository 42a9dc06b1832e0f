/*
 * Prepares a loading screen when it wakes: in levels 1 and 2 it hands its child images and texts
 * to FadeInOut, shows the ad image unless ads are ignored, hides the begin button and stops the
 * movement sounds, and the begin button switches GameManager to gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	
    private Image[] Images;
    private Text[] Text;
    public Image AdsImage;
    public GameObject loadingPanel;
    public GameObject beginBtn;

	private AsyncOperation loadingOperation;

	public AsyncOperation LoadingOperation
	{
		get { return loadingOperation; }
		set { loadingOperation = value; }
	}

	void Awake()
	{
        // Outside levels 1 and 2 the Images and Text arrays are never filled and stay null.
        if (Application.loadedLevel == 1 || Application.loadedLevel == 2)
        {
            Images = GetComponentsInChildren<Image>();
            Text = GetComponentsInChildren<Text>();
            FadeInOut.Instance.CrossFade(Text, Images, 0, 0);
            FadeInOut.Instance.CrossFade(Text, Images, 1, 0.01f);
        }
        if (UserPrefs.isIgnoreAds)
        {
            AdsImage.enabled = false;
        }
        else
        {
            AdsImage.enabled = true;
        }

        // Nothing in this class shows the button again.
        beginBtn.SetActive(false);
        SoundManager.Instance.stopRunSound();
        SoundManager.Instance.stopWalkSound();
        SoundManager.Instance.stopFastRunSound();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void onBeginBtnClick()
    {
        GameManager.Instance.ChangeState(GameManager.SoundState.NONE, GameManager.GameState.GAMEPLAY);
    }
}
