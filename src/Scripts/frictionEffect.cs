using UnityEngine;
using System.Collections;

public class frictionEffect : MonoBehaviour {

	/// <summary>
	/// How long the camera shakes, in seconds.
	/// </summary>
	public float shakeTime = 0.5f;
	/// <summary>
	/// How far the camera moves from where it was.
	/// </summary>
	public float shakeAmount = 0.3f;
	private float shakeLeft;
	private Vector3 restPosition;

	/// <summary>
	/// Shakes the camera for shakeTime, then puts it back where it was.
	/// </summary>
	public void shakeCameraEffect()
	{
		if(shakeLeft<=0)
		{
			restPosition = transform.localPosition;
		}
		shakeLeft = shakeTime;
	}

	void Update () {
		if(shakeLeft>0)
		{
			shakeLeft-=Time.deltaTime;
			if(shakeLeft>0)
			{
				transform.localPosition = restPosition+new Vector3(Random.Range(-shakeAmount,shakeAmount),Random.Range(-shakeAmount,shakeAmount),0);
			}else
			{
				transform.localPosition = restPosition;
			}
		}
	}
}
