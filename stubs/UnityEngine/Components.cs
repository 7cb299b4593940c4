// Stand-in for the Unity engine, not the engine: the components that src/ uses. No physics simulation,
// renderer, audio or animation runs; each keeps the state that the scripts set and read.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { var g = GameObject.FindWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
		}

		// An orthographic camera at its transform's position; the viewport runs from 0 to 1.
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		// True when this box, centred on its object and scaled by its localScale, overlaps the given box.
		internal bool Overlaps(Vector2 point, Vector2 boxSize)
		{
			var p = transform.position;
			var s = transform.localScale;
			return Mathf.Abs(point.x - p.x) * 2 < size.x * Mathf.Abs(s.x) + boxSize.x && Mathf.Abs(point.y - p.y) * 2 < size.y * Mathf.Abs(s.y) + boxSize.y;
		}
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
		{
			return Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Overlaps(point, size)).ToArray();
		}
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public Vector2 velocity;
		public bool simulated = true;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			var dv = new Vector3(force.x, force.y, 0) * (1 / mass) * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
			velocity = new Vector2(velocity.x + dv.x, velocity.y + dv.y);
		}
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class Collision2D
	{
		public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; private set; }
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial;
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
	}

	public class Canvas : Behaviour
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public string playedState { get; private set; }
		public void Play(string stateName) { playedState = stateName; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class SerializeField : Attribute { }

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public class TextAreaAttribute : Attribute { }
}
