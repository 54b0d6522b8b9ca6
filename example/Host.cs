/*
 * Builds a headless scene and drives the game from outside. Build resets Engine, sets the data
 * folder, fills an inactive Prefabs root with window templates registered by resource path, and
 * then creates the manager objects. Make creates every object here, and through Fill it grows the
 * child objects and buttons that a component's public fields and methods call for, so a window's
 * hierarchy follows from its class. After Build, Wait steps frames, while Click and Drag call the
 * pointer handlers of objects found by path directly, with no event system in between. Tree prints
 * the active UI under UIManager, and Quit sends the quit message through Engine.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dorrimex.UI;
using I2.Loc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene and the window prefabs, runs frames and feeds input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Root of every template. Because it is inactive, its children never become active in the
    /// hierarchy, even after Make calls SetActive(true) on them. Build must set it before
    /// RegisterWindows uses it.
    /// </summary>
    static Transform prefabs;

    public static void Build(string dataPath)
    {
        Engine.Clear();
        Application.persistentDataPath = dataPath;
        prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        // Window templates are registered before any manager object is created, so their resource
        // paths already exist when those objects wake.
        RegisterWindows();
        Make<Camera>("Camera", null);
        Make<GameManager>("GameManager", null);
        Make<AudioManager>("AudioManager", null);
        Make<ADManager>("ADManager", null);
        Make<FireBaseSDKManager>("FireBaseSDKManager", null);
        Make<UIManager>("UIManager", null).mask.gameObject.AddComponent<Canvas>();
    }

    /// <summary>
    /// Makes an object with component T under parent; init runs first, then every empty public
    /// component or GameObject field gets a child named after it, and every public parameterless
    /// method of a window or view a button of that name. Under the inactive prefab root nothing wakes.
    /// </summary>
    public static T Make<T>(string name, Transform parent, Action<T> init = null) where T : Component
    {
        var gameObject = Child(name, parent);
        // Deactivating before AddComponent holds back Awake and OnEnable, so init and Fill set the
        // fields before any of the component's own code runs.
        gameObject.SetActive(false);
        var component = gameObject.AddComponent<T>();
        init?.Invoke(component);
        Fill(component);
        gameObject.SetActive(true);
        return component;
    }

    static void Fill(Component component)
    {
        var type = component.GetType();
        // Only types with no namespace, or a namespace starting with Dorrimex, are filled. Engine
        // types such as Button or Image return here, so their fields are left alone.
        if (type.Namespace != null && !type.Namespace.StartsWith("Dorrimex"))
            return;
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            bool isObject = field.FieldType == typeof(GameObject) || field.FieldType.IsSubclassOf(typeof(Component));
            // Skips fields that are not typed GameObject or Component, and fields that already
            // hold a live object, such as those init set. Unity's Object truth test treats a null
            // reference and a destroyed one alike as empty.
            if (!isObject || field.GetValue(component) as UnityEngine.Object)
                continue;
            var child = Child(field.Name, component.transform);
            // A GameObject field takes the child itself, and a Transform field takes the child's
            // transform, since every object already has one. Any other type is added to the child
            // as the field's exact type.
            object value = field.FieldType == typeof(GameObject) ? child
                : field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType);
            field.SetValue(component, value);
            // Recursing lets a newly added project component get its own children. A Transform or
            // engine component returns at the namespace check.
            if (value is Component added)
                Fill(added);
        }
        // Buttons are made only for UIWindow and View subclasses. The plain UIWindow used for the
        // Main window gets none.
        if (!(component is UIWindow || component is View) || type == typeof(UIWindow))
            return;
        // DeclaredOnly keeps inherited methods out, IsSpecialName drops property and event
        // accessors, and the virtual test drops overrides such as Awake. A public void method
        // Close declared on a view would get a child named Close with a Button and a Call aimed at
        // the view.
        var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
            .Where(m => !m.IsSpecialName && !m.IsVirtual && m.GetParameters().Length == 0 && m.ReturnType == typeof(void));
        foreach (var method in methods)
            Tie(Child(method.Name, component.transform).AddComponent<Button>(), component, method.Name);
    }

    /// <summary>
    /// Wires a click by name. Call looks the method up through reflection only when the object is
    /// clicked, and the Button's onClick is not used. Host.Click reaches the Call because Call
    /// implements IPointerClickHandler.
    /// </summary>
    static void Tie(Button button, Component target, string method)
    {
        var call = button.gameObject.AddComponent<Call>();
        call.target = target;
        call.method = method;
    }

    static GameObject Child(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    static void Children(Transform parent, params string[] names)
    {
        foreach (var name in names)
            Child(name, parent);
    }

    /// <summary>
    /// Names the template after the window type and makes it under the prefab root, so Shop becomes
    /// ShopView registered at Prefabs/UI/Shop/ShopView. mask is set true for every window but Main
    /// before the caller's init runs, so init can still change it.
    /// </summary>
    static T Window<T>(WindowType type, Action<T> init = null) where T : UIWindow
    {
        var window = Make<T>(type + "View", prefabs, w =>
        {
            w.mask = type != WindowType.Main;
            init?.Invoke(w);
        });
        Resources.Register(string.Format("Prefabs/UI/{0}/{0}View", type), window.gameObject);
        return window;
    }

    static void RegisterWindows()
    {
        var element = Make<ElementItemView>("ElementItemView", prefabs).gameObject;
        Window<UIWindow>(WindowType.Main, w =>
        {
            var table = Make<TableSlotItemController>("Table", w.transform, t =>
            {
                // init runs synchronously inside Make, so the lambda's shared loop variable still
                // holds this slot's index, and slot3 sits at local position (3, 3, 3). Each slot's
                // flag image is disabled after Make returns.
                for (int i = 0; i < 8; i++)
                    Make<TableSlotItem>("slot" + i, t.transform, s => { s.prefab = element; s.transform.localPosition = Vector3.one * i; }).flag_Image.enabled = false;
            });
            // One open button per listed type, named after that type, so OpenShop opens
            // WindowType.Shop.
            var types = new[] { WindowType.Setting, WindowType.AutoMerge, WindowType.Charm, WindowType.GemShop, WindowType.Shop,
                WindowType.Rank, WindowType.Share, WindowType.Signin, WindowType.OffLineReward };
            foreach (var type in types)
                Make<WindowOpenBtn>("Open" + type, w.transform, b => b.type = type);
            // Also opens the Setting window, with arg naming the StatsView panel made below.
            Make<WindowOpenBtn>("OpenStats", w.transform, b => { b.type = WindowType.Setting; b.arg = "StatsView"; });
            Make<GiftOpenStateView>("GiftState", w.transform);
        });
        Window<UIPanel>(WindowType.Setting, w =>
        {
            // Both roots are set in init, so Fill finds them filled and makes no children for
            // them.
            w.panelRoot = Child("panels", w.transform).transform;
            w.toggleRoot = Child("tabs", w.transform).transform;
            Make<SettingView>("SettingView", w.panelRoot, v => v.URL = "https://feedback.invalid/");
            Make<LanguageView>("LanguageView", w.panelRoot, v =>
            {
                v.root = Child("root", v.transform).transform;
                foreach (var language in new[] { "English", "Chinese" })
                    Make<SetLanguage>(language, v.root, l => l._Language = language).gameObject.AddComponent<Button>();
            });
            Make<StatsView>("StatsView", w.panelRoot, v =>
            {
                v.grid = Child("grid", v.transform).transform;
                foreach (var name in new[] { "earning", "discount" })
                    Make<EquipItemView>(name, v.grid, e => e.bgs = new[] { Art("Sprites/Rewards/gold"), Art("Sprites/Rewards/diamond") });
            });
            Make<AibumView>("AibumView", w.panelRoot, v =>
            {
                v.gird = Child("gird", v.transform).transform;
                Make<AibumItemView>("photo", v.gird);
            });
            // Runs after the four panels exist and makes one Toggle per panel, named after it,
            // such as tabStatsView.
            for (int i = 0; i < w.panelRoot.childCount; i++)
                Make<Toggle>("tab" + w.panelRoot.GetChild(i).name, w.toggleRoot);
        });
        // One atlas is shared by the gem items of both windows below.
        var atlas = new SpriteAtlas { name = "Gems", sprites = { Art("Sprites/Gems/gem1"), Art("Sprites/Gems/gem2"), Art("Sprites/Gems/hot") } };
        // GemShop and Signin each get their own GemShopView template with the same layout,
        // registered under their own paths.
        foreach (var type in new[] { WindowType.GemShop, WindowType.Signin })
        {
            Window<GemShopView>(type, w =>
            {
                w.sign_obj = Child("sign_obj", w.transform);
                w.items_root = Child("items", w.sign_obj.transform).transform;
                for (int day = 1; day <= 7; day++)
                    Make<SigninItemView>("day" + day, w.items_root, s =>
                    {
                        // The three children must exist before GetChild runs. stateObjs takes them
                        // in order, so index 0 is signed, 1 is today and 2 is later.
                        Children(s.transform, "signed", "today", "later");
                        s.stateObjs = Enumerable.Range(0, 3).Select(i => s.transform.GetChild(i).gameObject).ToArray();
                    });
                var gems = Child("gems", w.transform).transform;
                for (int i = 1; i <= 3; i++)
                    Make<GemItemView>("gem" + i, gems, g => g.spriteAtlas = atlas);
            });
        }
        var row = Make<ShopItemView>("ShopItemView", prefabs).gameObject;
        Window<ShopView>(WindowType.Shop, w => w.prefab = row);
        Window<AutoMergeView>(WindowType.AutoMerge, w => w.aDBtnState = AdButton(w.transform));
        Window<CharmView>(WindowType.Charm, w => w.aDBtnState = AdButton(w.transform));
        Window<RankView>(WindowType.Rank);
        var reward = Window<RewardConfirmView>(WindowType.RewardConfirm);
        // Fill made normalBtn and freeBtn. These calls add a Call to each button, and the method
        // names are looked up only at click time.
        Tie(reward.normalBtn, reward, "OnConfirm");
        Tie(reward.freeBtn, reward, "DoubleReward");
        Window<ShareView>(WindowType.Share, w => w.logoTexture = new Texture2D(64, 32));
        Window<SkinPhotoView>(WindowType.SkinPhoto);
        Window<OffLineRewardView>(WindowType.OffLineReward);
    }

    /// <summary>
    /// An ad button with three state children, Guide, Ready and NoAD, made in that order.
    /// </summary>
    static ADBtnStateComponent AdButton(Transform parent)
    {
        return Make<ADBtnStateComponent>("adBtn", parent, b => Children(b.transform, "Guide", "Ready", "NoAD"));
    }

    static Sprite Art(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// Runs frames of 0.1 seconds for that long, in real time too.
    /// </summary>
    public static void Wait(float seconds)
    {
        // The 0.01 margin absorbs float drift in t. For 0.3 seconds, t runs 0, 0.1 and 0.2, then
        // stops near 0.3, which gives three frames rather than a possible fourth. 0.05 seconds
        // still gives one frame, and zero or less gives none.
        for (float t = 0; t < seconds - 0.01f; t += 0.1f)
        {
            Engine.Step(0.1f);
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// The active object at path; its first name may sit anywhere in the scene.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Splits only at the first slash. UIManager/Main/Table gives UIManager, found by
        // GameObject.Find, which sees active objects only, and Main/Table, which is searched below
        // it.
        var names = path.Split('/', 2);
        var found = GameObject.Find(names[0]);
        if (found && names.Length > 1)
        {
            var child = found.transform.Find(names[1]);
            found = child ? child.gameObject : null;
        }
        // Transform.Find also returns inactive children, so this check turns those into null.
        return found && found.activeInHierarchy ? found : null;
    }

    public static void Click(string path)
    {
        // Find returns a plain null rather than a destroyed object, so the ?? throw works here.
        // Every click handler on the target is called, so a Button and a Call on one object both
        // fire.
        var target = Find(path) ?? throw new ArgumentException("no active object " + path);
        foreach (var handler in target.GetComponents<IPointerClickHandler>())
            handler.OnPointerClick(new PointerEventData { pointerEnter = target });
    }

    public static void Drag(string from, string to)
    {
        var source = Find(from) ?? throw new ArgumentException("no active object " + from);
        // Begin handlers see the source as pointerEnter. The same data then carries the object at
        // to, or null when it is not active, to the source's end handlers. Only the source's
        // handlers are called.
        var data = new PointerEventData { pointerEnter = source };
        foreach (var handler in source.GetComponents<IBeginDragHandler>())
            handler.OnBeginDrag(data);
        data.pointerEnter = Find(to);
        foreach (var handler in source.GetComponents<IEndDragHandler>())
            handler.OnEndDrag(data);
    }

    /// <summary>
    /// Prints the active UI: names, texts, toggles and images.
    /// </summary>
    public static void Tree(Transform transform = null, string indent = "")
    {
        // Defaults to UIManager. An inactive object skips its whole branch.
        transform = transform ?? GameObject.Find("UIManager").transform;
        if (!transform.gameObject.activeInHierarchy)
            return;
        // A line reads as the name, then "text", then [on] or [off], then <sprite> or <sprite,
        // hidden>, each part only when its component is present, indented two spaces per level.
        var line = indent + transform.name;
        var text = transform.GetComponent<Text>();
        if (text)
            line += " \"" + text.text + "\"";
        var toggle = transform.GetComponent<Toggle>();
        if (toggle)
            line += toggle.isOn ? " [on]" : " [off]";
        var image = transform.GetComponent<Image>();
        if (image && image.sprite)
            line += " <" + image.sprite.name + (image.enabled ? "" : ", hidden") + ">";
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
            Tree(transform.GetChild(i), indent + "  ");
    }

    public static void Quit()
    {
        Engine.SendToAll("OnApplicationQuit");
    }
}
