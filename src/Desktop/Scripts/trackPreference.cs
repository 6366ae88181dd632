using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class trackPreference : MonoBehaviour {

	/// <summary>
	/// The track's picture once it is purchased.
	/// </summary>
	public Sprite unlockedTexture;
	/// <summary>
	/// The track's picture while it is locked.
	/// </summary>
	public Sprite lockedTexture;

	/// <summary>
	/// Shows the unlocked picture on this track button when "<name>Purchased" is "true", the locked one otherwise.
	/// </summary>
	public void checkTexture()
	{
		if(PlayerPrefs.GetString(gameObject.name+"Purchased").Equals("true"))
		{
			GetComponent<Image>().sprite = unlockedTexture;
		}else
		{
			GetComponent<Image>().sprite = lockedTexture;
		}
	}
}
