/*
 * Boss body part driven by the parent enemy's battle AI. Each UPDATE matches the AI logic name to
 * a state and animation and flashes an overlay after hits. During Attack 2 it builds a polygon
 * collider on listed frames. Collider points are cached per frame index, so a frame's shape is
 * generated once and reused afterwards. Init must run before UPDATE, which is called by the owner
 * rather than by Unity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
public class DroseraNail : Enemy
{
	public EnemyData dataNail;
	
	public DroseraState state;

	public enum DroseraState
	{
		IDLE,
		ATTACK_1,
		ATTACK_2,
		ATTACK_3,
		ATTACK_4,
	}

	public SpriteRenderer render;

	[Header("Animations")]
	public AIAnimationBossNail animIdle;
	public AIAnimationBossNail animAttack1;
	public AIAnimationBossNail animAttack2;
	public AIAnimationBossNail animAttack3;
	public AIAnimationBossNail animAttack4;
	[Header("Show Collider")]
	public V2_Dict cacheV2Dict;
	public List<int> listIndexFrameShow_Attack_1;
	public List<int> listIndexFrameShow_Attack_2;
	public List<int> listIndexFrameShow_Attack_3;
	public List<int> listIndexFrameShow_Attack_4;

	float timeHit = 0.3f;
	AIAnimationBossNail currentAnimation;
	Enemy enemy;
	PlayerCharacter player;

	float currentTimeHit;
	string currentAILogicName;

	int currentFrameIndex;
	PolygonCollider2D currentPolygon;

	/// <summary>
	/// Empty override, so the base Awake body does not run for this part.
	/// </summary>
	protected override void Awake()
	{
	}

	public void Init(Enemy obj, Transform root)
	{
		transform.SetParent(obj.transform);
		data = dataNail;
		characterStatus.SetStatus(data.enemyStatus, data.enemyStatus, CharacterIDEnum.CharacterType.ENEMY);

		// -1 differs from any non-negative frame index, so the first frame seen counts as a
		// change.
		currentFrameIndex = -1;

		enemy = obj;
		RulesToKill = Instantiate(data.RulesToKill);
		RulesToKill.Init();

		player = PlayerCharacter.Instance;
		
		animIdle.Init(obj);
		animAttack1.Init(obj);
		animAttack2.Init(obj);
		animAttack3.Init(obj);
		animAttack4.Init(obj);

		state = DroseraState.IDLE;
		SetCurrentAnimation(animIdle);

	}

	void SetCurrentAnimation(AIAnimationBossNail anim)
	{
		// Stores the animation asset's name, while UPDATE compares it against the AI logic's name.
		currentAILogicName = anim.name;
		currentAnimation = anim;
	}

	public override void Hit(Vector3 currentPos = default(Vector3), Vector3 targetPos = default(Vector3))
	{
		if (IsHitted) return;
		characterOverlay.IsActive(true);
		currentTimeHit = timeHit;
		Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Monster_CorrectB, PlayerCharacter.Instance.gameObject);
	}

	public void UPDATE()
	{
		characterOverlay.UPDATE();
		if (currentTimeHit > 0)
		{
			currentTimeHit -= Time.deltaTime;
			if (currentTimeHit <= 0)
			{
				characterOverlay.IsActive(false);
			}
		}

		// The switch and the Run call below happen only on frames where the stored animation name
		// differs from the logic name; when they match, the animation is not run that frame.
		if (currentAILogicName != enemy.battleAI.CurrentAILogic.name)
		{
			if (enemy.battleAI.CurrentAILogic.name.Contains("Idle"))
			{
				state = DroseraState.IDLE;
				SetCurrentAnimation(animIdle);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack1"))
			{
				state = DroseraState.ATTACK_1;
				SetCurrentAnimation(animAttack1);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack2"))
			{
				state = DroseraState.ATTACK_2;
				SetCurrentAnimation(animAttack2);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack3"))
			{
				state = DroseraState.ATTACK_3;
				SetCurrentAnimation(animAttack3);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack4"))
			{
				state = DroseraState.ATTACK_4;
				SetCurrentAnimation(animAttack4);
			}

			currentAnimation.Run(render, enemy.IndexFrameAnimation);
		}

		switch (state)
		{
			case DroseraState.IDLE:
				
			break;

			case DroseraState.ATTACK_1:
				
			break;

			case DroseraState.ATTACK_2:
				// With no listed frames, UPDATE ends here.
				if (listIndexFrameShow_Attack_2 == null || listIndexFrameShow_Attack_2.Count == 0) return;

				// Work happens once per new frame index; repeated calls on the same frame leave
				// the collider as it is.
				if (currentFrameIndex != enemy.IndexFrameAnimation)
				{
					currentFrameIndex = enemy.IndexFrameAnimation;
					// Non-matching entries before the match disable the polygon, and the match
					// re-enables it and breaks. E.g. with the list {3, 5}, frame 5 disables then
					// enables, while frame 4 leaves it disabled.
					foreach (int indexFrame in listIndexFrameShow_Attack_2)
					{
						if (indexFrame == currentFrameIndex)
						{
							if (currentPolygon != null)
							{
								currentPolygon.enabled = true;
							}
							
							
							// The first visit to a frame replaces any polygon collider on this
							// object with a fresh one and caches its points under the frame index.
							if (!cacheV2Dict.ContainsKey(currentFrameIndex))
							{
								if (GetComponent<PolygonCollider2D>() != null)
								{
									Destroy(GetComponent<PolygonCollider2D>());
								}
								currentPolygon = gameObject.AddComponent<PolygonCollider2D>();

								
								Vectors2 listVC = new Vectors2(currentPolygon.points);

								cacheV2Dict.Add(currentFrameIndex, listVC);

								
							}
							else
							{	
								
								// Later visits copy the cached points onto the existing polygon
								// instead of adding a new component.
								Vectors2 listVC = new Vectors2();
								cacheV2Dict.TryGetValue(currentFrameIndex, out listVC);

								currentPolygon.points = listVC.Vector2List.ToArray();


							}
							break;
						}
						else
						{
							if (currentPolygon != null)
							{
								currentPolygon.enabled = false;
							}
						}
					}
				}	
				
			break;

			case DroseraState.ATTACK_3:
				
			break;

			case DroseraState.ATTACK_4:
				
			break;
		}
		
	}
}
