using UnityEngine;

/// <summary>
/// Reads a swipe from press to release; a long enough upward swipe within the sideways variance
/// jumps.
/// </summary>
public class SwipeController : MonoBehaviour
{
	SwipeHelper swipeHelper;
	Vector3 firstPressPos;

	void Start()
	{
		swipeHelper = GetComponent<SwipeHelper>();
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			firstPressPos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			Vector3 swipe = Input.mousePosition - firstPressPos;
			if (swipe.y > swipeHelper.MinSwipeDistance && Mathf.Abs(swipe.x) < swipeHelper.SwipeAllowedVariance)
			{
				swipeHelper.SwipeUpCode();
			}
		}
	}
}
