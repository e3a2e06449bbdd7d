/*
 * Boss body part that mirrors the parent enemy's battle AI. Each UPDATE reads the AI's current
 * logic, maps the logic name to a state and animation, and then runs per-state motion. Attack 1
 * lifts the sprite and shrinks the shadow along curves, chases the player, returns to its base
 * offset, and enables the collider from a set frame. Attack 2 moves the sprite's depth on listed
 * frames, and hits flash an overlay for a fixed time. Init must run before UPDATE, which is not a
 * Unity message, so its caller sets the tick.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
public class CyclopsNail : Enemy
{
	public EnemyData dataNail;
	
	public CyclopsState state;

	public enum CyclopsState
	{
		IDLE,
		ATTACK_1,
		ATTACK_2,
		ATTACK_3,
		ATTACK_4_UP,
		ATTACK_4_DOWN,
		CHARGEATTACK2,
	}

	public SpriteRenderer render;

	public Vector3 offsetPositionBase;
	public CircleCollider2D colliderAttack;
	
	[Header("Animations")]
	public AIAnimationBossNail animIdle;
	public AIAnimationBossNail animAttack1;
	public AIAnimationBossNail animAttack2;
	public AIAnimationBossNail animAttack3;
	public AIAnimationBossNail animAttack4Up;
	public AIAnimationBossNail animAttack4Down;
	public AIAnimationBossNail animChargeAttack2;
	
	[Header("Attack 1 Settings")]
	public int atk1ShowCollider;
	public Vector3 atk1TargetJump;
	public Vector3 atk1TargetScaleShadow;
	public AnimationCurve atk1JumpSpriteCurve;
	public AnimationCurve atk1MoveCurve;
	public AnimationCurve atk1MoveToBaseCurve;
	public AnimationCurve atk1ShadowCurve;
	/// <summary>
	/// Seconds spent returning to base during Attack 1; reset on each animation change.
	/// </summary>
	float t1;

	[Header("Attack 2 Settings")]
	public float atk2BackLayer = -4;
	/// <summary>
	/// The inspector value is replaced in Init by the sprite's starting local z, which is used on
	/// every Attack 2 frame not in atk2BackLayerList.
	/// </summary>
	public float atk2FrontLayer = -10;
	public List<int> atk2BackLayerList;
	/// <summary>
	/// Seconds the hit overlay stays visible after Hit.
	/// </summary>
	float timeHit = 0.3f;
	AIAnimationBossNail currentAnimation;
	Enemy enemy;
	PlayerCharacter player;

	Vector3 defaultPosition;
	Vector3 targetPosition;
	Vector3 defaultScaleShadow;
	Vector3 targetScaleShadow;
	float currentTimeHit;
	float t;
	/// <summary>
	/// Animation name of the AI logic last applied; compared in each UPDATE to detect a logic
	/// change.
	/// </summary>
	string currentAILogicName;
	protected override void Awake()
	{

		stateMove = GlobalEnum.StateMove.MOVE;
		energySpeed = 100;
		colliderEnemy = GetComponent<CircleCollider2D>();
		int layerMC;
		layerMC = LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER);

		int layerHL;
		layerHL = LayerMask.NameToLayer(StaticText.LAYER_HEIGHT_MODIFIER);

		int layerHelper;
		layerHelper = LayerMask.NameToLayer(StaticText.LAYER_HELPER);

		int layerHelperTarget;
		layerHelperTarget = LayerMask.NameToLayer(StaticText.LAYER_HELPER_TARGET);

		int layerEnemyAttack;
		layerEnemyAttack = LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK);

		int layerProjectile;
		layerProjectile = LayerMask.NameToLayer(StaticText.LAYER_PROJECTILE);

		int layerExplosion;
		layerExplosion = LayerMask.NameToLayer(StaticText.LAYER_EXPLOSION);

		int layerArea;
		layerArea = LayerMask.NameToLayer(StaticText.LAYER_AREA);

		int layerEnemy;
		layerEnemy = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);

		int layerResources;
		layerResources = LayerMask.NameToLayer(StaticText.LAYER_RESOURCES);

		// Raycasts ignore these ten layers: each excluded layer sets one bit, and the inversion
		// leaves all other layers in the mask.
		rayLayerMask = ~((1 << layerMC) | (1 << layerHL) | (1 << layerHelper) | (1 << layerHelperTarget) | (1 << layerEnemyAttack) | (1 << layerProjectile) | (1 << layerExplosion) | (1 << layerArea) | (1 << layerEnemy) | (1 << layerResources));

		raycastCharacterCircle = GetComponent<RaycastCharacterCircle>();


	}

	public void Init(Enemy obj, Transform root)
	{
		transform.SetParent(obj.transform);
		// Replaces the base data with this part's own data, so status, speed and kill rules come
		// from dataNail.
		data = dataNail;
		characterStatus.SetStatus(data.enemyStatus, data.enemyStatus, CharacterIDEnum.CharacterType.ENEMY);

		moveSpeed = characterStatus.GetStatus.Speed;
		enemy = obj;
		// Instantiate clones the rules asset, so the state set by Init lives on this part's copy.
		RulesToKill = Instantiate(data.RulesToKill);
		RulesToKill.Init();

		player = PlayerCharacter.Instance;
		
		animIdle.Init(obj);
		animAttack1.Init(obj);
		animChargeAttack2.Init(obj);
		animAttack2.Init(obj);
		animAttack3.Init(obj);
		animAttack4Up.Init(obj);
		animAttack4Down.Init(obj);

		state = CyclopsState.IDLE;
		// An empty name makes the first UPDATE see a mismatch with any non-empty AI animation name
		// and apply the mapping.
		SetCurrentAnimation(animIdle, "");

		// Since the parent is obj, the part sits at offsetPositionBase relative to it; Attack 1
		// returns here.
		this.transform.localPosition = Vector3.zero + offsetPositionBase;
		// Resting sprite offset and shadow scale, the start points of the Attack 1 lerps.
		defaultPosition = new Vector3(render.transform.localPosition.x, render.transform.localPosition.y, render.transform.localPosition.z);
		defaultScaleShadow = shadow.localScale;

		atk2FrontLayer = render.transform.localPosition.z;
	}

	void SetCurrentAnimation(AIAnimationBossNail anim, string baseLogicName)
	{
		// Timers reset so every new animation's curves start from zero.
		t = 0;
		t1 = 0;
		currentAILogicName = baseLogicName;
		currentAnimation = anim;

		// Reads state, so callers must set state before calling; only Attack 1 needs jump and
		// shadow targets.
		switch (state)
		{   
			case CyclopsState.ATTACK_1:
				targetPosition = defaultPosition + atk1TargetJump;
				targetScaleShadow = atk1TargetScaleShadow;
			break;
		}
	}

	public override void Hit(Vector3 currentPos = default(Vector3), Vector3 targetPos = default(Vector3))
	{
		// Ignored while already hit; otherwise shows the overlay and restarts the 0.3 second
		// timer.
		if (IsHitted) return;
		characterOverlay.IsActive(true);
		currentTimeHit = timeHit;
		Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Monster_CorrectB, PlayerCharacter.Instance.gameObject);
	}

	public void UPDATE()
	{
		characterOverlay.UPDATE();
		// Counts the hit timer down and hides the overlay on the frame it reaches zero or below.
		if (currentTimeHit > 0)
		{
			currentTimeHit -= Time.deltaTime;
			if (currentTimeHit <= 0)
			{
				characterOverlay.IsActive(false);
			}
		}

		// A change is detected by animation name, so two logics sharing an animation name do not
		// trigger a switch. An unmatched logic name leaves the state and stored name unchanged, so
		// the check repeats every frame.
		if (currentAILogicName != enemy.battleAI.CurrentAILogic.GetAnimation.name)
		{
			if (enemy.battleAI.CurrentAILogic.name.Contains("Idle"))
			{
				state = CyclopsState.IDLE;
				SetCurrentAnimation(animIdle, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack1"))
			{
				state = CyclopsState.ATTACK_1;
				SetCurrentAnimation(animAttack1, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("ChargeAttack2"))
			{
				state = CyclopsState.CHARGEATTACK2;
				SetCurrentAnimation(animChargeAttack2, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack2"))
			{
				state = CyclopsState.ATTACK_2;
				SetCurrentAnimation(animAttack2, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack3"))
			{
				state = CyclopsState.ATTACK_3;
				SetCurrentAnimation(animAttack3, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack4Up"))
			{
				state = CyclopsState.ATTACK_4_UP;
				SetCurrentAnimation(animAttack4Up, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
			else if (enemy.battleAI.CurrentAILogic.name.Contains("Attack4Down"))
			{
				state = CyclopsState.ATTACK_4_DOWN;
				SetCurrentAnimation(animAttack4Down, enemy.battleAI.CurrentAILogic.GetAnimation.name);
			}
		}

		// The animation advances from the enemy's shared frame index on every call, whatever the
		// state.
		currentAnimation.Run(render, enemy.IndexFrameAnimation);
		switch (state)
		{
			case CyclopsState.ATTACK_1:
				t += Time.deltaTime;
				// Normalised time t/duration feeds each curve; e.g. t 0.5 in a 2 second animation
				// evaluates the curve at 0.25.
				render.transform.localPosition = Vector3.Lerp(defaultPosition, targetPosition, atk1JumpSpriteCurve.Evaluate(t/currentAnimation.duration));

				shadow.localScale = Vector3.Lerp(defaultScaleShadow, targetScaleShadow, atk1ShadowCurve.Evaluate(t/currentAnimation.duration));

				// Once the return curve passes 0.75, the part eases back to base; until then it
				// may chase the player.
				if (atk1MoveToBaseCurve.Evaluate(t/currentAnimation.duration) > 0.75f)
				{
					t1 += Time.deltaTime;
					if (t1 < 0.5f)
					{
						// Lerping from the current position by t1/0.5 closes a growing share of
						// the remaining gap each frame; once t1 reaches 0.5 seconds, movement
						// stops.
						this.gameObject.transform.localPosition = Vector3.Lerp(this.transform.localPosition, offsetPositionBase, t1/0.5f);	
					}
					
				}
				else
				{
					if (atk1MoveCurve.Evaluate(t/currentAnimation.duration) > 0.75f)
					{
						// Angle to the player in degrees, turned back into a unit vector below for
						// Move.
						var moveAngle = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - POSITION.y, PlayerCharacter.Instance.POSITION.x - POSITION.x) * 180 / Mathf.PI;

						var vectorDir = DegreeToVector2(moveAngle);
						Move(vectorDir);	
					}
					
				}

				// The collider is off before frame atk1ShowCollider and on from it; e.g. with 5,
				// frames 0-4 are off and frame 5 onward is on.
				if (enemy.IndexFrameAnimation >= atk1ShowCollider)
				{
					if (!colliderEnemy.enabled)
					{
						colliderEnemy.enabled = true;
					}
				}
				else
				{
					if (colliderEnemy.enabled)
					{
						colliderEnemy.enabled = false;
					}
				}
			break;

			case CyclopsState.ATTACK_2:
				// Listed frames push the sprite back to atk2BackLayer and other frames bring it
				// forward; the inequality checks skip rewriting an unchanged position.
				if (atk2BackLayerList.Contains(enemy.IndexFrameAnimation))
				{
					if (render.transform.localPosition.z != atk2BackLayer)
					{
						render.transform.localPosition = new Vector3(render.transform.localPosition.x, render.transform.localPosition.y, atk2BackLayer);
					}
				}
				else
				{
					if (render.transform.localPosition.z != atk2FrontLayer)
					{
						render.transform.localPosition = new Vector3(render.transform.localPosition.x, render.transform.localPosition.y, atk2FrontLayer);
					}
				}
			break;
		}
	}
	
	/// <summary>
	/// Converts degrees to a unit vector: 90 gives roughly (0, 1), and 180 gives roughly (-1, 0).
	/// </summary>
	protected Vector2 DegreeToVector2(float angle)
	{
		float radian = angle * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
	}
}
