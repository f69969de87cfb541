// Stand-in for Unity's cameras, colliders, physics raycasts, renderers, textures, audio, particles and the Animator: they keep their state, no output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The active camera tagged MainCamera; screen and world points map one to one.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && g.tag == "MainCamera" && g.activeInHierarchy) return c;
				}
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// Hits an active, enabled collider whose transform is within half a unit of the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			// The distance argument is never read here, while Unity stops the ray at that length.
			hit = new RaycastHit();
			foreach (GameObject g in Engine.objects.ToArray())
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || !c.enabled || !g.activeInHierarchy) continue;
				Vector3 p = g.transform.position;
				if (Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f) { hit.collider = c; return true; }
			}
			return false;
		}
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		/// <summary>
		/// ReadPixels and Apply do nothing in this stub, whereas Unity copies screen pixels into
		/// the texture and uploads them.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetFloat(string property, float value) { floats[property] = value; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override Component Copy() { Renderer r = (Renderer)base.Copy(); r.material = new Material(); return r; }
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// Play only sets isPlaying, which then stays true, while Unity plays the clip and clears
		/// isPlaying once it ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true, isPlaying;
		public void Play() { isPlaying = true; }
	}

	public enum TextAnchor { LowerCenter }

	public class Animator : Behaviour
	{
		public float speed = 1;
		// The looping clip: its length, and its events as time -> method sent to this object.
		public float length = 1;
		public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		float time;

		public void Play(string stateName, int layer, float normalizedTime) { time = normalizedTime * length; }
		public void SetTrigger(string name) { }

		internal void Advance()
		{
			float from = time;
			time += Time.deltaTime * speed;
			foreach (KeyValuePair<float, string> e in events.ToArray())
				if (Crossed(from, time, e.Key)) gameObject.SendMessage(e.Value);
			if (time >= length) time -= length;
		}

		bool Crossed(float from, float to, float at)
		{
			return (from < at && at <= to) || (to > length && at <= to - length);
		}
	}
}
