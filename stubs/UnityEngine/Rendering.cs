// A stand-in for Unity's engine: placeholder prefabs, meshes, renderers, colliders, texts,
// the orthographic camera and the ray cast that finds what a touch hits. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		// the art is missing: any path gives a blank quad of a small fixed size
		public static Object Load(string path)
		{
			GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
			prefab.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
			prefab.AddComponent<MeshFilter>();
			prefab.AddComponent<Renderer>();
			prefab.AddComponent<BoxCollider>();
			return prefab;
		}

		public static void UnloadUnusedAssets() { }
	}

	public class Mesh : Object
	{
		Vector2[] uv_buf = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };

		// copied on set and on get, as Unity does
		public Vector2[] uv { get { return (Vector2[])uv_buf.Clone(); } set { uv_buf = (Vector2[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();

		internal override Component Copy()
		{
			MeshFilter copy = (MeshFilter)base.Copy();
			copy.mesh = new Mesh();
			copy.mesh.uv = mesh.uv;
			return copy;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) { colors[name] = color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material();
			return copy;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		// portrait screen of 480x800 pixels showing y from -0.034 to 0.034 (orthographic)
		public const float pixelWidth = 480f;
		public const float pixelHeight = 800f;
		const float worldPerPixel = 0.068f / pixelHeight;

		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get {
				GameObject obj = GameObject.Find("Main Camera");
				return obj == null ? null : obj.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (pos.x - pixelWidth / 2) * worldPerPixel, c.y + (pos.y - pixelHeight / 2) * worldPerPixel, c.z + nearClipPlane), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 pos)
		{
			Vector3 c = transform.position;
			return new Vector3((pos.x - c.x) / worldPerPixel + pixelWidth / 2, (pos.y - c.y) / worldPerPixel + pixelHeight / 2, pos.z - c.z);
		}
	}

	public static class Physics
	{
		// the nearest shown object with an enabled box collider under the ray; on a tie the first created
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float near = float.MaxValue;
			foreach (GameObject obj in Scene.objects) {
				BoxCollider box = obj.GetComponent<BoxCollider>();
				Renderer renderer = obj.GetComponent<Renderer>();
				if (box == null || !box.enabled || renderer == null || !renderer.enabled) continue;
				Vector3 p = obj.transform.position;
				Vector3 s = obj.transform.localScale;
				if (System.Math.Abs(ray.origin.x - p.x) <= s.x / 2 && System.Math.Abs(ray.origin.y - p.y) <= s.y / 2 && p.z < near) {
					near = p.z;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
