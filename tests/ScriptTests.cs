using System.Linq;
using UnityEngine;
using Xunit;

// FxManager.instance and the scene are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test. Without it,
	/// objects from earlier tests would stay in the scene and be found by tag, and a leftover
	/// instance would make the next hub destroy itself.
	/// </summary>
	public ScriptTests()
	{
		GameObject.scene.Clear();
		FxManager.instance = null;
	}

	// A sound hub as the inspector sets it up: seven sources and a clip named after each clip field.
	static FxManager NewFxManager()
	{
		GameObject go = new GameObject("Sound");
		FxManager fx = go.AddComponent<FxManager>();
		// Each source is a separate component on the same object, and each clip is its own object,
		// so tests can compare clips by reference with Assert.Same.
		foreach (var field in typeof(FxManager).GetFields())
		{
			if (field.FieldType == typeof(AudioSource)) field.SetValue(fx, go.AddComponent<AudioSource>());
			if (field.FieldType == typeof(AudioClip)) field.SetValue(fx, new AudioClip { name = field.Name });
		}
		// Nothing else runs the lifecycle here, so Awake is sent by hand; the first test depends
		// on it to register or remove the hub.
		go.SendMessage("Awake");
		return fx;
	}

	[Fact]
	public void FirstFxManagerIsTheInstanceAndASecondDestroysItself()
	{
		FxManager first = NewFxManager();
		// This Awake runs while instance already holds the first hub.
		FxManager second = NewFxManager();
		Assert.Same(first, FxManager.instance);
		Assert.Contains(first.gameObject, GameObject.scene);
		Assert.DoesNotContain(second.gameObject, GameObject.scene);
	}

	[Fact]
	public void MusicAndCountdownPlayAndStopOnTheirSources()
	{
		FxManager fx = NewFxManager();
		fx.soundBgIntroEnding();
		Assert.Same(fx.bg_introEnding, fx.bgSource.clip);
		fx.soundBgNormalFight();
		Assert.Same(fx.bg_fighting_normal, fx.bgSource.clip);
		fx.soundBgFastFight();
		Assert.Same(fx.bg_fighting_daemon, fx.bgSource.clip);
		Assert.True(fx.bgSource.isPlaying);
		fx.stopBgMusic();
		Assert.False(fx.bgSource.isPlaying);

		fx.soundBgPlayCountDown();
		Assert.Same(fx.fx_countdown, fx.bgSource_countdown.clip);
		Assert.True(fx.bgSource_countdown.isPlaying);
		fx.soundBgStopCountDown();
		Assert.False(fx.bgSource_countdown.isPlaying);
	}

	[Fact]
	public void EffectsTakeTheNextIdleSourceWithTheirVolumeAndARandomPitch()
	{
		FxManager fx = NewFxManager();
		AudioSource[] pool = { fx.fxSource, fx.fxSource01, fx.fxSource02, fx.fxSource03, fx.fxSource04 };
		fx.soundFxHitted();
		fx.soundFxDie();
		fx.soundFxCollectItem();
		fx.soundFxJump();
		fx.soundFxMakeRitual();

		// Volumes follow call order: hit 0.2, death 0.5, then 1 for the rest. The sources are
		// taken in the pool's order.
		Assert.Equal(new[] { 0.2f, 0.5f, 1f, 1f, 1f }, pool.Select(s => s.volume));
		Assert.Same(fx.fx_die_scream_04, fx.fxSource.clip);
		Assert.Contains(fx.fxSource01.clip, new[] { fx.fx_die_scream_05, fx.fx_die_scream_06 });
		Assert.Contains(fx.fxSource02.clip, new[] { fx.fx_powerup_04, fx.fx_potion });
		Assert.All(pool, s => Assert.InRange(s.pitch, fx.lowPitchRange, fx.hiPitchRange));

		// All five busy: fxSource is cut off and reused.
		fx.soundFxFall();
		Assert.Same(fx.fx_fall, fx.fxSource.clip);
		Assert.Equal(1f, fx.fxSource.volume);
	}

	[Fact]
	public void IntroStartsTheIntroMusic()
	{
		FxManager fx = NewFxManager();
		GameObject intro = new GameObject("Intro");
		intro.AddComponent<GameIntroManager>();
		intro.SendMessage("Start");
		Assert.Same(fx.bg_introEnding, fx.bgSource.clip);
		Assert.True(fx.bgSource.isPlaying);
	}

	[Fact]
	public void ItemWaitsThenTurnsAboutY()
	{
		GameObject item = new GameObject("Item", "Item");
		item.AddComponent<ItemPiece>();
		item.SendMessage("Start");
		Time.deltaTime = 0.2f;
		item.SendMessage("Update");
		Assert.Equal(0f, item.transform.rotation.eulerAngles.y);
		// Past 0.3 s it turns from that frame on: 60 degrees in two half-second frames.
		Time.deltaTime = 0.5f;
		item.SendMessage("Update");
		item.SendMessage("Update");
		Assert.Equal(60f, item.transform.rotation.eulerAngles.y, 3);
		// Only the Y angle changes.
		Assert.Equal(0f, item.transform.rotation.eulerAngles.x);
	}

	static GameObject NewPlayer(float x, float y, bool dead = false)
	{
		GameObject player = new GameObject("Player", "Player");
		player.transform.position = new Vector3(x, y, 0);
		player.AddComponent<CCharacterController>().isDead = dead;
		player.AddComponent<Collider>().bounds.size = new Vector3(1, 2, 1);
		return player;
	}

	static FollowCharacters NewCamera()
	{
		GameObject go = new GameObject("Camera");
		// The start is far from any expected position, so a passing assertion shows that
		// FixedUpdate moved the camera. With adjustmentSpeed 1, the tests expect the exact target
		// after one step.
		go.transform.position = new Vector3(100, 100, 100);
		go.AddComponent<Camera>();
		FollowCharacters follow = go.AddComponent<FollowCharacters>();
		follow.adjustmentSpeed = 1;
		follow.followPlayers = true;
		follow.horizontalPush = 0.5f;
		follow.minimalDistance = -10;
		go.SendMessage("Start");
		return follow;
	}

	/// <summary>
	/// Compares each axis to three decimal places, since float sums are not exact.
	/// </summary>
	static void AssertAt(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	[Fact]
	public void CameraFramesTheLivingPlayers()
	{
		NewPlayer(0, 0);
		NewPlayer(10, 0);
		NewPlayer(-50, 50, dead: true);
		FollowCharacters follow = NewCamera();
		// Here z is -15: minimalDistance -10 less width 10 times horizontalPush 0.5. The dead
		// player at (-50, 50) is left out.
		follow.gameObject.SendMessage("FixedUpdate");
		// Box from x 0 to 10, y 2 (raised by the height) down to -1 (lowered by half of it).
		AssertAt(new Vector3(5, 0.5f, -15), follow.transform.position);

		// A player above: the box runs from y 22 down to -1, so z = -10 - 23 * 0.5.
		NewPlayer(0, 20);
		follow.verticalPush = 0.5f;
		// Start is sent again after the new player and the vertical push, before the next
		// FixedUpdate.
		follow.gameObject.SendMessage("Start");
		follow.gameObject.SendMessage("FixedUpdate");
		AssertAt(new Vector3(5, 10.5f, -21.5f), follow.transform.position);
	}

	[Fact]
	public void ItemsWidenTheBoxOnlyWhenFollowed()
	{
		NewPlayer(0, 0);
		NewPlayer(10, 0);
		new GameObject("Item", "Item").transform.position = new Vector3(20, 11, 0);
		FollowCharacters follow = NewCamera();
		follow.gameObject.SendMessage("FixedUpdate");
		AssertAt(new Vector3(5, 0.5f, -15), follow.transform.position);
		follow.followItems = true;
		follow.gameObject.SendMessage("FixedUpdate");
		// The item at (20, 11) counts as a point, without the player height. Box x 0 to 20 gives
		// centre 10, y from 11 to -1 gives centre 5, and z = -10 - 20 * 0.5.
		AssertAt(new Vector3(10, 5, -20), follow.transform.position);
	}

	[Fact]
	public void ShakeMovesTheCameraOnlyWhileFramesRemainAfterTheDecrement()
	{
		NewPlayer(0, 0);
		FollowCharacters follow = NewCamera();
		follow.shakeFrames = 1;
		// One player at the origin gives a box of width 0, so the plain target is (0, 0.5, -10).
		// With 1 frame left, the decrement reaches 0 and no offset is added.
		follow.gameObject.SendMessage("FixedUpdate");
		AssertAt(new Vector3(0, 0.5f, -10), follow.transform.position);
		follow.shakeFrames = 2;
		follow.gameObject.SendMessage("FixedUpdate");
		Assert.Equal(1, follow.shakeFrames);
		Assert.NotEqual(0.5f, follow.transform.position.y);
	}
}
