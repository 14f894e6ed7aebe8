/*
 * Drives the stream-mode beam: each frame a laser quad parented to this object is stretched along
 * Z, its texture is scrolled along the beam, and its alpha is faded. FadeIn(true) starts a fade-in
 * and schedules StartStreamMode after fadeTime; in auto mode it also schedules FadeOut after
 * fadeTime + streamModeTime. FadeIn(false) starts a fade-out and schedules OffControl after
 * fadeOutTime, which deactivates this object and resumes the stage. Update and FadeIn share
 * updateFadeTime, dstAlpha, alpha and framesPerSecond: FadeIn sets the direction and zeroes the
 * clock, and Update advances it. The hyper boost effect and the full-BP effect are spawned and
 * removed alongside the fades.
 */
using UnityEngine;
using System.Collections.Generic;


public class StreamModePlane : MonoBehaviour
{
    public float width = 5;
    public float alpha = 1;

    public float fadeTime = 1.5f;
    public float fadeOutTime = 1.5f;
    public float streamModeTime = 3f;

	/// <summary>
	/// Texture scroll rate, in cycles per second; during a fade it is interpolated between
	/// startFramesPerSecond and maxFramesPerSecoond.
	/// </summary>
	private float framesPerSecond = 1;
    public float startFramesPerSecond = 1;
    public float maxFramesPerSecoond = 25;

    public Material targetMaterial;

    GameObject plane;
    PlayerBehavior playerBehavior;

    GameObject lazerTarget;
    public GameObject child;
    public GameObject parent;

    public bool reverse;
    public Material hellmodeMaterial;

    public List<GameObject> lights;

    public bool autoStreamode;

    public void SetFadeTime(float time)
    {
        fadeTime = time;
    }

    protected Vector3 oldTargetPos;
    protected Quaternion initRot;

    /// <summary>
    /// updateFadeTime counts up from 0 after each FadeIn call until it reaches fadeTime; dstAlpha 0
    /// means fading out and any other value means fading in; updateTime is the phase inside one
    /// scroll cycle.
    /// </summary>
    float updateFadeTime;
    float dstAlpha;
    float updateTime;

