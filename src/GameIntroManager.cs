using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the intro music as soon as this scene begins.
/// </summary>
public class GameIntroManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// This relies on an FxManager having already run Awake in this or an earlier scene.
		FxManager.instance.soundBgIntroEnding();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
