using UnityEngine;

/// <summary>
/// The player's character; the camera frames only those that are not dead.
/// </summary>
public class CCharacterController : MonoBehaviour
{
	public bool isDead;
}
