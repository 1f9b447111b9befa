/*
 * Plays whole games on the scene Game<T> builds for a PlayerType, which fills game, players, audio
 * and ball and returns the player. The tests check the start, death and game over, scoring as the
 * falling player passes a hoop from Hoop, the ball's look moving between players, and each player
 * type's response to taps. Record starts collecting event names such as "started" or "coin 2" into
 * events. Seen and Sounds return only output printed since the last read. Frames step 0.02 s.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest {
    [Fact]
    public void GameStart() {
        Boomerang player = Game<Boomerang>(PlayerType.Boomerang);
        // MusicOn is changed before Load, so the music source is expected muted from the start.
        game.userData.MusicOn = false;
        Host.Load();
        Host.Frame(10);
        Assert.True(Get<AudioSource>(audio, "backMusicSource").mute);
        Assert.Equal(0.5f, Get<AudioSource>(audio, "jumpSound").volume);
        Assert.Same(player, players.currentPlayer);
        Assert.Same(player.transform, ball.transform.parent);
        // Without StartGame, 10 frames leave the player at y 0, unlike PlayAndGameOver, where the
        // player falls once the game starts.
        Assert.Equal(0f, player.transform.position.y);
        Assert.False(PlayerManager.isPlayerDead);
    }

    [Fact]
    public void PlayAndGameOver() {
        Boomerang player = Game<Boomerang>(PlayerType.Boomerang);
        Host.Load();
        Record();
        game.StartGame();
        Host.Frame(10);
        Assert.True(player.transform.position.y < 0);
        EventManager.Instance.SendOnPlayerDeath();
        // The player death is expected to end the game.
        Assert.Equal(new[] { "started", "ended" }, events);
    }

    [Fact]
    public void VisualAttachAndDetach() {
        Boomerang boomerang = Game<Boomerang>(PlayerType.Boomerang);
        boomerang.transform.position = new Vector3(1, 2, 0);
        ball.transform.position = new Vector3(5, 5, 0);
        GameObject other = new GameObject("Default");
        other.AddComponent<Rigidbody2D>();
        DefaultPlayer player = Add<DefaultPlayer>(other);
        Host.Set(players, "defaultPlayer", player);
        Host.Load();
        Assert.Same(boomerang.transform, ball.transform.parent);
        // On load the ball's look is parented to the boomerang and moved from (5, 5) to its
        // position; the other player stays inactive.
        Assert.Equal(new Vector3(1, 2, 0), ball.transform.position);
        Assert.False(other.activeSelf);

        game.currentLevel.currentGameplay = PlayerType.ThreePointLimit;
        // Switching the gameplay and setting up again moves the ball to the default player and
        // deactivates the boomerang.
        players.SetUpCurrentPlayer();
        Assert.Same(player.transform, ball.transform.parent);
        Assert.False(boomerang.gameObject.activeSelf);
        player.DetachVisual();
        Assert.Null(ball.transform.parent);
    }

    [Fact]
    public void ScoringAHoop() {
        Game<Boomerang>(PlayerType.Boomerang);
        BasketScript hoop = Hoop(-2);
        Host.Load();
        Record();
        // Coin events carry the multiplier, so "coin 2" here against "coin 1" in the other scoring
        // tests.
        players.coinMultiplier = 2;
        game.StartGame();
        // In 1.2 s under gravity the player falls about 7 units, well past the hoop at y -2. With
        // no rim touch, the pass is perfect, pays coins, explodes, vibrates and deactivates the
        // hoop.
        Host.Frame(60);
        Assert.Equal(new[] { "started", "perfect True", "coin 2", "explode blue" }, events);
        Assert.Contains("vibrate", Seen());
        Assert.False(hoop.gameObject.activeSelf);
    }

    [Fact]
    public void RimTouchSpoilsPerfectUntilTheBallIsMoreThanTwoUnitsAway() {
        Game<Boomerang>(PlayerType.Boomerang);
        BasketScript hoop = Hoop(-5);
        GameObject touching = new GameObject("Touching");
        Host.Load();
        Record();
        hoop.OnRimTouch(touching);
        // At exactly 2 units from the hoop, the earlier rim touch still spoils the perfect pass;
        // at 2.5 it no longer does. The frame between lets the hoop see the new distance.
        touching.transform.position = new Vector3(2, -5, 0);
        Host.Frame();
        hoop.Pass();
        // Pass leaves the hoop inactive, so it is switched back on before the second pass.
        hoop.gameObject.SetActive(true);
        touching.transform.position = new Vector3(2.5f, -5, 0);
        Host.Frame();
        hoop.Pass();
        Assert.Equal(new[] { "perfect False", "perfect True" }, events.FindAll(e => e.StartsWith("perfect")));
    }

    [Fact]
    public void ThreePointLimitScoresOnlyWithCanScore() {
        DefaultPlayer player = Game<DefaultPlayer>(PlayerType.ThreePointLimit);
        BasketScript hoop = Hoop(-2);
        Host.Load();
        Record();
        game.StartGame();
        Host.Frame(60);
        // Without canScore, falling through the hoop gives only "underpass" and leaves the hoop
        // active.
        Assert.Equal(new[] { "started", "underpass" }, events);
        Assert.True(hoop.gameObject.activeSelf);

        EventManager.Instance.SendOnThreePointLimit(true);
        // After the limit event, the player is put back above the hoop at rest so that it falls
        // through again.
        player.transform.position = new Vector3(0, 0, 0);
        player.rb.velocity = Vector2.zero;
        Host.Frame(60);
        // The "limit False" before the scoring events shows that canScore is cleared as the pass
        // scores.
        Assert.Equal(new[] { "started", "underpass", "limit True", "limit False", "perfect True", "coin 1", "explode blue" }, events);
        Assert.False(player.canScore);
    }

    [Fact]
    public void PassTakesFlappysPerfectTheRimTextureAndVibratesOnlyWhenAllowed() {
        FlappyPlayer player = Game<FlappyPlayer>(PlayerType.FlappyPlayer);
        BasketScript hoop = Hoop(-5);
        Host.Set(hoop, "explosionMat", new Texture());
        game.CanVibrate = false;
        Host.Load();
        Record();
        player.isPerfect = false;
        // Flappy's isPerfect decides the "perfect" flag. With explosionMat set, the explosion uses
        // "rim" instead of "blue", and CanVibrate false suppresses the vibrate line.
        hoop.Pass();
        Assert.Equal(new[] { "perfect False", "coin 1", "explode rim" }, events);
        Assert.DoesNotContain("vibrate", Seen());
    }

    [Fact]
    public void BoomerangPlayer() {
        Boomerang player = Game<Boomerang>(PlayerType.Boomerang);
        Host.Load();
        game.StartGame();
        Host.Frame(30);
        Seen();
        Host.Touch();
        Host.Frame();
        // After falling for 0.6 s, a tap is expected to leave the vertical speed at exactly 5,
        // whatever it was before.
        Assert.Equal(5f, player.rb.velocity.y);
        Assert.Equal(new[] { "jump" }, Sounds());

        EventManager.Instance.SendOnFinishLevel();
        Assert.Equal(Vector2.zero, player.rb.velocity);
        // Finishing the level stops the boomerang and turns off gravity; later taps play no sound.
        Assert.Equal(0, player.rb.gravityScale);
        Host.Touch();
        Host.Frame();
        Assert.Empty(Sounds());

        player.ActivatePlayer();
        Assert.Equal(1, player.rb.gravityScale);
        Assert.False(PlayerManager.isPlayerDead);
        EventManager.Instance.SendOnPlayerDeath();
        Assert.True(PlayerManager.isPlayerDead);
        // Death hides the ball's sprite object.
        Assert.False(Get<GameObject>(ball, "ball").activeSelf);
        player.DeactivatePlayer();
        Assert.False(player.gameObject.activeSelf);
    }

    [Fact]
    public void BoomerangCapsVelocityAndEachTapTogglesTheSpin() {
        Boomerang player = Game<Boomerang>(PlayerType.Boomerang);
        player.rotateSpeed = 100;
        Host.Load();
        player.rb.velocity = new Vector2(30, 0);
        Host.Frame();
        // A speed of 30 is capped to 20 within one frame, and spin at 100 degrees a second turns 2
        // degrees a frame.
        Assert.Equal(20f, player.rb.velocity.x, 3);
        Assert.Equal(2f, player.rb.rotation, 3);
        Host.Touch();
        Host.Frame(2);
        // Each tap followed by two frames adds only 2 degrees. This fits each tap switching the
        // spin off or on, with the tap's frame still turning by the old setting: 2, then 4, then
        // 6.
        Assert.Equal(4f, player.rb.rotation, 3);
        Host.Touch();
        Host.Frame(2);
        Assert.Equal(6f, player.rb.rotation, 3);
    }

    [Fact]
    public void DefaultAndFlappyPlayers() {
        FlappyPlayer player = Game<FlappyPlayer>(PlayerType.FlappyPlayer);
        Host.Load();
        // Flappy starts perfect after load.
        Assert.True(player.isPerfect);
        game.StartGame();
        Host.Frame(20);
        Host.Touch();
        Host.Frame();
        Assert.Equal(5f, player.rb.velocity.y);
        EventManager.Instance.SendOnThreePointLimit(true);
        Assert.True(player.canScore);
        EventManager.Instance.SendOnPlayerDeath();
        Assert.Equal(Vector2.zero, player.rb.velocity);
        Assert.True(PlayerManager.isPlayerDead);
        Seen();
        Host.Touch();
        Host.Frame();
        // A dead player ignores taps: no jump sound.
        Assert.Empty(Sounds());
    }
}
