using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start of level 7 as its Unity scene: the player's car holding startManagerLevel7, the police car, the
/// cameras, the panels, a "start" trigger and a "barrier" obstacle.
/// </summary>
public class Level7Scene : Scene
{
	public startManagerLevel7 script;

	public Level7Scene()
	{
		GameObject player = Make("playerCar", null);
		player.AddComponent<AudioSource>();
		script = player.AddComponent<startManagerLevel7>();
		script.policeCar = Make("policeCar", null);
		script.camera = Animated("introCamera", null);
		script.camStart = Clip("camStart", 1);
		script.camshake = Make<frictionEffect>("mainCamera", null);
		script.camshake.transform.localPosition = new Vector3(0, 5, -10);
		script.fadeoutImage = Make<Image>("fadeImage", Make("fadePanel", null));
		script.fadeoutImage.sprite = new Sprite { name = "fade" };
		script.lightPanel = Make("lightPanel", null, false);
		script.barrier = Make("brokenBarrier", null, false);
		script.hitSound = new AudioClip { name = "hit" };
		Make<Collider>("start", null);
		Make<Collider>("barrier", null);
	}

	/// <summary>
	/// Adds "trigger NAME" and "hit NAME": the player's car enters that trigger, or collides with that object.
	/// </summary>
	protected override bool Do(string verb, string name)
	{
		if(verb == "trigger")
		{
			script.gameObject.SendMessage("OnTriggerEnter", Contact(name));
		}else if(verb == "hit")
		{
			script.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = Contact(name).transform });
		}else
		{
			return base.Do(verb, name);
		}
		Engine.Run(Time.deltaTime);
		return true;
	}

	private Collider Contact(string name)
	{
		Collider collider = Find(name).GetComponent<Collider>();
		if(collider == null)
		{
			throw new ArgumentException(name + " has no collider");
		}
		return collider;
	}

	public override string State()
	{
		AudioClip sound = script.audio.lastPlayed;
		return base.State()
			+ "\ncars: playerCar " + script.transform.localPosition + ", policeCar " + script.policeCar.transform.localPosition
			+ "\nintroCamera played: " + (script.camera.animation.lastPlayed ?? "none")
			+ "\nmainCamera: " + script.camshake.transform.localPosition
			+ "\nsound: " + (sound == null ? "none" : sound.name);
	}
}
