// Plain stand-in for the Unity engine: textures (PNG/JPEG through StbImageSharp), sprites, materials and renderers.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Textures, sprites, materials and renderers kept only in memory, with PNG and JPEG decoding
    /// and PNG encoding through StbImageSharp; nothing is uploaded to a GPU.
    /// </summary>
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new byte[w * h * 4];
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            Resize(image.Width, image.Height);
            int row = width * 4;
            for (int y = 0; y < height; y++)
            {
                Array.Copy(image.Data, (height - 1 - y) * row, pixels, y * row, row);
            }
            return true;
        }

        public Color32[] GetPixels32()
        {
            var colors = new Color32[width * height];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = new Color32(pixels[i * 4], pixels[i * 4 + 1], pixels[i * 4 + 2], pixels[i * 4 + 3]);
            }
            return colors;
        }

        public byte[] EncodeToPNG()
        {
            int row = width * 4;
            var topDown = new byte[pixels.Length];
            for (int y = 0; y < height; y++)
            {
                Array.Copy(pixels, (height - 1 - y) * row, topDown, y * row, row);
            }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(topDown, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Ignores the source rectangle's position and RenderTexture.active and fills the covered
        /// pixels with opaque black, whereas Unity copies real pixels from the active render
        /// target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = Math.Max(0, destY); y < Math.Min(height, destY + (int)source.height); y++)
            {
                for (int x = Math.Max(0, destX); x < Math.Min(width, destX + (int)source.width); x++)
                {
                    int i = (y * width + x) * 4;
                    pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
                    pixels[i + 3] = 255;
                }
            }
        }

        public void Apply()
        {
        }
    }

    public enum RenderTextureFormat
    {
        Default,
        RGB565
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        /// <summary>
        /// Depth and format are ignored.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public void Release()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// Pivot and pixelsPerUnit are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        public Material(Shader shader)
        {
            this.shader = shader;
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            textures = new Dictionary<string, Texture>(source.textures);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Shader shader { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : new Color(0f, 0f, 0f, 0f);
        }
    }

    public class Renderer : Component
    {
        Material assigned;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return assigned; }
            set { assigned = value; }
        }

        public Material material
        {
            get
            {
                if (assigned == null || assigned.owner != this)
                {
                    assigned = assigned == null ? new Material(Shader.Find("Standard")) : new Material(assigned) { name = assigned.name + " (Instance)" };
                    assigned.owner = this;
                }
                return assigned;
            }
            set
            {
                assigned = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
