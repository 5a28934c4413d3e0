// Plays the engine's part for one scene on the stand-in from stubs/: builds the objects, sets their
// public fields as the inspector would, calls the lifecycle methods, runs frames and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;

GameObject sound = new GameObject("Sound");
FxManager fx = sound.AddComponent<FxManager>();
foreach (var field in typeof(FxManager).GetFields())
{
	if (field.FieldType == typeof(AudioSource)) field.SetValue(fx, sound.AddComponent<AudioSource>());
	if (field.FieldType == typeof(AudioClip)) field.SetValue(fx, new AudioClip { name = field.Name });
}
new GameObject("Intro").AddComponent<GameIntroManager>();

float[][] players = { new[] { 0f, 0f }, new[] { 8f, 3f }, new[] { -30f, 0f } };
for (int i = 0; i < players.Length; i++)
{
	GameObject player = new GameObject("Player" + (i + 1), "Player");
	player.transform.position = new Vector3(players[i][0], players[i][1], 0);
	player.AddComponent<CCharacterController>().isDead = i == 2;
	player.AddComponent<Collider>().bounds.size = new Vector3(1, 2, 1);
}
GameObject item = new GameObject("Item", "Item");
item.transform.position = new Vector3(4, 1, 0);
item.AddComponent<ItemPiece>();

GameObject cameraObject = new GameObject("Camera");
cameraObject.AddComponent<Camera>();
FollowCharacters follow = cameraObject.AddComponent<FollowCharacters>();
follow.followPlayers = true;
follow.horizontalPush = 0.5f;
follow.verticalPush = 0.5f;
follow.minimalDistance = -10;

// Every Awake before any Start, as the engine does.
Broadcast("Awake");
Broadcast("Start");
Console.WriteLine($"music: {fx.bgSource.clip.name}, playing: {fx.bgSource.isPlaying}");

Time.deltaTime = 0.02f;
for (int frame = 0; frame < 100; frame++)
{
	Broadcast("FixedUpdate");
	Broadcast("Update");
}

fx.soundFxJump();
fx.soundFxDie();
fx.soundFxCollectItem();
foreach (AudioSource source in new[] { fx.fxSource, fx.fxSource01, fx.fxSource02, fx.fxSource03, fx.fxSource04 }.Where(s => s.isPlaying))
	Console.WriteLine($"effect: {source.clip.name}, pitch {source.pitch:F3}, volume {source.volume}");
Console.WriteLine($"camera after 2 s: {cameraObject.transform.position}");
Console.WriteLine($"item turned {item.transform.rotation.eulerAngles.y:F1} degrees about Y");

static void Broadcast(string method)
{
	foreach (GameObject go in GameObject.scene.ToArray()) go.SendMessage(method);
}
