/*
 * Declares an empty spell class with a constructor that does nothing.
 */
using UnityEngine;

// SPELL 
namespace GameClasses
{
	public class CharacterSpell
	{
		
		public CharacterSpell ()
		{

		}
	}
	
}
