/*
 * Builds one cloud as a random cluster of textured quads and keeps them facing the viewer. Render,
 * called by CloudMachine, chooses a billboard count from the type's sprite range and creates each
 * quad through CreateBillboard as a child of this object, with a random sprite, size and offset.
 * CreateBillboard maps a cell of a square sprite atlas onto a two-triangle mesh. Update then turns
 * every billboard toward targetViewer, falling back to the main camera when none is set.
 */
using UnityEngine;

public class CloudRenderer : MonoBehaviour
{
    public Material cloudMaterial;
    public Transform targetViewer;
    /// <summary>
    /// The atlas is read as a spriteMapSize by spriteMapSize grid of equal cells.
    /// </summary>
    public int spriteMapSize = 4;
    /// <summary>
    /// Billboards within this distance of the viewer keep their last orientation.
    /// </summary>
    public float holdProximity = 1f;

    // How many billboards
    int billboardCount;

    // And an array of those billboards
    GameObject[] billboards;

    Vector3[] upVectors;

    /// <summary>
    /// Before this runs billboardCount is zero, so Update turns nothing.
    /// </summary>
    public void Render(CloudType cloudType)
    {
        // The int overload excludes its upper bound, hence the +1: minSprites 3 and maxSprites 6
        // give 3 to 6 billboards.
        billboardCount = Random.Range(cloudType.minSprites, cloudType.maxSprites + 1);
        billboards = new GameObject[billboardCount];
        upVectors = new Vector3[billboardCount];

        for (int i = 0; i < billboardCount; i++)
        {
            int spriteIndex = Random.Range(0, cloudType.sprites.Length);
            float sizeOffset = Random.Range(-cloudType.sprites[spriteIndex].sizeVariance, cloudType.sprites[spriteIndex].sizeVariance);
            // The unit-ball offset is squashed vertically by aspectRatio, then scaled by spread:
            // aspectRatio 0.5 and spread 100 keep offsets within 100 across and 50 up.
            Vector3 positionOffset = Vector3.Scale(Random.insideUnitSphere, new Vector3(1, cloudType.aspectRatio, 1) ) * cloudType.sprites[spriteIndex].spread;
            billboards[i] = CreateBillboard(cloudType.sprites[spriteIndex], cloudType.sprites[spriteIndex].averageSize + sizeOffset, positionOffset);
            upVectors[i] = Random.onUnitSphere;
        }

        // Update repeats this lookup whenever targetViewer becomes null.
        if (targetViewer == null)
        {
            targetViewer = Camera.mainCamera.transform;
        }
    }

    void Update()
    {
        if (targetViewer != null)
        {
            for (int i = 0; i < billboardCount; i++)
            {
                if (Vector3.Distance(billboards[i].transform.position, targetViewer.position) > holdProximity)
                {
                    billboards[i].transform.LookAt(targetViewer);
                }
            }
        }
        else
        {
            targetViewer = Camera.mainCamera.transform;
        }
    }

    GameObject CreateBillboard(CloudSprite sprite, float size, Vector3 position)
    {
        int index = sprite.spriteIndex;
        // Row-major cell lookup: with spriteMapSize 4, index 6 is column 2, row 1, so the UVs span
        // 0.5 to 0.75 in u and 0.25 to 0.5 in v.
        int spriteX = index % spriteMapSize;
        int spriteY = index / spriteMapSize;

        Mesh m = new Mesh();
        m.name = "Billboard plane";
        // Each side spans 2 * size, so size acts as a half-width.
        m.vertices = new Vector3[] { new Vector3(-size, -size, 0.01f), new Vector3(size, -size, 0.01f), new Vector3(size, size, 0.01f), new Vector3(-size, size, 0.01f) };
        m.uv = new Vector2[] { new Vector2((float)(spriteX + 1) / spriteMapSize, (float)spriteY / spriteMapSize), new Vector2((float)spriteX / spriteMapSize, (float)spriteY / spriteMapSize), new Vector2((float)spriteX / spriteMapSize, (float)(spriteY + 1) / spriteMapSize), new Vector2((float)(spriteX + 1) / spriteMapSize, (float)(spriteY + 1) / spriteMapSize) };
        // Gives each corner fixed -1 to 1 coordinates regardless of size.
        m.uv2 = new Vector2[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(1, 1), new Vector2(-1, 1) };
        m.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
        m.RecalculateNormals();

        //  A GameObject to render the mesh
        GameObject plane = new GameObject("Billboard", typeof(MeshRenderer), typeof(MeshFilter));
        plane.transform.parent = transform;
        // The billboard takes the cloud's layer so layer masks treat it like its parent.
        plane.layer = plane.transform.parent.gameObject.layer;
        plane.transform.localPosition = position;
        plane.GetComponent<MeshFilter>().mesh = m;
        plane.GetComponent<MeshRenderer>().material = cloudMaterial;

        return plane;
    }
    void OnDestroy()
    {
        // Billboards are children of this object and are destroyed along with it. A cloud never
        // rendered has none.
        if (billboards != null)
            foreach (GameObject gO in billboards)
                DestroyImmediate(gO);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 100f);
    }
}
