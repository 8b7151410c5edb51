// Stand-in for the Unity engine (UnityEngine): Debug, ParticleSystem, Renderer, Material, Texture, Resources (blank textures: the art is missing), Light, RenderSettings, Camera, GUITexture, AndroidJavaClass.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("[log] " + (message ?? "Null"));
		public static void LogError(object message) => Console.WriteLine("[error] " + (message ?? "Null"));
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { name = ""; }
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
	}

	public static class Resources
	{
		/// <summary>
		/// Any path gives a new blank Texture named after the path in this stub, unlike Unity,
		/// which returns null when nothing is found there.
		/// </summary>
		public static Object Load(string path) => new Texture(path);
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public sealed class Camera : Behaviour
	{
		public float fov = 60f;
		public static Camera mainCamera => Engine.sceneObjects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled)?.GetComponent<Camera>();
	}

	public sealed class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	// No Android here: a call prints the class and method.
	public class AndroidJavaClass : IDisposable
	{
		string cls;
		public AndroidJavaClass(string className) { cls = className; }
		public void CallStatic(string methodName, params object[] args) => Console.WriteLine("[android] " + cls + "." + methodName);
		public void Dispose() { }
	}
}
