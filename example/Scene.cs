// The scene that Unity would load, built in code on the engine stand-in: the objects, their inspector
// values and each button's OnClick. Art is a blank placeholder: named sprites, clips and fonts, a small mesh.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Creation order is also tree order under the canvas, which Click's cover test follows.
    /// Screens made later, like the overlays at the end, are tested as lying above those made
    /// earlier.
    /// </summary>
    public static void Build()
    {
        // Managers, GUIManager's first
        GUIManager gui = Make<GUIManager>("GUIManager", null);
        Make<DataManager>("DataManager", null);
        ObjectManager objectManager = Make<ObjectManager>("ObjectManager", null);
        Make<GameManager>("GameManager", null);
        CoinManager coinManager = Make<CoinManager>("CoinManager", null);
        LinkManager linkManager = Make<LinkManager>("LinkManager", null);
        Make<SoundManager>("SoundManager", null);
        Make<GoogleMobileAdsDemoScript>("GoogleMobileAdsDemoScript", null).adFrequency = 2;

        // The entries line up by index with the cards Object1 to Object3 and with
        // arr_Objects_Gameplay. One is marked isFree, one has coinsToUnlock 50, and one is marked
        // isUnlock_Ads.
        objectManager.list_Objects = new List<Object>
        {
            new Object { sprite_Object = Art<Sprite>("Toy_Squishy"), isFree = true },
            new Object { sprite_Object = Art<Sprite>("Toy_Tap"), isUnlock_Coins = true, coinsToUnlock = 50 },
            new Object { sprite_Object = Art<Sprite>("Toy_Hold"), isUnlock_Ads = true }
        };
        // These values are set before the host's first Step, so they are in place when Awake and
        // Start run.
        coinManager.isCoin = true;
        coinManager.sprite_Coin = Art<Sprite>("Coin");
        coinManager.font_Coin = Art<Font>("CoinFont");
        coinManager.isCoins_For_Time = true;
        coinManager.Secs_Required_Per_Coin = 5;
        coinManager.isCoins_For_Tap = true;
        coinManager.taps_Required_Per_Coin = 3;
        linkManager.isLinkBarOn = true;
        linkManager.list_Links = new List<Link>
        {
            new Link { sprite_Link = Art<Sprite>("Link_Bubbles"), str_URL = "https://example.com/bubbles" },
            new Link { sprite_Link = Art<Sprite>("Link_Slime"), str_URL = "https://example.com/slime" }
        };

        // Touch handling in Engine.Step casts its ray from Camera.main; without a camera, pressed
        // stays null and no mouse message is sent.
        Make<Camera>("Main Camera", null).transform.position = new Vector3(0f, 0f, -10f);
        // The canvas sits at the origin, so Position sums offsets from here.
        Transform canvas = UI("Canvas", null).transform;

        // The privacy screen is left active, unlike the home, selection and gameplay screens
        // switched off below, so it is what the first frame shows.
        GameObject privacy = UI("UI_PrivacyPolicyScreen", canvas);
        Button("Button_PolicyStatement", privacy, gui.Button_PolicyStatement);
        gui.toggle_IAccept = UI("Toggle_IAccept", privacy.transform, typeof(Toggle)).GetComponent<Toggle>();
        // The new value is ignored; GUIManager.Toggle_IAccept is called on every change.
        gui.toggle_IAccept.onValueChanged.AddListener(isOn => gui.Toggle_IAccept());
        gui.button_IAccept = Button("Button_IAccept", privacy, gui.Button_IAccept);
        // The button starts disabled, so clicking it logs that it is disabled until some script
        // sets interactable.
        gui.button_IAccept.interactable = false;
        gui.UI_PolicyStatementScreen = UI("UI_PolicyStatementScreen", privacy.transform, typeof(Text));
        gui.UI_PolicyStatementScreen.GetComponent<Text>().text = "Your coins and toys are kept on this device only.";
        gui.UI_PrivacyPolicyScreen = privacy;

        gui.UI_HomeScreen = UI("UI_HomeScreen", canvas);
        Button("Button_Start_HomeScreen", gui.UI_HomeScreen, gui.Button_Start_HomeScreen);
        Button("Button_MoreApps_HomeScreen", gui.UI_HomeScreen, gui.Button_MoreApps_HomeScreen);
        Button("Button_LinkSite", gui.UI_HomeScreen, gui.Button_LinkSite);
        Button("Button_RateUs_HomeScreen", gui.UI_HomeScreen, gui.Button_RateUs_HomeScreen);
        Button("Button_Exit", gui.UI_HomeScreen, gui.Button_Exit);

        // The link bar has no Image, so it never covers a button; its Content child is an empty
        // container.
        gui.UI_Linkbar = UI("UI_Linkbar", canvas);
        UI("Content", gui.UI_Linkbar.transform);
        Place(gui.UI_Linkbar, 0f, -850f);

        GameObject selection = gui.UI_ObjectSelectionScreen = UI("UI_ObjectSelectionScreen", canvas);
        Button("Button_Menu_ObjectSelection", selection, gui.Button_Menu_ObjectSelection);
        gui.button_Prev = Button("Button_Previous", selection, gui.Button_Previous).gameObject;
        gui.button_Prev.GetComponent<Button>().interactable = false;
        gui.button_Next = Button("Button_Next", selection, gui.Button_Next).gameObject;
        // The placed buttons sit at most 450 across and 850 up or down, which keeps every one
        // inside the full-screen overlays added later.
        Place(selection.transform.Find("Button_Menu_ObjectSelection").gameObject, -400f, 850f);
        Place(gui.button_Prev, -450f, 0f);
        Place(gui.button_Next, 450f, 0f);
        // The chest is one object with an Image, a Button and the Chest script. Its own ChestClick
        // is wired as the listener, and Text_Timer is its child.
        gui.button_Chest = UI("Button_Chest", selection.transform, typeof(Image), typeof(Button), typeof(Chest));
        Chest chest = gui.button_Chest.GetComponent<Chest>();
        chest.GetComponent<Button>().onClick.AddListener(chest.ChestClick);
        UI("Text_Timer", gui.button_Chest.transform, typeof(Text));
        Place(gui.button_Chest, 400f, 850f);
        chest.mins = 1;
        chest.rewardCoins = 20;
        // Slot 1 stays null until the gameplay screen exists and its panel is made below.
        // GetComponentInChildren finds Text_Coins, the panel's only Text.
        gui.UI_CoinPanel = new GameObject[] { CoinPanel(selection), null };
        gui.text_TotalCoins_ObjectSelection = gui.UI_CoinPanel[0].GetComponentInChildren<Text>();
        gui.trans_AllObjects = UI("AllObjects", selection.transform).transform;
        chest.obj_GAMEPLAY = gui.trans_AllObjects.gameObject;
        gui.arr_Objects_ObjectSelection = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // n is copied on each pass so that each card's lambdas keep their own number, 1 to 3.
            // Lambdas capturing i would all see its value after the loop, 3.
            int n = i + 1;
            GameObject card = gui.arr_Objects_ObjectSelection[i] = UI("Object" + n, gui.trans_AllObjects);
            // Only Object1 starts active; the other cards and their buttons are out of reach of
            // click and look until they are switched on.
            card.SetActive(i == 0);
            Button("Button_SelectObject", card, () => gui.Button_SelectObjectX(n));
            Button("Button_LockCoins", card, () => gui.Button_LockCoinsX(n));
            Button("Button_LockAds", card, () => gui.Button_LockAdsX(n));
            // All three buttons share the card's centre and a 400x400 size, so an active later one
            // covers the earlier ones. For example, while Button_LockCoins is active, clicking
            // Button_SelectObject reports that it is under Button_LockCoins.
            foreach (Transform t in card.transform)
            {
                ((RectTransform)t).sizeDelta = new Vector2(400f, 400f);
            }
        }

        GameObject gameplay = gui.UI_Gameplay = UI("UI_Gameplay", canvas);
        Button("Button_Menu_Gameplay", gameplay, gui.Button_Menu_Gameplay);
        gui.UI_CoinPanel[1] = CoinPanel(gameplay);
        gui.text_TotalCoins_Gameplay = gui.UI_CoinPanel[1].GetComponentInChildren<Text>();
        // Controls1 gets four buttons and the other two groups get two each; Load_Scene is then
        // added to Controls1.
        gui.arr_UI_Controls = new GameObject[]
        {
            Controls(gameplay, 1, gui.Start_AnimationX_3, gui.Stop_AnimationX_3, gui.Start_TimerX, gui.Stop_TimerX),
            Controls(gameplay, 2, gui.Start_AnimationX_1, gui.Stop_AnimationX_1),
            Controls(gameplay, 3, gui.Start_AnimationX_2, gui.Stop_AnimationX_2)
        };
        Button("Load_Scene", gui.arr_UI_Controls[0], () => gui.Load_Scene(1));

        // Overlays come after every screen and span 1080x1920 around the centre, so an active one
        // covers each placed button (900 < 1080, 1700 < 1920). The overlay's own Yes and No still
        // take clicks, because Cover tests the overlay before reaching the target among its
        // children.
        gui.UI_ConfirmationScreen_Coins = Overlay("UI_ConfirmationScreen_Coins", canvas, gui.Button_Yes_Coins, gui.Button_No_Coins);
        // The coin confirmation gets an extra Text child next to its buttons.
        UI("Text", gui.UI_ConfirmationScreen_Coins.transform, typeof(Text));
        gui.UI_ConfirmationScreen_VideoAd = Overlay("UI_ConfirmationScreen_VideoAd", canvas, gui.Button_Yes_VideoAd, gui.Button_No_VideoAd);
        // The chest's confirmation is a separate overlay, wired to the Chest script rather than to
        // GUIManager.
        chest.UI_ConfirmationScreen_VideoAd = Overlay("UI_ConfirmationScreen_Chest", canvas, chest.Button_Yes_VideoAd, chest.Button_No_VideoAd);
        // The loading screen has no buttons, so while it is active it only blocks clicks.
        gui.UI_LoadingScreen = Overlay("UI_LoadingScreen", canvas);
        // Engine.Step wakes and updates only active objects, so scripts under these screens stay
        // idle until a screen is switched on.
        foreach (GameObject screen in new[] { gui.UI_HomeScreen, selection, gameplay })
        {
            screen.SetActive(false);
        }

        // Once taken out of Engine.objects, the template is never stepped, found by click or
        // listed by look.
        gui.prefab_Link = new GameObject("Link", typeof(RectTransform), typeof(Image), typeof(Button));
        Engine.MakeAsset(gui.prefab_Link);

        // The 3D objects, one a card, each with the frame animation its controls play
        gui.obj_Gameplay = Make<MeshDeformerInput>("obj_Gameplay", null, typeof(AudioSource)).gameObject;
        gui.obj_Gameplay.GetComponent<MeshDeformerInput>().rnd = new[] { Art<AudioClip>("Squish_1"), Art<AudioClip>("Squish_2") };
        gui.obj_Gameplay.SetActive(false);
        // Make adds the listed types first and the named script last, so MeshDeformer lands after
        // MeshFilter, SphereCollider and CubeController.
        GameObject squishy = Make<MeshDeformer>("Squishy", gui.obj_Gameplay.transform, typeof(MeshFilter), typeof(SphereCollider), typeof(CubeController)).gameObject;
        squishy.GetComponent<MeshFilter>().sharedMesh = Sphere();
        squishy.GetComponent<MeshDeformer>().springForce = 20f;
        squishy.GetComponent<MeshDeformer>().damping = 5f;
        // The collider is what a touch's raycast hits, and its radius of 1 matches the mesh that
        // Sphere builds.
        squishy.GetComponent<SphereCollider>().radius = 1f;
        squishy.GetComponent<CubeController>().rotationSpeed = 90f;
        // Each toy's frame holder is its child, and Animation names the frames after that toy, for
        // example Squishy_Frame1 to Squishy_Frame3.
        FrameAnimationImage3 frames3 = Make<FrameAnimationImage3>("FrameAnimationImage3", squishy.transform);
        frames3.list_FrameAnimations = Animation(frames3);
        // Tappy and Holdy have no MeshFilter, so look never prints a pressed-in value for them;
        // their colliders keep their default radius.
        GameObject tap = Make<ButtonClick>("Tappy", gui.obj_Gameplay.transform, typeof(SphereCollider)).gameObject;
        FrameAnimationImage1 frames1 = Make<FrameAnimationImage1>("FrameAnimationImage1", tap.transform);
        frames1.list_FrameAnimations = Animation(frames1);
        GameObject hold = Make<ButtonHold>("Holdy", gui.obj_Gameplay.transform, typeof(SphereCollider)).gameObject;
        FrameAnimationImage2 frames2 = Make<FrameAnimationImage2>("FrameAnimationImage2", hold.transform);
        frames2.list_FrameAnimations = Animation(frames2);
        // This array uses the same order as the cards and list_Objects.
        gui.arr_Objects_Gameplay = new[] { squishy, tap, hold };
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the local placement, and a null parent leaves
    /// the object at the root.
    /// </summary>
    static T Make<T>(string name, Transform parent, params Type[] types) where T : Component
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Every UI object gets a RectTransform first, which Position and Place rely on; the other
    /// types follow in the given order.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        Array.ForEach(types, t => go.AddComponent(t));
        return go;
    }

    static void Place(GameObject go, float x, float y)
    {
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
    }

    /// <summary>
    /// The Image lets each button cover earlier objects under Click's cover test.
    /// </summary>
    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        Button button = UI(name, parent.transform, typeof(Image), typeof(Button)).GetComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The asset carries only a name, which look prints in brackets for sprites.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static GameObject CoinPanel(GameObject screen)
    {
        GameObject panel = UI("CoinPanel", screen.transform);
        UI("Image_Coin", panel.transform, typeof(Image));
        UI("Text_Coins", panel.transform, typeof(Text));
        return panel;
    }

    /// <summary>
    /// All callers pass method groups, so each button takes its method's name, for example
    /// Start_TimerX.
    /// </summary>
    static GameObject Controls(GameObject screen, int n, params UnityAction[] onClicks)
    {
        GameObject controls = UI("Controls" + n, screen.transform);
        foreach (UnityAction onClick in onClicks)
        {
            Button(onClick.Method.Name, controls, onClick);
        }
        return controls;
    }

    // a screen over the others, which takes the clicks on what lies under it
    static GameObject Overlay(string name, Transform canvas, params UnityAction[] yesNo)
    {
        GameObject screen = UI(name, canvas, typeof(Image));
        screen.GetComponent<RectTransform>().sizeDelta = new Vector2(1080f, 1920f);
        // The first action becomes Yes and the second No; with no actions, as for the loading
        // screen, no buttons are made.
        for (int i = 0; i < yesNo.Length; i++)
        {
            Button(i == 0 ? "Yes" : "No", screen, yesNo[i]);
        }
        screen.SetActive(false);
        return screen;
    }

    // three frames, the first one shown
    static List<FrameAnimation> Animation(Component holder)
    {
        GameObject[] frames = new GameObject[3];
        for (int i = 0; i < frames.Length; i++)
        {
            // Frames are named after the holder's parent, for example Tappy_Frame2.
            frames[i] = new GameObject(holder.transform.parent.gameObject.name + "_Frame" + (i + 1));
            frames[i].transform.SetParent(holder.transform, false);
            frames[i].SetActive(i == 0);
        }
        return new List<FrameAnimation> { new FrameAnimation { arr_Frames = frames, anim_Speed = 0.5f, isLoop_Animation = true } };
    }

    // a small sphere of radius 1: the poles and three rings of eight
    static Mesh Sphere()
    {
        List<Vector3> vertices = new List<Vector3> { new Vector3(0f, 1f, 0f), new Vector3(0f, -1f, 0f) };
        for (int ring = 1; ring < 4; ring++)
        {
            for (int j = 0; j < 8; j++)
            {
                // a steps 45 degrees down from the top pole and b steps 45 degrees around. Ring 2
                // with j 0 gives (1, 0, 0) on the equator, and the 2 poles plus 24 ring points
                // make 26 vertices.
                double a = ring * Math.PI / 4, b = j * Math.PI / 4;
                vertices.Add(new Vector3((float)(Math.Sin(a) * Math.Cos(b)), (float)Math.Cos(a), (float)(Math.Sin(a) * Math.Sin(b))));
            }
        }
        return new Mesh { name = "Sphere", vertices = vertices.ToArray() };
    }
}
