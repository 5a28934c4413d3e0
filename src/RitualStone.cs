using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty marker component with no behaviour of its own.
/// </summary>
public class RitualStone : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}	
	
	// Update is called once per frame
	void Update () 
	{		
	}
}
