/*
 * Builds one textured quad as a child of this object and scrolls the image by animating the
 * material's texture offset rather than moving geometry. Start creates a private material copy,
 * builds the mesh with it, and then shifts this object along z using a world-per-pixel factor
 * taken from the camera.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    public Material targetMaterial;
    Material appliedMaterial;
    public Camera screenCamera;
    /// <summary>
    /// Centred at the origin with the sprite's size in x and y.
    /// </summary>
    public Bounds bound { get; set; }
    public float flowSpeed = 0.5f;
    public int countOfBackground = 1;
    public Vector2 spriteSize = new Vector2(0f, 0f);
    public Vector2 originTextureSize;
    GameObject[] backgrounds;
    float inv_unit = 0.1f;

    #region monobehaviour Method
    void Start()
    {
        bound = new Bounds(Vector3.zero, new Vector3(spriteSize.x, spriteSize.y, 0f));

        // World units per screen unit: the camera's orthographic size divided by the value
        // GetScreenHeight returns.
        inv_unit = screenCamera.orthographicSize / screenCamera.GetScreenHeight();

        // The copy keeps the offset animation from changing the shared targetMaterial asset.
        appliedMaterial = new Material(targetMaterial);

        GameObject mesh = CreateMesh(0);
        mesh.transform.parent = gameObject.transform;

        float screenHeight = screenCamera.GetScreenHeight();
        float spriteHeight = spriteSize.y;

        Vector3 goPos = gameObject.transform.position;
        goPos.z = (spriteHeight - screenHeight * inv_unit);
        gameObject.transform.position = goPos;
    }

    void Update()
    {
        float targetOffset = Time.time * flowSpeed;

        // The offset comes from absolute time and wraps into [0,1). Example: flowSpeed 0.5 at 3.4
        // seconds gives 1.7 % 1 = 0.7.
        appliedMaterial.mainTextureOffset = new Vector2(0f, targetOffset % 1f);
    }

    void Awake()
    {

    }

    GameObject CreateMesh(int index)
    {
        GameObject plane = new GameObject("background");

        Mesh m = new Mesh();
        m.name = "Plane";
        // A unit quad in the xz plane spanning -1 to 1 on both axes, which the scale below sizes
        // to the sprite.
        m.vertices = new Vector3[]{
            new Vector3(-1f,0f,1f),
            new Vector3(1f,0f,1f),
            new Vector3(-1f,0f,-1f),
            new Vector3(1f,0f,-1f)
        };

        float U = spriteSize.x / originTextureSize.x;
        float min_U = U * index; 
        float max_U = U * (index + 1);
        min_U = 0f;
        max_U = 1f;

        m.uv = new Vector2[] {
            new Vector2 (min_U, 1f),
            new Vector2 (max_U, 1f),
            new Vector2 (min_U, 0f),
            new Vector2 (max_U, 0f)
        };
        // Two triangles over the four vertices: 0-1-2 and 2-1-3.
        m.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
        m.RecalculateBounds();
        m.RecalculateNormals();
        m.Optimize();


        plane.AddComponent<MeshFilter>().mesh = m;
        plane.AddComponent<MeshRenderer>().material = appliedMaterial;

        plane.renderer.castShadows = false;
        plane.renderer.receiveShadows = false;

        // Because the vertices span -1 to 1, the quad ends up 2 * spriteSize wide and deep.
        plane.transform.localScale = new Vector3(spriteSize.x, 1f, spriteSize.y);
        // With index 0 the quad sits at z 0 and takes this object's y.
        plane.transform.position = new Vector3(0f, gameObject.transform.position.y, (inv_unit * spriteSize.y * index));

        plane.layer = gameObject.layer;

        return plane;
    }

    void OnDrawGizmos()
    {

    }

    #endregion
}
