// Stand-in for Unity's rendering types: shaders, materials, textures, renderers, cameras and particle systems.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>A shader is only a name here.</summary>
    public class Shader : Object
    {
        /// <summary>
        /// Each call builds a new Shader that carries only the given name, so it never returns
        /// null. Unity returns null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    /// <summary>Colours, textures and texture placement kept by property name.</summary>
    public class Material : Object
    {
        private const string MainColor = "_Color";
        private const string MainTex = "_MainTex";

        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            _colors[MainColor] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            _colors = new Dictionary<string, Color>(source._colors);
            _textures = new Dictionary<string, Texture>(source._textures);
            _scales = new Dictionary<string, Vector2>(source._scales);
            _offsets = new Dictionary<string, Vector2>(source._offsets);
        }

        public Color color
        {
            get { return GetColor(MainColor); }
            set { SetColor(MainColor, value); }
        }

        public Texture mainTexture
        {
            get
            {
                Texture texture;
                return _textures.TryGetValue(MainTex, out texture) ? texture : null;
            }
            set { _textures[MainTex] = value; }
        }

        public Color GetColor(string name)
        {
            Color value;
            return _colors.TryGetValue(name, out value) ? value : Color.black;
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Vector2 GetTextureScale(string name)
        {
            Vector2 value;
            return _scales.TryGetValue(name, out value) ? value : Vector2.one;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            _scales[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return _offsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            _offsets[name] = value;
        }
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32
    }

    /// <summary>Base of the textures; pixels are stored row by row, row 0 at the bottom.</summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }

        internal Color[] pixels = new Color[0];

        protected void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }
    }

    public class Texture2D : Texture
    {
        private TextureFormat _format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The mipChain argument is ignored and no mipmap levels are kept. Unity builds a mip chain
        /// when it is true. Only the size and the format are used here.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            _format = format;
            Resize(width, height);
        }

        /// <summary>
        /// Copies the source rectangle of RenderTexture.active, or of the screen when none is
        /// active, into this texture at (destX, destY). The screen reads as the main camera's
        /// background colour.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            Camera camera = from == null ? Camera.main : null;
            Color screen = camera != null ? camera.backgroundColor : Color.black;
            int sx = (int)source.x;
            int sy = (int)source.y;
            for (int j = 0; j < (int)source.height; j++)
            {
                for (int i = 0; i < (int)source.width; i++)
                {
                    int dx = destX + i;
                    int dy = destY + j;
                    if (dx < 0 || dy < 0 || dx >= width || dy >= height)
                        continue;
                    if (from == null)
                    {
                        pixels[dy * width + dx] = screen;
                        continue;
                    }
                    int x = sx + i;
                    int y = sy + j;
                    if (x < 0 || y < 0 || x >= from.width || y >= from.height)
                        continue;
                    pixels[dy * width + dx] = from.pixels[y * from.width + x];
                }
            }
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = _format != TextureFormat.RGB24;
            using (MemoryStream stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WritePng(ToBytes(alpha), width, height,
                    alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue,
                    stream);
                return stream.ToArray();
            }
        }

        public byte[] EncodeToJPG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(ToBytes(false), width, height,
                    StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, 75);
                return stream.ToArray();
            }
        }

        /// <summary>Decodes a PNG or JPG and resizes the texture to it; false if it cannot be read.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            _format = TextureFormat.RGBA32;
            Resize(image.Width, image.Height);
            // Image rows run top to bottom; texture row 0 is the bottom one.
            for (int y = 0; y < height; y++)
            {
                int row = (height - 1 - y) * width * 4;
                for (int x = 0; x < width; x++)
                {
                    int k = row + x * 4;
                    pixels[y * width + x] = new Color(image.Data[k] / 255f, image.Data[k + 1] / 255f,
                        image.Data[k + 2] / 255f, image.Data[k + 3] / 255f);
                }
            }
            return true;
        }

        /// <summary>Pixels as bytes, top row first, as image files want them.</summary>
        private byte[] ToBytes(bool alpha)
        {
            int n = alpha ? 4 : 3;
            byte[] bytes = new byte[width * height * n];
            for (int y = 0; y < height; y++)
            {
                int row = (height - 1 - y) * width * n;
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    int k = row + x * n;
                    bytes[k] = ToByte(c.r);
                    bytes[k + 1] = ToByte(c.g);
                    bytes[k + 2] = ToByte(c.b);
                    if (alpha)
                        bytes[k + 3] = ToByte(c.a);
                }
            }
            return bytes;
        }

        private static byte ToByte(float v)
        {
            return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f);
        }
    }

    /// <summary>An offscreen target that Camera.Render fills.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        /// <summary>
        /// The depth argument is ignored and only colour pixels are kept. In Unity it sets the bit
        /// count of the texture's depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
            Resize(width, height);
        }
    }

    public class Renderer : Behaviour
    {
        [SerializeField]
        private Material _sharedMaterial = new Material(Shader.Find("Standard"));

        // Whether _sharedMaterial is this renderer's own copy.
        private bool _ownsMaterial;

        public Material sharedMaterial
        {
            get { return _sharedMaterial; }
            set { _sharedMaterial = value; }
        }

        /// <summary>The renderer's own copy of its material, made on first read.</summary>
        public Material material
        {
            get
            {
                if (!_ownsMaterial && _sharedMaterial != null)
                {
                    _sharedMaterial = new Material(_sharedMaterial);
                    _ownsMaterial = true;
                }
                return _sharedMaterial;
            }
            set
            {
                _sharedMaterial = value;
                _ownsMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>A plain perspective camera over the Screen size; screen origin bottom-left.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public Color backgroundColor = Color.black;
        public float nearClipPlane = 0.3f;
        public RenderTexture targetTexture;

        /// <summary>The first live camera tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    // The camera's enabled flag is not checked here. Unity's Camera.main only
                    // returns an enabled camera tagged MainCamera.
                    if (camera.gameObject.tag == "MainCamera")
                        return camera;
                }
                return null;
            }
        }

        /// <summary>Nothing is drawn: the target is filled with the background colour.</summary>
        public void Render()
        {
            if (targetTexture == null)
                return;
            for (int i = 0; i < targetTexture.pixels.Length; i++)
                targetTexture.pixels[i] = backgroundColor;
        }

        // Pixels per unit at distance 1 from the camera.
        private float Focal
        {
            // This uses Screen.height even when targetTexture is set, and it ignores any viewport
            // rect. Unity measures from the camera's own pixel size, which follows its target
            // texture. So WorldToScreenPoint, ScreenToWorldPoint and ScreenPointToRay all work in
            // Screen-sized pixels.
            get { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = Mathf.Abs(local.z) < 1e-6f ? 0 : Focal / local.z;
            return new Vector3(Screen.width / 2f + local.x * k, Screen.height / 2f + local.y * k, local.z);
        }

        /// <summary>The world point at the screen position, position.z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 local = LocalDirection(position) * position.z;
            return transform.position + transform.rotation * local;
        }

        /// <summary>The ray from the near plane through the screen position.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 direction = transform.rotation * LocalDirection(position);
            return new Ray(transform.position + direction * nearClipPlane, direction);
        }

        // Camera-space direction through a screen point, with z = 1.
        private Vector3 LocalDirection(Vector3 position)
        {
            float f = Focal;
            return new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1);
        }
    }

    /// <summary>Keeps its settings; a play does nothing, no particles are simulated.</summary>
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float startLifetime = 5;
        public Color startColor = Color.white;

        [SerializeField]
        private bool _colorOverLifetimeEnabled;
        [SerializeField]
        private Gradient _colorOverLifetime = new Gradient();

        public ColorOverLifetimeModule colorOverLifetime
        {
            get { return new ColorOverLifetimeModule(this); }
        }

        public void Play()
        {
        }

        public void Play(bool withChildren)
        {
        }

        /// <summary>Writes through to the system it came from.</summary>
        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem _system;

            internal ColorOverLifetimeModule(ParticleSystem system)
            {
                _system = system;
            }

            public bool enabled
            {
                get { return _system._colorOverLifetimeEnabled; }
                set { _system._colorOverLifetimeEnabled = value; }
            }

            public Gradient color
            {
                get { return _system._colorOverLifetime; }
                set { _system._colorOverLifetime = value; }
            }
        }
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }

    /// <summary>Colour and alpha keys over 0..1; white and opaque by default.</summary>
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys =
        {
            new GradientColorKey(Color.white, 0),
            new GradientColorKey(Color.white, 1)
        };

        public GradientAlphaKey[] alphaKeys =
        {
            new GradientAlphaKey(1, 0),
            new GradientAlphaKey(1, 1)
        };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = (GradientColorKey[])colorKeys.Clone();
            this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone();
            Array.Sort(this.colorKeys, (a, b) => a.time.CompareTo(b.time));
            Array.Sort(this.alphaKeys, (a, b) => a.time.CompareTo(b.time));
        }
    }
}
