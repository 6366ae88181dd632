/*
 * Runs the level's opening: this object and the police car move forward until translate.startGame
 * is true, a "start" trigger plays the camera clip and later hides the scene, and hitting a
 * barrier shows it with shake and sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class startManagerLevel7 : MonoBehaviour {

	public Image fadeoutImage;
	public GameObject lightPanel;
	public GameObject policeCar;
	public GameObject camera;
	public AnimationClip camStart;
	private float alphaValue=0.0f;
	public AudioClip hitSound;
	public frictionEffect camshake;
	public GameObject barrier;

	void Start () {
		Invoke("showLights",6.0f);
	}

	void showLights () {
		lightPanel.SetActive(true);
	}
	
	void Update () {
		if(translate.startGame==false)
		{
			// Scaled by frame time, so both objects move 10 units per second at any frame rate.
			gameObject.transform.Translate(10.0f*Time.deltaTime*Vector3.forward);
			policeCar.transform.Translate(10.0f*Time.deltaTime*Vector3.forward);
		}
	}

	void OnTriggerEnter (Collider col)
	{
		if(col.name.Contains("start"))
		{
			camera.animation.Play(camStart.name,PlayMode.StopAll);
			// The one-second delay lets the camera clip play before fadeOut hides it.
			Invoke("fadeOut",1.0f);
		}
	}

	void OnCollisionEnter (Collision col)
	{
		if(col.transform.name.Contains("barrier"))
		{
			barrier.SetActive(true);
			camshake.shakeCameraEffect();
			transform.audio.PlayOneShot(hitSound);
		}
	}

	void fadeOut( )
	{
		fadeoutImage.transform.parent.gameObject.SetActive(false);
		camera.SetActive(false);
		policeCar.SetActive(false);

	}

	IEnumerator fadingOut ()
	{
		// After a quarter second, fadeOut runs every 0.1 seconds with no end, and alphaValue grows
		// by 0.1 each pass.
		yield return new WaitForSeconds(0.25f);
		while(true)
		{
			alphaValue+=0.1f;
			fadeOut();
			yield return new WaitForSeconds(0.1f);
		}
	}
}
