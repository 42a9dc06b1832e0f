using UnityEngine;

/// <summary>
/// Stands in for the app store's billing service, which is not here: every purchase goes unpaid,
/// unless a test's own call sets paid.
/// </summary>
public static class Billing
{
	internal static bool paid;

	public static bool Purchase(string productId)
	{
		Debug.Log("Billing " + productId + (paid ? " paid" : " unpaid"));
		return paid;
	}
}
