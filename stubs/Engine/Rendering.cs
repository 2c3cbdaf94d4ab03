// Stand-in for Unity's rendering types (UnityEngine): Camera (orthographic projection), Renderer,
// SpriteRenderer, Sprite, Texture/Texture2D, TextMesh. Nothing is drawn; they hold state and do the geometry.
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		float m_Aspect = -1f;

		public static Camera main
		{
			get
			{
				var cams = Engine.s_Components.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToList();
				return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
			}
		}

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public float aspect { get => m_Aspect >= 0f ? m_Aspect : pixelWidth / (float)pixelHeight; set => m_Aspect = value; }
		public void ResetAspect() => m_Aspect = -1f;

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
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;

		// The sprite's bounds through the transform (world AABB).
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Bounds s = sprite.bounds;
				var b = new Bounds(transform.TransformPoint(s.min), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(new Vector3(s.max.x, s.min.y, 0)));
				b.Encapsulate(transform.TransformPoint(new Vector3(s.min.x, s.max.y, 0)));
				b.Encapsulate(transform.TransformPoint(new Vector3(s.max.x, s.max.y, 0)));
				return b;
			}
		}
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
			name = texture != null ? texture.name : "",
		};
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Reads the size from the PNG header (the pixels are not kept).
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public void Apply() { }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
