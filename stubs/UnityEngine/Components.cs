// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI). 2D physics is not simulated:
// bodies keep velocities and apply forces to them; contacts come from the host. Rendering and audio hold state only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go ? go.GetComponent<Camera>() : null; } }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode = RenderMode.ScreenSpaceCamera;
	}

	public class CanvasRenderer : Component { }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		/// <summary>
		/// Both setters do nothing in this stub, whereas Unity sets the property on the material.
		/// </summary>
		public void SetColor(string property, Color color) { }
		public void SetTextureOffset(string property, Vector2 offset) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material
		{
			get
			{
				if (sharedMaterial == null || !sharedMaterial.name.EndsWith("(Instance)"))
					sharedMaterial = new Material { name = (sharedMaterial == null ? "Default" : sharedMaterial.name) + " (Instance)", shader = sharedMaterial?.shader };
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		/// <summary>
		/// Does nothing here, whereas Unity fills the mesh from the parts.
		/// </summary>
		public void CombineMeshes(CombineInstance[] parts) { }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject root) { }
	}

	public enum ForceMode { Impulse }
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody : Component
	{
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwards, ForceMode mode) { }
	}

	public class BoxCollider : Component { }

	public class Rigidbody2D : Component
	{
		public float mass = 1, angularVelocity;
		public Vector2 velocity, centerOfMass;
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass);
		}
		public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { AddForce(transform.rotation * (Vector3)force, mode); }
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			// The torque is divided by mass here, whereas Unity divides it by the body's
			// rotational inertia.
			angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass;
		}
	}

	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collision2D(GameObject other) { gameObject = other; }
	}

	public struct JointMotor2D
	{
		public float motorSpeed, maxMotorTorque;
	}

	public struct JointSuspension2D
	{
		public float frequency;
	}

	public class WheelJoint2D : Behaviour
	{
		public JointMotor2D motor;
		public JointSuspension2D suspension;
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public Vector2 point;
	}

	public static class Physics2D
	{
		/// <summary>Hits every active object with a Collider2D below the origin, at that object's y, nearest first.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored and x plays no part: every collider object at or below the
			// origin's height is hit. Unity instead casts along the direction against the
			// colliders' shapes.
			return Engine.SceneObjects().Where(g => g.GetComponent<Collider2D>() != null && g.transform.position.y <= origin.y)
				.OrderByDescending(g => g.transform.position.y)
				.Select(g => new RaycastHit2D { transform = g.transform, point = new Vector2(origin.x, g.transform.position.y) }).ToArray();
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool isStopped { get { return !isPlaying; } }
		/// <summary>
		/// The system stays playing until Stop is called, whereas in Unity a system that does not
		/// loop stops by itself when it finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public void Play() { Engine.Print("sound: " + (clip == null ? "none" : clip.name)); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Engine.Print("sound: " + (clip == null ? "none" : clip.name) + " at volume " + volume);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

		/// <summary>Takes the size from a PNG's header.</summary>
		internal void Read(byte[] png)
		{
			if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return;
			width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
			height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
		}
	}

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	/// <summary>A button: onClick runs on a click while it is interactable; down and up stand for its pointer handlers.</summary>
	public class Button : Behaviour
	{
		public bool interactable = true;
		public List<PersistentCall> onClick = new List<PersistentCall>(), down = new List<PersistentCall>(), up = new List<PersistentCall>();
	}
}
