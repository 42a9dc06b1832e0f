/*
 * Singleton giving scripts the player object and the wrong-way image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Refrences : SingeltonBase<Refrences>
{
	public Image WrongWayImage;
	public GameObject Player;
}
