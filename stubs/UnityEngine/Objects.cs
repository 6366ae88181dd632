// Plain stand-in for the Unity engine, not Unity: the scene's objects, their components and behaviours,
// with only the members that the game's scripts and the start call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// An object of the scene; it holds its components, a Transform first.
	/// </summary>
	public class GameObject
	{
		public string name;
		public Transform transform;
		private bool active = true;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }

		/// <summary>
		/// Active, under active parents.
		/// </summary>
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(component is MonoBehaviour)
			{
				Engine.Add(component as MonoBehaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method of that name, private too, on this object's behaviours: how contacts are delivered.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Call(methodName, value);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		/// <summary>
		/// The object's Animation, null where it has none.
		/// </summary>
		public Animation animation { get { return gameObject.animation; } }
		/// <summary>
		/// The object's AudioSource, null where it has none.
		/// </summary>
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting it puts this transform last among the parent's children.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + translation;
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvoke(this, methodName);
		}

		/// <summary>
		/// Calls this behaviour's method of that name, private too, where it has one, as Unity calls Awake or Update.
		/// </summary>
		internal void Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
			}
		}
	}

	/// <summary>
	/// There is no renderer: playing a clip only records its name.
	/// </summary>
	public class Animation : Component
	{
		public string lastPlayed;

		public void Play(string animation, PlayMode mode)
		{
			lastPlayed = animation;
		}
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	/// <summary>
	/// There is no sound: playing a clip only records it.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public Transform transform;
	}

	/// <summary>
	/// A blank placeholder: a name, no art.
	/// </summary>
	public class Sprite
	{
		public string name;
	}

	public class AudioClip
	{
		public string name;
	}

	public class AnimationClip
	{
		public string name;
		public float length;
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(d * a.x, d * a.y, d * a.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}
}
