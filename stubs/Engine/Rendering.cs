// Stand-in for Unity's rendering types (UnityEngine): Camera (orthographic projection), SpriteRenderer,
// Sprite, Texture2D, TextMesh. Nothing is drawn; they hold state and do the geometry.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main => Engine.s_Components.OfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect => pixelWidth / (float)pixelHeight;

		// Viewport (0,0) is bottom-left, (1,1) top-right; z is the distance from the camera.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3((p.x - c.x + w) / (2f * w), (p.y - c.y + h) / (2f * h), p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * w, c.y + (v.y - 0.5f) * 2f * h, c.z + v.z);
		}
	}

	public sealed class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector2 pivot { get; private set; } // in pixels, as Unity

		// Size in world units = rect size / pixelsPerUnit, the local origin at the pivot.
		public Bounds bounds
		{
			get
			{
				Vector2 size = rect.size / pixelsPerUnit;
				Vector2 centre = (rect.size * 0.5f - pivot) / pixelsPerUnit;
				return new Bounds(centre, size);
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite
		{
			texture = texture,
			rect = rect,
			pixelsPerUnit = pixelsPerUnit,
			pivot = Vector2.Scale(pivot, rect.size),
			name = texture.name,
		};
	}

	public sealed class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Reads the size from the PNG header (the pixels are not kept).
		public bool LoadImage(byte[] data)
		{
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
