using UnityEngine;

/// <summary>
/// No analytics service is here: design events are written to the console.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		Debug.Log("Design event " + eventName);
	}
}
