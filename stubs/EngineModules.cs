// Stand-in for the game engine's components and modules: Camera, audio, Animation, colliders,
// Rigidbody and Physics (no motion is simulated), meshes, materials and textures, GUI draws and
// Social. Plain code written for this project; nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public class Camera : Behaviour {
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		public static Camera main {
			get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		/// <summary>Projects a world point onto the screen's pixels within this camera's rect.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p){
			Vector3 c = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = rect.height * Screen.height;
			float half = orthographic ? orthographicSize : c.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(rect.x * Screen.width + rect.width * Screen.width / 2 + c.x / half * h / 2,
				rect.y * Screen.height + h / 2 + c.y / half * h / 2, c.z);
		}
	}

	public static class RenderSettings {
		public static Color fogColor;
	}

	public class AudioClip : Object {
		public AudioClip(string name){ this.name = name; }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool mute;
		public bool isPlaying;
		/// <summary>Every clip played, kept for the host.</summary>
		public List<AudioClip> played = new List<AudioClip>();

		internal override void Cloned(){ played = new List<AudioClip>(); }

		public void Play(){
			isPlaying = true;
			played.Add(clip);
		}

		public void Stop(){ isPlaying = false; }

		public void PlayOneShot(AudioClip clip){ played.Add(clip); }
	}

	public class AnimationState {
		public float speed = 1;
		internal float length;
		internal bool loop;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		string current;
		float startTime;

		internal override void Cloned(){
			clips = clips.ToDictionary(c => c.Key, c => new AnimationState{ length = c.Value.length, loop = c.Value.loop });
		}

		/// <summary>Adds a named clip of the given length (the host's placeholder art).</summary>
		public void AddClip(string name, float length, bool loop){
			clips[name] = new AnimationState{ length = length, loop = loop };
		}

		public AnimationState this[string name] {
			get { return clips.TryGetValue(name, out var s) ? s : null; }
		}

		public bool Play(string name){
			if(!clips.ContainsKey(name)){
				Debug.LogError("animation clip " + name + " not found");
				return false;
			}
			current = name;
			startTime = Time.time;
			return true;
		}

		/// <summary>
		/// The fade length is ignored here and the clip switches at once, while Unity blends from
		/// the old clip to the new one over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength){ Play(name); }

		public bool IsPlaying(string name){
			return current == name && (clips[name].loop || Time.time - startTime < clips[name].length);
		}

		public void Stop(){ current = null; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>
		/// This stub adds the force straight to velocity, with no mass or time step, while Unity's
		/// default force mode scales it by mass and the physics step. A test can therefore compare
		/// velocity to the force itself.
		/// </summary>
		public void AddForce(Vector3 force){ velocity += force; }

		/// <summary>Pushes away from the point lowered by the upward modifier, weaker with distance.</summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier){
			float distance = Vector3.Distance(transform.position, position);
			if(distance > radius) return;
			Vector3 from = position - Vector3.up * upwardsModifier;
			velocity += (transform.position - from).normalized * (force * (1 - distance / radius));
		}
	}

	public class Collision {
		public GameObject gameObject { get; }
		public Collision(GameObject other){ gameObject = other; }
	}

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 position, float radius){
			// Only each object's position is tested against the sphere, and every enabled collider
			// on a close object is returned. Unity tests the colliders' own shapes, so a large
			// collider whose object lies outside the radius is found there but not here.
			return Host.objects.Where(o => o.inScene && o.activeInHierarchy && Vector3.Distance(o.transform.position, position) <= radius)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}
	}

	public struct CombineInstance {
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		/// <summary>Bakes each instance's vertices through its matrix into this mesh.</summary>
		public void CombineMeshes(CombineInstance[] combine){
			var v = new List<Vector3>();
			var t = new List<int>();
			foreach(var c in combine.Where(c => c.mesh != null)){
				t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
				v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint(p)));
			}
			vertices = v.ToArray();
			triangles = t.ToArray();
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Material : Object {
		public Material(string name){ this.name = name; }
	}

	public class Renderer : Component {
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Texture : Object {
		public Texture(string name){ this.name = name; }
	}

	public class Texture2D : Texture {
		public Texture2D(string name) : base(name) { }
	}

	public static class GUI {
		public static Color color = Color.white;
		/// <summary>This frame's draws, kept for the host.</summary>
		public static List<(Texture texture, Rect rect, Color color)> Draws = new List<(Texture, Rect, Color)>();

		public static void DrawTexture(Rect position, Texture image){ Draws.Add((image, position, color)); }
	}

	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback){
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
