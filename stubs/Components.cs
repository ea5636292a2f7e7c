// Stand-in of the Unity engine's components and assets (UnityEngine): no renderer, physics or
// animation runs; each keeps what it was told, so that a host can read it back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        /// <summary>Every trigger set, by name, in order.</summary>
        public List<string> triggers = new List<string>();
        /// <summary>The state last played.</summary>
        public string state;

        public static int StringToHash(string name)
        {
            // string.GetHashCode is randomized per process on modern .NET, so these ids can differ
            // between runs, unlike Unity's StringToHash, whose ids are the same every run.
            names[name.GetHashCode()] = name;
            return name.GetHashCode();
        }

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetTrigger(int id) => triggers.Add(names[id]);

        public void Play(string stateName) => state = stateName;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Linear between keys sorted by time, flat outside them.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[^1].value;
        }
    }

    public enum MeshTopology { Triangles, Lines }

    public class Mesh : Object
    {
        private readonly List<(int[] indices, MeshTopology topology)> submeshes = new List<(int[], MeshTopology)>();

        public Rendering.IndexFormat indexFormat { get; set; }
        public Vector3[] vertices { get; private set; } = new Vector3[0];
        public Vector3[] normals { get; private set; } = new Vector3[0];
        public Color32[] colors32 { get; private set; } = new Color32[0];

        public void Clear()
        {
            vertices = normals = new Vector3[0];
            colors32 = new Color32[0];
            submeshes.Clear();
        }

        public void SetVertices(Vector3[] inVertices) => vertices = inVertices.ToArray();

        public void SetNormals(Vector3[] inNormals) => normals = inNormals.ToArray();

        public void SetColors(Color32[] inColors) => colors32 = inColors.ToArray();

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            while (submeshes.Count <= submesh) submeshes.Add((new int[0], MeshTopology.Triangles));
            submeshes[submesh] = (indices.ToArray(), topology);
        }

        public void SetTriangles(int[] triangles, int submesh) => SetIndices(triangles, MeshTopology.Triangles, submesh);

        public int[] GetIndices(int submesh) => submeshes[submesh].indices.ToArray();

        public MeshTopology GetTopology(int submesh) => submeshes[submesh].topology;

        /// <summary>Each vertex gets the normalised sum of the face normals of its triangles.</summary>
        public void RecalculateNormals()
        {
            var sums = new Vector3[vertices.Length];
            foreach (var (indices, _) in submeshes.Where(s => s.topology == MeshTopology.Triangles))
            {
                for (var i = 0; i + 2 < indices.Length; i += 3)
                {
                    Vector3 face = Vector3.Cross(vertices[indices[i + 1]] - vertices[indices[i]], vertices[indices[i + 2]] - vertices[indices[i]]);
                    for (var corner = i; corner < i + 3; corner++) sums[indices[corner]] += face;
                }
            }
            normals = sums.Select(sum => sum.normalized).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first live camera tagged "MainCamera".</summary>
        public static Camera main => FindObjectsByType<Camera>(FindObjectsSortMode.None).FirstOrDefault(camera => camera.tag == "MainCamera");
    }

    public class Canvas : Behaviour { }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int> {["Default"] = 0};

        /// <summary>A name gets the next free layer from 8 on the first ask, and keeps it.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name is given a new layer here, whereas Unity's NameToLayer returns -1
            // for a name not defined in the project's layer settings.
            if (!layers.ContainsKey(layerName)) layers[layerName] = layers.Count + 7;
            return layers[layerName];
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, whereas Unity's AudioSource turns it false
        /// once the clip has finished.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Rendering
{
    public enum IndexFormat { UInt16, UInt32 }
}
