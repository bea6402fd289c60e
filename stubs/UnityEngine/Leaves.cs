// Stand-ins for engine leaf types that only hold what is set: nothing is drawn, emitted or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string property, Color color)
        {
            colors[property] = color;
        }

        public Color GetColor(string property)
        {
            Color color;
            colors.TryGetValue(property, out color);
            return color;
        }
    }

    public class Renderer : Component
    {
        Material _material;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // Nothing is emitted, so there is nothing to clear.
        public void Clear()
        {
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color { get; set; }
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true after Play in this stub, while in Unity it turns false once the
        /// clip has played out.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }
}
