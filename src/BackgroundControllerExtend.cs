/*
 * Builds one quad per texture, sized to the world bound's width and the sprite's aspect ratio, and
 * scrolls the quads toward -z. Once a quad's top edge passes below the bottom threshold, it is
 * moved above the highest quad, giving an endless strip. With a single texture, the quad stays put
 * and its texture offset scrolls instead. FadeIn and FadeOut start a timed colour blend between
 * startColor and EndColor, and the game's pause events halt Update. Init must run before Update,
 * which uses the sizes and lists it fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BackgroundControllerExtend : MonoBehaviour
{
    public Material targetMaterial;
    public Camera screenCamera;
    public Vector2 spriteSize = new Vector2(0f, 0f);
    List<GameObject> backgrounds = new List<GameObject>();
    List<MeshRenderer> renderers = new List<MeshRenderer>();
    public int BackGroundCreateCount = 2;
    public float flowSpeed = 0.5f;
    public Color color;
    float updateTime;
    /// <summary>
    /// A negative value means no fade is running; FadeIn and FadeOut set it to fadeTime, and Update
    /// counts it down.
    /// </summary>
    float updateFadeTime = -0.1f;
    public float fadeTime = 3f;
    public Color startColor = Color.white;

    public Color EndColor;
    bool fadeIn;
    bool pause;
    public float minTime = 1f;
    public float maxTime;

    public List<GameObject> bgAttachList;
    public List<bool> bgRandomOption;

    float offsetTemp;
    float textureOffset;

    float BackgroundImageWidth;
    float bottomScreenPosZ;
    float backgroundHalfHeight;
    public Texture[] textures;
    float BackgroundImageHeight;
    float ScreenHeight;
    float BackgroundImageTopMargin;

    /// <summary>
    /// Returns -1 or +1, with +1 twice as likely, because the int Random.Range excludes 2 and 0 is
    /// mapped to 1.
    /// </summary>
    float ChooseDir()
    {
        float dir = UnityEngine.Random.Range(-1, 2);
        if (dir == 0.0f) dir = 1.0f;
        return dir;
    }

    /// <summary>
    /// As the timer falls from fadeTime to 0, the colour goes from EndColor to startColor.
    /// </summary>
    public void FadeIn()
    {
        updateFadeTime = fadeTime;
        fadeIn = true;
    }


    /// <summary>
    /// As the timer falls, the colour goes from startColor to EndColor.
    /// </summary>
    public void FadeOut()
    {
        updateFadeTime = fadeTime;
        fadeIn = false;
    }

    public void OnPause(bool inPause)
    {
        pause = inPause;
    }



    void SetBackGroudColor(Color color)
    {
        foreach (MeshRenderer renderer in renderers)
        {
            // Reading renderer.material gives each renderer its own material instance, so only
            // this background's colour changes.
            renderer.material.SetColor("_Color", color);
        }
    }

    void Start()
    {
        // The object initialises itself only when it has no parent; otherwise other code must call
        // Init.
        if (null == transform.parent)
        {
            Init();
        }

        // Both pause events drive the same flag.
        Global.PlayerInfo.GameInfo.OnPause += OnPause;
        Global.PlayerInfo.GameInfo.OnPauseNoUI += OnPause;
    }

    public void Init()
    {
        Bounds b = Global.WorldBound.worldBound;

        BackgroundImageWidth = b.size.x;
        if (BackgroundImageWidth < spriteSize.x)
        {
            // The image is made at least 10 units wider than the sprite when the world is narrower
            // than it.
            BackgroundImageWidth = spriteSize.x + 10f;
        }

        // The height follows the sprite's aspect ratio after the width is cut to an int. Example:
        // width 720.6 with a 512x1024 sprite gives 720 * 2 = 1440.
        BackgroundImageHeight = (int)BackgroundImageWidth * (spriteSize.y / spriteSize.x);
        ScreenHeight = (int)b.size.z;
        bottomScreenPosZ = b.min.z - 350f;


        // Half the excess of image height over screen height. Example: 1440 against 1280 gives 80.
        BackgroundImageTopMargin = (BackgroundImageHeight - ScreenHeight) / 2f;
        backgroundHalfHeight = BackgroundImageHeight / 2f;

        BackGroundCreateCount = textures.Length;
        // This single-texture path returns early, so it skips the start colour and the EndColor
        // default below.
        if (BackGroundCreateCount == 1)
        {
            GameObject go = CreateMesh(BackgroundImageWidth, BackgroundImageHeight, new Material(targetMaterial) { mainTexture = textures[0] });
            go.transform.parent = gameObject.transform;
            go.transform.position = new Vector3(0f, gameObject.transform.position.y, (BackgroundImageHeight * 0) + (0 * -textureOffset));

            // bgAttachList needs at least as many entries as there are textures, because it is
            // indexed in parallel with them.
            GameObject attachObject = bgAttachList[0];
            if ((null != attachObject))
            {
                // The clone is parented to the quad so it scrolls and wraps with it.
                object obj = Instantiate(attachObject) as GameObject;
                if (null != obj)
                {
                    GameObject clone = (GameObject)obj;
                    clone.transform.parent = go.transform;
                }
            }

            backgrounds.Add(go);

            MeshRenderer mr = go.GetComponent<MeshRenderer>();
            renderers.Add(mr);

            return;
        }

        for (int i = 0; i < BackGroundCreateCount; i++)
        {
            GameObject go = CreateMesh(BackgroundImageWidth, BackgroundImageHeight, new Material(targetMaterial) { mainTexture = textures[i] });
            go.transform.parent = gameObject.transform;
            // Each quad is stacked one image height further along z and 1 unit higher in y.
            // Example: i = 1 gives y + 1 and z = margin + 1440.
            go.transform.position = new Vector3(0f, gameObject.transform.position.y + (i * 1f), BackgroundImageTopMargin + (BackgroundImageHeight * i) + (i * -textureOffset));


            GameObject attachObject = bgAttachList[i];
            if ((null != attachObject))
            {
                object obj = Instantiate(attachObject) as GameObject;
                if (null != obj)
                {
                    GameObject clone = (GameObject)obj;
                    clone.transform.parent = go.transform;
                }
            }

            backgrounds.Add(go);

            MeshRenderer mr = go.GetComponent<MeshRenderer>();
            renderers.Add(mr);
        }

        SetBackGroudColor(startColor);

        if (EndColor == new Color(0f, 0f, 0f, 0f))
        {
            // Multiplying a Color by 0.75 scales alpha as well as RGB.
            EndColor = startColor * 0.75f;
        }
    }

    public void RemoveBackgrounds()
    {
        // The lists are cleared first, so Update stops touching the quads before they are
        // destroyed.
        backgrounds.RemoveRange(0, backgrounds.Count);
        renderers.RemoveRange(0, renderers.Count);

        for (int i = 0; i < this.transform.GetChildCount(); i++)
        {
            Transform child = this.transform.GetChild(i);
            GameObject go = child.gameObject;

            // Destroy is deferred until the end of the frame, so the child count stays stable
            // while the loop indexes children.
            GameObject.Destroy(go);
        }

    }

    /// <summary>
    /// Appends a quad one image height beyond the current top quad, using the same texture and
    /// attach-object index.
    /// </summary>
    void AddBackGround(int index)
    {
        GameObject go = CreateMesh(BackgroundImageWidth, BackgroundImageHeight, new Material(targetMaterial) { mainTexture = textures[index] });

        int topIndex = GetTopBackgoundIndex();
        int count = backgrounds.Count + 1;

        var topBackground = backgrounds[topIndex];

        go.transform.parent = gameObject.transform;
        go.transform.position = new Vector3(0f, topBackground.transform.position.y + (count * 1f),
            BackgroundImageTopMargin + (BackgroundImageHeight + topBackground.transform.position.z) + (count * -textureOffset));

        backgrounds.Add(go);

        GameObject attachObject = bgAttachList[index];
        if ((null != attachObject))
        {
            object obj = Instantiate(attachObject) as GameObject;
            if (null != obj)
            {
                GameObject clone = (GameObject)obj;
                clone.transform.parent = go.transform;
            }
        }
    }

    public void SetFlowSpeed(float speed)
    {
        flowSpeed = speed;
    }

    /// <summary>
    /// Real time at the previous Update; it starts at 0, so the first frame's real delta equals the
    /// time since startup.
    /// </summary>
    float lastFrame;
    float offsety;
    // Update is called once per frame
    void Update()
    {
        if (pause)
        {
            return;
        }

        // Wall-clock delta scaled by timeScale, so slow motion and pause scaling still apply.
        float realDetalTime = (Time.realtimeSinceStartup - lastFrame) * Time.timeScale;

        lastFrame = Time.realtimeSinceStartup;

        // The plain, smoothed and real deltas are averaged to damp frame spikes.
        float avergeDeltaTime = (Time.deltaTime + Time.smoothDeltaTime + realDetalTime) * 0.33333f;

        // World units to move this frame, as a share of screen height. Example: delta 0.016,
        // flowSpeed 0.5 and screen 1280 give 10.24.
        float flowAmount = (avergeDeltaTime * flowSpeed * ScreenHeight);
        // Frames with no forward flow, or with a step longer than a whole image, move nothing; the
        // fade timer also does not advance on those frames.
        if (flowAmount <= 0f || BackgroundImageHeight < (flowAmount))
        {
            return;
        }

        //1장짜리 배경이면
        if (BackGroundCreateCount == 1)
        {
            // In single-texture mode, flowSpeed is in texture lengths per second, and the offset
            // wraps back below 1.
            offsety += Time.smoothDeltaTime * flowSpeed;

            renderers[0].material.mainTextureOffset = new Vector2(0f, offsety);

            if (offsety > 1f)
            {
                offsety--;
            }

            return;
        }


        int removeIndex = -1;
        for (int i = 0; i < backgrounds.Count; i++)
        {
            GameObject go = backgrounds[i];
            go.transform.position = go.transform.position - new Vector3(0f, 0f, flowAmount);

            // position.z is the quad's centre, so this tests whether its top edge has passed below
            // the threshold; only the last matching index is kept.
            if (go.transform.position.z + backgroundHalfHeight < bottomScreenPosZ)
            {
                removeIndex = i;
            }


        }


        if (removeIndex != -1)
        {
            int topIndex = GetTopBackgoundIndex();
            var removeBackground = backgrounds[removeIndex];
            var topBackground = backgrounds[topIndex];


            // The quad that left keeps its y and is placed one image height above the current top
            // quad.
            removeBackground.transform.position = new Vector3(0f, removeBackground.transform.position.y, topBackground.transform.position.z + BackgroundImageHeight - textureOffset * 2f);
        }

        if (updateFadeTime >= 0f)
        {
            updateFadeTime -= Time.deltaTime;

            Color src = startColor;
            Color dst = EndColor;

            if (!fadeIn)
            {
                src = EndColor;
                dst = startColor;
            }

            // The factor updateFadeTime / fadeTime falls from 1 toward 0, so the colour moves from
            // dst toward src.
            color = src + (dst - src) * updateFadeTime / fadeTime;
            SetBackGroudColor(color);
        }
    }

    void SetRandTexture(int index)
    {
        // Nothing changes when the option list is shorter than index or its flag is off.
        if (bgRandomOption.Count <= index || !bgRandomOption[index])
        {
            return;
        }

        int r = UnityEngine.Random.Range(0, textures.Length);


        renderers[index].material.mainTexture = textures[r];
    }

    /// <summary>
    /// Returns the index of the highest quad by z; ties keep the earlier index.
    /// </summary>
    int GetTopBackgoundIndex()
    {
        int index = 0;

        for (int i = 0; i < backgrounds.Count; i++)
        {
            if (backgrounds[i].transform.position.z > backgrounds[index].transform.position.z)
            {
                index = i;
            }
        }

        return index;
    }

    /// <summary>
    /// The vertices already span w by h around the origin in the xz plane, so the quad needs no
    /// scaling.
    /// </summary>
    GameObject CreateMesh(float w, float h, Material appliedMaterial)
    {
        GameObject plane = new GameObject("background");

        Mesh m = new Mesh();
        m.name = "Plane";
        float half_w = w / 2f;
        float half_h = h / 2f;

        m.vertices = new Vector3[]{
            new Vector3(-half_w,0f,half_h),
            new Vector3(half_w,0f,half_h),
            new Vector3(-half_w,0f,-half_h),
            new Vector3(half_w,0f,-half_h)
        };

        var min_U = 0f;
        var max_U = 1f;

        m.uv = new Vector2[] {
            new Vector2 (min_U, 1f),
            new Vector2 (max_U, 1f),
            new Vector2 (min_U, 0f),
            new Vector2 (max_U, 0f)
        };
        m.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
        m.RecalculateBounds();
        m.RecalculateNormals();
        m.Optimize();

        plane.AddComponent<MeshFilter>().mesh = m;
        plane.AddComponent<MeshRenderer>().material = appliedMaterial;

        plane.renderer.castShadows = false;
        plane.renderer.receiveShadows = false;

        plane.transform.localScale = new Vector3(1f, 1f, 1f);
        plane.transform.position = new Vector3(0f, 0f, 0f);

        plane.layer = gameObject.layer;


        return plane;
    }

    void OnDrawGizmos()
    {

    }
}
