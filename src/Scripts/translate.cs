using UnityEngine;
using System.Collections;

public class translate : MonoBehaviour {

	/// <summary>
	/// False until the race starts; the start of the level rolls the cars forward until then.
	/// </summary>
	public static bool startGame = false;
}
