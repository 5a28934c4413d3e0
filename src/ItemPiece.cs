/*
 * A pickup piece that waits ACTIVATE_TIME (0.30 s) in the start state, then turns about the Y axis
 * at 60 degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPiece : MonoBehaviour 
{
	public int type = 1;

	float rotation = 0;

	public bool isAvailable;

	public int mState = 0;

	private float timer = 0;
	private static int STATE_START = 0;
	private static int STATE_ACTIVE = 1;

	private static float ACTIVATE_TIME = 0.30f;

	// Use this for initialization
	void Start () 
	{
		isAvailable = true;
	}	
	
	// Update is called once per frame
	void Update () 
	{
		this.timer += Time.deltaTime;
		
		if(this.mState == STATE_START)
		{
			if(this.timer >= ACTIVATE_TIME)
			{
				setState(STATE_ACTIVE);
			}
		}
		
		if(this.mState == STATE_ACTIVE)
		{
			rotation += 60 * Time.deltaTime;
			transform.rotation = Quaternion.Euler(new Vector3(0,rotation,0));
		}		
	}

	/// <summary>
	/// Resets the timer, so each state counts time from when it was entered.
	/// </summary>
	public void setState(int aState)
	{
		timer = 0;
		mState = aState;	
	}


}
