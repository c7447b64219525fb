// The scene a Unity project would hold, built in code with the game's own classes: every object,
// name, tag, component and Inspector value that the scripts look up or are given. Art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object while the engine holds back Awake until Load, so references between objects
/// are handed over directly rather than looked up.
/// </summary>
public static class Scene
{
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        // The parent is set before the position, so x and y are local: Destructor at -10 sits ten
        // units behind the camera and moves with it.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>A button, switch or text that the scripts talk to through UIBehaviour.</summary>
    static T Ui<T>(string name, Transform parent) where T : Behaviour, new()
    {
        // Each UI element also gets UIBehaviour, which in Start announces the object's name with
        // AddButtonEvent and fills its Text from UpdataData messages keyed by that name.
        var go = Make(name, parent);
        var component = go.AddComponent<T>();
        go.AddComponent<UIBehaviour>();
        return component;
    }

    static Image Picture(string name, Transform parent, bool active = true) => Make(name, parent, active: active).AddComponent<Image>();

    static GameObject Ground(string name, bool active, bool isCanPool, float x = 0, float y = 0)
    {
        // The GroundTag lets PlayerController accept a landing, the 1.5 scale gives the engine's
        // box a half-height of 0.75, and the Animator carries the press state that Game prints.
        var go = Make(name, null, x, y, active, TagName.GroundTag);
        go.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        go.AddComponent<GroundPrefab>().isCanPool = isCanPool;
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider>();
        return go;
    }

