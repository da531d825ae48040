/*
 * Draws screen-space lines as world-space quads, batched into one mesh per material and layer in a
 * static list. The last DrawLine2D overload turns pixel coordinates into four world points through
 * a camera and appends them to the matching batch. LateUpdate uploads each pending batch to its
 * Mesh and queues it with Graphics.DrawMesh. OnPostRender then empties the arrays and destroys the
 * meshes, so a line shows for one frame and must be resubmitted every frame. Awake loads three
 * particle shaders and default materials, and only the first instance keeps its component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FastGraphics : MonoBehaviour
{
    #region static fields
    /// <summary>
    /// Shared by all callers and null until the first Awake runs; the Material properties and the
    /// overloads that default the material depend on it.
    /// </summary>
    private static Shader _shaderAlphaBlended = null;
    private static Shader _shaderAdditive = null;
    private static Shader _shaderMultiply = null;
    private static Material _materialAlphaBlended = null;
    private static Material _materialAdditive = null;
    private static Material _materialMultiply = null;
    #endregion

    #region instance
    private static FastGraphics fastGraphics;
    #endregion

    #region static properties
    public static Shader ShaderAlphaBlended { get { return _shaderAlphaBlended;} }

    public static Shader ShaderAdditive { get { return _shaderAdditive;} }

    public static Shader ShaderMultiply { get { return _shaderMultiply;} }

    public static Material MaterialAlphaBlended { get { return _materialAlphaBlended;} }

    public static Material MaterialAdditive { get { return _materialAdditive;} }

    public static Material MaterialMultiply { get { return _materialMultiply;} }
    #endregion

    #region GraphicData
    /// <summary>
    /// One batch holds every quad sharing mat and layer. Each line adds four vertices, six indices
    /// and four UVs. The three arrays are set to null after each render to mark the batch as empty.
    /// </summary>
    public class GraphicData
    {
        public Mesh mesh;
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv;
        public Material mat;
        public int layer;

    }
    #endregion

    #region RenderModeLine3DEnum
    public enum RenderModeLine3DEnum
    {
        LOOKCAMERA = 0,
        VERTICAL = 1,
        HORIZONTAL = 2,
    }
    #endregion

    //生成したメッシュのリスト
    static List<GraphicData> graphicList = new List<GraphicData> ();

    void Awake ()
    {
        // A later instance destroys only its component, not its GameObject, so the first instance
        // keeps drawing and owns the shared materials.
        if (fastGraphics != null)
        {
            Destroy (this);
            return;
        }
        fastGraphics = this;
        _shaderAlphaBlended = Shader.Find ("Particles/Alpha Blended");
        _shaderAdditive = Shader.Find ("Particles/Additive");
        _shaderMultiply = Shader.Find ("Particles/Multiply");
        // Each default material gets the same tint through the particle shaders' _TintColor
        // property, with alpha 0.4.
        _materialAlphaBlended = new Material (_shaderAlphaBlended);
        _materialAdditive = new Material (_shaderAdditive);
        _materialMultiply = new Material (_shaderMultiply);
        //既定の色を緑
        _materialAlphaBlended.SetColor ("_TintColor", new Color (0.0f, 1.0f, 0.0f, 0.4f));
        _materialAdditive.SetColor ("_TintColor", new Color (0.0f, 1.0f, 0.0f, 0.4f));
        _materialMultiply.SetColor ("_TintColor", new Color (0.0f, 1.0f, 0.0f, 0.4f));
    }

    void LateUpdate ()
    {
        if (graphicList.Count > 0)
        {
            foreach (var g in graphicList)
            {
                // An entry with null vertices has had nothing submitted since the last render and
                // is skipped. Triangles are assigned after vertices because Unity rejects indices
                // that point past the current vertex count.
                if (g.vertices != null && g.mesh != null)
                {
                    g.mesh.vertices = g.vertices;
                    g.mesh.triangles = g.triangles;
                    g.mesh.uv = g.uv;
                    g.mesh.RecalculateNormals ();
                    g.mesh.RecalculateBounds ();
                    g.mesh.Optimize ();
                    
                    g.mesh.MarkDynamic ();
                    
                    // The vertices are already world positions from ScreenToWorldPoint, so the
                    // mesh is drawn at the origin with no rotation.
                    Graphics.DrawMesh (g.mesh, Vector3.zero, Quaternion.identity, g.mat, g.layer);
                }
            }
        }
    }

    /// <summary>
    /// Unity calls OnPostRender only on a component attached to a Camera. Each entry is emptied and
    /// its mesh destroyed but stays in the list for reuse by the next DrawLine2D with the same
    /// material and layer. Lines submitted after this LateUpdate but before this point are dropped
    /// without being drawn.
    /// </summary>
    void OnPostRender ()
    {
        if (graphicList.Count > 0)
        {
            foreach (var g in graphicList)
            {
                g.vertices = null;
                g.triangles = null;
                g.uv = null;

                GameObject.DestroyImmediate (g.mesh);
            }
        }
    }
    #region DrawLine2D
    /// <summary>
    /// 画面に没入した線を出す
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    /// <param name="lineSize">Line size.</param>
    /// <param name="layer">Layer.</param>
    /// <param name="distance">Distance.</param>
    public static void DrawLine2D (Vector2 start, Vector2 end, float lineSize, int layer = 0, float distance = 1.0f)
    {
        DrawLine2D (start, end, lineSize, _materialAlphaBlended, Camera.main, layer, distance);
    }

    public static void DrawLine2D (Vector2 start, Vector2 end, float lineSize, Material mat, int layer = 0, float distance = 1.0f)
    {
        DrawLine2D (start, end, lineSize, mat, Camera.main, layer, distance);
    }
    #endregion

    #region DrawLine3D
    public static void DrawLine2D (Vector2 start, Vector2 end, float lineSize, Camera cam, int layer = 0, float distance = 1.0f)
    {
        DrawLine2D (start, end, lineSize, _materialAlphaBlended, cam, layer, distance);
    }
    #endregion

    //色ごとのマテリアル
    static Dictionary<Color, Material> colorMaterialList = new Dictionary<Color, Material> ();

    /// <summary>
    /// Draws with an alpha blended material of the given colour, made once per colour.
    /// </summary>
    public static void DrawLine2D (Vector2 start, Vector2 end, float lineSize, Color color, Camera cam, int layer = 0, float distance = 1.0f)
    {
        Material mat;
        // Materials are cached by exact Color value, so each distinct colour creates one material
        // on first use and keeps it. This relies on Awake having loaded the alpha-blended shader.
        if (!colorMaterialList.TryGetValue (color, out mat))
        {
            mat = new Material (_shaderAlphaBlended);
            mat.SetColor ("_TintColor", color);
            colorMaterialList.Add (color, mat);
        }
        DrawLine2D (start, end, lineSize, mat, cam, layer, distance);
    }

    #region DrawLine2D ( Vector2 start, Vector2 end, float lineSize, Material mat, Camera cam, int layer = 0, float distance = 1.0f)
    /// <summary>
    /// 画面に没入した線を出す
    /// </summary>
    /// <param name="start">Start.</param>
    /// <param name="end">End.</param>
    /// <param name="lineSize">Line size.</param>
    /// <param name="mat">Mat.</param>
    /// <param name="cam">Cam.</param>
    /// <param name="layer">Layer.</param>
    /// <param name="distance">Distance.</param>
    public static void DrawLine2D (Vector2 start, Vector2 end, float lineSize, Material mat, Camera cam, int layer = 0, float distance = 1.0f)
    {
        // The input y counts down from the top edge while ScreenToWorldPoint counts up from the
        // bottom, hence the flip; on a 600-pixel-high screen, y = 20 becomes 580. distance sets
        // the depth in front of the camera.
        Vector3 pos1 = new Vector3 (start.x, Screen.height - start.y, distance);
        Vector3 pos2 = new Vector3 (end.x, Screen.height - end.y, distance);
        // Turns the segment direction 90 degrees to (-dy, dx) and halves its unit length, so
        // offsetting by lineSize each way makes a strip lineSize pixels wide. For example, (10,20)
        // to (110,20) with lineSize 4 puts the corners at screen y 578 and 582. Equal start and
        // end give a zero vector and a zero-area quad.
        Vector3 cross = new Vector3 ((pos1 - pos2).x * Mathf.Cos (Mathf.PI / 2) - (pos1 - pos2).y * Mathf.Sin (Mathf.PI / 2),
                            (pos1 - pos2).x * Mathf.Sin (Mathf.PI / 2) + (pos1 - pos2).y * Mathf.Cos (Mathf.PI / 2),
                            0f).normalized * 0.5f;
        
        // The corners run around the quad's edge, so triangles 0-1-2 and 2-3-0 cover it, and the
        // UVs put corner 0 at the texture's top left.
        Vector3[] _vertices = new Vector3[] {
            cam.ScreenToWorldPoint (
                pos1 + cross * lineSize
            ),
            cam.ScreenToWorldPoint (
                pos1 - cross * lineSize
            ),
            cam.ScreenToWorldPoint (
                pos2 - cross * lineSize
            ),
            cam.ScreenToWorldPoint (
                pos2 + cross * lineSize
            ),
        };
        
        int[] _triangles;
        
        Vector2[] _uv = new Vector2[] {
            new Vector2 (0, 1), new Vector2 (1, 1), new Vector2 (1, 0), new Vector2 (0, 0)
        };
        
        if (graphicList.Count > 0)
        {
            foreach (GraphicData g in graphicList)
            {
                // The first entry with the same material instance and layer takes the line; camera
                // and distance are not part of the match.
                if (g.mat == mat && g.layer == layer)
                {
                    if (g.vertices != null)
                    {
                        // New indices are offset by the batch's current vertex count: with two
                        // lines already stored (8 vertices), the third gets 8, 9, 10, 10, 11, 8.
                        _triangles = new int[] {
                            0 + g.vertices.Length,
                            1 + g.vertices.Length,
                            2 + g.vertices.Length,
                            2 + g.vertices.Length,
                            3 + g.vertices.Length,
                            0 + g.vertices.Length
                        };
                        Array.Resize<Vector3> (ref g.vertices, g.vertices.Length + _vertices.Length);
                        Array.Copy (_vertices, 0, g.vertices, g.vertices.Length - _vertices.Length, _vertices.Length);
                        Array.Resize<int> (ref g.triangles, g.triangles.Length + _triangles.Length);
                        Array.Copy (_triangles, 0, g.triangles, g.triangles.Length - _triangles.Length, _triangles.Length);
                        Array.Resize<Vector2> (ref g.uv, g.uv.Length + _uv.Length);
                        Array.Copy (_uv, 0, g.uv, g.uv.Length - _uv.Length, _uv.Length);
                    } else
                    {
                        // An entry emptied by OnPostRender restarts its indices from zero with a
                        // new Mesh, because the previous one was destroyed.
                        _triangles = new int[] {
                            0,
                            1,
                            2,
                            2,
                            3,
                            0
                        };
                        g.mesh = new Mesh ();
                        g.vertices = _vertices;
                        g.triangles = _triangles;
                        g.uv = _uv;
                    }
                    return;
                }
            }
        }
        // With no matching entry, a new batch for this material and layer is added and stays in
        // graphicList from then on.
        _triangles = new int[] {
            0,
            1,
            2,
            2,
            3,
            0
        };
        
        GraphicData gd = new GraphicData ();
        gd.mesh = new Mesh ();
        gd.vertices = _vertices;
        gd.triangles = _triangles;
        gd.uv = _uv;
        gd.mat = mat;
        gd.layer = layer;
        graphicList.Add (gd);
        return;
    }
    #endregion
}
