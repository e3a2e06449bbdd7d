/*
 * Enums listing dating spots, event parts and event state actions.
 */
using UnityEngine;

namespace ChemistEventEnum 
{
	public enum DatingSpot
	{
		Tavern,
		Park,
		Cliff,
		Beach,
		Bath,
	}

	public enum EventPart
	{
		Introduction,
		FP,
	}

	public enum EventStateAct
	{
		/// <summary>
		/// NONE has value zero, so it is the default for an unset EventStateAct.
		/// </summary>
		NONE,	
		IDLE,
		MOVE,
		SIT,
		FADE_IN,
		FADE_OUT,
		REVERSE,
		BATH,
		INTERACT_WITH_OBJECT,
	}
}
