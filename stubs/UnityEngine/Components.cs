// Stand-in for the Unity engine (UnityEngine): the engine's own components. There is no screen or
// speaker here: renderers, sounds, particles and animators keep their state for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera: the screen maps onto a view 2 * orthographicSize high.</summary>
	public class Camera : Behaviour
	{
		float fixedAspect;

		public float orthographicSize = 5;

		/// <summary>The active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject root in Host.roots.ToArray()) {
					foreach (Camera camera in root.GetComponentsInChildren<Camera>()) {
						if (camera.enabled && camera.gameObject.tag == "MainCamera" && camera.gameObject.activeInHierarchy) {
							return camera;
						}
					}
				}
				return null;
			}
		}

		/// <summary>Width over height; the screen's unless set.</summary>
		public float aspect
		{
			get { return fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Ignores the camera's rotation, which Unity applies; the view is taken as looking
			// down +z.
			Vector3 eye = transform.position;
			return new Vector3(
				eye.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				eye.y + (position.y / Screen.height * 2 - 1) * orthographicSize,
				eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				((position.x - eye.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
				((position.y - eye.y) / orthographicSize + 1) / 2 * Screen.height,
				position.z - eye.z);
		}
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class ParticleSystemRenderer : Renderer
	{
		public Material material;
	}

	/// <summary>A 3D box: size scaled by the object's scale, centred on its position.</summary>
	public class Collider : Behaviour
	{
		internal virtual bool Contains(Vector3 point) { return false; }
		internal virtual bool Overlaps(Collider other) { return false; }
	}

	/// <summary>
	/// An axis-aligned box whose rotation is ignored, unlike Unity, where the box turns with its
	/// object.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		Vector3 Middle { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }

		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}

		/// <summary>Whether a ray along z through the point meets the box.</summary>
		internal override bool Contains(Vector3 point)
		{
			Vector3 d = point - Middle;
			return Mathf.Abs(d.x) <= Half.x && Mathf.Abs(d.y) <= Half.y;
		}

		internal override bool Overlaps(Collider other)
		{
			BoxCollider box = other as BoxCollider;
			if (box == null) {
				return false;
			}
			Vector3 d = box.Middle - Middle;
			Vector3 reach = Half + box.Half;
			return Mathf.Abs(d.x) <= reach.x && Mathf.Abs(d.y) <= reach.y && Mathf.Abs(d.z) <= reach.z;
		}
	}

	public class Collider2D : Behaviour
	{
		public virtual bool OverlapPoint(Vector2 point) { return false; }
		internal virtual bool Overlaps(Collider2D other) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		Vector2 Middle { get { return transform.position + Vector3.Scale(offset, transform.lossyScale); } }

		Vector2 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
			}
		}

		public override bool OverlapPoint(Vector2 point)
		{
			return Mathf.Abs(point.x - Middle.x) <= Half.x && Mathf.Abs(point.y - Middle.y) <= Half.y;
		}

		internal override bool Overlaps(Collider2D other)
		{
			BoxCollider2D box = other as BoxCollider2D;
			if (box == null) {
				return false;
			}
			return Mathf.Abs(box.Middle.x - Middle.x) <= Half.x + box.Half.x
				&& Mathf.Abs(box.Middle.y - Middle.y) <= Half.y + box.Half.y;
		}
	}

	/// <summary>Its velocity moves its object every frame.</summary>
	public class Rigidbody2D : Component
	{
		/// <summary>
		/// No gravity acts on it here, unlike Unity, where a Rigidbody2D falls by its gravity
		/// scale.
		/// </summary>
		public Vector2 velocity;
	}

	/// <summary>A force sets it moving; with gravity on it falls.</summary>
	public class Rigidbody : Component
	{
		Vector3 velocity;

		public bool useGravity = true;

		/// <summary>
		/// The force goes straight into velocity, with no mass or time step, unlike Unity's default
		/// ForceMode.Force.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			velocity += force;
		}

		internal void Step(float deltaTime)
		{
			if (useGravity) {
				velocity += new Vector3(0, -9.81f, 0) * deltaTime;
			}
			transform.position += velocity * deltaTime;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		/// <summary>
		/// Stays true until Stop, unlike Unity, where a clip that does not loop stops playing once
		/// it ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { isPlaying = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public Color startColor = Color.white;
		public float startSize = 1;
		public float startSpeed = 5;
		public float startLifetime = 5;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	/// <summary>Keeps the triggers it was given, in order.</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.triggers = new List<string>();
			return copy;
		}
	}
}
