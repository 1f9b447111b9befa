/*
 * Builds scene objects for tests through the StandIn host and reads back what the game printed.
 * The constructor resets the host, clears PlayerPrefs and sends Console output into a private
 * writer, so Seen and Sounds return only text written since their last call. Add sets non-public
 * fields by name in name-value pairs; Game calls Events and Audio before it makes the player and
 * managers, and keeps each built component in a protected field. Record reads
 * EventManager.Instance when called, so handlers attach to the instance existing at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and empty PlayerPrefs; the builders set up objects as the
/// game's scene does, and Seen gives what the player saw or heard since it was last called.
/// </summary>
public abstract class SceneTest {
    /// <summary>
    /// Receives all Console output from construction on; Seen empties it after reading.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    protected readonly List<string> events = new List<string>();
    protected GameManager game;
    protected AudioManager audio;
    protected PlayerManager players;
    protected Ball ball;

    protected SceneTest() {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        // Each new test instance points Console at its own writer, replacing the previous test's.
        Console.SetOut(output);
    }

    protected string Seen() {
        string seen = output.ToString();
        // Clearing the builder makes the next Seen start from new text only.
        output.GetStringBuilder().Clear();
        return seen;
    }

    protected string[] Sounds() {
        // A line "sound: jump (x)" yields "jump", the text from index 7 up to " (", so every sound
        // line must contain " (".
        return Seen().Split('\n').Where(l => l.StartsWith("sound: ")).Select(l => l.Substring(7, l.IndexOf(" (") - 7)).ToArray();
    }

    /// <summary>
    /// Fields come as alternating name and value, so an even count is expected; each pair goes to
    /// Host.Set on the new component.
    /// </summary>
    protected static T Add<T>(GameObject owner, params object[] fields) where T : Component {
        T component = owner.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Host.Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    protected static T Get<T>(object target, string field) {
        // GetField with these flags looks only at fields declared on the runtime type itself, so
        // private fields declared on a base class are not found.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    protected static GameObject Child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        // Passing false keeps the child's local transform unchanged, so it sits at the parent's
        // position.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    protected static AudioSource Sound(GameObject owner, string clip) {
        // Every clip built here is 0.5 long, and its name is what Sounds reports.
        return Add<AudioSource>(owner, "clip", new AudioClip { name = clip, length = 0.5f });
    }

    protected static AnimationClip Clip(float length) {
        return new AnimationClip { length = length };
    }

    protected void Events() {
        Add<EventManager>(new GameObject("EventManager"));
    }

    /// <summary>
    /// Subscribes after load; each event raised is kept in events.
    /// </summary>
    protected void Record() {
        EventManager e = EventManager.Instance;
        e.onGameStarted += () => events.Add("started");
        e.onGameEnded += () => events.Add("ended");
        e.onUnderpass += () => events.Add("underpass");
        e.onThreePointLimit += canScore => events.Add("limit " + canScore);
        e.onPlayerPerfect += perfect => events.Add("perfect " + perfect);
        e.onPlayerCoin += coins => events.Add("coin " + coins);
        e.onRimExplode += (at, texture) => events.Add("explode " + texture.name);
    }

    protected AudioManager Audio() {
        GameObject owner = new GameObject("Audio");
        // Each sound field gets its own AudioSource on the one object, plus a separate source for
        // background music.
        return audio = Add<AudioManager>(owner, "backMusic", new List<AudioClip> { new AudioClip { name = "music" }, new AudioClip { name = "music 2" } },
            "backMusicSource", owner.AddComponent<AudioSource>(), "dieSound", Sound(owner, "die"), "starSound", Sound(owner, "coin"),
            "jumpSound", Sound(owner, "jump"), "buttonSound", Sound(owner, "button"), "perfectShot", Sound(owner, "perfect"),
            "chain", Sound(owner, "chain"), "starPopup", Sound(owner, "star popup"), "jumpSoundVolume", 0.5f, "audioSources", new[] { Sound(owner, "other") });
    }

    protected Ball Ball() {
        GameObject visual = new GameObject("Ball");
        GameObject sprite = Child(visual, "Sprite");
        GameObject fx = Child(visual, "DieFx");
        Animation anim = visual.AddComponent<Animation>();
        anim.AddClip(Clip(0.5f), "RespawnBall");
        return ball = Add<Ball>(visual, "ball", sprite, "ballRenderer", sprite.AddComponent<SpriteRenderer>(), "dieFx", fx.AddComponent<ParticleSystem>(),
            "dieFxRenderer", fx.AddComponent<ParticleSystemRenderer>(), "anim", anim, "trail", Child(visual, "Trail").AddComponent<TrailRenderer>());
    }

    /// <summary>
    /// The game as the scene joins it: events, GameManager with its AudioManager and PlayerManager,
    /// and one player of type T at the origin, wearing a Ball.
    /// </summary>
    protected T Game<T>(PlayerType gameplay) where T : BasePlayer {
        Events();
        Audio();
        GameObject body = new GameObject("Player") { tag = "ball" };
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>();
        T player = Add<T>(body, "pushForce", 5f, "ingameGravityScale", 1f);
        PlayerSkin skin = new PlayerSkin { blueExplosionTexture = new Texture { name = "blue" }, rimExplosionTexture = new Texture { name = "rim" } };
        GameObject managers = new GameObject("GameManager");
        // The PlayerManager field is named after the type with its first letter lowered, so a type
        // named FooPlayer sets the field fooPlayer.
        string field = char.ToLower(typeof(T).Name[0]) + typeof(T).Name.Substring(1);
        // Ball() also stores the visual in the ball field.
        players = Add<PlayerManager>(managers, field, player, "visual", Ball(), "playerSkins", new[] { skin });
        // audio must already hold the manager from Audio() above, or GameManager gets null.
        game = Add<GameManager>(managers, "audioManager", audio, "playerManager", players, "currentLevel", new Level { currentGameplay = gameplay });
        return player;
    }

    /// <summary>
    /// A hoop on the y axis with its trigger and one animated net.
    /// </summary>
    protected BasketScript Hoop(float y) {
        GameObject hoop = new GameObject("Hoop");
        hoop.transform.position = new Vector3(0, y, 0);
        Animation net = Child(hoop, "Net").AddComponent<Animation>();
        net.AddClip(Clip(0.2f), "net");
        // The trigger is 2 wide and 0.5 high, centred on the hoop's position.
        BoxCollider2D trigger = Add<BoxCollider2D>(hoop, "isTrigger", true, "size", new Vector2(2, 0.5f));
        return Add<BasketScript>(hoop, "collider", trigger, "ObjectsToAnimate", new[] { net });
    }

    /// <summary>
    /// An About Us page with the first clips of show, hide and idle, its container off.
    /// </summary>
    protected AboutUsPage Page(int clips) {
        GameObject owner = new GameObject("Page");
        Animation panel = owner.AddComponent<Animation>();
        // Take caps the list: 2 gives show and hide, 0 gives none, anything above 3 still gives
        // all three.
        foreach (string clip in new[] { "show", "hide", "idle" }.Take(clips))
            panel.AddClip(Clip(0.5f), clip);
        GameObject container = Child(owner, "Container");
        container.SetActive(false);
        return Add<AboutUsPage>(owner, "panelAnimation", panel, "container", container);
    }
}
