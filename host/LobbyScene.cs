// The host's RenewalLobbyScene: the objects the lobby code finds by name or tag, with the scene's own components.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static void BuildLobby()
    {
        Transform lobby = Make("LobbyPanel", null).transform;
        // Prefabs: templates kept under an inactive root.
        Transform prefabs = Prefabs();
        GameObject common = Make("CommonPanel", lobby);
        common.tag = "CommonPanel";
        MessageBox(common.transform);
        QuitDialog(lobby, SceneType.eRenewalLobbyScene);
        Make("UILoadingView", lobby, typeof(UILoadingView));

        // The top menu: tabs under ControlGrid, checked as radio buttons, reporting to TopMenuEvent.OnActivate.
        GameObject top = Make("CommonTopMenuPrefab", lobby, typeof(TopMenuEvent));
        top.tag = "TopMenuPanel";
        var menu = top.GetComponent<TopMenuEvent>();
        Transform grid = Make("ControlGrid", top.transform).transform;
        menu.RadioRoot = grid.gameObject;
        var tabs = new[] {
            ("00_Ranking", TopMenuEvent.TopMenuPanelType.Panel_Ranking), ("01_Hanger", TopMenuEvent.TopMenuPanelType.Panel_Hanger),
            ("02_Store", TopMenuEvent.TopMenuPanelType.Panel_Store), ("03_Community", TopMenuEvent.TopMenuPanelType.Panel_Community),
            ("04_Formation", TopMenuEvent.TopMenuPanelType.Panel_Formation), ("StoryModeButton", TopMenuEvent.TopMenuPanelType.Panel_StoryMode),
            ("HurntingModeButton", TopMenuEvent.TopMenuPanelType.Panel_HurntingMode) };
        foreach (var (name, type) in tabs)
        {
            GameObject tab = Make(name, grid, typeof(UICheckbox), typeof(TopMenuTab));
            tab.GetComponent<TopMenuTab>().panelType = type;
            var box = tab.GetComponent<UICheckbox>();
            box.startsChecked = false;
            box.radioButtonRoot = grid;
            box.eventReceiver = top;
        }
        // Hunting's tab is checked by the story map's mode choice (below), past its lock: no tap reaches it.
        grid.Find("HurntingModeButton").gameObject.AddComponent<BoxCollider>().enabled = false;

        // The scene's own managers, each on the object its finders name.
        var made = new Dictionary<Type, Component>();
        Component Own(string name, Type type, Transform parent = null)
        {
            Component c = Make(name, parent ?? lobby, type).GetComponent(type);
            made[type] = c;
            return c;
        }
        Own("UseNetworkHelper", typeof(QUseNetworkHelper));
        Own("WaitNetworkMgr", typeof(WaitNetworkMgr));
        made[typeof(RewardPopMgr)] = BuildRewardPop();
        Own("PanelStoryRoot", typeof(storyintroctrl));
        Own("QDataStoryRewardItem_DataMgr", typeof(QDataStoryRewardItem), Make("DataRoot", null).transform);
        // The story rewards: one entry per stage, each 100 Gold (placeholder data: one item, the plainest kind).
        var rewards = (QDataStoryRewardItem)made[typeof(QDataStoryRewardItem)];
        rewards.m_StoryRewardItem = new StoryRewardItem[Global.MAX_STORY_STAGE];
        for (int i = 0; i < Global.MAX_STORY_STAGE; i++)
        {
            rewards.m_StoryRewardItem[i] = Make("StoryReward" + i, rewards.transform, typeof(StoryRewardItem)).GetComponent<StoryRewardItem>();
            rewards.m_StoryRewardItem[i].Stroy_ID = i;
            rewards.m_StoryRewardItem[i].HaveTypeCount = 1;
            rewards.m_StoryRewardItem[i].Type_0 = StoryRewardItem.ItemTpye.Gold;
            rewards.m_StoryRewardItem[i].Count_0 = 100;
        }
        Own("SelectModeLevelPanel", typeof(SelectModeLevel));
        Own("Button_StartAndHangar", typeof(EventStartAndReady));
        // The hangar's quick top-up ticks one of its three bundle boxes while billing row 1-3 is bought.
        ((HangarUIManager)Own("HangarUIManager", typeof(HangarUIManager))).FastPayment_Checkbox = new GameObject[3];
        Own("HurntingModeCtrl", typeof(HurntingModeCtrl));
        Own("ChangeSubPlaneBoxMgr", typeof(ChangeSubPlaneBoxMgr));
        var favor = (FavorPanel)Own("FavorPanel", typeof(FavorPanel));
        favor.OrderItemTexture = new GameObject[3];   // the sortie queue's three slots
        favor.OrderLockList = new GameObject[3];
        var setup = (SetupPanel)Own("SetupPanel", typeof(SetupPanel));
        setup.m_chkSound = Make("Sound_Effect_checkbox", setup.transform, typeof(UICheckbox)).GetComponent<UICheckbox>();
        setup.m_chkBGM = Make("Sound_Bgm_checkbox", setup.transform, typeof(UICheckbox)).GetComponent<UICheckbox>();
        setup.m_chkSound.eventReceiver = setup.m_chkBGM.eventReceiver = setup.gameObject;
        // The move speed's slider: a drag along it sets the speed.
        setup.m_sliderSpeed = Slider("Speed_Slider", setup.transform);
        setup.m_sliderSpeed.eventReceiver = setup.gameObject;
        foreach (string name in new[] { "Button_Close", "Drop_Button", "Logout_Button" })
        {
            var button = Make(name, setup.transform, typeof(UIButtonMessage)).GetComponent<UIButtonMessage>();
            button.target = setup.gameObject;
            button.functionName = "OnEventClick";
        }
        made[typeof(TopMenuEvent)] = menu;
        made[typeof(CommonMessageBox)] = common.GetComponentInChildren<CommonMessageBox>();
        made[typeof(UILoadingView)] = GameObject.Find("UILoadingView").GetComponent<UILoadingView>();
        GameObject.Find("UILoadingView").AddComponent<BoxCollider>();
        ((UILoadingView)made[typeof(UILoadingView)]).LoadingSprite = new UISprite[3];   // main, ad, tip banners
        // The plane view arms the shown planes from the pool's preloader, as the battle does: the main gun it mounts and
        // the battle's shots, add-shots and wing guns.
        Make("ObjectPool", lobby, typeof(SpawnPool));
        var preloader = Make("preloader", lobby, typeof(Preloader)).GetComponent<Preloader>();
        preloader.WeaponBullet = Make("WeaponBullet", prefabs, typeof(Weapon));
        // The view's add-shot hurts nothing: no DamageInfo (its charge rate is the battle's).
        GameObject addShot = Make("AddShot", prefabs, typeof(PlayerSubBullet));
        Make("Sprite", addShot.transform, typeof(tk2dSprite));
        addShot.GetComponent<PlayerSubBullet>().BulletVisual = new GameObject[4];
        for (int i = 0; i < 4; i++) addShot.GetComponent<PlayerSubBullet>().BulletVisual[i] = Make("AddShotVisual" + i, prefabs);
        foreach (var field in typeof(Preloader).GetFields())
            if (field.Name.EndsWith("Addshot") || field.Name.EndsWith("AddShot")) field.SetValue(preloader, addShot);
        FillPreloader(preloader, prefabs);
        // The story map: 31 stage nodes, each with its info, its follow marker and the stage's box beside it (the marker
        // hooks the box's click to the map).
        Transform story = made[typeof(storyintroctrl)].transform;
        var follows = new List<follow>();
        for (int i = 1; i <= Global.MAX_STORY_STAGE; i++)
        {
            GameObject node = Make("story" + i.ToString("00"), story, typeof(StoryCGInfoNode));
            // The Crystal its first win pays (InGameOverResultHandler's amounts by stage).
            node.GetComponent<StoryCGInfoNode>().m_nFirstPassAwardCrytal = i <= 6 ? 20 : i <= 12 ? 30 : i <= 18 ? 40 : i <= 23 ? 50 : i <= 30 ? 60 : 100;
            follows.Add(Make("Cube_1", node.transform, typeof(follow), typeof(LineRenderer)).GetComponent<follow>());
            Make("Background", Make("Checkbox", node.transform, typeof(UICheckbox), typeof(BoxCollider)).transform);
            if (i > 1) follows[i - 2].m_DstObj = node;
        }
        follows[30].m_bIsEndStage = true;
        // The map's mode choice (the top menu shows it with the map): hunting, locked until story stage 11 is passed,
        // and the other mode.
        var modes = Make("ModeSelectPanel", story, typeof(ModeSelectPanel)).GetComponent<ModeSelectPanel>();
        Wire(modes, made, 0);
        Message(modes.HuntingModeButton.AddComponent<UIButtonMessage>().gameObject, story.gameObject, "OnChangeHuntingMode");
        Message(modes.DisHuntingModeButton.AddComponent<UIButtonMessage>().gameObject, modes.gameObject, "OnDisHuntingMode");
        Message(Make("OtherModeButton", modes.transform, typeof(UIButtonMessage)), modes.gameObject, "OnOtherMode");
        menu.HurntingModeEventTab = modes.gameObject;

        foreach (Component c in new List<Component>(made.Values)) Wire(c, made, 2);
        foreach (follow f in follows) Wire(f, made, 0);
        // The stage's info box, shown by a stage's click: its start and close buttons.
        var storyMap = (storyintroctrl)made[typeof(storyintroctrl)];
        foreach (var (name, function) in new[] { ("Button_Start", "OnStoryMsgBoxPressed"), ("Button_Close", "OnStoryMsgBoxClose") })
            Message(Make(name, storyMap.m_StoryInfoMsgBox.transform, typeof(UIButtonMessage)), storyMap.gameObject, function);
        storyMap.m_StoryInfoMsgBox.SetShow(false);
        // What the wired parts look up on their own objects.
        foreach (SyncBG bg in lobby.GetComponentsInChildren<SyncBG>(true)) bg.m_dragablePanelObjHandler.AddComponent<UIDraggablePanel>();
        foreach (Event_BuyAndUpgrade b in lobby.GetComponentsInChildren<Event_BuyAndUpgrade>(true)) { b.gameObject.AddComponent<UIButton>(); b.gameObject.AddComponent<UISprite>(); }
        // The story reward preview's three item slots.
        foreach (Show_StroyRWMgr preview in lobby.GetComponentsInChildren<Show_StroyRWMgr>(true))
        {
            preview.OBJ_Item = new GameObject[3];
            preview.Spr_Icon = new UISprite[3];
            preview.Name = new UILabel[3];
            preview.Count = new UILabel[3];
            Wire(preview, made, 0);
        }
        // The wingman box: one card per sub plane the player has, in a grid that a drag on a card slides inside the box's
        // clipped panel, centring the chosen card.
        foreach (ChangeSubPlaneBoxMgr box in lobby.GetComponentsInChildren<ChangeSubPlaneBoxMgr>(true))
        {
            box.Content.AddComponent<UIDraggablePanel>();
            box.DraggablePanel.transform.parent = box.AllChild.transform;
            box.DraggablePanel.gameObject.AddComponent<UIPanel>();
            box.OBJ_UIGrid.transform.parent = box.DraggablePanel.transform;
            box.OBJ_UIGrid.AddComponent<UICenterOnChild>();
            box.Arr_UIGridMySelf = new ChangeSubPlaneBoxInfoMgr[Global.PlayerInfo.Inventory.SubShipList.Count];
            for (int i = 0; i < box.Arr_UIGridMySelf.Length; i++)
            {
                box.Arr_UIGridMySelf[i] = Make("SubCard" + i, box.OBJ_UIGrid_UNUse_Other.transform, typeof(ChangeSubPlaneBoxInfoMgr)).GetComponent<ChangeSubPlaneBoxInfoMgr>();
                Wire(box.Arr_UIGridMySelf[i], made, 0);
                box.Arr_UIGridMySelf[i].SubPlane.AddComponent<UISprite>();
                box.Arr_UIGridMySelf[i].gameObject.AddComponent<UIDragPanelContents>();
                box.Arr_UIGridMySelf[i].Close();   // as a closed box leaves it
            }
            box.AllChild.SetActive(false);
        }
        foreach (GameObject slot in favor.OrderItemTexture) slot.AddComponent<UISprite>();
        // The sortie queue's plane list: a grid in a panel, one clickable card per unlocked plane.
        favor.gameObject.AddComponent<UIPanel>();
        favor.RootGrid.AddComponent<UIGrid>();
        favor.ItemPref_MainPlane = Make("ItemPref_FavorPlane", prefabs, typeof(FavorItemInfo), typeof(UIButtonMessage));
        Wire(favor.ItemPref_MainPlane.GetComponent<FavorItemInfo>(), made, 0);
        favor.ItemPref_MainPlane.GetComponent<FavorItemInfo>().FavorSprite.AddComponent<UISprite>();
        // The parts manager: a scrolled list of part cards (one per part the plane takes), two slots, install button.
        foreach (PanelPartsManage parts in lobby.GetComponentsInChildren<PanelPartsManage>(true))
        {
            GameObject scroll = Make("PartsScroll", parts.transform.parent, typeof(UIDraggablePanel));
            parts.transform.parent = scroll.transform;
            foreach (GameObject button in new[] { parts.btnInstall, parts.btnCombination }) Make("Label", button.transform, typeof(UILabel));
            foreach (GameObject slot in new[] { parts.installedLeftParts, parts.installedRightParts })
            {
                Make("Slot", slot.transform, typeof(UISlicedSprite));
                slot.AddComponent<UIButtonMessage>();
            }
            GameObject item = Make("PartsListItem", prefabs, typeof(PartsListItem), typeof(UIButtonMessage), typeof(UIDragPanelContents), typeof(BoxCollider));
            item.GetComponent<PartsListItem>().Count = Make("Count", item.transform, typeof(UILabel));
            item.GetComponent<PartsListItem>().parts = Make("Parts", item.transform, typeof(UISprite));
            Wire(item.GetComponent<PartsListItem>(), made, 0);
            parts.partsListItem = item;
            Message(parts.btnInstall.AddComponent<UIButtonMessage>().gameObject, parts.gameObject, "onTouchedBtnInstall");
            Message(parts.btnCombination.AddComponent<UIButtonMessage>().gameObject, parts.gameObject, "onTouchedBtnCombination");
            BuildPartsCombine(parts, made);
        }
        foreach (AlphaTween blend in lobby.GetComponentsInChildren<AlphaTween>(true))
            if (blend.GetComponent<UIWidget>() == null) blend.gameObject.AddComponent<UISprite>();
        // The hunting levels' grid scrolls inside its own panel.
        foreach (SelectModeLevel select in lobby.GetComponentsInChildren<SelectModeLevel>(true))
        {
            GameObject scroll = Make("HellScroll", select.transform, typeof(UIPanel), typeof(UIDraggablePanel));
            select.HellModeGrid.transform.parent = scroll.transform;
        }
        foreach (Panel_Shadow shadow in lobby.GetComponentsInChildren<Panel_Shadow>(true))
            foreach (GameObject go in shadow.m_Shadow) go.AddComponent<UISprite>();
        // The plane's ATK, bomb and ability bars.
        foreach (MainBuyAndLevelPanel panel in lobby.GetComponentsInChildren<MainBuyAndLevelPanel>(true))
            foreach (GameObject bar in new[] { panel.gameobj_ATK, panel.gameobj_Bomb, panel.gameobj_Ability })
                Make("Background", Make("Progress Bar", bar.transform, typeof(UISlider)).transform);
        var hangar = (HangarUIManager)made[typeof(HangarUIManager)];
        // The home page's slider: a press and its release (a swipe) turn the sortie queue's carousel to the next slot.
        foreach (var (trigger, function) in new[] { (UIButtonMessage.Trigger.OnPress, "OnBtnPress"), (UIButtonMessage.Trigger.OnRelease, "OnBtnRelease") })
        {
            var swipe = hangar.HomeSliderPanel.AddComponent<UIButtonMessage>();
            (swipe.trigger, swipe.target, swipe.functionName) = (trigger, hangar.HomeSliderPanel, function);
        }
        // The hangar's two parts slots open the parts manager; they show the plane's parts, which the manager's close
        // button refreshes with the plane view.
        PanelPartsManage partsManager = lobby.GetComponentsInChildren<PanelPartsManage>(true)[0];
        foreach (GameObject blank in new[] { partsManager.btnLeftParts, partsManager.btnRightParts, partsManager.Plane3dObject }) UnityEngine.Object.Destroy(blank);
        (partsManager.btnLeftParts, partsManager.btnRightParts) = (hangar.partsLeftButton, hangar.partsRightButton);
        partsManager.Plane3dObject = hangar.plane3D.gameObject;
        Message(Make("Button_Close", partsManager.transform, typeof(UIButtonMessage)), partsManager.gameObject, "Close");
        foreach (GameObject slot in new[] { hangar.partsLeftButton, hangar.partsRightButton })
        {
            Message(slot.AddComponent<UIButtonMessage>().gameObject, hangar.gameObject, "EventPartsEquip");
            foreach (Type t in new[] { typeof(UISprite), typeof(UIButton), typeof(InstalledPartsButton) }) slot.AddComponent(t);
            slot.GetComponent<InstalledPartsButton>().partsIndex = slot == hangar.partsLeftButton ? 0 : 1;
        }
        foreach (GameObject box in hangar.FastPayment_Checkbox) box.AddComponent<UICheckbox>();
        // The hangar's buy/upgrade button reports to the hangar.
        var buy = hangar.UpgradeAndBuyButton.gameObject.AddComponent<UIButtonMessage>();
        buy.target = hangar.gameObject;
        buy.functionName = "EventUpgradeAndBuy";
        // Next/previous plane arrows, told apart by name.
        foreach (var (arrow, name) in new[] { (hangar.BtnNext, "Button_Next"), (hangar.BtnPrev, "Button_Prev") })
        {
            arrow.name = name;
            var message = arrow.AddComponent<UIButtonMessage>();
            message.target = hangar.gameObject;
            message.functionName = "OnEventChange";
        }
        // The home page's plane card: its setting button opens the plane box for the selected sortie slot, a
        // scrolled row of cards (each four levels below the box); the box's buttons equip, close, or jump to the hangar.
        foreach (PanelHomeInfo home in lobby.GetComponentsInChildren<PanelHomeInfo>(true))
        {
            home.transform.parent = hangar.HomePage.transform;
            Message(home.SettingButton.gameObject.AddComponent<UIButtonMessage>().gameObject, home.gameObject, "OnSeting");
            ChangePlaneBoxMgr box = home.MainBoxMgr;
            box.DraggablePanel.transform.parent = box.AllChild.transform;
            box.DraggablePanel.gameObject.AddComponent<UIPanel>();
            box.UIGrid_Self.transform.parent = box.DraggablePanel.transform;
            foreach (Type t in new[] { typeof(UIGrid), typeof(UICenterOnChild) }) box.UIGrid_Self.AddComponent(t);
            UnityEngine.Object.Destroy(box.OBJ_ChangePlaneBoxInfo);
            // A card is chosen by a drag on it, which slides the row and centres the card.
            box.OBJ_ChangePlaneBoxInfo = Make("ChangePlaneBoxInfo", prefabs, typeof(ChangePlaneBoxInfo), typeof(UIDragPanelContents));
            Wire(box.OBJ_ChangePlaneBoxInfo.GetComponent<ChangePlaneBoxInfo>(), made, 0);
            foreach (var (name, function) in new[] { ("Button_confirmOrUnLoad", "ClickButton"), ("Button_Close", "Close"), ("Button_GuanLiJiKu", "Jump_GuanLiJiKu") })
                Message(Make(name, box.AllChild.transform, typeof(UIButtonMessage)), box.gameObject, function);
            box.AllChild.SetActive(false);
        }
        // The home page's wingman card: a first click slides it in, a second opens the wingman box, whose jump
        // button opens the hangar's sub plane view.
        var homeSub = Make("HomeSubView", hangar.HomePage.transform, typeof(HomeSubView), typeof(UIButtonMessage));
        Wire(homeSub.GetComponent<HomeSubView>(), made, 0);
        Message(homeSub, homeSub, "OnBtnClick");
        var subBox = (ChangeSubPlaneBoxMgr)made[typeof(ChangeSubPlaneBoxMgr)];
        foreach (var (name, function) in new[] { ("Button_confirmOrUnLoad", "OnButton_confirmOrUnLoad"), ("Button_Close", "Close"), ("Button_GuanLiJiKu", "Jump_GuanLiJiKu") })
            Message(Make(name, subBox.AllChild.transform, typeof(UIButtonMessage)), subBox.gameObject, function);
        subBox.LBL_confirmOrUnLoad.transform.parent = subBox.AllChild.transform.Find("Button_confirmOrUnLoad");
        // The 7-day login reward, hidden until the home page shows it: one entry per day with its "received" overlay
        // (Core on the days the preview shows money, store items on its package days), the receive button and the
        // verify pop-up with its close button.
        foreach (RewardPanel reward in lobby.GetComponentsInChildren<RewardPanel>(true))
        {
            var days = new (RewardItemInfo.REWARD_TYPE, int, int[])[] { (RewardItemInfo.REWARD_TYPE.RewardCore, 2000, null),
                (RewardItemInfo.REWARD_TYPE.RewardItemOne, 3, new[] { 107 }), (RewardItemInfo.REWARD_TYPE.RewardCore, 2500, null),
                (RewardItemInfo.REWARD_TYPE.RewardCore, 3000, null), (RewardItemInfo.REWARD_TYPE.RewardItemRandom, 1, new[] { 105, 106, 108 }),
                (RewardItemInfo.REWARD_TYPE.RewardCore, 4000, null), (RewardItemInfo.REWARD_TYPE.RewardItemRandom, 3, new[] { 105, 106, 108 }) };
            reward.ItemArray = new GameObject[days.Length];
            for (int i = 0; i < days.Length; i++)
            {
                var info = Make("Day" + (i + 1), reward.transform, typeof(RewardItemInfo)).GetComponent<RewardItemInfo>();
                (info.Reward_Type, info.item_count, info.RandomItemIndex) = days[i];
                info.item_index = info.RandomItemIndex == null ? 0 : info.RandomItemIndex[0];
                Make("ReceivePanel", info.transform);
                reward.ItemArray[i] = info.gameObject;
            }
            UnityEngine.Object.Destroy(reward.ButtonReceive.gameObject);
            reward.ButtonReceive = reward.ReceiveButton.AddComponent<BoxCollider>();
            Message(reward.ReceiveButton.AddComponent<UIButtonMessage>().gameObject, reward.gameObject, "OnReceiveClick");
            var verify = reward.VerifyPanel.AddComponent<RewardVerify>();
            verify.atlaslist = new UIAtlas[3];   // lobby, common and plane icons
            Wire(verify, made, 0);
            Message(Make("Button_Close", verify.transform, typeof(UIButtonMessage)), reward.gameObject, "OnCloseRewardPanel");
            reward.gameObject.SetActive(false);
        }
        foreach (EventStartAndReady b in lobby.GetComponentsInChildren<EventStartAndReady>(true))
            foreach (Type t in new[] { typeof(UIButton), typeof(UISprite), typeof(UIButtonSound) }) b.gameObject.AddComponent(t);
        foreach (HurntingModeCtrl h in lobby.GetComponentsInChildren<HurntingModeCtrl>(true))
        {
            // The three boss levels' hint, description and particle.
            h.m_Level_HintDescrib = new List<GameObject>();
            h.m_Level_Describs = new List<UILabel>();
            h.m_Level_Particle = new List<GameObject>();
            for (int i = 0; i < 3; i++)
            {
                h.m_Level_HintDescrib.Add(Make("Hint" + i, h.transform));
                h.m_Level_Describs.Add(Make("Describ" + i, h.transform, typeof(UILabel)).GetComponent<UILabel>());
                h.m_Level_Particle.Add(Make("Particle" + i, h.transform));
            }
            // The ready button (the power check, then the store), the boss choice arrows and the ways back.
            foreach (var (name, function) in new[] { ("ReadyButton", "OnHurntingReadyPress"), ("PrevBossButton", "OnSelectPrevBoss"), ("NextBossButton", "OnSelectNextBoss"),
                ("ReturnButton", "OnHurntingModeReturn"), ("ChangeStoryModeButton", "OnChangeStoryMode") })
                Message(Make(name, h.transform, typeof(UIButtonMessage)), h.gameObject, function);
        }
        // The plane lists: a grid centred on one item, inside a panel, filled from an item template that a drag slides.
        GameObject Item(string name, Type type)
        {
            GameObject item = Make(name, prefabs, type, typeof(UIDragPanelContents));
            Wire(item.GetComponent(type), made, 0);
            ((PlaneItemUI)item.GetComponent(type)).FavorSprite.AddComponent<UISprite>();
            return item;
        }
        foreach (PlaneItemGrid g in lobby.GetComponentsInChildren<PlaneItemGrid>(true))
        {
            // The clipped panel holds the list, which slides inside it to centre the selected plane.
            g.DraggablePanel.gameObject.AddComponent<UIPanel>();
            g.DraggablePanel.transform.parent = g.transform.parent;
            g.transform.parent = g.DraggablePanel.transform;
            foreach (Type t in new[] { typeof(UIGrid), typeof(UICenterOnChild) }) g.RootGrid.AddComponent(t);
            g.ItemPref_MainPlane = Item("ItemPref_MainPlane", typeof(PlaneItemUI));
        }
        foreach (SubPlaneItemGrid g in lobby.GetComponentsInChildren<SubPlaneItemGrid>(true))
        {
            g.gameObject.AddComponent<UIPanel>();
            g.DraggablePanel.gameObject.AddComponent<UIPanel>();
            g.RootGrid.transform.parent = g.DraggablePanel.transform;
            foreach (Type t in new[] { typeof(UIGrid), typeof(UICenterOnChild) }) g.RootGrid.AddComponent(t);
            g.ItemPref_SubPlane = Item("ItemPref_SubPlane", typeof(PlaneItemUI));
        }
        // The plane card shown by the class upgrade panels and the reward pop-up.
        GameObject card = Make("ClassUpgradeItemPrefab", prefabs, typeof(ListItem_PlaneClassUpgrade));
        Wire(card.GetComponent<ListItem_PlaneClassUpgrade>(), made, 0);
        card.GetComponent<ListItem_PlaneClassUpgrade>().ClassUpgradeButton_Core.AddComponent<UIButton>();
        Message(card.GetComponent<ListItem_PlaneClassUpgrade>().ClassUpgradeButton_Core.AddComponent<UIButtonMessage>().gameObject, card, "OnClassUpgrade_Core");
        foreach (ClassUpgradePanel panel in lobby.GetComponentsInChildren<ClassUpgradePanel>(true))
        {
            panel.ClassUpgradeItemPrefab = card;
            foreach (GameObject arrow in new[] { panel.SingleArrow, panel.DoubleArrow }) Make("Sprite_Icon", arrow.transform, typeof(UISprite));
        }
        ((RewardPopMgr)made[typeof(RewardPopMgr)]).ClassUpgradeItemPrefab = card;
        // The main plane's three upgrade rows (weapon, bomb, ability), each with its upgrade button.
        // The sub plane's single upgrade row likewise.
        // Each panel's own step-up / max-out button reports to it.
        var grids = new List<(GameObject, int)>();
        void StepUpButton(GameObject button, GameObject panel)
        {
            Wire(button.AddComponent<Event_ShengJiManJi>(), made, 0);
            Message(button.AddComponent<UIButtonMessage>().gameObject, panel, "OnShengJiManJi");
        }
        foreach (PartsUpgradePanel panel in lobby.GetComponentsInChildren<PartsUpgradePanel>(true))
        {
            grids.Add((panel.Grid_PartsUpgrade, 3));
            StepUpButton(panel.Button_ShengJiManJi, panel.gameObject);
        }
        foreach (SubPartsUpgradePanel panel in lobby.GetComponentsInChildren<SubPartsUpgradePanel>(true))
        {
            grids.Add((panel.Grid_PartsUpgrade, 1));
            StepUpButton(panel.Button_ShengJiManJi, panel.gameObject);
        }
        foreach (var (rowGrid, rows) in grids)
            for (int i = 0; i < rows; i++)
            {
                var row = Make("UpgradePartsItem" + i, rowGrid.transform, typeof(ListItem_Upgrade)).GetComponent<ListItem_Upgrade>();
                Wire(row, made, 0);
                row.UpgradeButtonTM = Make("UpgradeButton", row.transform, typeof(UIButton), typeof(UISprite), typeof(UIButtonMessage)).transform;
                var message = row.UpgradeButtonTM.GetComponent<UIButtonMessage>();
                message.target = row.gameObject;
                message.functionName = "UpgradeClick";
            }
        // The intro slideshow: its caption (typed on a label) and pictures hidden until it plays; its skip button. The
        // picture's fade-in, when done, starts the first step. The captions are placeholders.
        foreach (PianTouMgr p in lobby.GetComponentsInChildren<PianTouMgr>(true))
        {
            var fade = p.Spr_Step.gameObject.AddComponent<TweenAlpha>();
            (fade.from, fade.duration, fade.eventReceiver, fade.callWhenFinished) = (0f, p.EaseInOrOutTime, p.gameObject, "Step0");
            (p.TypeNum00, p.TypeNum01, p.TypeNum02) = ("(caption 1)", "(caption 2)", "(caption 3)");
            p.CS_TypewriterEffect.gameObject.AddComponent<UILabel>();
            (p.Atl_Step, p.Str_UiSpriteName) = (new UIAtlas[3], new[] { "", "", "" });   // three pictures (art left blank)
            foreach (GameObject go in new[] { p.bg, p.Spr_Step.gameObject, p.CS_TypewriterEffect.gameObject, p.OB_Btn_Jump, p.arrow }) go.SetActive(false);
            Message(p.OB_Btn_Jump.AddComponent<UIButtonMessage>().gameObject, p.gameObject, "Btn_Jump");
        }
        foreach (Plane3D view in lobby.GetComponentsInChildren<Plane3D>(true))
        {
            // One blank model for every plane type, with the gun and add-shot points the view looks up; the wingmen's
            // model carries the animation the view plays on it.
            GameObject model = Make("PlaneModel", prefabs);
            foreach (string point in new[] { "Gun", "SubPosLeft", "SubPosRight", "SubPosLeft2", "SubPosRight2" }) Make(point, model.transform);
            view.MainPlaneList = new List<GameObject>(System.Linq.Enumerable.Repeat(model, 64));
            view.SubPlanesList = new List<GameObject>(System.Linq.Enumerable.Repeat(Make("SubPlaneModel", prefabs, typeof(Animation)), 64));
            view.MainCamera.tag = "MainCamera";   // the view's camera is the scene's main one, which the shots' field follows
            foreach (GameObject go in new[] { view.DisplayEnemy1, view.DisplayEnemy2 }) go.AddComponent<HangarDisplayEnemy>();   // the targets shown to a shooter
            foreach (GameObject go in new[] { view.MainPlaneObject, view.SubPlaneObject_L, view.SubPlaneObject_R, view.MainPlane_Stand,
                view.SubPlane_Stand_L, view.SubPlane_Stand_R, view.MainCamera.gameObject }) go.AddComponent<Animation>();
        }

        BuildLobbyStore();
        // The quick top-up buys the bundles of the bottom bar's crystal page.
        UnityEngine.Object.Destroy(hangar.CS_ShopItemBuy.gameObject);
        hangar.CS_ShopItemBuy = GameObject.FindWithTag("UI_CommonBottomMenu").GetComponentsInChildren<ShopItemBuy>(true)[0];
        // The store side's managers the lobby tabs call, unless the store side has built them.
        foreach (Type t in new[] { typeof(PayPackageUIManager) })
            if (UnityEngine.Object.FindObjectOfType(t) == null) Wire(Own(t.Name, t), made, 1);
        // The bottom bar (currency labels, option panel), unless the store side has built it.
        if (GameObject.FindWithTag("UI_CommonBottomMenu") == null)
        {
            // The star slots start before the bar, which fills them on its start.
            var slot = Make("StarItemSlot", lobby, typeof(CommonBottomStarSlot)).GetComponent<CommonBottomStarSlot>();
            GameObject bar = Make("CommonBottomMenuPrefab", lobby);
            bar.tag = "UI_CommonBottomMenu";
            slot.transform.parent = bar.transform;
            slot.RootGrid = Make("RootGrid", slot.transform);
            for (int i = 1; i <= 5; i++) Make("StarSlot" + i, slot.RootGrid.transform);
            var menuBar = bar.AddComponent<CommonBottomMenu>();
            menuBar.StarItemSlot = slot;
            menuBar.StarText = Make("StarText", bar.transform, typeof(UILabel), typeof(CommonBottomStarText)).GetComponent<CommonBottomStarText>();
            menuBar.OptionPanel = setup.gameObject;
            Wire(menuBar, made, 1);
        }
    }

    // The parts combine panel, shared by the parts manager and the network helper: its list of parts (the manager's item
    // template) in a clipped scroll view, the two chosen parts, the cost, the bottom button the panel points at OnSelect
    // or OnCombine, the result pop-up; its top buttons go a step back, and a close button.
    static void BuildPartsCombine(PanelPartsManage parts, Dictionary<Type, Component> made)
    {
        var combine = Make("PanelPartsCombine", parts.transform.parent.parent, typeof(PanelPartsCombine)).GetComponent<PanelPartsCombine>();
        Transform t = combine.transform;
        combine.gameObject.AddComponent<UIDraggablePanel>();
        combine.scrollView = Make("scrollView", t, typeof(UIPanel));
        combine.scrollBg = Make("scrollBg", combine.scrollView.transform, typeof(BoxCollider));
        combine.grid = Make("grid", combine.scrollView.transform);
        combine.listItem = parts.partsListItem;
        combine.CombinationCost = Make("CombinationCost", t, typeof(UILabel));
        combine.CombiButton = Make("CombiButton", t, typeof(UIButton), typeof(UIButtonMessage));
        combine.CombiButton.GetComponent<UIButtonMessage>().target = combine.gameObject;
        combine.CombiButtonLabel = Make("Label", combine.CombiButton.transform, typeof(UILabel));
        foreach (string side in new[] { "selectedLeftParts", "selectedRightParts" })
        {
            var slot = Make(side, t, typeof(SelectedCombiParts), typeof(UIButton)).GetComponent<SelectedCombiParts>();
            (slot.background, slot.icon) = (Make("background", slot.transform, typeof(UISlicedSprite)), Make("icon", slot.transform, typeof(UISlicedSprite)));
            (slot.name, slot.usablePlane, slot.skill) = (Make("name", slot.transform, typeof(UILabel)), Make("usablePlane", slot.transform, typeof(UILabel)), Make("skill", slot.transform, typeof(UILabel)));
            typeof(PanelPartsCombine).GetField(side).SetValue(combine, slot.gameObject);
        }
        var result = Make("PanelPartsManageResult", Prefabs(), typeof(PanelPartsManageResult)).GetComponent<PanelPartsManageResult>();
        result.PartsIcon = Make("PartsIcon", result.transform, typeof(UISlicedSprite));
        foreach (string label in new[] { "ClassDescription", "MountSeries", "PartsFeature", "PartsName" })
            typeof(PanelPartsManageResult).GetField(label).SetValue(result, Make(label, result.transform, typeof(UILabel)));
        result.ButtonOK = Make("ButtonOK", result.transform, typeof(UIButtonMessage));
        combine.panelPartsManageResult = result.gameObject;
        Wire(combine, made, 0);
        var net = (QUseNetworkHelper)made[typeof(QUseNetworkHelper)];
        foreach (GameObject blank in new[] { parts.panelPartsCombine, net.panelPartsCombine }) UnityEngine.Object.Destroy(blank);
        parts.panelPartsCombine = net.panelPartsCombine = combine.gameObject;
        foreach (var (name, function) in new[] { ("TopLeftButton", "OnTouchedTopLeftButton"), ("TopRightButton", "OnTouchedTopRightButton"), ("Button_Close", "Close") })
            Message(Make(name, t, typeof(UIButtonMessage)), combine.gameObject, function);
    }

    // Object fields whose holder the code reads components from, by field name.
    static readonly Dictionary<string, Type[]> s_fieldParts = new Dictionary<string, Type[]>
    {
        { "UpgradePanel", new[] { typeof(PartsUpgradePanel), typeof(ClassUpgradePanel) } },
        { "SubUpgradePanel", new[] { typeof(SubPartsUpgradePanel), typeof(ClassUpgradePanel) } },
        { "MainGrid", new[] { typeof(PlaneItemGrid) } }, { "SubGrid", new[] { typeof(SubPlaneItemGrid) } },
        { "m_objSystemMassage", new[] { typeof(CommonMessageBox) } },
        { "HomeSliderPanel", new[] { typeof(HomeSliderPanel), typeof(BoxCollider) } },
        { "SelectModeLevelPanel", new[] { typeof(SelectModeLevel) } },
        { "PartsManagePanel", new[] { typeof(PanelPartsManage) } }, { "panelPartsManager", new[] { typeof(PanelPartsManage) } },
        { "currentMainShip", new[] { typeof(UISprite) } }, { "panelPartsList", new[] { typeof(UIPanel) } },
        { "HellModeGrid", new[] { typeof(UIGrid), typeof(UICenterOnChild) } },
        { "CheckBoxHell", new[] { typeof(UICheckbox), typeof(UIButtonScale) } }, { "CheckBoxNormal", new[] { typeof(UICheckbox), typeof(UIButtonScale) } },
        { "CheckBoxEasy", new[] { typeof(UICheckbox), typeof(UIButtonScale) } },
    };

    // Arrays the component fills itself in Awake (the story map's nodes).
    static readonly HashSet<string> s_selfFilled = new HashSet<string> { "m_StoryObjNode", "m_StoryCGInfoNode", "m_followCtrl" };

    static readonly HashSet<string> s_leafTypes = new HashSet<string>(("UICamera UIEventListener UIButton UIButtonMessage UIButtonScale UIButtonSound " +
        "UIImageButton UICheckbox UISlider UIInput UIGrid UIDraggablePanel UIDragPanelContents SpringPanel UICenterOnChild TweenPosition TweenScale " +
        "TweenRotation TweenAlpha UIWidget UILabel UISprite UISlicedSprite UIFilledSprite UITexture UIAtlas UIPanel tk2dSpriteCollectionData " +
        "tk2dSprite tk2dTextMesh iTween SpawnPool TypewriterEffect").Split(' '));

    /// <summary>
    /// Sets the inspector fields a component leaves empty: a child object named after the field, carrying the field's
    /// component; the scene's own managers are shared, other project components are wired in turn down to the given depth.
    /// </summary>
    static void Wire(Component c, Dictionary<Type, Component> made, int depth)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.GetValue(c) != null && !t.IsArray || s_selfFilled.Contains(f.Name)) continue;
            else if (t.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            else if (t.IsArray)
            {
                var items = (Array)f.GetValue(c);
                for (int i = 0; i < items.Length; i++)
                    if (items.GetValue(i) == null) items.SetValue(Part(c, f.Name + i, t.GetElementType(), made, depth), i);
            }
            else f.SetValue(c, Part(c, f.Name, t, made, depth));
        }
    }

    static bool Project(Type t) { return typeof(MonoBehaviour).IsAssignableFrom(t) && !s_leafTypes.Contains(t.Name); }

    // Below depth 0 only plain objects and widgets are made; project components stop the descent.
    static object Part(Component owner, string name, Type t, Dictionary<Type, Component> made, int depth)
    {
        if (t == typeof(GameObject) && depth >= 0 && s_fieldParts.TryGetValue(name, out Type[] parts))
        {
            if (made.TryGetValue(parts[0], out Component known)) return known.gameObject;
            GameObject holder = Make(name, owner.transform, parts);
            if (Project(parts[0])) made[parts[0]] = holder.GetComponent(parts[0]);
            foreach (Type p in parts)
                if (Project(p)) Wire(holder.GetComponent(p), made, depth - 1);
            return holder;
        }
        if (t == typeof(GameObject))
        {
            // An object field named after a project component carries that component (RewardPanel, ...).
            Type named = typeof(HangarUIManager).Assembly.GetType(name);
            // A sprite object ("Sprite_Core", ...) carries its sprite.
            if (name.StartsWith("Sprite_")) return Make(name, owner.transform, typeof(UISprite));
            if (name.EndsWith("Label")) return Make(name, owner.transform, typeof(UILabel));   // a label object ("gradeLabel", ...)
            if (depth < 0 || named == null || !typeof(MonoBehaviour).IsAssignableFrom(named) || named.IsAbstract) return Make(name, owner.transform);
            return ((Component)Part(owner, name, named, made, depth)).gameObject;
        }
        if (t == typeof(Transform)) return Make(name, owner.transform).transform;
        if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(MonoBehaviour) || t == typeof(Component)) return null;
        if (made.TryGetValue(t, out Component shared)) return shared;
        if (depth < 0 && Project(t)) return null;
        Component part = Make(name, owner.transform, t).GetComponent(t);
        if (Project(t)) Wire(part, made, depth - 1);
        return part;
    }
}