    public static void Build()
    {
        Make("Initializer").AddComponent<Initializer>();

        // 摄像机、背景、草地和地面
        var camera = Make("Main Camera", tag: TagName.MainCamera);
        camera.AddComponent<CameraMove>();
        Make("Destructor", camera.transform, -10, tag: TagName.Destructor);
        Make("HideGrassPoint", camera.transform, -20);
        Make("MidBG", Make("MidBackGround", camera.transform).transform).AddComponent<MidBackGroundMove>();
        var background = Make("Background", tag: TagName.BackGround).AddComponent<ScrollingBackground>();
        // Three background images, each with a Renderer whose texture offset Game reports for the
        // first active one.
        for (int i = 1; i <= 3; i++)
        {
            var bg = Make("BG" + i, background.transform);
            bg.AddComponent<Renderer>();
            background.bgList.Add(bg);
        }
        var grass = Make("Grass").AddComponent<GrassManager>();
        // Two grass strips 20 units apart at height -3, both listed in the manager.
        grass.grassList.Add(Make("Grass1", grass.transform, 0, -3));
        grass.grassList.Add(Make("Grass2", grass.transform, 20, -3));

        // Its top is at -1.25 + 0.75 = -0.5; it cannot be pooled and is not one of the pool
        // prefabs.
        Ground("FirstGround", true, false, 0, -1.25f);
        // Inactive templates: the pool copies them, and GroundSpawnManager gets the same array.
        var prefabs = new[] { Ground("Ground1", false, true), Ground("Ground2", false, true) };
        var pool = Make("ObjectPool").AddComponent<ObjectPool>();
        // 每个池都比前方的20块大，回收的地面块要等池中其余的先取出才会被移走
        pool.poolInfo = System.Array.ConvertAll(prefabs, p => new PoolInfo { poolName = p.name, prefab = p, poolSize = 30 });
        Make("GroundSpawnManager").AddComponent<GroundSpawnManager>().groundPrefabs = prefabs;

        // The Rigidbody and BoxCollider let the engine drop the player onto the ground and call
        // OnCollisionEnter on its scripts.
        var player = Make("Player", tag: TagName.Player);
        player.AddComponent<HeroJump>();
        player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        // Prices by hero id; the same array feeds both the player's heroes and the unlock entries,
        // so the two agree.
        int[] prices = { 0, 1000, 500000 };
        for (int i = 0; i < 3; i++)
        {
            // Heroes start hidden; ShowPlayer activates the one whose heroId matches the current
            // hero.
            var info = Make("Hero" + i, player.transform, active: false).AddComponent<HeroInfo>();
            info.heroId = i;
            info.price = prices[i];
        }

        // 界面
        var canvas = Make("Canvas").transform;
        // Only the start panel is active at first; every other panel is made inactive.
        var start = Make(UIName.StartPanel, canvas).transform;
        foreach (var name in new[] { UIName.StartGameBtn, UIName.UnlockHeroBtn, UIName.RankBtn, UIName.SettingBtn })
            Ui<Button>(name, start);
        Ui<Text>(UIName.GoldText, start).text = "0";
        Ui<Text>(UIName.ScoreRecordText, start).text = "0";
        // AdBtn has no UIBehaviour, so it is wired directly at the end of Build instead of through
        // AddButtonEvent.
        var adButton = Make("AdBtn", start).AddComponent<Button>();
        var logo = Make("logo", canvas);

        var play = Make(UIName.PlayPanel, canvas, active: false).transform;
        Ui<Text>(UIName.PlayScoreText, play).text = "0";
        // The same Image is handed to GameManager both as slider and as achievement image.
        var achievement = Picture(UIName.AchievementSliderImage, play);
        achievement.fillAmount = 0;
        Ui<Text>(UIName.AchievementGoldText, play).text = "+10金";
        var tipImages = Make("TipImages", play);
        var speedChangeTip = Make("SpeedChangeTip", play, active: false);

        var end = Make(UIName.EndPanel, canvas, active: false).transform;
        var gameOverImg = Picture("GameOverImg", end);
        gameOverImg.color = new Color(1, 1, 1, 0);
        Ui<Text>(UIName.EndScoreText, end).text = "0";
        Ui<Text>(UIName.ResurgenceGoldText, end).text = "";
        foreach (var name in new[] { UIName.ResurgenceBtn, UIName.RestartBtn, UIName.BackBtn, UIName.ShareBtnA })
            Ui<Button>(name, end);

        var unlock = Make(UIName.UnlockPanel, canvas, active: false).transform;
        Ui<Button>(UIName.UnlockPanelMask, unlock);
        var content = Make("Content", Make("ScrollView", unlock).transform).transform;
        for (int i = 0; i < 3; i++)
        {
            // Each entry has its own Using, Price and Use children, so the three Price and Use
            // buttons share names and a click must name the entry, as "Hero1/Price"; these buttons
            // carry no UIBehaviour.
            var entry = Make("Hero" + i, content);
            Make(UIName.Using, entry.transform);
            var price = Make(UIName.Price, entry.transform);
            price.AddComponent<Button>();
            price.AddComponent<Text>().text = prices[i].ToString();
            Make(UIName.Use, entry.transform).AddComponent<Button>();
            var hero = entry.AddComponent<Hero>();
            hero.heroId = i;
            hero.price = prices[i];
            hero.isUnlock = hero.isUse = i == 0;
        }
        // Inactive, so its Awake, which hooks up confirm and cancel, runs only when the panel is
        // first shown.
        var buy = Make(UIName.BuyPanel, unlock, active: false).AddComponent<BuyHeroManager>();
        buy.priceText = Make("BuyPrice", buy.transform).AddComponent<Text>();
        buy.confirmButton = Make("ConfirmBtn", buy.transform).AddComponent<Button>();
        buy.cancelButton = Make("CancelBtn", buy.transform).AddComponent<Button>();
        Make(UIName.Tip, unlock, active: false);

        var rank = Make(UIName.RankPanel, canvas, active: false).transform;
        Ui<Button>(UIName.RankPanelMask, rank);
        Ui<Text>(UIName.RankText, rank).text = "";

        var setting = Make(UIName.SettingPanel, canvas, active: false).transform;
        Ui<Button>(UIName.SettingPanelMask, setting);
        var switches = new List<GameObject>();
        foreach (var name in new[] { UIName.BGMSwitch, UIName.EffectSwich })
        {
            // Each switch gets Off and On children, collected in the order BGM Off, BGM On, effect
            // Off, effect On for the AudioManager arrays below.
            var toggle = Ui<Toggle>(name, setting).transform;
            switches.Add(Make("Off", toggle));
            switches.Add(Make("On", toggle));
        }

        var noWeb = Make("NoWebPanel", canvas, active: false);
        var enEnoughGoldTip = Make("EnEnoughGoldTip", canvas, active: false);
        // Tagged with a literal string rather than a TagName constant, at a fixed local position
        // under the canvas.
        Make("GoldAnimation", canvas, -153, -173.2f, tag: "GoldAnimation");

        // 管理器
        var controllerObject = Make("GameController", tag: TagName.GameControllerTag);
        var controller = controllerObject.AddComponent<GameController>();
        controller.StartPanel = start.gameObject;
        controller.PlayPanel = play.gameObject;
        controller.EndPanel = end.gameObject;
        controller.UnlockPanel = unlock.gameObject;
        controller.RankPanel = rank.gameObject;
        controller.SettingPanel = setting.gameObject;
        controller.NoWebPanel = noWeb;
        controller.speedChangeTip = speedChangeTip;
        controller.tipImages = tipImages;
        controller.logo = logo;
        controller.enEnoughGoldTip = enEnoughGoldTip;
        controller.GameOverImg = gameOverImg;
        var gameManager = controllerObject.AddComponent<GameManager>();
        gameManager.slider = achievement;
        gameManager.achievementImage = achievement;
        controllerObject.AddComponent<DataManager>();
        controllerObject.AddComponent<HeroManager>();
        var audio = controllerObject.AddComponent<AudioManager>();
        // Three separate sources: music on the first, hero and scene effects on the other two,
        // whose one-shot lists Game prints.
        audio.bgAudioSource = controllerObject.AddComponent<AudioSource>();
        audio.heroEffectAudioSource = controllerObject.AddComponent<AudioSource>();
        audio.sceneEffectAudioSource = controllerObject.AddComponent<AudioSource>();
        foreach (var clip in new[] { AudioSourceName.SmallJumpClip, AudioSourceName.BigJumpClip, AudioSourceName.Press, AudioSourceName.EndGameClip, AudioSourceName.FinalBg, AudioSourceName.AddGold })
            audio.clipList.Add(new AudioClip { name = clip });
        audio.BGMusicSwitchBG = new[] { switches[0], switches[1] };
        audio.EffectMusicSwitchBG = new[] { switches[2], switches[3] };
        var rankManager = controllerObject.AddComponent<RankManager>();
        for (int i = 0; i <= 4; i++) rankManager.levelImages.Add(Make("Level" + i, rank, active: false));
        for (int i = 1; i <= 3; i++) rankManager.starImages.Add(Make("Star" + i, rank, active: false));
        controllerObject.AddComponent<AddGoldAnimationControl>();
        // The ad button's only listener is AdsManager.ShowRewardedAd, bound as that component is
        // added.
        adButton.onClick.AddListener(controllerObject.AddComponent<AdsManager>().ShowRewardedAd);
        controllerObject.AddComponent<ShareManager>();
    }
}
