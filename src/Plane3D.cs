/*
 * Drives the hangar's 3D preview of the player's main plane, its two mirrored sub planes and a
 * three-slot favorite-plane carousel. It builds plane models from prefab lists, attaches weapon
 * components so the previews fire, and plays rotation, camera, stand-effect and slide-in/out
 * tweens around them. The view state is the main switch: entering the top view schedules firing
 * after the rotation clip, and entering the front view stops all weapons. Start must run before
 * any weapon setup, because add-shot bullets are looked up in a dictionary that Start fills. Ship
 * choice and UI callbacks go through Global.PlayerInfo, Global.FavorDataMng and
 * HangarUIManager.Get.
 */
using UnityEngine;
using System.Collections.Generic;

public class Plane3D : MonoBehaviour {
    /// <summary>
    /// Which way the preview is shown; each value picks a plane rotation clip and a camera clip in
    /// PlayAnimation.
    /// </summary>
    public enum CameraViewState
    {
        eTop,
        eFront,
    }

    /// <summary>
    /// Direction of the standalone camera clip played by PlayCameraAnimation.
    /// </summary>
    public enum CameraAnimationState
    {
        eUp,
        eDown,
    };

    /// <summary>
    /// Number of favorite slots; sizes PlaneFavor and both favorite effect arrays, so the favorite
    /// data arrays should not be longer than this.
    /// </summary>
    const int MaxFavor = 3;
    /// <summary>
    /// Layer given to favorite plane models by LayerChange.
    /// </summary>
    const int HomeFavorLayer = 23;

    /// <summary>
    /// Main plane prefabs indexed directly by the MAIN_PLANE_TYPE value (see GetMainShipPrefab).
    /// </summary>
    public List<GameObject> MainPlaneList;
    /// <summary>
    /// Sub plane prefabs indexed by SUB_TYPE value minus one (see GetSubShipPrefab).
    /// </summary>
    public List<GameObject> SubPlanesList;

    public GameObject MainPlaneObject;
    public GameObject SubPlaneObject_L;
    public GameObject SubPlaneObject_R;

    public GameObject MainPlaneStandEffect;
    public GameObject SubPlaneStandEffect_L;
    public GameObject SubPlaneStandEffect_R;

    /// <summary>
    /// Types of the models shown last; UpdateMainPlane and UpdateSubPlane compare against them to
    /// decide whether to play the touch sound.
    /// </summary>
    MAIN_PLANE_TYPE MainPlaneType;
    SUB_TYPE SubPlaneType;


    public PlaneFavorControl m_PlaneFaovrControl;
    /// <summary>
    /// One parent object per favorite slot; UpdateFavorPlane places the slot's model under the
    /// element with the same index.
    /// </summary>
    public GameObject[] PlaneFavor = new GameObject[MaxFavor];

    public GameObject DisplayEnemy1;
    public GameObject DisplayEnemy2;

    public GameObject MainPlane_Stand;
    public GameObject SubPlane_Stand_L;
    public GameObject SubPlane_Stand_R;

    public AnimationClip MainIdle;
    public AnimationClip SubLIdle;
    public AnimationClip SubRIdle;

    public Camera MainCamera;

    /// <summary>
    /// Starts at eFront so the eTop assignment in Start is a real change and runs PlayAnimation.
    /// </summary>
    private CameraViewState ViewState = CameraViewState.eFront;

    /// <summary>
    /// Lower bound, in degrees, of the drag angle that OnDynamicRotate keeps as given.
    /// </summary>
    private float RotateAnglesStandard = 30.0f;

    /// <summary>
    /// Height/width screen ratio above which the "top" camera placement and viewport are used; for
    /// example 1920x1080 gives 1.78 and selects it, while 1280x800 gives 1.6 and does not.
    /// </summary>
    public float minRatio = 1.70f;
    /// <summary>
    /// Reused for every viewport change and then copied into MainCamera.rect.
    /// </summary>
    private Rect m_Rect = new Rect();

    /// <summary>
    /// Holds the flag passed to SetPlaneShot.
    /// </summary>
    bool IsShot = false;

    /// <summary>
    /// Maps each main plane type to its preloaded add-shot bullet prefab; filled once by
    /// InitAddShot and read by AddMainPlaneScript.
    /// </summary>
    Dictionary<MAIN_PLANE_TYPE, GameObject> AddShotDic = new Dictionary<MAIN_PLANE_TYPE, GameObject>();

    /// <summary>
    /// Setting a new value stores it and runs PlayAnimation; setting the current value does
    /// nothing, so animations and firing are not restarted.
    /// </summary>
    public CameraViewState _ViewState
    {
        get
        {
            return ViewState;
        }
        set
        {
            if (this.ViewState == value)
                return;

            this.ViewState = value;
            PlayAnimation();
        }
    }


