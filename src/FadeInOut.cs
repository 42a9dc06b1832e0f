/*
 * Fades every given text and image to one alpha over one duration, ignoring time scale.
 */
using UnityEngine.UI;

public class FadeInOut : SingeltonBase<FadeInOut>
{
	public void CrossFade(Text[] texts, Image[] images, float alpha, float duration)
	{
		foreach (Text text in texts)
		{
			text.CrossFadeAlpha(alpha, duration, true);
		}
		foreach (Image image in images)
		{
			image.CrossFadeAlpha(alpha, duration, true);
		}
	}
}
