using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A scene built in code as Unity would load it, and the host's part in it: clicks, keys, contacts, time.
/// </summary>
public abstract class Scene
{
	/// <summary>
	/// Every object of the scene, in the order made.
	/// </summary>
	public List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// What each button's onClick calls, by button name.
	/// </summary>
	private Dictionary<string, Action> onClick = new Dictionary<string, Action>();

	protected Scene()
	{
		Engine.NewScene();
		Make<EventSystem>("EventSystem", null);
	}

	/// <summary>
	/// Builds the scene of that name and runs its first frame; null for an unknown name.
	/// </summary>
	public static Scene Open(string name)
	{
		Scene scene = name == "carSelection" ? new CarSelectionScene() : name == "level7" ? new Level7Scene() : null;
		if(scene != null)
		{
			Engine.Run(Time.deltaTime);
		}
		return scene;
	}

	public GameObject Find(string name)
	{
		GameObject found = objects.FirstOrDefault(o => o.name == name);
		if(found == null)
		{
			throw new ArgumentException("no object named " + name);
		}
		return found;
	}

	/// <summary>
	/// Runs one command: "click NAME", "escape", "wait SECONDS", or one of the scene's own.
	/// </summary>
	public void Command(string line)
	{
		string verb = line.Split(' ')[0];
		if(!Do(verb, line.Substring(verb.Length).Trim()))
		{
			throw new ArgumentException("unknown command: " + line);
		}
	}

	/// <summary>
	/// Runs the command; false for a verb that this scene doesn't know.
	/// </summary>
	protected virtual bool Do(string verb, string name)
	{
		if(verb == "click")
		{
			if(!onClick.ContainsKey(name))
			{
				throw new ArgumentException("no button named " + name);
			}
			EventSystem.current.SetSelectedGameObject(Find(name));
			onClick[name]();
			Engine.Run(Time.deltaTime);
		}else if(verb == "escape")
		{
			Engine.PressKey(KeyCode.Escape);
			Engine.Run(Time.deltaTime);
		}else if(verb == "wait")
		{
			Engine.Run(float.Parse(name, CultureInfo.InvariantCulture));
		}else
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// What a player sees: the visible objects, their texts, their images' sprites (or a bar's fill), the level loaded.
	/// </summary>
	public virtual string State()
	{
		GameObject[] visible = objects.Where(o => o.activeInHierarchy).ToArray();
		return "visible: " + string.Join(", ", visible.Select(o => o.name))
			+ "\ntexts: " + string.Join(", ", visible.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.name + " \"" + t.text + "\""))
			+ "\nimages: " + string.Join(", ", visible.Select(o => o.GetComponent<Image>()).Where(i => i != null)
				.Select(i => i.name + " " + (i.sprite == null ? "fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : i.sprite.name)))
			+ "\nloaded: " + (Application.loadedLevelName ?? "none");
	}

	protected GameObject Make(string name, GameObject parent, bool active = true)
	{
		GameObject made = new GameObject(name);
		if(parent != null)
		{
			made.transform.parent = parent.transform;
		}
		made.SetActive(active);
		objects.Add(made);
		return made;
	}

	protected T Make<T>(string name, GameObject parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// An object with an Animation, for the scripts to play clips on.
	/// </summary>
	protected GameObject Animated(string name, GameObject parent)
	{
		GameObject made = Make(name, parent);
		made.AddComponent<Animation>();
		return made;
	}

	protected GameObject Button(string name, GameObject parent, Action handler)
	{
		onClick[name] = handler;
		return Make(name, parent);
	}

	protected static Sprite[] Sprites(IEnumerable<string> names, string suffix)
	{
		return names.Select(name => new Sprite { name = name + suffix }).ToArray();
	}

	protected static AnimationClip Clip(string name, float length)
	{
		return new AnimationClip { name = name, length = length };
	}
}
