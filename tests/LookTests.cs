/*
 * Checks looks and sound. AnimationLoop and AnimationWakeUp drive Animation clips. AudioManager
 * applies muting rules, respects what the user turned off, and maps game events to clips. The
 * ball's look changes on death, respawn and skin change. BasketExplosion places and textures its
 * particles. Events and Audio set up the event and sound managers, Seen and Sounds return only
 * output printed since the last read, and frames step 0.02 s.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class LookTests : SceneTest {
    [Fact]
    public void AnimationLoop() {
        Animation anim = new GameObject("Spinner").AddComponent<Animation>();
        anim.AddClip(Clip(1), "spin");
        AnimationLoop loop = Add<AnimationLoop>(anim.gameObject, "anim", anim, "animName", "spin", "loopStartTime", 0.6f);
        Host.Load();
        loop.StartAnim();
        Host.Frame(2);
        // After two frames (0.04 s) the clip time has just started.
        Assert.InRange(anim["spin"].time, 0.01f, 0.1f);
        Host.Frame(50);
        // At 1.04 s the time is expected between 0.6 and 0.7, so play past the end of the 1 s clip
        // resumes from loopStartTime, not from 0.
        Assert.InRange(anim["spin"].time, 0.6f, 0.7f);
    }

    [Fact]
    public void WakeUpAnimations() {
        Animation anim = new GameObject("Door").AddComponent<Animation>();
        anim.AddClip(Clip(2), "open");
        AnimationWakeUp wakeUp = Add<AnimationWakeUp>(new GameObject("WakeUp"), "ObjectsToAnimate", new[] { anim });
        AnimationWakeUp once = Add<AnimationWakeUp>(new GameObject("Once"), "ObjectsToAnimate", new[] { anim });
        Host.Load();
        wakeUp.OnWakeUp();
        Assert.True(anim.isPlaying);
        // After waking its animations, the first component is expected to be gone from the scene's
        // AnimationWakeUp objects.
        Assert.DoesNotContain(wakeUp, Object.FindObjectsOfType(typeof(AnimationWakeUp)));

        anim.Stop();
        Seen();
        once.StartAnim();
        Host.Frame(10);
        once.StopAnim();
        Host.Frame(10);
        // While stopped for 0.2 s the clip time holds at 0.2, and the second start resumes from
        // there to 0.4 instead of restarting.
        Assert.Equal(0.2f, anim["open"].time, 3);
        once.StartAnim();
        Host.Frame(10);
        Assert.Equal(0.4f, anim["open"].time, 3);
        // Only one play line is printed across both starts.
        Assert.Equal("animation: open\n", Seen());
    }

    [Fact]
    public void SoundSettings() {
        Game<Boomerang>(PlayerType.Boomerang);
        game.userData.SoundOn = false;
        Host.Load();
        AudioSource music = Get<AudioSource>(audio, "backMusicSource");
        Assert.True(audio.IsMusicPlaying);
        // With SoundOn false, sound effects load at volume 0 while the music still plays.
        Assert.Equal(0, Get<AudioSource>(audio, "dieSound").volume);
        Assert.Equal(0, Get<AudioSource[]>(audio, "audioSources")[0].volume);

        audio.UnmuteAll();
        // UnmuteAll gives each source its own level back: 0.5 for the jump, 1 for the listed
        // sources.
        Assert.Equal(0.5f, Get<AudioSource>(audio, "jumpSound").volume);
        Assert.Equal(1, Get<AudioSource[]>(audio, "audioSources")[0].volume);
        audio.MuteAll();
        Assert.True(music.mute);
        Assert.False(audio.IsMusicPlaying);
        // MuteAll mutes and stops the music and silences effects such as the chain.
        Assert.Equal(0, Get<AudioSource>(audio, "chain").volume);
        audio.UnmuteMusic();
        music.volume = 0.5f;
        Assert.False(audio.IsMusicPlaying);
    }

    [Fact]
    public void UnmuteAllKeepsWhatTheUserTurnedOff() {
        Events();
        Audio();
        Host.Load();
        audio.IsMusicStopedByUser = true;
        audio.MuteAll();
        audio.UnmuteAll();
        // Music the user stopped stays muted through UnmuteAll, while effects come back.
        Assert.True(Get<AudioSource>(audio, "backMusicSource").mute);
        Assert.Equal(1, Get<AudioSource>(audio, "dieSound").volume);

        audio.IsMusicStopedByUser = false;
        audio.IsSoundStopedByUser = true;
        audio.MuteAll();
        audio.UnmuteAll();
        Assert.False(Get<AudioSource>(audio, "backMusicSource").mute);
        // The reverse case: effects the user stopped stay at 0, while the music is unmuted.
        Assert.Equal(0, Get<AudioSource>(audio, "dieSound").volume);
    }

    [Fact]
    public void GameSounds() {
        Events();
        Audio();
        List<AudioClip> debug = new List<AudioClip>();
        foreach (string name in new[] { "d0", "d1", "d2", "d3", "d4" })
            debug.Add(new AudioClip { name = name, length = 1 });
        Host.Set(audio, "debugSounds", new List<DebugSoundList> { new DebugSoundList { sounds = debug } });
        Host.Load();
        EventManager events = EventManager.Instance;
        events.SendOnPlayerDeath();
        events.SendPlayerCoinEvent(1);
        events.SendOnPlayerJumpEvent();
        events.SendOnChainHit();
        audio.PlayPerfectShot();
        audio.PlayButtonSound();
        audio.PlayNextStarPopupSound();
        audio.ChangeBackgroundMusic(1);
        // ChangeBackgroundMusic(1) is expected to print "music 2".
        Assert.Equal(new[] { "die", "coin", "jump", "chain", "perfect", "button", "star popup", "music 2" }, Sounds());
        audio.DebugChangeSounds("0");
        // Selecting list "0" plays each of its five clips in order.
        Assert.Equal(new[] { "d0", "d1", "d2", "d3", "d4" }, Sounds());
    }

    [Fact]
    public void TheChainSoundIsNotRestartedWhilePlaying() {
        Events();
        Audio();
        Host.Load();
        EventManager.Instance.SendOnChainHit();
        Host.Frame(10);
        EventManager.Instance.SendOnChainHit();
        // Sounds emptied the output, so the second hit at 0.2 s added nothing while the chain
        // played.
        Assert.Equal(new[] { "chain" }, Sounds());
        Host.Frame(20);
        EventManager.Instance.SendOnChainHit();
        // This second "chain" is new output: by 0.6 s the sound has finished, and the third hit
        // plays it again.
        Assert.Equal(new[] { "chain" }, Sounds());
    }

    [Fact]
    public void BallLook() {
        Ball();
        Host.Load();
        GameObject sprite = Get<GameObject>(ball, "ball");
        ParticleSystem fx = Get<ParticleSystem>(ball, "dieFx");
        TrailRenderer trail = Get<TrailRenderer>(ball, "trail");
        ball.PlayDeathAnimation();
        Assert.False(sprite.activeSelf);
        // Death swaps the sprite for the activated, playing death particles; ActivateVisualPlayer
        // swaps them back.
        Assert.True(fx.gameObject.activeSelf && fx.isPlaying);
        ball.ActivateVisualPlayer();
        Assert.True(sprite.activeSelf);
        Assert.False(fx.gameObject.activeSelf);

        Sprite look = new Sprite();
        Texture texture = new Texture();
        ball.ChangeSkin(look, texture, new Color(1, 0, 0, 1));
        Assert.Same(look, sprite.GetComponent<SpriteRenderer>().sprite);
        // The skin texture goes into the particle material's "_MainTex".
        Assert.Same(texture, fx.GetComponent<ParticleSystemRenderer>().material.GetTexture("_MainTex"));
        Assert.Equal(new Color(1, 0, 0, 1), trail.startColor);
        Assert.True(trail.gameObject.activeSelf);
        ball.ChangeSkin(look, texture, new Color(1, 0, 0, 0));
        // A colour with alpha 0 hides the trail instead of tinting it.
        Assert.False(trail.gameObject.activeSelf);

        sprite.SetActive(false);
        Seen();
        ball.PlayRespawnAnimation();
        Assert.True(sprite.activeSelf);
        // Respawn reactivates the hidden sprite and plays "RespawnBall".
        Assert.Equal("animation: RespawnBall\n", Seen());
    }

    [Fact]
    public void HoopExplosion() {
        Events();
        GameObject fx = new GameObject("Explosion");
        fx.SetActive(false);
        ParticleSystem particles = fx.AddComponent<ParticleSystem>();
        ParticleSystemRenderer renderer = fx.AddComponent<ParticleSystemRenderer>();
        Texture fallback = new Texture();
        Texture rim = new Texture();
        Add<BasketExplosion>(new GameObject("BasketExplosion"), "explodeParticle", particles, "particleRender", renderer, "defaultExplosionTex", fallback);
        Host.Load();
        EventManager.Instance.SendOnRimExplode(new Vector3(1, 2, 0), rim);
        Assert.Same(rim, renderer.material.GetTexture("_MainTex"));
        Assert.Equal(new Vector3(1, 2, 0), fx.transform.position);
        Assert.True(fx.activeSelf && particles.isPlaying);
        EventManager.Instance.SendOnRimExplode(new Vector3(1, 2, 0), null);
        // A null texture falls back to defaultExplosionTex, so the material is never left with the
        // previous rim texture.
        Assert.Same(fallback, renderer.material.GetTexture("_MainTex"));
    }
}
