// The host's RenewalLobbyScene, its store side: item store, bottom bar, packages, VIP, gacha, coupons, activities.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Reuses LobbyPanel, the tagged CommonPanel, the network helper and the reward popup when they
    /// already exist, and makes them otherwise. It then builds the store parts in a fixed order.
    /// Two results are carried forward: the pay package manager goes to the coupon manager, and the
    /// gacha root goes into the helper's GachaResult.
    /// </summary>
    static void BuildLobbyStore()
    {
        // Shared with the hangar side: made here only when that side has not made them.
        GameObject lobby = GameObject.Find("LobbyPanel") ?? Make("LobbyPanel", null);
        // CommonPanel is looked up by tag, not by name, so any object with that tag counts. The
        // message box is made only together with a new panel, so calling this again does not add a
        // second box.
        if (GameObject.FindWithTag("CommonPanel") == null)
        {
            GameObject common = Make("CommonPanel", lobby.transform);
            common.tag = "CommonPanel";
            MessageBox(common.transform);
        }
        // The helper is looked up by type, and one is made at the scene root if none exists.
        // Either way net is non-null before GachaResult is set below.
        QUseNetworkHelper net = UnityEngine.Object.FindObjectOfType(typeof(QUseNetworkHelper)) as QUseNetworkHelper;
        if (net == null) net = Make("UseNetworkHelper", null, typeof(QUseNetworkHelper)).GetComponent<QUseNetworkHelper>();
        // The returned manager is not kept here. The existence check uses the root's name, so the
        // popup must stay named "RewardPopMgr".
        if (GameObject.Find("RewardPopMgr") == null) BuildRewardPop();

        BuildBottomMenu(lobby.transform);
        BuildItemStore();
        BuildItemShop(lobby.transform);
        // Kept for the coupon manager below, so packages must be built before the coupon wiring.
        PayPackageUIManager packages = BuildPayPackages();
        BuildVip();
        // BuildGacha leaves its root inactive, so the helper receives a hidden draw panel.
        net.GachaResult = BuildGacha();

        ActivityPanelManager activity = Make("ActivityPanelManager", null).AddComponent<ActivityPanelManager>();
        Transform a = activity.transform;
        // Fields filled by Child hold components; fields filled by Make hold the GameObjects
        // themselves.
        activity.mTexture = Child<UITexture>("Banner", a);
        activity.PanelContent = Make("PanelContent", a);
        activity.m_LabelContent = Child<UILabel>("Content", activity.PanelContent.transform);
        activity.m_LabelTime = Child<UILabel>("Time", activity.PanelContent.transform);
        activity.m_LabelTitle = Child<UILabel>("Title", activity.PanelContent.transform);
        activity.m_LabelGetButton = Child<UILabel>("GetLabel", activity.PanelContent.transform);
        activity.m_ButttonGet = Child<UIButton>("GetButton", activity.PanelContent.transform);
        activity.m_ActivityProgress = Child<UILabel>("Progress", activity.PanelContent.transform);
        activity.ActivityTip = Make("ActivityTip", a);
        activity.VerifyPanel = Make("VerifyPanel", a);
        activity.m_VerifyLabel = Child<UILabel>("Label", activity.VerifyPanel.transform);
        // The verify panel's close button and the activity button both name the activity object as
        // target, with the method that handles each click.
        Button("CloseButton", activity.VerifyPanel.transform, activity.gameObject, "OnCloseVerifyPanel");
        Button("ActivityButton", a, activity.gameObject, "OnActivityClick");

        // The coupon manager has its own "VerifyPanel", separate from the activity one. Two
        // objects share that name, so a lookup by name alone cannot tell them apart.
        CouponManager coupon = Make("CouponManager", null, typeof(CouponManager)).GetComponent<CouponManager>();
        coupon.ItemsInfo = Make("ItemsInfo", coupon.transform);
        coupon.m_PayPackageUIManager = packages;
        coupon.VerifyPanel = Make("VerifyPanel", coupon.transform);
        coupon.m_TextLabel = Make("Label", coupon.VerifyPanel.transform, typeof(UILabel)).GetComponent<UILabel>();
        Button("CouponButton", coupon.transform, coupon.gameObject, "OnCouponClick");
    }

    /// <summary>
    /// Makes a named child holding a component of type T and returns that component. For example,
    /// Child&lt;UILabel&gt;("Title", t) returns the UILabel on a new "Title" object under t.
    /// </summary>
    static T Child<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    // Bottom bar: currencies, star tickets, the shop and option panels and the buttons that open them.
    static void BuildBottomMenu(Transform lobby)
    {
        // The star slot is made first so its Awake (which finds the slots) has run before the menu's Start.
        CommonBottomStarSlot slot = Child<CommonBottomStarSlot>("StarItemSlot", null);
        // Made after the star slot; the slot is moved under this menu only once both exist.
        GameObject go = Make("CommonBottomMenuPrefab", lobby, typeof(CommonBottomMenu));
        go.tag = "UI_CommonBottomMenu";
        slot.transform.parent = go.transform;
        CommonBottomMenu menu = go.GetComponent<CommonBottomMenu>();
        menu.StarItemSlot = slot;
        menu.CoreLabel = Child<UILabel>("CoreLabel", go.transform);
        menu.CrystalLabel = Child<UILabel>("CrystalLabel", go.transform);
        // The slot's grid holds five children named StarSlot1 to StarSlot5; the loop runs i = 1..5
        // inclusive.
        menu.StarItemSlot.RootGrid = Make("Grid", menu.StarItemSlot.transform);
        for (int i = 1; i <= 5; i++) Make("StarSlot" + i, menu.StarItemSlot.RootGrid.transform);
        menu.StarText = Make("StarText", go.transform, typeof(UILabel), typeof(CommonBottomStarText)).GetComponent<CommonBottomStarText>();
        menu.TotalShopPanel = Make("TotalShopPanel", go.transform);
        GameObject grid = Make("TopGrid", menu.TotalShopPanel.transform);
        // One tab and one shop panel per SHOP_KIND value, named from the enum text. Crystal gives
        // "CrystalTab" and "CrystalShop", and the lookup below depends on that second name.
        foreach (SHOP_KIND kind in Enum.GetValues(typeof(SHOP_KIND)))
        {
            ShopTopMenu tab = Make(kind + "Tab", grid.transform, typeof(UICheckbox), typeof(ShopTopMenu)).GetComponent<ShopTopMenu>();
            tab.shop_kind = kind;
            tab.ShopPanel = Make(kind + "Shop", menu.TotalShopPanel.transform);
            if (kind != SHOP_KIND.Crystal) continue;
            // The crystal page's gift-pack line (bronze and silver packs).
            tab.CS_LiBaoMgr = Child<LiBaoMgr>("LiBao", tab.ShopPanel.transform);
            tab.CS_LiBaoMgr.QingTong = Make("QingTong", tab.CS_LiBaoMgr.transform);
            tab.CS_LiBaoMgr.BaiYing = Make("BaiYing", tab.CS_LiBaoMgr.transform);
        }
        // The crystal page: three bundles, billing rows 1-3, each bought through the SDK.
        ShopItemBuy bundles = menu.TotalShopPanel.transform.FindChild("CrystalShop").gameObject.AddComponent<ShopItemBuy>();
        // ProductIDs and ItemObjs are parallel by index: Item1 sells Crystal_60, Item2
        // Crystal_300, Item3 Crystal_980.
        bundles.ProductIDs = new[] { "Crystal_60", "Crystal_300", "Crystal_980" };
        bundles.ItemObjs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            bundles.ItemObjs[i] = Make("Item" + (i + 1), bundles.transform, typeof(UICheckbox), typeof(UIButtonMessage));
            UIButtonMessage message = bundles.ItemObjs[i].GetComponent<UIButtonMessage>();
            // Each item's click sends Click_OBJ to the CrystalShop object, where ShopItemBuy is
            // attached.
            message.target = bundles.gameObject;
            message.functionName = "Click_OBJ";
        }
        Make("CouponButton", menu.TotalShopPanel.transform);
        Make("DirectBillButton", menu.TotalShopPanel.transform);
        // The shop panel starts hidden until a bottom-bar button opens it.
        menu.TotalShopPanel.SetActive(false);
        // If the hangar side already made SetupPanel, that object becomes the option panel and is
        // hidden by the next line as well.
        menu.OptionPanel = GameObject.Find("SetupPanel") ?? Make("OptionPanel", go.transform);   // the hangar side's settings
        menu.OptionPanel.SetActive(false);
        menu.NovemberDiscount_obj = Make("NovemberDiscount", go.transform);
        // One child per EventType value, named after the value, with its handler's eventType set
        // to that same value.
        foreach (CommonBottomMenu.EventType type in Enum.GetValues(typeof(CommonBottomMenu.EventType)))
            Make(type.ToString(), go.transform, typeof(CommonBottomEventHandler)).GetComponent<CommonBottomEventHandler>().eventType = type;
    }

    // The lobby store: one card per store item, its buy button sending OnBuy to the card.
    static void BuildItemStore()
    {
        GameObject store = Make("ItemStore", null);
        // Card i+1 gets items[i] as its Index: Item1 gets 107 and Item7 gets 106.
        int[] items = { 107, 116, 103, 102, 105, 108, 106 };
        for (int i = 0; i < items.Length; i++)
        {
            GameObject card = Make("Item" + (i + 1), store.transform, typeof(ItemStore));
            // The same tag is used on the ItemShop slots, so a search by "UIShopItem" returns both
            // kinds.
            card.tag = "UIShopItem";
            card.GetComponent<ItemStore>().Index = items[i];
            foreach (string label in new[] { "ItemName", "ItemIntro", "PriceLabel", "VipLabel", "ItemCountLabel" }) Make(label, card.transform, typeof(UILabel));
            foreach (string sprite in new[] { "ItemSprite", "PriceIcon", "PlusSprite" }) Make(sprite, card.transform, typeof(UISlicedSprite));
            GameObject buy = Make("BuyButton", card.transform, typeof(UIButton), typeof(UIButtonMessage));
            Make("Label", buy.transform, typeof(UILabel));
            UIButtonMessage message = buy.GetComponent<UIButtonMessage>();
            // The buy button messages its own card, so OnBuy runs on that card's ItemStore with
            // that card's Index.
            message.target = card;
            message.functionName = "OnBuy";
        }
    }

    // The shop list: checkable slots (one per store row id, each row selling the store item of the same id),
    // each naming its item, and the buy button for the checked one.
    static void BuildItemShop(Transform lobby)
    {
        GameObject shop = Make("ItemShop", lobby, typeof(ItemShopPanel));
        GameObject grid = Make("Grid", shop.transform);
        // Slot names carry the row id, giving Item101 and Item121, and Index holds the same id.
        foreach (int storeId in new[] { 101, 121 })
        {
            GameObject slot = Make("Item" + storeId, grid.transform, typeof(UICheckbox), typeof(ItemShopBtn));
            slot.tag = "UIShopItem";
            // No slot starts checked, so nothing is selected until the player checks one.
            slot.GetComponent<UICheckbox>().startsChecked = false;
            Make("ItemName", slot.transform, typeof(UILabel));
            Make("ItemSprite", slot.transform, typeof(UISlicedSprite));
            ItemShopBtn btn = slot.GetComponent<ItemShopBtn>();
            btn.Index = storeId;
            btn.ParentObject = shop;
        }
        ItemShopBuyBtn buy = Child<ItemShopBuyBtn>("BuyButton", shop.transform);
        // ParentGrid gives the buy button the grid that holds every slot.
        buy.ParentGrid = grid;
        Make("Label", buy.transform, typeof(UILabel));
    }

    // Pay packages: one panel per package with its contents (items as store item ids, plane, Core, Crystal).
    static PayPackageUIManager BuildPayPackages()
    {
        // The root stays inactive while components are added and fields are filled, then is
        // reactivated at the end. In Unity, Awake on an inactive object is deferred until
        // activation, so the manager already sees its panels when Awake runs.
        GameObject go = Make("PayPackageUIManager", null);
        go.SetActive(false);
        PayPackageUIManager mgr = go.AddComponent<PayPackageUIManager>();
        mgr.PayPacakgePanel = Make("PayPackagePanel", go.transform);
        mgr.BGPanel = Make("BGPanel", mgr.PayPacakgePanel.transform);
        mgr.Panel_BronzeBuySuccess = Make("Panel_BronzeBuySuccess", mgr.PayPacakgePanel.transform);
        // The arguments are plane, Core, Crystal, then item ids with counts in parallel. Bronze
        // gives plane 1101 and three of item 107. Gold gives 12000 Core, 100 Crystal, and two each
        // of 107 and 103. SupremePlane is passed empty arrays.
        mgr.BronzePanel = Package("BronzePanel", mgr, PACKAGE_TYPE.Bronze, 1101, 0, 0, new[] { 107 }, new[] { 3 });
        mgr.SliverPanel = Package("SliverPanel", mgr, PACKAGE_TYPE.Silver, 0, 0, 0, new[] { 116 }, new[] { 3 });
        mgr.GoldPanel = Package("GoldPanel", mgr, PACKAGE_TYPE.Gold, 0, 12000, 100, new[] { 107, 103 }, new[] { 2, 2 });
        mgr.SupremePlanePanel = Package("SupremePlanePanel", mgr, PACKAGE_TYPE.SupremePlane, 0, 0, 0, new int[0], new int[0]);
        go.SetActive(true);
        return mgr;
    }

    /// <summary>
    /// Builds one package panel under PayPacakgePanel, fills its contents, hooks its buttons and
    /// returns its GameObject for the manager's field.
    /// </summary>
    static GameObject Package(string name, PayPackageUIManager mgr, PACKAGE_TYPE type, int plane, int core, int crystal, int[] items, int[] counts)
    {
        PayPackageItem item = Child<PayPackageItem>(name, mgr.PayPacakgePanel.transform);
        item.PackageType = type;
        item.PlaneId = plane;
        item.Core = core;
        item.Crystal = crystal;
        item.ItemIndexList = items;
        item.ItemIndexCount = counts;
        // Both buttons target the manager object, not the package item.
        Button("BuyButton", item.transform, mgr.gameObject, "OnPackageBuy");
        Button("CloseButton", item.transform, mgr.gameObject, "OnBtnClose");
        // Each package starts hidden; only the manager's root is reactivated.
        item.gameObject.SetActive(false);
        return item.gameObject;
    }

    // The reward popup: a plane panel and a prop panel of five item slots; two placeholder atlases.
    static RewardPopMgr BuildRewardPop()
    {
        GameObject go = Make("RewardPopMgr", null);
        // Uses the same inactive-while-wiring pattern as the pay packages.
        go.SetActive(false);
        RewardPopMgr pop = go.AddComponent<RewardPopMgr>();
        pop.AllChild = Make("AllChild", go.transform);
        pop.Panel_Plane = Make("Panel_Plane", pop.AllChild.transform);
        pop.Panel_Prop = Make("Panel_Prop", pop.AllChild.transform);
        pop.atlaslist = new[] { Child<UIAtlas>("CommonAtlas", go.transform), Child<UIAtlas>("ItemAtlas", go.transform) };
        // The effect arrays are set to empty arrays rather than left unset.
        pop.Plane_Effect = new ParticleSystem[0];
        pop.Prop_Effect = new ParticleSystem[0];
        pop.MainPlane_Effect = Child<ParticleSystem>("MainPlane_Effect", pop.Panel_Plane.transform);
        pop.SubPlane_Effect = Child<ParticleSystem>("SubPlane_Effect", pop.Panel_Plane.transform);
        pop.L_RenderToTextureCamera = Child<Camera>("RenderToTextureCamera", go.transform);
        pop.ClassUpgradeItemPrefab = PlaneItemPrefab();
        RewardPop_ItemPostionMgr slots = Child<RewardPop_ItemPostionMgr>("ItemPosition", pop.Panel_Prop.transform);
        // Five prop slots named Item0 to Item4, zero-based unlike the store cards. Each has a
        // sprite, a count and a name.
        slots.Item = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            slots.Item[i] = Make("Item" + i, slots.transform);
            Make("ItemSprite", slots.Item[i].transform, typeof(UISprite));
            Make("Num", slots.Item[i].transform, typeof(UILabel));
            Make("Name", slots.Item[i].transform, typeof(UILabel));
        }
        pop.CS_Prop_RewardPop_ItemPostionMgr = slots;
        // The root goes active, but AllChild stays hidden, so no popup content shows after the
        // build.
        pop.AllChild.SetActive(false);
        go.SetActive(true);
        return pop;
    }

    // VIP: the panel with its three tiers, opened by the VIP button.
    static void BuildVip()
    {
        // The VIP button is made at the scene root with a null target, and VipPanelButton is added
        // to it afterwards.
        Button("VipPanelButton", null, null, "OnVipButtonClick").AddComponent<VipPanelButton>();
        GameObject go = Make("VipMainPanel", null);
        go.SetActive(false);
        VipMainPanel vip = go.AddComponent<VipMainPanel>();
        vip.mMainPanel = Make("MainPanel", go.transform);
        vip.mClosePanelBtn = Make("CloseButton", vip.mMainPanel.transform, typeof(UIButton));
        // Three tiers, VipItem1 to VipItem3, stored at indices 0 to 2.
        vip.mVipItemList = new VipItemInfo[3];
        for (int i = 0; i < 3; i++)
        {
            VipItemInfo item = Child<VipItemInfo>("VipItem" + (i + 1), vip.mMainPanel.transform);
            item.mBuyVipBtn = Make("BuyButton", item.transform, typeof(UIButton));
            item.mVipPriceLab = Child<UILabel>("PriceLabel", item.transform);
            item.mVipDescriptLab = Child<UILabel>("DescriptLabel", item.transform);
            item.mActiveSign = Make("ActiveSign", item.transform);
            item.mCanBuyEffect = Make("CanBuyEffect", item.transform);
            vip.mVipItemList[i] = item;
        }
        // The tier panel is hidden while the VipMainPanel root is made active.
        vip.mMainPanel.SetActive(false);
        go.SetActive(true);
    }

    // Gacha: the capsule button, the draw panel (progress, cube, buttons) and the result panel inside it.
    static GameObject BuildGacha()
    {
        // This root is deactivated and never reactivated here, so it is returned inactive.
        GameObject go = Make("GachaResultBefor", null);
        go.SetActive(false);
        GachaResultBefor before = go.AddComponent<GachaResultBefor>();
        Transform t = go.transform;
        before.ObjEffect = Make("Effect", t, typeof(ParticleSystem));
        before.ObjGauge = Make("Gauge", t);
        before.ObjLabel = Make("ProgressLabel", t, typeof(UILabel));
        before.ObjCubeSelect = Make("CubeSelect", t);
        // Back, restart and cube response all message the root, where GachaResultBefor is
        // attached. Back goes through Button; the other two set their UIButtonMessage directly.
        before.ObjBackButton = Button("BackButton", t, go, "GachaResultBeforComplete");
        before.ObjReStartButton = Make("RestartButton", t, typeof(UIButton), typeof(UIButtonMessage));
        UIButtonMessage restart = before.ObjReStartButton.GetComponent<UIButtonMessage>();
        restart.target = go;
        restart.functionName = "RestartGacha";
        Make("Label", before.ObjReStartButton.transform, typeof(UILabel));
        before.ObjCubeResponse = Make("CubeResponse", t, typeof(UIButton), typeof(UIButtonMessage));
        UIButtonMessage response = before.ObjCubeResponse.GetComponent<UIButtonMessage>();
        response.target = go;
        response.functionName = "CubeResponseGacha";
        before.m_CubeDice = Child<UISprite>("CubeDice", t);
        before.m_TitleLabel = Child<UILabel>("Title", t);
        before.FirstGachaPanel = Make("FirstGachaPanel", t);
        before.LBL_Dic_First = Child<UILabel>("LBL_Dic_First", t);
        // The field LBL_Dic_ gets the object named "LBL_Dic".
        before.LBL_Dic_ = Child<UILabel>("LBL_Dic", t);
        // Ten item markers, Mark0 to Mark9.
        before.Mark_ItemPos = new Transform[10];
        for (int i = 0; i < 10; i++) before.Mark_ItemPos[i] = Make("Mark" + i, t).transform;
        // ProgressBarList is indexed here, not allocated, so its length comes from
        // GachaResultBefor itself. Each slot gets a Progress<i> bar with On and Off children.
        for (int i = 0; i < before.ProgressBarList.Length; i++)
        {
            Cube_Progress bar = Child<Cube_Progress>("Progress" + i, t);
            bar.ObjGuageOn = Make("On", bar.transform);
            bar.ObjGuageOff = Make("Off", bar.transform);
            before.ProgressBarList[i] = bar.gameObject;
        }

        // The result view sits inside the draw root, so it stays inactive along with it.
        before.ObjResult = Make("Gacharesult", t, typeof(Gacharesult));
        Gacharesult result = before.ObjResult.GetComponent<Gacharesult>();
        result.atlaslist = new UIAtlas[0];
        result.m_ObjPanel = Make("Panel", before.ObjResult.transform, typeof(UIPanel), typeof(UIDraggablePanel));
        result.m_ObjGrid = Make("Grid", result.m_ObjPanel.transform, typeof(UIGrid));
        result.m_ObjItem = Make("Item", result.m_ObjPanel.transform);
        // Confirm messages the result object itself with GachaResultComplete.
        result.m_ObjButton = Button("ConfirmButton", before.ObjResult.transform, before.ObjResult, "GachaResultComplete");
        Make("Label", result.m_ObjButton.transform, typeof(UILabel));

        // The reveal panel and the rare popup hold references to each other, and the draw manager
        // holds both.
        MoFang_GachaItem_PanelMgr reveal = Child<MoFang_GachaItem_PanelMgr>("MoFang_GachaItem_Panel", t);
        XiYou_POPMgr rare = Child<XiYou_POPMgr>("XiYou_POP", t);
        rare.Spr_Show = Child<UISprite>("Show", rare.transform);
        rare.LbL_Count = Child<UILabel>("Count", rare.transform);
        Button("PubSpr_BG_0", rare.transform, rare.gameObject, "Click_PlayContine");
        rare.CS_MoFang_GachaItem_PanelMgr = reveal;
        reveal.CS_GachaResultBefor = before;
        reveal.CS_XiYou_POPMgr = rare;
        reveal.Prefab_MoFang_GachaItem = GachaItemPrefab();
        before.MoFang_GachaItem_Panel = reveal;
        before.CS_XiYou_POPMgr = rare;

        // GachaRun sits at the scene root and points to the draw root, with a count of 10 and a
        // type of 1.
        GachaRun run = Make("GachaRun", null, typeof(GachaRun)).GetComponent<GachaRun>();
        run.ObjGachaResult = go;
        run.m_iGachaCount = 10;
        run.m_iGachaType = 1;
        return go;
    }

    // The rewarded plane's card template, kept inactive under the "Prefabs" root.
    static GameObject PlaneItemPrefab()
    {
        ListItem_PlaneClassUpgrade item = Child<ListItem_PlaneClassUpgrade>("ListItem_PlaneClassUpgrade", Prefabs());
        item.Label_PlaneName = Child<UILabel>("PlaneName", item.transform);
        item.Label_Core = Child<UILabel>("Core", item.transform);
        item.Label_SkillScript = Child<UILabel>("SkillScript", item.transform);
        item.SlicedSprite_Bg = Child<UISlicedSprite>("Bg", item.transform);
        item.ClassUpgradeButton_Core = Make("ClassUpgradeButton_Core", item.transform, typeof(UIButton));
        item.Sprite_HaveMark = Make("HaveMark", item.transform);
        item.Sprite_RenderTexture = Make("RenderTexture", item.transform, typeof(UITexture));
        item.Panel_Core = Make("Panel_Core", item.transform);
        item.Panel_Label = Make("Panel_Label", item.transform);
        return item.gameObject;
    }

    // The revealed capsule's template, kept inactive under the "Prefabs" root.
    static GameObject GachaItemPrefab()
    {
        MoFang_GachaItem item = Child<MoFang_GachaItem>("MoFang_GachaItem", Prefabs());
        item.ItemIcon_Sprite = Child<UISprite>("Icon", item.transform);
        item.LBL_Name = Child<UILabel>("Name", item.transform);
        item.LBL_Count = Child<UILabel>("Count", item.transform);
        item.BG = Child<UISprite>("BG", item.transform);
        item.Effect = Make("Effect", item.transform);
        return item.gameObject;
    }
}
