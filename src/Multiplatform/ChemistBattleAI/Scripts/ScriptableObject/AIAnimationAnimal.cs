/*
 * AIAnimation subtype carrying an animal state and a link to the animation that follows it.
 */
using UnityEngine;
using ChemistBattleAI;

public class AIAnimationAnimal : AIAnimation
{
	public ANIMAL_ENUM.ANIMAL_STATE STATE;
	[Header("Sequence Animation")]
	public AIAnimationAnimal nextAnimation;
}
