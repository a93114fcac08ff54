// Stand-in for Unity's rendering, light and sound components (UnityEngine): Renderer, Material,
// LineRenderer, Light, AudioSource, ParticleSystem, Sprite and Canvas. They keep the values the
// scripts set and read; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color c) ? c : new Color(0, 0, 0, 0);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field, unlike Unity, whose Renderer.material makes a copy of the shared material
        /// for each renderer on first access.
        /// </summary>
        public Material material = new Material();
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
        public float widthMultiplier = 1f;
        /// <summary>
        /// Always two points, with no positionCount or GetPosition as Unity's LineRenderer has.
        /// </summary>
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public enum LightType { Spot, Directional, Point }

    public enum LightShadows { None, Soft }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float spotAngle = 30f;
        public LightShadows shadows = LightShadows.None;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        /// <summary>
        /// Nothing is played.
        /// </summary>
        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
    }

    public class Canvas : Behaviour
    {
    }
}
