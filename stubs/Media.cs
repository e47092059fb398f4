// Stand-in of the Unity engine (not Unity's code): renderer, sound, input and log. Nothing is
// drawn or heard: the renderer keeps what it is given and the sound prints the clip's name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Color color;
		public Texture mainTexture;
		public Vector2 mainTextureScale;
		public Shader shader;

		internal Material Copy()
		{
			return (Material)MemberwiseClone();
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;

		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class MeshRenderer : Behaviour
	{
		public Material sharedMaterial;
		Material m_Material;

		/// <summary>
		/// The renderer's own copy of its sharedMaterial, made at the first read.
		/// </summary>
		public Material material
		{
			get { return m_Material ??= sharedMaterial.Copy(); }
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		public static Camera main
		{
			get { return GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class ParticleSystem : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public enum KeyCode { Space = 32, UpArrow = 273, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>
		/// The host hands no touches.
		/// </summary>
		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			throw new ArgumentOutOfRangeException(nameof(index));
		}

		/// <summary>
		/// True during the one frame that follows the host's PressKey.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		/// <summary>
		/// The host's: the key is down in the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Vector2 delta;
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