    bool _init = false;
    /// <summary>
    /// Records the current ship types, fills the add-shot table, switches to the top view and then
    /// saves the planes' local positions, which the move-in tweens later return to.
    /// </summary>
    void Start()
    {
        MainShipInfo MainShip_Current = Global.PlayerInfo.CurrentMainShip;
        if(MainShip_Current != null)
        {
            // With no current main ship the type keeps its default, so the first UpdateMainPlane
            // may play the change sound.
            MainPlaneType = MainShip_Current.Detail.PlaneType;
        }

        SubShipInfo SubShip_Current = Global.PlayerInfo.CurrentSub;
        if (SubShip_Current != null)
        {
            SubPlaneType = SubShip_Current.Detail.SubType;
        }

        // Must come before the view change: entering eTop schedules PlaneShot, which reaches
        // AddMainPlaneScript and its AddShotDic lookups.
        InitAddShot();

        _ViewState = CameraViewState.eTop;

        MainPlaneObjPosition = MainPlaneObject.transform.localPosition;
        SubPlaneObject_LPosition = SubPlaneObject_L.transform.localPosition;
        SubPlaneObject_RPosition = SubPlaneObject_R.transform.localPosition;
        isHangarChangePlane = false;
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this table can only be filled once per
    /// component; a plane type missing here throws KeyNotFoundException when its add-shot bullet is
    /// looked up.
    /// </summary>
    void InitAddShot()
    {
        AddShotDic.Add(MAIN_PLANE_TYPE.Saver1, Global.PrefabMgr.preloader.Saver1Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Saver2, Global.PrefabMgr.preloader.Saver2Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Saver3, Global.PrefabMgr.preloader.Saver3Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Saver4, Global.PrefabMgr.preloader.Saver4Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Saver5, Global.PrefabMgr.preloader.Saver5Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Shooter1, Global.PrefabMgr.preloader.Shooter1Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Shooter2, Global.PrefabMgr.preloader.Shooter2Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Shooter3, Global.PrefabMgr.preloader.Shooter3Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Shooter4, Global.PrefabMgr.preloader.Shooter4Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.SkyWing1, Global.PrefabMgr.preloader.SkyWing1Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.SkyWing2, Global.PrefabMgr.preloader.SkyWing2Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.SkyWing3, Global.PrefabMgr.preloader.SkyWing3Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.SkyWing4, Global.PrefabMgr.preloader.SkyWing4Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.SkyWing5, Global.PrefabMgr.preloader.SkyWing5Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Huntress1, Global.PrefabMgr.preloader.Huntress1Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Huntress2, Global.PrefabMgr.preloader.Huntress2Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Huntress3, Global.PrefabMgr.preloader.Huntress3Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Huntress4, Global.PrefabMgr.preloader.Huntress4Addshot);
        AddShotDic.Add(MAIN_PLANE_TYPE.Claymore1, Global.PrefabMgr.preloader.Claymore1AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Claymore2, Global.PrefabMgr.preloader.Claymore2AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Claymore3, Global.PrefabMgr.preloader.Claymore3AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Claymore4, Global.PrefabMgr.preloader.Claymore4AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Claymore5, Global.PrefabMgr.preloader.Claymore5AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Volcano1, Global.PrefabMgr.preloader.Volcano1AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Volcano2, Global.PrefabMgr.preloader.Volcano2AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Volcano3, Global.PrefabMgr.preloader.Volcano3AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Volcano4, Global.PrefabMgr.preloader.Volcano4AddShot);
		AddShotDic.Add(MAIN_PLANE_TYPE.SilverHawk1, Global.PrefabMgr.preloader.SilverHawk1Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.SilverHawk2, Global.PrefabMgr.preloader.SilverHawk2Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.SilverHawk3, Global.PrefabMgr.preloader.SilverHawk3Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.SilverHawk4, Global.PrefabMgr.preloader.SilverHawk4Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.SilverHawk5, Global.PrefabMgr.preloader.SilverHawk5Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.TopGun1, Global.PrefabMgr.preloader.TopGun1Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.TopGun2, Global.PrefabMgr.preloader.TopGun2Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.TopGun3, Global.PrefabMgr.preloader.TopGun3Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.TopGun4, Global.PrefabMgr.preloader.TopGun4Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Angel1, Global.PrefabMgr.preloader.Angel1Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Angel2, Global.PrefabMgr.preloader.Angel2Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Angel3, Global.PrefabMgr.preloader.Angel3Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Angel4, Global.PrefabMgr.preloader.Angel4Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Angel5, Global.PrefabMgr.preloader.Angel5Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Ghost1, Global.PrefabMgr.preloader.Ghost1Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Ghost2, Global.PrefabMgr.preloader.Ghost2Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Ghost3, Global.PrefabMgr.preloader.Ghost3Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.Ghost4, Global.PrefabMgr.preloader.Ghost4Addshot);
		AddShotDic.Add(MAIN_PLANE_TYPE.DarkSoul1, Global.PrefabMgr.preloader.DarkSoul1AddShot);
		// HolyAvenger1 is paired with the ShiningSoul1AddShot preload field.
		AddShotDic.Add(MAIN_PLANE_TYPE.HolyAvenger1, Global.PrefabMgr.preloader.ShiningSoul1AddShot);
    }

    void SetPlaneShot(bool isShot)
    {
        IsShot = isShot;
    }

    /// <summary>
    /// Selecting shows the top view, which rotates the planes and later starts firing; deselecting
    /// returns to the front view and stops firing.
    /// </summary>
    void OnActivate(bool isSelect)
    {
        if (isSelect)
        {
            _ViewState = CameraViewState.eTop; 
        }
        else
        {
            _ViewState = CameraViewState.eFront; 
        }
    }

    public void PlayChangeEffect()
    {
    }

    /// <summary>
    /// Places the camera and viewport for the home screen, choosing by screen ratio against
    /// minRatio, then spreads the sub planes to x = 151 and -151. Rect.Set takes x, y, width,
    /// height in viewport units with the origin at the bottom-left, so the top setting starts 10%
    /// from the left, spans 80% of the width and covers the lower 81.5%.
    /// </summary>
    public void OnHomeChange()
    {
        float front_x = 0.0f;
        float front_y = 700f;
        float front_z = 116.8f;
        float front_left = 0.1f;
        float front_top = 0.0f;
        float front_right = 0.8f;
        float front_bottom = 0.79f;

        float top_x = 0.0f;
        float top_y = 700f;
        float top_z = 136f;
        float top_left = 0.1f;
        float top_top = 0.0f;
        float top_right = 0.8f;
        float top_bottom = 0.815f;

		float current_ratio = (float)Screen.height / (float)Screen.width;
		if(current_ratio > minRatio)
		{
			MainCamera.transform.localPosition = new Vector3(top_x,top_y,top_z);
			m_Rect.Set(top_left,top_top, top_right,top_bottom);
		}
		else
		{
			MainCamera.transform.localPosition = new Vector3(front_x,front_y,front_z);
			m_Rect.Set(front_left,front_top, front_right,front_bottom);
		}

		MainCamera.rect = m_Rect;

        // The sub planes mirror each other about x = 0; only x is replaced, so their y and z stay
        // as they are.
        float SubPlaneObject_L_x = 151f;
        float SubPlaneObject_R_x = -151f;
        
        Vector3 vec = new Vector3();

        vec = SubPlaneObject_L.transform.localPosition;
        vec.x = SubPlaneObject_L_x;
        SubPlaneObject_L.transform.localPosition = vec;

        vec = SubPlaneObject_R.transform.localPosition;
        vec.x = SubPlaneObject_R_x;
        SubPlaneObject_R.transform.localPosition = vec;
    }

    /// <summary>
    /// Uses the full-screen viewport and a camera position that depends on screen ratio; plane
    /// positions are not touched.
    /// </summary>
    public void OnViewMainship()
    {
        float front_x = 0.0f;
        float front_y = 456.4f;
        float front_z = -97.0f;
        float front_left = 0f;
        float front_top = 0.0f;
        float front_right = 1.0f;
        float front_bottom = 1.0f;

        float top_x = 0.0f;
        float top_y = 474.6f;
        float top_z = -116.4f;
        float top_left = 0f;
        float top_top = 0.0f;
        float top_right = 1.0f;
        float top_bottom = 1.0f;

		float current_ratio = (float)Screen.height / (float)Screen.width;
		if(current_ratio > minRatio)
		{
			MainCamera.transform.localPosition = new Vector3(top_x,top_y,top_z);
			m_Rect.Set(top_left,top_top, top_right,top_bottom);
		}
		else
		{
			MainCamera.transform.localPosition = new Vector3(front_x,front_y,front_z);
			m_Rect.Set(front_left,front_top, front_right,front_bottom);
		}

		MainCamera.rect = m_Rect;
    }

    /// <summary>
    /// Same ratio choice as the other view methods, then pulls the sub planes in to x = 75 and -75.
    /// </summary>
    public void OnViewSubship()
    {
        float front_x = 0.0f;
        float front_y = 456.4f;
        float front_z = -97.0f;
        float front_left = 0f;
        float front_top = 0.0f;
        float front_right = 1.0f;
        float front_bottom = 1.0f;

        float top_x = 0.0f;
        float top_y = 456.4f;
        float top_z = -105.0f;
        float top_left = 0f;
        float top_top = 0.0f;
        float top_right = 1.0f;
        float top_bottom = 1.0f;
        
		float current_ratio = (float)Screen.height / (float)Screen.width;
		if(current_ratio > minRatio)
		{
			MainCamera.transform.localPosition = new Vector3(top_x,top_y,top_z);
			m_Rect.Set(top_left,top_top, top_right,top_bottom);
		}
		else
		{
			MainCamera.transform.localPosition = new Vector3(front_x,front_y,front_z);
			m_Rect.Set(front_left,front_top, front_right,front_bottom);
		}

		MainCamera.rect = m_Rect;

        float SubPlaneObject_L_x = 75f;
        float SubPlaneObject_R_x = -75f;
 
        Vector3 vec = new Vector3();

        vec = SubPlaneObject_L.transform.localPosition;
        vec.x = SubPlaneObject_L_x;
        SubPlaneObject_L.transform.localPosition = vec;

        vec = SubPlaneObject_R.transform.localPosition;
        vec.x = SubPlaneObject_R_x;
        SubPlaneObject_R.transform.localPosition = vec;

        // Saving the new positions makes later OnPlaneMoveIn tweens return the sub planes to
        // 75/-75 instead of the positions captured in Start.
        SubPlaneObject_LPosition = SubPlaneObject_L.transform.localPosition;
        SubPlaneObject_RPosition = SubPlaneObject_R.transform.localPosition;

    }


    /// <summary>
    /// Shows only the main plane holder and hides both sub holders; OnChangeSubship is the reverse.
    /// </summary>
    public void OnChangeMainship()
    {
        MainPlaneObject.SetActive(true);

        SubPlaneObject_L.SetActive(false);
        SubPlaneObject_R.SetActive(false);
    }

    public void OnChangeSubship()
    {
        MainPlaneObject.SetActive(false);

        SubPlaneObject_L.SetActive(true);
        SubPlaneObject_R.SetActive(true);
    }

    public void OnMainSubActive(bool isActive)
    {
        MainPlaneObject.SetActive(isActive);

        SubPlaneObject_L.SetActive(isActive);
        SubPlaneObject_R.SetActive(isActive);

    }

    /// <summary>
    /// Relies on the model created by UpdateMainPlane being named "MainPlane"; if that child is
    /// missing, nothing changes.
    /// </summary>
    public void OnChangeMainShooting(bool isShooting)
    {
        Transform obj = MainPlaneObject.transform.FindChild("MainPlane");
        if (null != obj)
        {
            Weapon weapon = obj.gameObject.GetComponentInChildren<Weapon>();
            if (null != weapon)
                weapon.enabled = isShooting;

            SubWeaponEquip subWeaponEquip = obj.gameObject.GetComponent<SubWeaponEquip>();
            if (null != subWeaponEquip)
                subWeaponEquip.enabled = isShooting;
        }
    }

    /// <summary>
    /// Toggles the gun objects that AddSubPlaneScript put under each sub holder; a holder without
    /// one is skipped.
    /// </summary>
    public void OnChangeSubShooting(bool isShooting)
    {
        WeaponChild weapon = SubPlaneObject_L.GetComponentInChildren<WeaponChild>();
        if (null != weapon)
            weapon.enabled = isShooting;

        weapon = SubPlaneObject_R.GetComponentInChildren<WeaponChild>();
        if (null != weapon)
            weapon.enabled = isShooting;
    }

    /// <summary>
    /// Resting local positions of the plane holders, used as tween targets for sliding planes out
    /// and back in.
    /// </summary>
    public Vector3 MainPlaneObjPosition;
    public Vector3 SubPlaneObject_LPosition;
    public Vector3 SubPlaneObject_RPosition;

    /// <summary>
    /// Slides the planes of the current hangar view off to the side with ease-out, stopping their
    /// fire first. For the main plane only x becomes move_x; for sub planes the left one goes to
    /// +|move_x| and the right one to -|move_x|, for example move_x = -500 sends them to 500 and
    /// -500. HangarUIManager.OnChangeMainSubPlane runs when the tween finishes.
    /// </summary>
    public void OnPlaneMoveOut(float ftime, float move_x)
    {
        if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
        {
            OnChangeMainShooting(false);
            Vector3 moveout = MainPlaneObjPosition;
            moveout.x = move_x;
            TweenPosition mainTween = TweenPosition.Begin(MainPlaneObject, ftime, moveout);
            mainTween.method = UITweener.Method.EaseOut;
            mainTween.onFinished = HangarUIManager.Get.OnChangeMainSubPlane;
        }
        if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
        {
            // Forces a positive offset so the left plane always leaves toward +x and the right one
            // toward -x.
            if (move_x < 0)
                move_x *= -1;
            OnChangeSubShooting(false);
            Vector3 moveout = SubPlaneObject_LPosition;
            moveout.x = move_x;
            TweenPosition subLTween = TweenPosition.Begin(SubPlaneObject_L, ftime, moveout);
            subLTween.method = UITweener.Method.EaseOut;

            Vector3 moveout2 = SubPlaneObject_RPosition;
            moveout2.x = -move_x;
            TweenPosition subRTween = TweenPosition.Begin(SubPlaneObject_R, ftime, moveout2);
            subRTween.method = UITweener.Method.EaseOut;
            // Both sub tweens share ftime, so the callback is attached only to the right one and
            // runs once.
            subRTween.onFinished = HangarUIManager.Get.OnChangeMainSubPlane;
        }
    }

    /// <summary>
    /// Brings the current view's planes back to their saved positions with ease-in and calls
    /// HangarUIManager.ActiveShotting when done. The main plane is first snapped to x = move_x so
    /// it enters from that side; the sub planes tween from wherever they are.
    /// </summary>
    public void OnPlaneMoveIn(float ftime, float move_x)
    {
        if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
        {
            OnChangeMainShooting(false);
            Vector3 movein = MainPlaneObject.transform.localPosition;
            movein.x = move_x;
            MainPlaneObject.transform.localPosition = movein;

            movein = MainPlaneObjPosition;
            TweenPosition mainTween = TweenPosition.Begin(MainPlaneObject, ftime, movein);
            mainTween.method = UITweener.Method.EaseIn;
            mainTween.onFinished = HangarUIManager.Get.ActiveShotting;
        }
        if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
        {
            OnChangeSubShooting(false);
            TweenPosition subLTween = TweenPosition.Begin(SubPlaneObject_L, ftime, SubPlaneObject_LPosition);
            subLTween.method = UITweener.Method.EaseIn;

            TweenPosition subRTween = TweenPosition.Begin(SubPlaneObject_R, ftime, SubPlaneObject_RPosition);
            subRTween.method = UITweener.Method.EaseIn;
            subRTween.onFinished = HangarUIManager.Get.ActiveShotting;
        }
    }

    /// <summary>
    /// Plays the camera clip for the given direction; a value matching neither case leaves the name
    /// empty and plays nothing.
    /// </summary>
    public void PlayCameraAnimation(CameraAnimationState state)
    {
        string animation = string.Empty;
        switch (state)
        {
            case CameraAnimationState.eUp:
                animation = "Preview_Camera_up_z";
                break;
            case CameraAnimationState.eDown:
                animation = "Preview_Camera_down_z";
                break;
        }

        if (!string.Equals(animation, string.Empty))
        {
            ObjectAnimPlay(MainCamera.gameObject, animation);
        }
    }

    /// <summary>
    /// Runs on each view-state change. The front view rotates back to 0, lowers the camera, puts
    /// all preview weapons in the dead state and cancels a pending PlaneShot. The top view rotates
    /// to 180, raises the camera, and schedules PlaneShot after the rotation clip's length, so
    /// firing starts when the turn is done.
    /// </summary>
    void PlayAnimation()
    {
        string rotationAnimation = string.Empty;
        string cameraAnimation = string.Empty;
        switch (ViewState)
        {
            case CameraViewState.eFront:
                rotationAnimation = "Preview_Rotation180to0";
                cameraAnimation = "Preview_Camera_Down";
                PlaneShotState(Weapon.WEAPON_STATE.STATE_DEAD); 
                // Without this, switching to the front before the delay ends would still start
                // firing afterwards.
                CancelInvoke("PlaneShot"); 
                break;
            case CameraViewState.eTop:
                rotationAnimation = "Preview_Rotation0to180";
                cameraAnimation = "Preview_Camera_up_z";
                // Reads the clip length from the main holder's Animation component, so that holder
                // must carry a clip with this name.
                Invoke("PlaneShot", MainPlaneObject.GetComponent<Animation>()[rotationAnimation].length); 
                break;            
        }

        if (!string.Equals(rotationAnimation, string.Empty))
        {
            // The rotation clip is played on the three plane holders and their three stands, so
            // they turn together.
            ObjectAnimPlay(MainPlaneObject, rotationAnimation);
            ObjectAnimPlay(SubPlaneObject_L, rotationAnimation);
            ObjectAnimPlay(SubPlaneObject_R, rotationAnimation);

            ObjectAnimPlay(MainPlane_Stand, rotationAnimation);
            ObjectAnimPlay(SubPlane_Stand_L, rotationAnimation);
            ObjectAnimPlay(SubPlane_Stand_R, rotationAnimation);
        }
        if (!string.Equals(cameraAnimation, string.Empty))
        {
            ObjectAnimPlay(MainCamera.gameObject, cameraAnimation);
        }
    }

    void PlaneShot()
    {
        PlaneShotState(Weapon.WEAPON_STATE.STATE_PLAY);
    }

    /// <summary>
    /// Applies one weapon state to both sub guns and the main plane, creating the weapon components
    /// on first use.
    /// </summary>
    void PlaneShotState(Weapon.WEAPON_STATE state)
    {
        AddSubPlaneScript(state);

        Transform obj = MainPlaneObject.transform.FindChild("MainPlane");
        if (null != obj)
            AddMainPlaneScript(obj.gameObject, state);
    }

    /// <summary>
    /// Objects without an Animation component are skipped.
    /// </summary>
    void ObjectAnimPlay(GameObject target, string animName ) 
    {
        Animation aniamtion = target.GetComponent<Animation>();
        if (aniamtion) 
        {
            aniamtion.Play(animName); 
        } 
    }

    public void PlaneAnim(HangarUIManager.UI_PLANETYPE viewType)
    {
        StandEffectPlay(viewType);
    }

    /// <summary>
    /// Plays the main stand effect for the main-plane view and both sub stand effects for any other
    /// view; the other side is stopped, so only one side shows.
    /// </summary>
    public void StandEffectPlay(HangarUIManager.UI_PLANETYPE viewType)
    {
        bool isMain = viewType == HangarUIManager.UI_PLANETYPE.MAINPLANE ? true : false;

        ParticlePlay(SubPlaneStandEffect_L, !isMain);
        ParticlePlay(SubPlaneStandEffect_R, !isMain);
        ParticlePlay(MainPlaneStandEffect, isMain);
    }

    void ParticlePlay(GameObject obj, bool isPlay = true)
    {
        ParticleSystem particle = obj.GetComponent<ParticleSystem>();
        if (particle)
        {
            if (isPlay)
                particle.Play(); 
            else
                particle.Stop();
        } 
    }

    /// <summary>
    /// Sub planes are rebuilt first: both updates hide the display enemies before adding weapons,
    /// so only the main update's decision stays in effect.
    /// </summary>
    public void UpdatePlane()
    {
        UpdateSubPlane(Global.PlayerInfo.CurrentSub);
        UpdateMainPlane(Global.PlayerInfo.CurrentMainShip);
    }

    /// <summary>
    /// Clears the main holder and rebuilds it from the player's current main ship.
    /// </summary>
    void RefreshMainPlane()
    {
        RemoveShipChild(MainPlaneObject);
        UpdateMainPlane(Global.PlayerInfo.CurrentMainShip);
    }

    /// <summary>
    /// Decides the carousel turn after a drag. When the absolute DynamicRotateAngles is under 30 or
    /// over 120 degrees the requested direction is reversed, otherwise it is kept. For example 20
    /// degrees with Clockwise asks HangarUIManager for Anti_clockwise, and 60 degrees with
    /// Clockwise keeps Clockwise.
    /// </summary>
    public void OnDynamicRotate(PlaneFavorControl.Rotate_Type type)
    {
        float fAngles = Mathf.Abs(m_PlaneFaovrControl.DynamicRotateAngles);

        PlaneFavorControl.Rotate_Type rType = PlaneFavorControl.Rotate_Type.Clockwise;

        if (fAngles < RotateAnglesStandard || fAngles > 120.0f)
        {
            if (type == PlaneFavorControl.Rotate_Type.Clockwise)
            {
                rType = PlaneFavorControl.Rotate_Type.Anti_clockwise;
            }
            else if (type == PlaneFavorControl.Rotate_Type.Anti_clockwise)
            {
                rType = PlaneFavorControl.Rotate_Type.Clockwise;
            }
        }
        else
        {
            rType = type;
        }

        HangarUIManager.Get.OnPlaneRotate(rType);
    }

    /// <summary>
    /// Sets the keep-position flag in player info and starts a static carousel turn in the given
    /// direction.
    /// </summary>
    public void OnFavorRotate(PlaneFavorControl.Rotate_Type type)
    {
        Global.PlayerInfo.isPlaneFavorKeepPosition = true;
        m_PlaneFaovrControl._RotateType = type;
        m_PlaneFaovrControl.EnableStaticRotate(true);
    }

    /// <summary>
    /// Maps the carousel's Y angle, truncated to an int, to a slot: 0 to 0, 120 to 1, 240 to 2. Any
    /// other angle, such as 119.9 truncated to 119, falls back to slot 0.
    /// </summary>
    public int OnGetSelectedFavorPos()
    {
        Vector3 vec = m_PlaneFaovrControl.gameObject.transform.localEulerAngles;
        int rotate_y = (int)vec.y;
        int rotate_result = 0;
        switch (rotate_y)
        {
            case 0:
                rotate_result = 0;
                break;
            case 120:
                rotate_result = 1;
                break;
            case 240:
                rotate_result = 2;
                break;
        }

        return rotate_result;
    }

    /// <summary>
    /// Shows the main plane for the favorite slot the carousel faces. When that slot's ship is not
    /// owned, the button type is Setting if the slot is unlocked and NotAvtive if it is locked, and
    /// a null ship goes to both the home info and UpdateMainPlane.
    /// </summary>
    public void OnUpdateRotateMainPlane()
    {
        RemoveShipChild(MainPlaneObject);

        int rotate_result = OnGetSelectedFavorPos();

        int[] datas = Global.FavorDataMng.GetDataArr();
        bool[] states = Global.FavorDataMng.GetStateDataArr();

        // The slot index can exceed the favorite data length; in that case the holder is just left
        // empty.
        if (rotate_result < datas.Length)
        {
            PanelHomeInfo.Button_Type ButtonType = PanelHomeInfo.Button_Type.Setting;
            MainShipInfo MainShip = Global.PlayerInfo.Inventory.FindMainShip(datas[rotate_result]);

            if (MainShip == null)
            {
                if (states[rotate_result])
                {
                    ButtonType = PanelHomeInfo.Button_Type.Setting;
                }
                else
                {
                    ButtonType = PanelHomeInfo.Button_Type.NotAvtive;
                }
            }

            HangarUIManager.Get.OnUpdateHomeInfo(MainShip, ButtonType);
            // This also sets that ship as the player's current main ship.
            UpdateMainPlane(MainShip);
        }
    }

    /// <summary>
    /// Same slot lookup and button choice as OnUpdateRotateMainPlane, but only refreshes the home
    /// info panel and leaves the model alone.
    /// </summary>
    public void OnHomeSubPlaneChange()
    {
        int rotate_result = OnGetSelectedFavorPos();

        int[] datas = Global.FavorDataMng.GetDataArr();
        bool[] states = Global.FavorDataMng.GetStateDataArr();

        if (rotate_result < datas.Length)
        {
            PanelHomeInfo.Button_Type ButtonType = PanelHomeInfo.Button_Type.Setting;
            MainShipInfo MainShip = Global.PlayerInfo.Inventory.FindMainShip(datas[rotate_result]);

            if (MainShip == null)
            {
                if (states[rotate_result])
                {
                    ButtonType = PanelHomeInfo.Button_Type.Setting;
                }
                else
                {
                    ButtonType = PanelHomeInfo.Button_Type.NotAvtive;
                }
            }

            HangarUIManager.Get.OnUpdateHomeInfo(MainShip, ButtonType);
        }
    }

    /// <summary>
    /// Rebuilds the favorite models, then rotates to the slot already facing the camera, which
    /// leads to OnUpdateRotateMainPlane.
    /// </summary>
    public void OnUpdateSetting()
    {
        UpdateFavorPlane();
        int rotate_result = OnGetSelectedFavorPos();
        RePositionFavorPlane(rotate_result);
    }

    /// <summary>
    /// Sets the slot effects, builds the favorite models and rotates the carousel to the slot
    /// holding the current main ship; if no slot holds it, the carousel is not moved.
    /// </summary>
    public void OnInitFavorPlane()
    {
        OnUpdateFavorEffect();
        UpdateFavorPlane();
        int[] datas = Global.FavorDataMng.GetDataArr();
        for (int i = 0; i < datas.Length; i++)
        {
            // Reads CurrentMainShip.Idx, so a current main ship has to exist here.
            if (datas[i] == Global.PlayerInfo.CurrentMainShip.Idx)
            {
                RePositionFavorPlane(i);
                break;
            }
        }
    }

    /// <summary>
    /// Per-slot effect objects; OnUpdateFavorEffect makes exactly one of each pair active according
    /// to the slot's unlock state.
    /// </summary>
    public GameObject[] FavorEffectUnlocked = new GameObject[MaxFavor];
    public GameObject[] FavorEffectLocked = new GameObject[MaxFavor];

    public void OnUpdateFavorEffect()
    {
        bool[] states = Global.FavorDataMng.GetStateDataArr();
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i])
            {
                FavorEffectUnlocked[i].SetActive(true);
                FavorEffectLocked[i].SetActive(false);
            }
            else
            {
                FavorEffectUnlocked[i].SetActive(false);
                FavorEffectLocked[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Empties every slot parent, then puts one model per owned favorite ship under PlaneFavor at
    /// the same index and moves it to HomeFavorLayer. A slot whose ship is not owned stays empty.
    /// </summary>
    public void UpdateFavorPlane()
    {
        for (int i = 0; i < PlaneFavor.Length; i++)
        {
            RemoveShipChild(PlaneFavor[i]);
        }

        int[] datas = Global.FavorDataMng.GetDataArr();
        for (int i = 0; i < datas.Length; i++)
        {
            MainShipInfo MainShip = Global.PlayerInfo.Inventory.FindMainShip(datas[i]);
            if (MainShip == null)
            {
                continue;
            }
            GameObject prefabPlane = null;
            prefabPlane = GetMainShipPrefab(MainShip.Detail.PlaneType);
            // A missing prefab ends the whole rebuild, so later slots stay empty.
            if (null == prefabPlane)
                return;

            GameObject obj = Instantiate(prefabPlane) as GameObject;                   
            obj.transform.parent = PlaneFavor[i].transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.name = "plane" + i;
            LayerChange(obj, HomeFavorLayer);
        }
    }

    /// <summary>
    /// Sets the favorite layer on the object and, recursively, on its children. An object with a
    /// ParticleSystem keeps its layer and the recursion stops there, so its whole subtree keeps its
    /// own layers.
    /// </summary>
    public void LayerChange(GameObject obj, int layer)
    {
        ParticleSystem particle = obj.GetComponent<ParticleSystem>();
        if (particle == null)
            obj.layer = HomeFavorLayer;
        else
            return;

        for (int i = 0; i < obj.transform.GetChildCount(); i++)
        {
            LayerChange(obj.transform.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// Turns the carousel from its current angle to slot pos through HangarUIManager, choosing the
    /// direction from the current angle. For example pos 0 at 120 degrees turns Anti_clockwise and
    /// at 240 turns Clockwise. At any other angle, including when the slot already faces the
    /// camera, the main plane is refreshed directly; pos outside 0 to 2 does nothing.
    /// </summary>
    public void RePositionFavorPlane(int pos)
    {
        Vector3 vec = m_PlaneFaovrControl.gameObject.transform.localEulerAngles;
        int rotate_y = (int)vec.y;
        switch (pos)
        {
            case 0:
                if (rotate_y == 120)
                {
                    HangarUIManager.Get.OnPlaneRotate(PlaneFavorControl.Rotate_Type.Anti_clockwise);
                }
                else if (rotate_y == 240)
                {
                    HangarUIManager.Get.OnPlaneRotate(PlaneFavorControl.Rotate_Type.Clockwise);
                }
                else
                {
                    OnUpdateRotateMainPlane();
                }
                break;
            case 1:
                if (rotate_y == 0)
                {
                    HangarUIManager.Get.OnPlaneRotate(PlaneFavorControl.Rotate_Type.Clockwise);
                }
                else if (rotate_y == 240)
                {
                    HangarUIManager.Get.OnPlaneRotate(PlaneFavorControl.Rotate_Type.Anti_clockwise);
                }
                else
                {
                    OnUpdateRotateMainPlane();
                }
                break;
            case 2:
                if (rotate_y == 0)
                {
                    HangarUIManager.Get.OnPlaneRotate(PlaneFavorControl.Rotate_Type.Anti_clockwise);
                }
                else if (rotate_y == 120)
                {
                    HangarUIManager.Get.OnPlaneRotate(PlaneFavorControl.Rotate_Type.Clockwise);
                }
                else
                {
                    OnUpdateRotateMainPlane();
                }
                break;
        }
    }

    /// <summary>
    /// Replaces the main preview model. A null ship leaves the holder empty and keeps the current
    /// ship unchanged; otherwise the ship becomes the player's current main ship, the touch sound
    /// plays if the plane type changed, and the prefab is placed under the holder with an idle
    /// clip.
    /// </summary>
    public void UpdateMainPlane(MainShipInfo mainShipInfo)
    {
        RemoveShipChild(MainPlaneObject);
        if (mainShipInfo == null)
        {
            return;
        }

        Global.PlayerInfo.CurrentMainShip = mainShipInfo;

        if (mainShipInfo.Detail.PlaneType != MainPlaneType)
            QSoundMgr.Get.Play("Sound/Sound/ViewTouch_Obj");
        
        MainPlaneType = mainShipInfo.Detail.PlaneType;

        //Plane
        GameObject prefabPlane = GetMainShipPrefab(mainShipInfo.Detail.PlaneType);
        if (null == prefabPlane)
            return;

        GameObject obj = Instantiate(prefabPlane) as GameObject;
        obj.transform.parent = MainPlaneObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        // OnChangeMainShooting and PlaneShotState find the model by this name.
        obj.name = "MainPlane";

        ////add
        {
            Animation anim = obj.AddComponent<Animation>();
            anim.AddClip(MainIdle, "MainIdle");
            anim.Play("MainIdle");
        }

        // Enemies are hidden first; AddMainPlaneScript shows them again for Shooter planes, and
        // only the top view gets weapons right away.
        DisplayEnemy(false);
        if (ViewState == CameraViewState.eTop)
        {
            AddMainPlaneScript(obj, Weapon.WEAPON_STATE.STATE_PLAY);
        }

        if(obj)
            Global.UtilFunction.AddPartsEffect(obj);
    }

    /// <summary>
    /// Adds firing components to a main plane model on first call and sets them to the given state
    /// on every call. Weapon setup uses the current main ship's data at its maximum weapon upgrade.
    /// A sub weapon is added when the ship has an add-shot resource or a Huntress part installed,
    /// and a second, support one is added when the add-shot data names a support shot. Because the
    /// components are created only when missing, repeated calls just change the state.
    /// </summary>
    void AddMainPlaneScript(GameObject PlayerShip, Weapon.WEAPON_STATE state)
    {
        MainShipInfo mainShipInfo = Global.PlayerInfo.CurrentMainShip;
        if (mainShipInfo == null)
        {
            return;
        }

        WeaponEquip weaponequip = PlayerShip.GetComponent<WeaponEquip>();
        Weapon weapon = null;
        if (null == weaponequip)
        {
            // The model gets a kinematic, gravity-free Rigidbody and a trigger BoxCollider before
            // the WeaponEquip is added, so it stays in place while still having physics
            // components.
            Rigidbody rigidbody = PlayerShip.AddComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;

            BoxCollider boxcollider = PlayerShip.AddComponent<BoxCollider>();
            boxcollider.isTrigger = true;

            weaponequip = PlayerShip.AddComponent<WeaponEquip>();
            weaponequip.WeaponObject = Global.PrefabMgr.preloader.WeaponBullet; 
            weaponequip.WeaponPos = PlayerShip.transform.FindChild("Gun");
            weaponequip.WeaponData = QGameDataMgr.Get.FindUpgradeWeaponData(mainShipInfo.Detail.PlaneID, mainShipInfo.Detail.MaxUpgradeWeapon);
                 
            // Builds the weapon object with no attack type; the Weapon is then looked up among the
            // children and given the same data and the state.
            weaponequip.SendMessage("CreateWeapon", Weapon.WEAPON_ATTACK_TYPE.None);

            weapon = PlayerShip.GetComponentInChildren<Weapon>(); 
            weapon.CurrentWeaponInfo = weaponequip.WeaponData;
            weapon.SetWeaponState(state);
        }

        string addShotResource = mainShipInfo.Detail.AddShotResource;
        SubWeaponEquip subweaponequip = PlayerShip.GetComponent<SubWeaponEquip>();
        if (null == subweaponequip)
        {
            // A nonzero part ID takes priority over the ship's own add-shot: the bullet then comes
            // from the plane type in the part's upgrade data.
            int nHuntressParts_ID = Global.PlayerInfo.CurrentMainShip.HasInstalledAddShotChangeTo_HuntressParts();
            if (!string.Equals(addShotResource, "None") || nHuntressParts_ID != 0)
            {
                subweaponequip = PlayerShip.AddComponent<SubWeaponEquip>();
                subweaponequip.GunPos = PlayerShip.transform.FindChild("Gun");
                subweaponequip.SubGunPos = new Transform[] { PlayerShip.transform.FindChild("SubPosLeft"), PlayerShip.transform.FindChild("SubPosRight"), PlayerShip.transform.FindChild("SubPosLeft2"), PlayerShip.transform.FindChild("SubPosRight2") };
                subweaponequip.CurrentBulletLevel = mainShipInfo.Detail.MaxUpgradeWeapon;

                if (nHuntressParts_ID != 0)
                {
                    QDataUpGradeWeapon weaponData = QGameDataMgr.Get.FindUpgradeWeaponData(nHuntressParts_ID, mainShipInfo.Detail.MaxUpgradeWeapon);
                    if (weaponData != null)
                    {
                        subweaponequip.Bullet = AddShotDic[weaponData.PlaneType];
                        subweaponequip.WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(nHuntressParts_ID, mainShipInfo.Detail.MaxUpgradeWeapon);
                    }
                }
                else
                {
                    subweaponequip.Bullet = AddShotDic[mainShipInfo.Detail.PlaneType];
                    subweaponequip.WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(mainShipInfo.Detail.PlaneID, mainShipInfo.Detail.MaxUpgradeWeapon);
                }
            }
        }

        // A count of exactly one means the support equip has not been added yet, which keeps later
        // calls from adding it again.
        SubWeaponEquip[] subEquips = PlayerShip.GetComponents<SubWeaponEquip>();
        if (subEquips.Length > 1)
            Debug.Log("subEquips.Length : " + subEquips.Length + ", SubWeaponEquip Add end");

        if (!string.Equals(addShotResource, "None") && subEquips.Length == 1)
        {
            QDataWeaponAddShot weaponAddShot = QGameDataMgr.Get.FindWeaponAddShotData(mainShipInfo.Detail.PlaneID, mainShipInfo.Detail.MaxUpgradeWeapon);
            // The support shot needs a nonzero SupportShotID both in the ship's add-shot data and
            // in the first equip's data.
            if (weaponAddShot.SupportShotID != 0 && subweaponequip != null && subweaponequip.WeaponAddShotdata.SupportShotID != 0)
            {
                SubWeaponEquip subweaponequip2 = PlayerShip.AddComponent<SubWeaponEquip>();
                subweaponequip2.isGrageR_AddShot = true;
                subweaponequip2.WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(weaponAddShot.SupportShotID, mainShipInfo.Detail.MaxUpgradeWeapon);
                // The support bullet is chosen by the plane type of the support shot's data, not
                // by the ship's own type.
                subweaponequip2.Bullet = AddShotDic[subweaponequip2.WeaponAddShotdata.PlaneType];
                subweaponequip2.CurrentBulletLevel = mainShipInfo.Detail.MaxUpgradeWeapon;
                subweaponequip2.GunPos = PlayerShip.transform.FindChild("Gun");
                subweaponequip2.SubGunPos = new Transform[] { PlayerShip.transform.FindChild("SubPosLeft"), PlayerShip.transform.FindChild("SubPosRight"), PlayerShip.transform.FindChild("SubPosLeft2"), PlayerShip.transform.FindChild("SubPosRight2") };

                if (Global.UtilFunction.GetPlayerGroup(subweaponequip2.WeaponAddShotdata.PlaneType) == MAIN_PLANE_GROUP.Shooter)
                {
                    DisplayEnemy(true);
                }
            }
        }

        weapon = PlayerShip.GetComponentInChildren<Weapon>();
        if (weapon != null)
        {
            weapon.SetWeaponState(state);
        }

        if (subweaponequip != null)
        {
            // Component.SendMessage reaches every script on the model, so both SubWeaponEquip
            // components get the state.
            subweaponequip.SendMessage("SetWeaponState", state);
        }

        // Display enemies appear for Shooter-group ships and, earlier, for a Shooter-group support
        // shot.
        if (Global.UtilFunction.GetPlayerGroup(mainShipInfo.Detail.PlaneType) == MAIN_PLANE_GROUP.Shooter)
        {
            DisplayEnemy(true);
        }
    }

    /// <summary>
    /// Creates the left and right gun children under the sub holders when they are missing, with
    /// ability data for the current sub at its maximum upgrade, then sets both to the state.
    /// Nothing happens without a current sub.
    /// </summary>
    void AddSubPlaneScript(Weapon.WEAPON_STATE state)
    {
        SubShipInfo subShipInfo = Global.PlayerInfo.CurrentSub;
        if (subShipInfo == null)
        {
            return;
        }

        WeaponChild subL = SubPlaneObject_L.GetComponentInChildren<WeaponChild>();
        if (subL == null)
        {
            //Gun 
            GameObject gun_L = Instantiate(Global.PrefabMgr.preloader.ChildWeaponL) as GameObject;
            gun_L.transform.parent = SubPlaneObject_L.transform;
            gun_L.transform.localPosition = Vector3.zero;
            gun_L.transform.localRotation = Quaternion.identity;
            subL = gun_L.GetComponent<WeaponChild>();
            subL.abilityInfo = QGameDataMgr.Get.FindUpgradeSubData(subShipInfo.Detail.SubID, subShipInfo.Detail.MaxUpgradeSub);
        }

        WeaponChild subR = SubPlaneObject_R.GetComponentInChildren<WeaponChild>();
        if (subR == null)
        { 
            //Gun 
            GameObject gun_R = Instantiate(Global.PrefabMgr.preloader.ChildWeaponR) as GameObject;
            gun_R.transform.parent = SubPlaneObject_R.transform;
            gun_R.transform.localPosition = Vector3.zero;
            gun_R.transform.localRotation = Quaternion.identity;
            subR = gun_R.GetComponent<WeaponChild>();
            subR.abilityInfo = QGameDataMgr.Get.FindUpgradeSubData(subShipInfo.Detail.SubID, subShipInfo.Detail.MaxUpgradeSub);
        }

        subR.SetWeaponState(state);
        subL.SetWeaponState(state);
    }

    /// <summary>
    /// The enum value is used directly as the list index, so MainPlaneList must follow the
    /// MAIN_PLANE_TYPE order.
    /// </summary>
    public GameObject GetMainShipPrefab(MAIN_PLANE_TYPE type)
    {
        int index = (int)type;
        return MainPlaneList[index];
    }

    /// <summary>
    /// Each display enemy is optional; a missing one is skipped.
    /// </summary>
    void DisplayEnemy(bool isDisplay)
    {
        if (null != DisplayEnemy1)
            DisplayEnemy1.GetComponent<HangarDisplayEnemy>().SetEnemyDisplay(isDisplay);

        if (null != DisplayEnemy2)
            DisplayEnemy2.GetComponent<HangarDisplayEnemy>().SetEnemyDisplay(isDisplay);
    }

    /// <summary>
    /// Rebuilds both sub models from one prefab, one per holder, each with its own idle clip. A
    /// null sub leaves both holders empty. The touch sound plays only on a real type change after a
    /// type has been recorded, so the first load, when SubPlaneType is still 0, is silent.
    /// </summary>
    public void UpdateSubPlane(SubShipInfo subShipInfo)
    {
        RemoveShipChild(SubPlaneObject_L);
        RemoveShipChild(SubPlaneObject_R);

        if (subShipInfo == null)
        {
            return;
        }

        if (subShipInfo.Detail.SubType != SubPlaneType && SubPlaneType != 0)
            QSoundMgr.Get.Play("Sound/Sound/ViewTouch_Obj");

        SubPlaneType = subShipInfo.Detail.SubType;

        //Plane
        GameObject prefabPlane = GetSubShipPrefab(subShipInfo.Detail.SubType);
        if (null == prefabPlane)
            return;

        GameObject leftSubPlane = Instantiate(prefabPlane) as GameObject;

        leftSubPlane.transform.parent = SubPlaneObject_L.transform;
        leftSubPlane.transform.localPosition = Vector3.zero;
        leftSubPlane.transform.localRotation = Quaternion.identity;

        ////add  
        leftSubPlane.GetComponent<Animation>().AddClip(SubLIdle, "SubLIdle");
        leftSubPlane.GetComponent<Animation>().Play("SubLIdle"); 

        GameObject rightSubPlane = Instantiate(prefabPlane) as GameObject;
        rightSubPlane.transform.parent = SubPlaneObject_R.transform;
        rightSubPlane.transform.localPosition = Vector3.zero;
        rightSubPlane.transform.localRotation = Quaternion.identity;

        ////add  
        rightSubPlane.GetComponent<Animation>().AddClip(SubRIdle, "SubRIdle");
        rightSubPlane.GetComponent<Animation>().Play("SubRIdle");

        DisplayEnemy(false);
        // Sub guns, like the main weapons, are added right away only in the top view; otherwise
        // PlaneShot adds them later.
        if (ViewState == CameraViewState.eTop)
        {
            AddSubPlaneScript(Weapon.WEAPON_STATE.STATE_PLAY);
        } 
    }

    /// <summary>
    /// SUB_TYPE values are used with an offset of one, for example value 1 reads element 0, so a
    /// value of 0 has no prefab.
    /// </summary>
    public GameObject GetSubShipPrefab(SUB_TYPE type)
    {
        int index = (int)type - 1;
        return SubPlanesList[index];
    }

    /// <summary>
    /// Destroys every child of the holder. Each child is detached first because Destroy takes
    /// effect only at the end of the frame; without the detach childCount would not drop and the
    /// loop would not end.
    /// </summary>
    void RemoveShipChild(GameObject obj)
    {
        while (obj.transform.childCount > 0)
        {
            Transform child = obj.transform.GetChild(0);
            if (null != child)
            {
                child.parent = null;
                Destroy(child.gameObject);
            }
        }
    }

    bool isHangarChangePlane = false;
}
