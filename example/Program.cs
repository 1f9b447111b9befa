// The start command: builds the example scene as a scene file would (objects, their scripts and
// inspector values; art and sounds are blank named placeholders), loads it on the stand-in engine
// and plays a short session through the calls that the engine makes on a click or a touch.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

static class Program {
    /// <summary>
    /// Each pair of extra arguments is a field name, then its value, set through Host.Set, which
    /// also reaches private and inherited fields. An unknown name throws MissingFieldException, and
    /// an odd count throws IndexOutOfRangeException at the last name. For example,
    /// Add&lt;Boomerang&gt;(player, "pushForce", 8f) adds the script and sets pushForce to 8.
    /// </summary>
    static T Add<T>(GameObject owner, params object[] fields) where T : Component {
        T component = owner.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Host.Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    static GameObject Child(string name, GameObject parent) {
        GameObject child = new GameObject(name);
        // With worldPositionStays false, the child keeps a zero local position, so it sits at the
        // parent's world position and moves with it.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static int Main() {
        // Load sends Awake to every component before any Start, so EventManager.Instance is
        // already set when GameManager.Start subscribes to it.
        Add<EventManager>(new GameObject("EventManager"));

        GameObject managers = new GameObject("GameManager");
        // Each call adds a new AudioSource on the managers object, holding a 0.4 s clip named
        // after the argument.
        Func<string, AudioSource> sound = clip => Add<AudioSource>(managers, "clip", new AudioClip { name = clip, length = 0.4f });
        AudioManager audio = Add<AudioManager>(managers, "backMusic", new List<AudioClip> { new AudioClip { name = "music", length = 60 } },
            "backMusicSource", managers.AddComponent<AudioSource>(), "dieSound", sound("die"), "starSound", sound("coin"),
            "jumpSound", sound("jump"), "buttonSound", sound("button"), "perfectShot", sound("perfect"), "chain", sound("chain"),
            "starPopup", sound("star popup"), "jumpSoundVolume", 0.5f);

        GameObject player = new GameObject("Boomerang") { tag = "ball" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        Boomerang boomerang = Add<Boomerang>(player, "pushForce", 8f, "rotateSpeed", 360f, "ingameGravityScale", 1f);
        GameObject visual = new GameObject("Ball");
        Ball ball = Add<Ball>(visual, "ball", Child("BallSprite", visual), "dieFx", Child("DieFx", visual).AddComponent<ParticleSystem>());
        PlayerSkin skin = new PlayerSkin { blueExplosionTexture = new Texture { name = "blue explosion" }, rimExplosionTexture = new Texture { name = "rim explosion" } };
        // defaultPlayer and flappyPlayer stay null. The level's Boomerang gameplay picks index 2
        // of SetUpCurrentPlayer's array, the boomerang, and that method skips null players when it
        // deactivates the rest.
        PlayerManager players = Add<PlayerManager>(managers, "boomerang", boomerang, "visual", ball, "playerSkins", new[] { skin });
        Add<GameManager>(managers, "audioManager", audio, "playerManager", players, "currentLevel", new Level { currentGameplay = PlayerType.Boomerang });

        GameObject aboutUs = new GameObject("AboutUsPage");
        Animation panel = aboutUs.AddComponent<Animation>();
        panel.AddClip(new AnimationClip { length = 0.5f }, "show");
        panel.AddClip(new AnimationClip { length = 0.5f }, "hide");
        panel.AddClip(new AnimationClip { length = 2f }, "idle");
        GameObject container = Child("Container", aboutUs);
        container.SetActive(false);
        AboutUsPage page = Add<AboutUsPage>(aboutUs, "panelAnimation", panel, "container", container,
            "newsletterLink", "https://example.com/newsletter", "checkGamesLink", "https://example.com/games", "feedbackLink", "https://example.com/feedback");
        // Slots follow UIIndex, so the page sits at AboutUs, index 2. currentPageIndex starts at
        // MainMenu, index 0, which is null, so ShowPage shows the page at once without waiting on
        // a Hide.
        Add<UIManager>(new GameObject("UIManager"), "pages", new AbstractMenuPage[] { null, null, page, null });

        Add<AdsManager>(new GameObject("AdsManager"), "androidInterstitialId", "interstitial-unit", "androidRewardedId", "rewarded-unit",
            "showInterstitialDeath", 3, "UnityID_Android", "1000000", "UnityZoneID", "rewardedVideo");

        GameObject hoop = new GameObject("Hoop");
        hoop.transform.position = new Vector3(0, -6, 0);
        Animation net = Child("Net", hoop).AddComponent<Animation>();
        net.AddClip(new AnimationClip { length = 0.3f }, "net swing");
        Add<BasketScript>(hoop, "collider", Add<BoxCollider2D>(hoop, "isTrigger", true, "size", new Vector2(2, 0.5f)), "ObjectsToAnimate", new[] { net });
        GameObject particles = new GameObject("RimExplosion");
        particles.SetActive(false);
        Add<BasketExplosion>(new GameObject("BasketExplosion"), "explodeParticle", particles.AddComponent<ParticleSystem>(),
            "particleRender", particles.AddComponent<ParticleSystemRenderer>(), "defaultExplosionTex", new Texture { name = "explosion" });

        Console.WriteLine("step: load the scene");
        // Sends Awake and then Start; in Start, GameManager makes the boomerang the current player
        // and leaves it idle.
        Host.Load();
        Console.WriteLine("step: open About Us");
        UIManager.Instance.ShowPage((int)UIIndex.AboutUs);
        // Fifty frames of 1/50 s each give the page one second.
        Host.Frame(50);
        Console.WriteLine("step: press Instagram");
        page.OnInstagramBtn();
        Console.WriteLine("step: press Newsletter");
        page.OnNewsletterButton();
        Console.WriteLine("step: press Home");
        page.HomeButton();
        Host.Frame(50);
        Console.WriteLine("step: press Play, then tap three times");
        // Calls ExitIdleState on the boomerang, then raises onGameStarted.
        GameManager.Instance.StartGame();
        for (int i = 0; i < 3; i++) {
            // A queued touch begins in the next frame, so each tap is followed by 15 frames, 0.3
            // s, before the next one.
            Host.Touch();
            Host.Frame(15);
        }
        // Invariant formatting keeps a dot as the decimal separator whatever the machine's
        // culture.
        Console.WriteLine(FormattableString.Invariant($"step: the ball is at height {player.transform.position.y:0.##}"));
        // Runs until something deactivates the hoop or the ball falls below y = -20, fourteen
        // units under the hoop at -6, so the loop also ends when the ball misses.
        while (hoop.activeSelf && player.transform.position.y > -20)
            Host.Frame();
        Console.WriteLine(hoop.activeSelf ? "step: the ball missed the hoop" : "step: the ball dropped through the hoop");
        // Exit code 0 when the hoop was deactivated, 1 when it is still active.
        return hoop.activeSelf ? 1 : 0;
    }
}
