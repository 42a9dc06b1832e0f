/*
 * Singleton that holds one black Image wired in the scene.
 */
using UnityEngine.UI;

public class LevelsPreviewManager : SingeltonBase<LevelsPreviewManager>
{
	public Image BlackImage;
}
