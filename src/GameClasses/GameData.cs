/*
 * Holds a shared constant, CountItemPiece, set to three.
 */
using UnityEngine;

namespace GameClasses
{
	public static class GameData
	{	
		public const int CountItemPiece = 3;
	}
	
}