    /// <summary>
    /// On attach, spawns the effect through the prefab manager and parents it at the player's
    /// origin. The player is found by the "Player" tag when no PlayerBehavior is cached, and the
    /// tagged object itself is used when it has no PlayerBehavior. On detach the effect is
    /// despawned.
    /// </summary>
    private void SetHyperBoostEffect(bool isAttach)
    {		
		if(isAttach)
		{
			if(Global.PrefabMgr.preloader.HyperBoosterEffect.transform != null)
			{				
				HyperModeEffect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.HyperBoosterEffect.transform);			
			}
			
			if (playerBehavior != null)
			{
				if(HyperModeEffect != null)
				{
					HyperModeEffect.transform.parent = playerBehavior.gameObject.transform;
            		HyperModeEffect.transform.localPosition = new Vector3(0f, 0f, 0f);			
				}
			}
			else
			{
				GameObject player = GameObject.FindWithTag("Player");
				
				if(player != null)
				{
					playerBehavior = player.GetComponent<PlayerBehavior>();

	                if (playerBehavior != null)
	                {
						if(HyperModeEffect != null)
						{
		                	HyperModeEffect.transform.parent = playerBehavior.gameObject.transform;
		                	HyperModeEffect.transform.localPosition = new Vector3(0f, 0f, 0f);						
	            		}
					}
					else
					{
						if(HyperModeEffect != null)
						{						
							HyperModeEffect.transform.parent = player.gameObject.transform;
            				HyperModeEffect.transform.localPosition = new Vector3(0f, 0f, 0f);           			
						}
					}						
				}
			}				
		}
		else
		{	
			if(HyperModeEffect != null)						
				Global.PrefabMgr.EnemyDespawn(HyperModeEffect);
		}

    }
	
    // Use this for initialization
    void Start()
    {
        lazerTarget = child;
        initRot = Quaternion.identity;

        plane = ObjectHelper.CreateLazerPlane("plane", new Material(targetMaterial));
        plane.transform.parent = gameObject.transform;
        plane.transform.localPosition = Vector3.zero;
        plane.transform.localScale = new Vector3(1, 1, 1);

        Vector2 tileSize = new Vector2(1f, 1f);
        plane.renderer.sharedMaterial.SetTextureScale("_MainTex", tileSize);

        GameObject player = GameObject.FindWithTag("Player");
        if (null != player)
        {
            playerBehavior = player.GetComponent<PlayerBehavior>();
        }
        LightOn(false);
    }
    
    public void ShowFullBpEffect(bool bShow)
    {
        if(bShow)
        {
            // Players with vipLevel below 3 get no effect; players at 3 or above get the effect
            // placed at local z = -200.
            if(Global.PlayerInfo.vipLevel < 3)
                return;

            GameObject fullBpEffect = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.FullBpEffect.transform);
            Vector3 localPos = fullBpEffect.transform.localPosition;
            localPos.z = -200.0f;
            fullBpEffect.transform.localPosition = localPos;
        }
        else
        {
            // On hide, vipLevel 3 or above raises the player's bomb count by 99999 through
            // PlayerBombInfo.
            if(Global.PlayerInfo.vipLevel >= 3)
            {
                 GameObject player = GameObject.FindWithTag("Player");
                if ( player != null )
                {
                    PlayerBombInfo bombInfo = player.GetComponent<PlayerBombInfo>();
                    bombInfo.Increase(99999);
                }
            }
        }
    }

	public GameObject HyperModeEffect;
    // Update is called once per frame
    void Update()
    {
        // Rotation is reset to initRot (identity) before Rotate, so the yaw does not build up from
        // frame to frame.
        transform.rotation = initRot;

        // The aim point is the fixed (0, 0, 1524); GetAngle of (0, 1524) is acos(1) = 0, so yaw
        // stays 0 and the beam length is 1524.
        Vector3 pos = new Vector3(0, 0, 1424 + 100);
        Vector2 pos2 = new Vector2(pos.x, pos.z);
        float rotation = GetAngle(pos2);

        transform.Rotate(new Vector3(0f, 1f, 0f) * rotation);

        float length = pos.magnitude;
        // Because the laser quad's Z runs from 0 to 1, scaling Z by length makes a beam from this
        // object's origin to the aim point, width units wide.
        plane.transform.localScale = new Vector3(width, 1f, length);

        updateTime += Time.smoothDeltaTime;
        // If fadeTime is 0 this block never runs, so nothing divides by zero; once updateFadeTime
        // passes fadeTime, alpha and framesPerSecond keep their last values.
        if ( updateFadeTime < fadeTime )
        {            
            if (dstAlpha == 0)
            {
                // Fade-out example with fadeTime 1.5 and updateFadeTime 0.75: alpha = 0.5 and
                // framesPerSecond = 1 + 0.5 * 24 = 13, falling toward the start rate.
                alpha = 1 - (updateFadeTime / fadeTime);
                if (alpha < 0)
                {
                    alpha = 0;
                }

                framesPerSecond = startFramesPerSecond + (1-(updateFadeTime / fadeTime)) * (maxFramesPerSecoond-startFramesPerSecond);
            }
            else
            {
                // Fade-in mirrors this: at the same halfway point alpha = 0.5 and the rate is 13,
                // rising toward 25.
                framesPerSecond = startFramesPerSecond + (updateFadeTime / fadeTime) * (maxFramesPerSecoond-startFramesPerSecond);
                alpha = (updateFadeTime / fadeTime);
                if (alpha > 1)
                {
                    alpha = 1;
                }
            }

            updateFadeTime += Time.deltaTime;
        }

       // One scroll cycle lasts 1/framesPerSecond seconds, 0.04 s at 25; updateTime drops by one
       // cycle at most once per frame.
       float playTime = (1 / framesPerSecond);
        if (updateTime >= playTime)
        {
            updateTime -= playTime;
        }
        
        float time = updateTime * framesPerSecond;
        // Without reverse the phase is flipped, so the texture scrolls the other way along the
        // beam.
        if (!reverse)
        {
            time = 1f - time;
        }

        // Only V is offset, so the texture slides along the beam's length.
        Vector2 tileSize = new Vector2(0f, time);

        plane.renderer.sharedMaterial.SetTextureScale("_MainTex", new Vector2(1f, 1f));
        plane.renderer.sharedMaterial.SetTextureOffset("_MainTex", tileSize);
        
        Color color = Color.gray;
        color.a = alpha;
        plane.renderer.material.color = color;
    }

    /// <summary>
    /// With flag true, pending FadeOut and OffControl calls are cancelled, so triggering again
    /// restarts the timing. The buff lasts 2 * fadeTime + streamModeTime, 6 s with the defaults. In
    /// auto mode FadeOut fires at 4.5 s and OffControl 1.5 s later, also at 6 s when fadeOutTime
    /// equals fadeTime.
    /// </summary>
    public void FadeIn(bool flag, bool auto = true)
    {
        if (flag)
        {
            dstAlpha = 1;
            alpha = 0;
            this.CancelInvoke("FadeOut");
            this.CancelInvoke("OffControl");

            if (auto)
            {
                this.Invoke("FadeOut", fadeTime + streamModeTime);
            }
			float duration = fadeTime * 2f + streamModeTime;
            // Manual mode raises the stream-mode flag and plays the start sound; auto mode does
            // neither.
            if (!auto)
            {
                Global.PlayerInfo.GameInfo.IsStreamMode = true;
                QSoundMgr.Get.Play("Sound/Sound/StreamStart_Obj", false);
            }
          
            LightOn(false);
            SetHyperBoostEffect(true);
            ShowFullBpEffect(true);

			if (playerBehavior != null)
            {
                BuffInfo buff = playerBehavior.gameObject.AddComponent<BuffInfo>();
                buff.buffType = BuffInfo.Buff_Type.StreamMode;
                buff.duration = duration;
            }

            // StartStreamMode reads autoStreamode, which is set on the next line; Invoke runs
            // later, so the value is in place by then.
            this.Invoke("StartStreamMode",  fadeTime);
            autoStreamode = auto;
        }
        else
        {
            // The alpha ramp of a fade-out uses fadeTime, while OffControl waits fadeOutTime.
            this.Invoke("OffControl", fadeOutTime);
            dstAlpha = 0;
            alpha = 1;
            // The next Update overwrites this rate with the fade-out formula, which starts at
            // maxFramesPerSecoond when fadeTime is above 0.
            framesPerSecond = startFramesPerSecond;

            QBgmMgr.Get.PlayGameBGM();

            SetHyperBoostEffect(false);
            ShowFullBpEffect(false);

            // The looping sound started by PlayStreamModeSound is stopped by destroying the object
            // QSoundMgr returned.
            if (streamingSound != null)
            {
                Destroy(streamingSound);
            }
            streamingSound = null;
			
			
			// autoStreamode still holds the mode chosen by the last FadeIn(true).
			if (!autoStreamode)
			{				
				QSoundMgr.Get.Play("Sound/Sound/StreamEnd_Obj", false);				
			}

			StreamModeCoinDroper.Get.isDrop = false;

			BackGroundControlMgr.Get.ActiveBackground();
			
            LightOn(false);
        }

        // Both directions restart the fade clock from zero.
        updateFadeTime = 0;
    }

    public void LightOn(bool on)
    {
        for (int i = 0; i < lights.Count; i++)
        {
            lights[i].SetActiveRecursively(on);
        }
    }
    
    public void StartStreamMode()
    {
        LightOn(true);
        if (!autoStreamode)
        {
            StartStreammodeCoinDrop();
            PlayStreamModeSound();
        }
    }

    void StartStreammodeCoinDrop()
    {
        StreamModeCoinDroper.Get.isDrop = true;
    }

    public void CloseStreamMode()
    {
        gameObject.SetActiveRecursively(false);
    }

    GameObject streamingSound;

    void PlayStreamModeSound()
    {
        streamingSound = QSoundMgr.Get.Play("Sound/Sound/Streaming_Obj", true);
    }

    public void FadeOut()
    {
        FadeIn(false);
    }

    /// <summary>
    /// Clears the stream-mode flag and deactivates this object and its children. Manual mode also
    /// saves the continue info and shows the stage start panel if it is found. The stage enemy
    /// check runs in both modes.
    /// </summary>
    void OffControl()
    {                     
        Global.PlayerInfo.GameInfo.IsStreamMode = false;

        gameObject.SetActiveRecursively(false);
		
        if (!autoStreamode)
        {        
            Global.PlayerInfo.GameInfo.SaveNowContinueInfo();				
            Global.GoNextStageClearTime = false;

            GameObject StartPanel = Global.UtilFunction.GetChild_AtMainGame("IngameStageStartPanel");
            if(StartPanel != null)
            {
                ShowStageStartHandler script = StartPanel.GetComponent<ShowStageStartHandler>();
                if(script != null)
                {
                    script.ShowStageInfo();               
                }
            }    
        }

        SpawnEnemyMgr.Get.CheckStageAppearEnemy();
    }

    /// <summary>
    /// A null target falls back to child.
    /// </summary>
    void SetTarget(GameObject target)
    {
        if (target == null)
        {
            lazerTarget = child;
        }
        else
        {
            lazerTarget = target;
        }
    }
       
    /// <summary>
    /// Returns the angle in degrees from +Y toward +X, in [0, 360): (1, 1) gives about 45 and (-1,
    /// 1) about 315. A zero vector gives 0/0, so the result is NaN.
    /// </summary>
    public static float GetAngle(Vector2 pos)
    {
        float cos = pos.y / Mathf.Sqrt(pos.x * pos.x + pos.y * pos.y);
        float angle = Mathf.Acos(cos) * 180 / 3.14f;
        if (pos.x < 0f)
        {
            angle = 360 - angle;
        }

        return angle;
    }
	
	public void StartHyperBoostEffect() 
	{
		SetHyperBoostEffect(true);
	}
	
	public void EndleHyperBosstEffect()
	{
		SetHyperBoostEffect(false);
	}
}
