// Stand-in for the Unity engine (not the engine): the built-in components the scripts use. They
// hold what is set on them; there is no gravity, no movement, no contact detection (the host
// delivers contacts with SendMessage), no sound and no picture.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool fixedAngle;

		/// <summary>A force over one physics step changes the velocity of a body of mass 1.</summary>
		public void AddForce(Vector2 force)
		{
			velocity += force * Time.fixedDeltaTime;
		}

		public void AddTorque(float torque)
		{
			angularVelocity += torque * Time.fixedDeltaTime;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	/// <summary>What the host hands to OnCollisionEnter2D.</summary>
	public class Collision2D
	{
		public GameObject gameObject;

		public Collision2D(GameObject other)
		{
			gameObject = other;
		}
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "", "", "", "", "", "", "", "Ground", "Player", "Enemy" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(layers, layerName);
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// True when the segment crosses the box of an enabled collider on an active object whose
		/// layer is in the mask: BoxCollider2D.size (1x1 for other colliders) at the object's position.
		/// </summary>
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (GameObject go in Engine.Scene().Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0))
				foreach (Collider2D collider in go.GetComponents<Collider2D>().Where(c => c.enabled))
				{
					Vector2 size = collider is BoxCollider2D ? ((BoxCollider2D)collider).size : Vector2.one;
					Vector2 center = go.transform.position;
					float near = 0f, far = 1f;
					if (Slab(start.x, end.x, center.x, size.x, ref near, ref far) && Slab(start.y, end.y, center.y, size.y, ref near, ref far))
						return true;
				}
			return false;
		}

		static bool Slab(float from, float to, float center, float size, ref float near, ref float far)
		{
			float low = center - size / 2, high = center + size / 2, d = to - from;
			if (d == 0f)
				return from >= low && from <= high;
			float a = (low - from) / d, b = (high - from) / d;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;

		public Texture(int width = 64, int height = 64)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>transform.position x and y as fractions of the screen, plus pixelInset in pixels.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		/// <summary>Whether a screen point lies in the element's rectangle.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public int fontSize;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioRolloffMode rolloffMode;
		public float maxDistance = 500f;
		[NonSerialized] public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>Plays the clip from a "One shot audio" object at the point, gone when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Object.Destroy(go, clip != null ? clip.length : 0f);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] public readonly HashSet<string> triggers = new HashSet<string>();
		[NonSerialized] public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}
}
