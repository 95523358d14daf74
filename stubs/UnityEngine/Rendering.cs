// Stand-in for Unity's rendering types (Camera, Shader, textures, materials, render settings,
// terrain, particles, GUIText): they hold their values and draw nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;
	}

	public class Shader : Object
	{
		public static int globalMaximumLOD = int.MaxValue;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// SetPixel and Apply do nothing here, unlike Unity, which writes the pixels and uploads
		/// them.
		/// </summary>
		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public class TerrainData : Object
	{
		public int baseMapResolution = 1024;
		public int detailResolution = 1024;
		public int detailResolutionPerPatch = 8;

		public void SetDetailResolution(int detailResolution, int resolutionPerPatch)
		{
			this.detailResolution = detailResolution;
			detailResolutionPerPatch = resolutionPerPatch;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float basemapDistance = 1000f;
		public float heightmapPixelError = 5f;
	}

	public class ParticleSystem : Component
	{
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		public Material material = new Material();
	}
}
