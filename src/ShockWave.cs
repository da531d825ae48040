/*
 * Draws growing, fading quads left behind a moving object as one world-space mesh. OnEnable resets
 * the clock and calls Reset, which allocates fixed-size arrays and emits the first quad. Update
 * then emits a quad whenever the object has moved beyond emitDistance, resizes and fades every
 * quad by its age, and rebuilds and draws the mesh. Each slot owns four vertices, UVs and colours
 * and six triangle indices.
 */
using UnityEngine;

public class ShockWave : MonoBehaviour {

    public float emitDistance = 100;
    public float lifeTime = 3;
    public float maxSize = 100;
    public int maxShockWaveCount = 10;
    public AnimationCurve sizeCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve alphaCurve = AnimationCurve.Linear(0, 1, 1, 0);
    public Material material;

    private Vector3[] shockWavePoints;
    private Vector3[] shockWaveForward;
    private float[] shockWaveEmitTime;
    private int currentBillBoardCount;
    private float progressTime;
    private Vector3 lastEmitPos;

    private Mesh shockWaveMesh;
    private Vector3[] vertices;
    private int[] triangles;
    private Vector2[] uv;
    private Color[] colors;

    void OnEnable()
    {
        progressTime = 0;
        currentBillBoardCount = 0;
        lastEmitPos = transform.position;
        Reset();
    }

    void OnDisable()
    {
        shockWaveMesh.Clear();
    }

    void Update()
    {
        progressTime += Time.deltaTime;
        if (shockWaveMesh == null)
            return;
        // Distance is measured from the last emit point rather than the previous frame, so a quad
        // appears about every emitDistance units travelled.
        if (Vector3.Distance(transform.position, lastEmitPos) > emitDistance)
        {
            lastEmitPos = transform.position;
            AddBillBoard();
        }
        UpdateBillBoardScale();
        UpdateBillBoardColor();
        UpdateMesh();
        // The vertices already hold world positions, so the mesh is drawn at the origin with no
        // rotation.
        Graphics.DrawMesh(shockWaveMesh, Vector3.zero, Quaternion.identity, material, 0);
    }

    public void Reset()
    {
        if (shockWaveMesh == null)
            shockWaveMesh = new Mesh();
        shockWaveMesh.Clear();
        shockWavePoints = new Vector3[maxShockWaveCount];
        shockWaveForward = new Vector3[maxShockWaveCount];
        shockWaveEmitTime = new float[maxShockWaveCount];
        vertices = new Vector3[maxShockWaveCount * 4];
        triangles = new int[maxShockWaveCount * 3 * 2];
        uv = new Vector2[maxShockWaveCount * 4];
        colors = new Color[maxShockWaveCount * 4];
        AddBillBoard();
    }

    public void AddBillBoard() {
        // The first call fills slot 1, so with maxShockWaveCount 10 at most nine quads exist, in
        // slots 1 to 9, and further calls then return at once.
        if (currentBillBoardCount == maxShockWaveCount - 1)
            return;
        currentBillBoardCount++;
        shockWavePoints[currentBillBoardCount] = transform.position;
        shockWaveForward[currentBillBoardCount] = transform.forward;
        shockWaveEmitTime[currentBillBoardCount] = progressTime;

        int indexOffset_4 = currentBillBoardCount * 4;
        int indexOffset_6 = currentBillBoardCount * 6;

        // Corners start half a unit along the object's right and up axes, so each quad faces along
        // the object's forward at emit time.
        vertices[indexOffset_4] = transform.position + (-transform.right + transform.up) * .5f;
        vertices[indexOffset_4 + 1] = transform.position + (transform.right + transform.up) * .5f;
        vertices[indexOffset_4 + 2] = transform.position + (transform.right + -transform.up) * .5f;
        vertices[indexOffset_4 + 3] = transform.position + (-transform.right + -transform.up) * .5f;
        
        triangles[indexOffset_6] = indexOffset_4;
        triangles[indexOffset_6 + 1] = indexOffset_4 + 1;
        triangles[indexOffset_6 + 2] = indexOffset_4 + 2;
        triangles[indexOffset_6 + 3] = indexOffset_4 + 2;
        triangles[indexOffset_6 + 4] = indexOffset_4 + 3;
        triangles[indexOffset_6 + 5] = indexOffset_4;

        uv[indexOffset_4] = new Vector2(0, 0);
        uv[indexOffset_4 + 1] = new Vector2(0, 1);
        uv[indexOffset_4 + 2] = new Vector2(1, 1);
        uv[indexOffset_4 + 3] = new Vector2(1, 0);

        for (int i = 0; i < 4; i++)
        {
            int colorIndex = currentBillBoardCount * 4 + i;
            colors[colorIndex] = new Color(1, 1, 1, 0);
        }
    }

    void UpdateBillBoardScale()
    {
        for (int i = 0; i < vertices.Length; i++)
        {
            int pointIndex = i / 4;
            Vector3 pointPos = shockWavePoints[pointIndex];
            float passedTime = progressTime - shockWaveEmitTime[pointIndex];
            float positionMutiplier = maxSize * sizeCurve.Evaluate(passedTime / lifeTime);
            // Worked example: with lifeTime 3 and an age of 1.5, sizeCurve(0.5) is 0.5 with the
            // default curve, so each corner sits 50 units from the centre. After lifeTime, corners
            // keep their last distance. Skipping ages under 0.01 keeps a zero multiplier from
            // collapsing corners onto the centre, where normalized would return zero and the
            // direction would be lost.
            if (passedTime <= lifeTime && passedTime > 0.01f)
            {
                vertices[i] = pointPos + (vertices[i] - pointPos).normalized * positionMutiplier;
            }
        }
    }

    private void UpdateBillBoardColor()
    {
        for (int i = 0; i < vertices.Length; i++)
        {
            int pointIndex = i / 4;
            float passedTime = progressTime - shockWaveEmitTime[pointIndex];
            // Alpha is one minus sizeCurve at the age fraction, and Lerp clamps it, so with the
            // default curve alpha falls from 1 at emit to 0 at lifeTime.
            colors[i].a = Mathf.Lerp(1, 0, sizeCurve.Evaluate(passedTime / lifeTime));
        }
    }

    private void UpdateMesh()
    {
        // The full arrays are reassigned every frame, and unused slots have all-zero triangle
        // indices, which draw nothing.
        shockWaveMesh.Clear();
        shockWaveMesh.vertices = vertices;
        shockWaveMesh.triangles = triangles;
        shockWaveMesh.uv = uv;
        shockWaveMesh.colors = colors;
        shockWaveMesh.RecalculateNormals();
    }
}
