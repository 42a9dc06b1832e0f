using UnityEngine;
using System.Collections.Generic;

public class LevelsDataManager : MonoBehaviour
{
	// The coat indices that the racers took.
	public List<int> AINPCTextureCounter = new List<int>();
}
