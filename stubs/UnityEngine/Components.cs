// Stand-in for the Unity engine (not Unity's code): the camera, colliders and rays, sound timing,
// and the renderers, emitters and assets whose values the scripts set and read (nothing is drawn).
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public const int width = 1024, height = 768;
	}

	/// <summary>An orthographic camera looking along +z over a 1024x768 screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = (float)Screen.width / Screen.height;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get { return PlayerLoop.Objects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), new Vector3(0, 0, 1)); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
	}

	/// <summary>An axis-aligned box (the transform's turn is left out) hit by rays.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		public override bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			if (!enabled || destroyed || !gameObject.activeInHierarchy) return false;
			Vector3 mid = transform.TransformPoint(center);
			Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			float tmin = 0, tmax = distance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { mid.x - Math.Abs(half.x), mid.y - Math.Abs(half.y), mid.z - Math.Abs(half.z) };
			float[] hi = { mid.x + Math.Abs(half.x), mid.y + Math.Abs(half.y), mid.z + Math.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return false;
			}
			hit.distance = tmin;
			hit.point = ray.origin + ray.direction * tmin;
			hit.collider = this;
			return true;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest live box collider that the ray hits.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			bool any = false;
			foreach (var col in PlayerLoop.Objects().SelectMany(g => g.GetComponents<Collider>()))
			{
				RaycastHit h;
				if (col.Raycast(ray, out h, float.MaxValue) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			}
			return any;
		}
	}

	/// <summary>A sound: a name and a length in seconds (the samples are blank).</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays a clip for its length; isPlaying turns false when it ends unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float startTime;
		bool playing;
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time < startTime + clip.length); } }
		public void Play() { startTime = Time.time; playing = clip != null; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal override Component Clone() { var r = (Renderer)base.Clone(); r.material = new Material { color = material.color }; return r; }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		/// <summary>Like the engine, an index past the vertex count is ignored.</summary>
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < positions.Length) positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth, endWidth;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public Vector3 worldVelocity;
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}

	/// <summary>The licence check: this stand-in never vouches for a genuine copy.</summary>
	public static class iPhoneUtils
	{
		public static bool isApplicationGenuine { get { return false; } }
	}
}
