// Stand-in for the Unity engine: camera, renderer, sound, animation and particles. Nothing is drawn
// or heard; each keeps what the scripts read back.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               p.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                               p.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }

    /// <summary>
    /// Its bounds are its object's position and the size that the scene gives it.
    /// </summary>
    public class Renderer : Component
    {
        public Vector3 size = Vector3.one;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        /// <summary>The last clip played; nothing is heard.</summary>
        public AudioClip played { get; private set; }

        public void Play() { played = clip; }

        public void Stop() { }

        public void PlayOneShot(AudioClip oneShot) { played = oneShot; }
    }

    public class Animation : Behaviour
    {
        public void Play() { }

        public void Play(string animation) { }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
    }
}
