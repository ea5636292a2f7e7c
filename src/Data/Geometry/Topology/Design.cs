/*
 * Holds four containers of mesh data, two built from line segments (Graph with per-vertex colors,
 * Wire without) and two from triangles (Hull with normals, Model with normals and colors), each
 * turning its arrays into a Unity Mesh. Each type can merge many pieces into one by concatenating
 * their arrays and shifting every piece's indices by the number of vertices placed before it, so
 * all pieces share one vertex buffer in a single mesh. Hull.Color bridges the triangle types by
 * painting one color on every vertex.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Data.Geometry.Topology
{
    public class Design
    {
    }

    public readonly struct Graph : Topology
    {
        public Vector3[] Vertices { get; }
        public Color32[] Colors { get; }
        public int[] Indices { get; }

        public Graph(Vector3[] vertices, Color32[] colors, int[] indices)
        {
            Vertices = vertices;
            Colors = colors;
            Indices = indices;
        }

        public Mesh Mesh()
        {
            // 32-bit indices lift the 65535-vertex limit of 16-bit indices, which joined geometry
            // can exceed; vertices are set before indices so Unity's index range check sees the
            // full vertex count.
            var mesh = new Mesh {indexFormat = UnityEngine.Rendering.IndexFormat.UInt32};
            mesh.Clear();
            mesh.SetVertices(Vertices);
            // Lines topology reads Indices in pairs, each pair one segment, so Indices should have
            // even length.
            mesh.SetIndices(Indices, MeshTopology.Lines, 0);
            mesh.SetColors(Colors);

            return mesh;
        }

        public static Graph Join(params Graph[] geometry)
        {
            // An array already implements IList<T>, so the params overload forwards it without
            // copying.
            return Join((IList<Graph>) geometry);
        }

        public static Graph Join(IList<Graph> geometry)
        {
            // The output arrays are sized once from the summed lengths of all pieces; an empty
            // list gives a Graph with empty arrays.
            var joined = new Graph(new Vector3[geometry.Sum(g => g.Vertices.Length)],
                new Color32[geometry.Sum(g => g.Colors.Length)], new int[geometry.Sum(g => g.Indices.Length)]);

            var vOffset = 0;
            var iOffset = 0;
            foreach (var geo in geometry)
            {
                geo.Vertices.CopyTo(joined.Vertices, vOffset);
                // Colors are copied at the vertex offset, so each piece needs exactly one color
                // per vertex for colors to stay aligned with their vertices.
                geo.Colors.CopyTo(joined.Colors, vOffset);
                geo.Indices.CopyTo(joined.Indices, iOffset);
                // Rebases this piece's indices onto the joined vertex array: when joining two
                // pieces of 3 vertices each, an index 0 in the second piece becomes 3.
                for (var i = iOffset; i < iOffset + geo.Indices.Length; i++) joined.Indices[i] += vOffset;
                vOffset += geo.Vertices.Length;
                iOffset += geo.Indices.Length;
            }

            return joined;
        }
    }

    public class Hull : Topology
    {
        public Vector3[] Vertices { get; }
        public Vector3[] Normals { get; }
        public int[] Indices { get; }

        public Hull(Vector3[] vertices, Vector3[] normals, int[] indices)
        {
            Vertices = vertices;
            Normals = normals;
            Indices = indices;
        }

        public Model Color(Color32 color)
        {
            // Repeat yields one copy of color per vertex, matching Model's one-color-per-vertex
            // layout; the vertex, normal and index arrays are passed on as they are.
            return new Model(Vertices, Normals, Enumerable.Repeat(color, Vertices.Length).ToArray(), Indices);
        }

        public Mesh Mesh()
        {
            var mesh = new Mesh {indexFormat = UnityEngine.Rendering.IndexFormat.UInt32};
            mesh.Clear();
            mesh.SetVertices(Vertices);
            mesh.SetNormals(Normals);
            // SetTriangles reads Indices in triples, one triangle each.
            mesh.SetTriangles(Indices, 0);

            return mesh;
        }

        public static Hull Join(params Hull[] geometry)
        {
            return Join((IList<Hull>) geometry);
        }

        public static Hull Join(IList<Hull> geometry)
        {
            var joined = new Hull(new Vector3[geometry.Sum(g => g.Vertices.Length)],
                new Vector3[geometry.Sum(g => g.Normals.Length)], new int[geometry.Sum(g => g.Indices.Length)]);

            var vOffset = 0;
            var iOffset = 0;
            foreach (var geo in geometry)
            {
                geo.Vertices.CopyTo(joined.Vertices, vOffset);
                geo.Normals.CopyTo(joined.Normals, vOffset);
                geo.Indices.CopyTo(joined.Indices, iOffset);
                for (var i = iOffset; i < iOffset + geo.Indices.Length; i++) joined.Indices[i] += vOffset;
                vOffset += geo.Vertices.Length;
                iOffset += geo.Indices.Length;
            }

            return joined;
        }
    }

    public class Model : Topology
    {
        public Vector3[] Vertices { get; }
        public Vector3[] Normals { get; }
        public Color32[] Colors { get; }
        public int[] Indices { get; }

        public Model(Vector3[] vertices, Vector3[] normals, Color32[] colors, int[] indices)
        {
            Vertices = vertices;
            Normals = normals;
            Colors = colors;
            Indices = indices;
        }

        public Mesh Mesh()
        {
            var mesh = new Mesh {indexFormat = UnityEngine.Rendering.IndexFormat.UInt32};
            mesh.Clear();
            mesh.SetVertices(Vertices);
            mesh.SetColors(Colors);
            mesh.SetTriangles(Indices, 0);

            // An empty Normals array makes Unity compute normals from the triangles, which must
            // already be set, so this step comes last.
            if (Normals.Length != 0)
                mesh.SetNormals(Normals);
            else
                mesh.RecalculateNormals();

            return mesh;
        }

        public static Model Join(params Model[] geometry)
        {
            return Join((IList<Model>) geometry);
        }

        public static Model Join(IList<Model> geometry)
        {
            // Normals must either be empty on every piece, giving an empty joined array that Mesh
            // fills by recalculation, or hold one entry per vertex on every piece.
            var joined = new Model(new Vector3[geometry.Sum(g => g.Vertices.Length)],
                new Vector3[geometry.Sum(g => g.Normals.Length)], new Color32[geometry.Sum(g => g.Colors.Length)],
                new int[geometry.Sum(g => g.Indices.Length)]);

            var vOffset = 0;
            var iOffset = 0;
            foreach (var geo in geometry)
            {
                geo.Vertices.CopyTo(joined.Vertices, vOffset);
                geo.Normals.CopyTo(joined.Normals, vOffset);
                geo.Colors.CopyTo(joined.Colors, vOffset);
                geo.Indices.CopyTo(joined.Indices, iOffset);
                for (var i = iOffset; i < iOffset + geo.Indices.Length; i++) joined.Indices[i] += vOffset;
                vOffset += geo.Vertices.Length;
                iOffset += geo.Indices.Length;
            }

            return joined;
        }
    }

    public readonly struct Wire : Topology
    {
        public Vector3[] Vertices { get; }
        public int[] Indices { get; }

        public Wire(Vector3[] vertices, int[] indices)
        {
            Vertices = vertices;
            Indices = indices;
        }

        public Mesh Mesh()
        {
            var mesh = new Mesh {indexFormat = UnityEngine.Rendering.IndexFormat.UInt32};
            mesh.Clear();
            mesh.SetVertices(Vertices);
            mesh.SetIndices(Indices, MeshTopology.Lines, 0);

            return mesh;
        }

        public static Wire Join(params Wire[] geometry)
        {
            return Join((IList<Wire>) geometry);
        }

        public static Wire Join(IList<Wire> geometry)
        {
            var joined = new Wire(new Vector3[geometry.Sum(g => g.Vertices.Length)],
                new int[geometry.Sum(g => g.Indices.Length)]);

            var vOffset = 0;
            var iOffset = 0;
            foreach (var geo in geometry)
            {
                geo.Vertices.CopyTo(joined.Vertices, vOffset);
                geo.Indices.CopyTo(joined.Indices, iOffset);
                for (var i = iOffset; i < iOffset + geo.Indices.Length; i++) joined.Indices[i] += vOffset;
                vOffset += geo.Vertices.Length;
                iOffset += geo.Indices.Length;
            }

            return joined;
        }
    }
}
