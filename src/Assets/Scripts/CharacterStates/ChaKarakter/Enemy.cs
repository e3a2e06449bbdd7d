/*
 * A pooled enemy character built on MainCharacter. Awake caches its parts, builds the raycast
 * layer mask and calls CLEAR, and Init then fills everything in from a copy of an EnemyData asset.
 * Each frame CharacterUpdate runs the base update, the BattleAI, the overlay, throttled circle
 * raycasts, the idle countdown and the shield, and each step can be switched off by its own pause
 * flag. Damage comes in through HitAndApplyDamage and Hit, which start knockback timers that Move
 * then consumes while it drives the Rigidbody2D velocity. SetController must be called before
 * isUpdateActive is set, because FixedUpdateEnemy reads the controller without a null check.
 */
using System.Collections;
using TK2DROOT;
using UnityEngine;
using CharacterChemist;
using ChemistBattleAI;
using MonsterEnum;

public class Enemy : MainCharacter
{
    public GlobalEnum.FieldID FIELD_ID;
    public GlobalEnum.SpawnPointType SPAWN_POINT_TYPE;

    public int INDEX_POSITION;
    public EnemyShield SHIELD;

    /// <summary>
    /// Copied from data in Init and set back to NONE in CLEAR, so these only hold real values
    /// between Init and the next CLEAR.
    /// </summary>
    protected MonsterEnum.MonsterID monsterID;
    private int level;
    private MonsterCategory enemyCategory;
    private MonsterType enemyType;

    protected BattleAI _battleAI;
    private bool useKnockBack;

    /// <summary>
    /// HitAndApplyDamage uses the skill value (5) when the player is using a skill and the normal
    /// value (3) otherwise.
    /// </summary>
    private readonly float knockBackPowerNormal = 3;
    private readonly float knockBackPowerSkill = 5;

    public Rigidbody2D rb;
    private float angleKnockBack;

    private int indexAreaPartID;
    private int indexFrameAnimation;

    /// <summary>
    /// Set on collision and cleared by a 0.5 s coroutine. Each collision starts its own timer, and
    /// the first timer to finish clears the flag.
    /// </summary>
    private bool isTouchedWithMC;
    private bool isTouchedWithWall;
    private bool isInvisible;
    private bool isShield;

    [Header("Colliders")]
    [SerializeField] protected CircleCollider2D colliderEnemy;
    [SerializeField] protected CapsuleCollider2D colliderCapsuleEnemy;
    /// <summary>
    /// A per-enemy copy made with Instantiate in Init, so changes made at runtime do not touch the
    /// shared asset.
    /// </summary>
    protected EnemyData data;
    private EnemyPoolingController controller;
    private Rules rulesToKill;

    public AnimationCurve knockBackCurve;

    public BarUIObject barUI;

    [Header("Components")]
    [SerializeField] private EnemySfx _enemySfx;
    [SerializeField] private EnemyDust _enemyDust;
    [SerializeField] private EnemyShake _enemyShake;
    [SerializeField] private EnemyAnimation _enemyAnimation;
    [SerializeField] private EnemyColliderAttack _enemyColliderAttack;
    [SerializeField] private CharacterOverlay _characterOverlay;

    [Header("Material")]
    public Material matEnemy;
    public Material matPet;

    [Header("RAYCAST")]
    public RaycastCharacterCircle raycastCharacterCircle;

    [Header("Shadow")]
    [SerializeField] protected Transform shadow;

    [Header("New Loots")]
    [SerializeField] private CollectItems_Dict loots;

    [Header("Animal Section")]
    [SerializeField] private AnimalCreator _animalCreator;

    [Header("ËDITOR ONLY")]
    public bool useOriginalSO;

    private float tTimeDustKnockback;
    private float delayDustKnockBack;
    private float intervalSpawnDustKnockBack;

    /// <summary>
    /// While positive, it counts down by Time.deltaTime in UncommonState.
    /// </summary>
    private float waitingIdle;
    private Vector3 defaultPos;

    public bool enemyTesting;
    protected Vector2 move;
    public float movementSpeedTemp;
    private int hitCount;

    public bool pause;
    public bool pauseChar;
    public bool pauseBattleAI;
    public bool pauseOverlay;
    public bool pauseUncommon;
    public bool pauseShield;

    /// <summary>
    /// These drive the throttle in FixedUpdateEnemy: the first check runs after tempDelay +
    /// startDelayUpdate, and tempDelay then becomes delayUpdate for every later interval.
    /// </summary>
    public float startDelayUpdate;
    public float delayUpdate;
    public float tempDelay;
    public float tDelayUpdate;
    public bool isUpdateActive;

    public BattleAI battleAI { get { return _battleAI; } }

    private AudioEnum.SFXID sfxLoop;
    public AudioEnum.SFXID SfxLoop { set { sfxLoop = value; } }

    public int HitCount { get { return hitCount; } }

    public int IndexFrameAnimation { get { return indexFrameAnimation; } set { indexFrameAnimation = value; } }
    public float AngleKnockBack { get { return angleKnockBack; } }
    /// <summary>
    /// Uses the same y / ZDiv formula that Move writes into the local z, so it matches the depth
    /// the enemy is actually drawn at.
    /// </summary>
    public float GetZ { get { return gameObject.transform.localPosition.y / ZDiv; } }
    public MonsterID GetID { get { return monsterID; } }
    public CollectItems_Dict Loots { get { return loots; } }
    public int LEVEL { get { return level; } }

    public bool IsTouchedWithMC { get { return isTouchedWithMC; } }
    public bool IsTouchedWithWall { get { return isTouchedWithWall; } }

    public CharacterChemist.EnemySfx enemySfx { get { return _enemySfx; } }
    public CharacterChemist.EnemyDust enemyDust { get { return _enemyDust; } }
    public EnemyShake enemyShake { get { return _enemyShake; } }
    public AnimalCreator animalCreator { get { return _animalCreator; } }
    public CharacterChemist.EnemyAnimation enemyAnimation { get { return _enemyAnimation; } }
    public CharacterChemist.EnemyColliderAttack enemyColliderAttack { get { return _enemyColliderAttack; } }
    public MonsterCategory EnemyCategory { get { return this.enemyCategory; } }
    public bool IsInvisible { get { return this.isInvisible; } set { this.isInvisible = value; } }
    public bool IsShield { get { return this.isShield; } set { this.isShield = value; } }
    /// <summary>
    /// Reports false whenever SetCollider(false) or data.hideCollider has disabled the circle
    /// collider.
    /// </summary>
    public bool IsCanBeHit { get { return this.colliderEnemy.enabled; } }

    public Vector3 HeadOffset { get { return data.offsetEmoticon; } }
    public Transform Shadow { get { return this.shadow; } set { shadow = value; } }
    public EnemyData Data { get { return this.data; } }
    public bool UseKnockBack { get { return this.useKnockBack; } }
    public CharacterOverlay characterOverlay { get { return _characterOverlay; } }
    public Rules RulesToKill { get { return this.rulesToKill; } set { this.rulesToKill = value; } }
    /// <summary>
    /// Reads CurrentAILogic directly, so the BattleAI must already have a current logic.
    /// </summary>
    public bool IsAttacking { get { return (this.battleAI.CurrentAILogic.IsAttacking); } }
    /// <summary>
    /// Move normalizes move, but a zero vector stays zero, so this is true only when the last Move
    /// left the enemy with no motion.
    /// </summary>
    public bool IsStop { get { return move == Vector2.zero; } }
    public float WaitingIdle { get { return this.waitingIdle; } set { this.waitingIdle = value; } }
    public Vector3 DefaultPos { get { return this.defaultPos; } set { this.defaultPos = value; } }


    protected override void Awake()
    {
        base.Awake();
        // Overwrites any serialized reference with the circle collider found on this object.
        colliderEnemy = GetComponent<CircleCollider2D>();
        _battleAI = GetComponent<BattleAI>();
        hitCount = 0;

        int mc = LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER);
        int heightModifier = LayerMask.NameToLayer(StaticText.LAYER_HEIGHT_MODIFIER);
        int helper = LayerMask.NameToLayer(StaticText.LAYER_HELPER);
        int helper_Target = LayerMask.NameToLayer(StaticText.LAYER_HELPER_TARGET);
        int enemyAttack = LayerMask.NameToLayer(StaticText.LAYER_ENEMY_ATTACK);
        int projectile = LayerMask.NameToLayer(StaticText.LAYER_PROJECTILE);
        int explosion = LayerMask.NameToLayer(StaticText.LAYER_EXPLOSION);
        int area = LayerMask.NameToLayer(StaticText.LAYER_AREA);
        int enemy = LayerMask.NameToLayer(StaticText.LAYER_ENEMY);
        int pet = LayerMask.NameToLayer(StaticText.LAYER_PET);

        // Sets one bit for each of the ten named layers and inverts the result, so the circle
        // raycast hits every other layer. For example, if the main character is on layer 8, bit
        // 256 is the bit that ends up cleared.
        rayLayerMask = ~((1 << mc) | (1 << heightModifier) | (1 << helper) | (1 << helper_Target) | (1 << enemyAttack) |
            (1 << projectile) | (1 << explosion) | (1 << area) | (1 << enemy) | (1 << pet));

        raycastCharacterCircle = GetComponent<RaycastCharacterCircle>();
        delayDustKnockBack = 0.1f;
        intervalSpawnDustKnockBack = 0.07f;

        // Runs with data still null, so CLEAR skips the speed reset and SetDirection skips the
        // shadow and collider sizing.
        CLEAR();
    }

    /// <summary>
    /// Order matters: the data copy has to exist before anything reads it, and _battleAI.Init runs
    /// last, after ListLogic has been assigned from the data.
    /// </summary>
    public void Init(EnemyData _data)
    {
        data = Instantiate(_data);
        loots = new CollectItems_Dict();

        rayDistance = data.rayDistance;
        raycastCharacterCircle.Init(rayLayerMask, rayDistance, this, data.rayRadius);
        this.monsterID = data.monsterID;
        this.level = data.level;
        this.enemyCategory = data.monsterCategory;
        this.enemyType = data.monsterType;
        this.useKnockBack = data.useKnockBack;

        // Set provisionally here, then overwritten below from the status once SetStatus has run.
        this.moveSpeed = data.enemyStatus.Speed;

        enemyDust.Init(this);
        enemyShake.Init(this);
        enemyAnimation.Init(this);
        enemyColliderAttack.Init(this);
        enemySfx.Init(this);

        this.cType = _data.characterType;

        // The animal creator object is active only for ANIMAL characters, and Init hides it again
        // for any other type when a pooled object is reused.
        animalCreator.gameObject.SetActive(cType == CharacterIDEnum.CharacterType.ANIMAL);

        // Data is set by now, so this sizes the shadow and the vertical capsule; the lines below
        // then set the shadow scale and capsule size explicitly anyway.
        SetDirection(GlobalEnum.Direction.Bottom);
        IsHitted = false;

        angleKnockBack = 0;
        offsetPosition = data.offsetSizeRadiusCollider;

        enemyAnimation.GetRenderMain.enabled = true;
        enemyAnimation.GetRenderMain.transform.position = new Vector3(0, 0, data.zPivotSprite);
        raycastCharacterCircle.SetListLayerCanBeHit((this.enemyCategory == MonsterCategory.FLYING));

        // Each enemy gets its own Rules copy. Missing rules are logged as an error unless the
        // data's layer is the pet layer.
        if (data.RulesToKill != null)
        {
            rulesToKill = Instantiate(data.RulesToKill);
            rulesToKill.Init();
        }
        else if (LayerMask.LayerToName(data.layer.LayerIndex) != StaticText.LAYER_PET)
            Debug.LogError("Enemy ID = " + data.monsterID + " Rules is Empty");

        shadow.gameObject.SetActive(true);
        shadow.localScale = new Vector3(data.sizeShadow.x, data.sizeShadow.y, 1.0f);
        shadow.localPosition = new Vector3(data.offsetShadow.x, data.offsetShadow.y, 0.01f) + Vector3.zero;

        _characterStatus.SetStatus(data.enemyStatus, data.enemyStatus, CharacterIDEnum.CharacterType.ENEMY);

        moveSpeed = _characterStatus.GetStatus.Speed;
        _battleAI.ListLogic = data.listLogic;

        SetCharacterColor(Color.white);

        colliderEnemy.radius = data.sizeRadiusCollider;
        colliderEnemy.offset = data.offsetSizeRadiusCollider;

        colliderCapsuleEnemy.direction = CapsuleDirection2D.Vertical;
        colliderCapsuleEnemy.size = data.sizeColliderCapsule_vertical;
        colliderCapsuleEnemy.offset = data.offsetColliderCapsule;

        // Disables or enables both colliders together, which also makes IsCanBeHit report false
        // for hidden colliders.
        if (data.hideCollider)
            SetCollider(false);

        else
            SetCollider(true);

        _battleAI.Init();
    }

    /// <summary>
    /// Sends -10000 through the same CalculateStatus path that HitAndApplyDamage uses for damage.
    /// </summary>
    public void Kill()
    {
        characterStatus.CalculateStatus(-10000, 0, 0, 0.0f);
    }

    /// <summary>
    /// Moves the enemy to DefaultPos, which only its setter assigns, and restarts the AI logic.
    /// </summary>
    public void Respawn()
    {
        this.transform.position = DefaultPos;
        battleAI.RefreshLogic();
    }

    public void SetLoots(CollectItems_Dict loots)
    {
        this.loots = loots;
    }

    /// <summary>
    /// Writes each collider's enabled flag only when it differs from the requested value.
    /// </summary>
    public void SetCollider(bool isEnable)
    {
        if (colliderEnemy.enabled != isEnable)
            colliderEnemy.enabled = isEnable;

        if (colliderCapsuleEnemy.enabled != isEnable)
            colliderCapsuleEnemy.enabled = isEnable;
    }

    public void SetBarUIObject(BarUIObject barUI)
    {
        this.barUI = barUI;
    }

    public void SetController(EnemyPoolingController c)
    {
        controller = c;
    }

    /// <summary>
    /// Data is null before Init, so the first calls from Awake and CLEAR only run the base logic.
    /// After Init, Left and Right use the horizontal shadow and capsule sizes, and every other
    /// direction uses the vertical ones.
    /// </summary>
    public override void SetDirection(GlobalEnum.Direction dir)
    {
        base.SetDirection(dir);

        if (data != null)
        {
            if (data.useShadowFlip)
            {
                if (dir == GlobalEnum.Direction.Left || dir == GlobalEnum.Direction.Right)
                    shadow.localScale = new Vector3(data.sizeShadowLeRi.x, data.sizeShadowLeRi.y, 1.0f);
                else
                    shadow.localScale = new Vector3(data.sizeShadow.x, data.sizeShadow.y, 1.0f);
            }

            if (!data.hideCollider)
            {
                if (dir == GlobalEnum.Direction.Left || dir == GlobalEnum.Direction.Right)
                {
                    colliderCapsuleEnemy.direction = CapsuleDirection2D.Horizontal;
                    colliderCapsuleEnemy.size = data.sizeColliderCapsule_horizontal;
                }
                else
                {
                    colliderCapsuleEnemy.direction = CapsuleDirection2D.Vertical;
                    colliderCapsuleEnemy.size = data.sizeColliderCapsule_vertical;
                }
            }

        }
    }

    /// <summary>
    /// An Animal subclass shows the sprite through its own anim instead of enemyAnimation. The
    /// frame index is then passed to the attack collider, dust and sfx parts that are assigned.
    /// </summary>
    public void TriggerFrame(int indexFrame, string resultNameSprite)
    {
        if (this is Animal)
            (this as Animal).anim.Show(resultNameSprite);

        else
            enemyAnimation.Show(resultNameSprite);

        if (enemyColliderAttack != null)
        {
            enemyColliderAttack.Show(indexFrame);
        }
        if (enemyDust != null)
        {
            enemyDust.Show(indexFrame);
        }
        if (enemySfx != null)
            enemySfx.Show(indexFrame);
    }

    /// <summary>
    /// A single pause flag stops everything. Otherwise each stage has its own pause flag, and the
    /// AI is also skipped while IsHitted, so hit recovery in Move is not overridden by AI
    /// decisions.
    /// </summary>
    public override void CharacterUpdate()
    {
        if (pause)
            return;

        if (!pauseChar)
            base.CharacterUpdate();

        if(!pauseBattleAI)
            if (!IsHitted)
                _battleAI.UPDATE();

        if(!pauseOverlay && characterOverlay != null)
            characterOverlay.UPDATE();

        FixedUpdateEnemy();

        if (!pauseUncommon)
            UncommonState();

        if (!pauseShield && SHIELD != null)
            SHIELD.UPDATE();
    }

    private void UncommonState()
    {
        if (waitingIdle > 0)
            waitingIdle -= Time.deltaTime;
    }

    /// <summary>
    /// Example with optimizeCircleCast on, startDelayUpdate 0.2, delayUpdate 0.5 and tempDelay
    /// starting at 0: the first check runs after 0.2 s, and the later checks run every 0.7 s.
    /// </summary>
    protected void FixedUpdateEnemy()
    {
        if (!isUpdateActive)
            return;

        if (controller.optimizeCircleCast)
        {
            tDelayUpdate += Time.fixedDeltaTime;
            if (tDelayUpdate >= tempDelay + startDelayUpdate)
            {
                tDelayUpdate = 0;
                if (tempDelay == 0)
                    tempDelay = delayUpdate;
            }
            else
                return;
        }

        // Runs the movement check for direction indexes 0 to 7, and only while the circle collider
        // is enabled.
        if (colliderEnemy.enabled)
            for (int i = 0; i < 8; i++)
                raycastCharacterCircle.CheckPossibleToMove(i);
    }

    /// <summary>
    /// When the enemy's level is above the player's tool level, damage is scaled by the penalty
    /// percent with integer division. For example, power 15 at 33% gives 495 / 100 = 4. The
    /// ineffective-impact particle is shown instead of the tool's own particle.
    /// </summary>
    public void HitAndApplyDamage(PlayerCharacter player, int totalPower, Vector3 offsetSpawn)
    {
        int mcTool = player.SelectedTools.ToolsLevel;
        if (this.data.level > mcTool)
        {
            totalPower = (totalPower * BattleController.Instance.BATTLE_SETTINGS.penaltyMonsterDmgPercent) / 100;
            BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_Ineffective, transform.position, offsetSpawn, new Vector3(), 22, false);
        }
        else
            BattleController.Instance.particlePoolingController.SpawnParticle(player.SelectedTools.particleID, transform.position, offsetSpawn, new Vector3(), 22, false);

        characterStatus.CalculateStatus(-totalPower, 0, 0, 0.0f);

        float powerKnockBack = (player.IsUseSkill) ? knockBackPowerSkill : knockBackPowerNormal;

        // Passes the player's position as the hit origin and this enemy's position as the target,
        // for the knockback direction.
        Hit(player.POSITION, POSITION, powerKnockBack);
    }

    /// <summary>
    /// Has three branches: active knockback with time left; recovery after knockback once the timer
    /// is used up and the state is not MOVE (this also catches NO_KNOCK_BACK); and a NO_KNOCK_BACK
    /// countdown that keeps the given direction.
    /// </summary>
    public void Move(Vector2 _dir)
    {
        move = _dir;

        if (stateMove == GlobalEnum.StateMove.KNOCK_BACK && durationKnockback > 0)
        {
            durationKnockback -= Time.deltaTime;

            if (move != movementKnockback)
            {
                // The input direction is replaced by the knockback vector, and the velocity is
                // then eased toward zero by the curve at the fraction of time left. For example,
                // with 0.25 s left of 1 s, the curve is read at 0.25.
                move = movementKnockback;
                tTimeDustKnockback = 0;
            }

            Vector2 tempMove = CheckMoveInsideArea(move);
            move = Vector2.Lerp(tempMove, Vector2.zero, knockBackCurve.Evaluate(durationKnockback / defaultDurationKnockback));

            tTimeDustKnockback = 0;
            // A dust particle with a random scale of 0.8 to 1.3 on each axis is spawned on every
            // knockback frame.
            Vector3 sizeNew = new Vector3(Random.Range(0.8f, 1.3f), Random.Range(0.8f, 1.3f), 1.0f);

            BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_dust_dash_1, POSITION, Vector3.zero, sizeNew, 0, false);
        }
        else if (stateMove != GlobalEnum.StateMove.MOVE && durationKnockback <= 0) //Jika sedang melakukan "Knock Back" dan durasi knock back tidak lebih dari 0
        {
            if (!IS_DIED)
                characterOverlay.IsActive(false);

            // Once this wait goes below zero, the state returns to MOVE and IsHitted is cleared,
            // but only while the enemy is alive.
            durationWaitAfterKnockback -= Time.deltaTime;

            if (durationWaitAfterKnockback < 0)
            {
                stateMove = GlobalEnum.StateMove.MOVE;
                if (!IS_DIED)
                    IsHitted = false;
            }

            move = Vector2.zero;
        }
        else if (stateMove == GlobalEnum.StateMove.NO_KNOCK_BACK)
        {
            durationKnockback -= Time.deltaTime;
        }

        // The speed factor is the input magnitude clamped to 1, and the direction is normalized
        // separately. Input (0.3, 0.4) gives a factor of 0.5 and a velocity of (0.3,
        // 0.4)·MoveSpeed, while input (3, 4) is capped at (0.6, 0.8)·MoveSpeed.
        movementSpeedTemp = Mathf.Clamp(move.magnitude, 0, 1.0f);
        move.Normalize();

        rb.velocity = move * movementSpeedTemp * MoveSpeed;
        //Update Z
        transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, transform.localPosition.y / ZDiv);
    }

    /// <summary>
    /// Returns zero when the raycast circle has marked this vector's direction as blocked, so
    /// knockback never pushes the enemy through an obstacle side.
    /// </summary>
    public Vector2 CheckMoveInsideArea(Vector2 tempVecDir)
    {
        GlobalEnum.Direction dir = FungsiJagat.GetDirection(tempVecDir);

        if (raycastCharacterCircle.ListRestrictedToMoved.Contains(dir))
            return Vector2.zero;

        else
            return tempVecDir;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER))
        {
            isTouchedWithMC = true;
            StartCoroutine(WaitIsTouchedWithMC());
        }

        if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES))
        {
            isTouchedWithWall = true;
            StartCoroutine(WaitIsTouchedWithWall());
        }
    }

    IEnumerator WaitIsTouchedWithMC()
    {
        yield return new WaitForSeconds(0.5f);
        isTouchedWithMC = false;
    }

    IEnumerator WaitIsTouchedWithWall()
    {
        yield return new WaitForSeconds(0.5f);
        isTouchedWithWall = false;
    }

    /// <summary>
    /// Ignored while IsHitted, so hits during knockback neither stack nor add to hitCount. Unless
    /// the current logic is endure or already special, the AI switches to its hit logic.
    /// </summary>
    public void Hit(Vector3 currentPos = default(Vector3), Vector3 targetPos = default(Vector3), float powerKnockBack = 1f)
    {
        if (IsHitted)
            return;
        hitCount++;

        base.Hit(currentPos, targetPos);

        characterOverlay.IsActive();

        bool isEndure = (battleAI.CurrentAILogic.IsEndure);
        if (battleAI.GetAILogicHit() != null && !isEndure && battleAI.CurrentAILogic.logicType != GlobalEnum.LogicType.SPECIAL)
            battleAI.SetSpecialLogic(battleAI.GetAILogicHit());

        if (GameCamera.Instance != null)
            GameCamera.Instance.ShakeCamera();
        
        Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Monster_CorrectB, PlayerCharacter.Instance.gameObject);

        // Endure logic skips knockback entirely. Without UseKnockBack the state becomes
        // NO_KNOCK_BACK after KnockBack runs, and Move then only counts down the timer before
        // recovery.
        if (!isEndure)
        {
            KnockBack(powerKnockBack, currentPos, targetPos);

            if (UseKnockBack != true)
                stateMove = GlobalEnum.StateMove.NO_KNOCK_BACK;
        }
    }


    /// <summary>
    /// Returns the pooled enemy to a neutral state: position at the origin, IDs set to NONE, speed
    /// and collider radius at 0, and any looping sound stopped. The status speed is restored only
    /// if Init has run before.
    /// </summary>
    public void CLEAR()
    {
        _battleAI.CLEAR();
        enemyAnimation.Reset();
        enemyDust.Reset();
        enemyShake.Reset();

        _characterOverlay.IsActive(false);

        if (barUI != null)
            barUI.Reset();

        if (data != null)
            characterStatus.CalculateStatus(0, 0, 0, data.enemyStatus.Speed);

        transform.position = Vector3.zero;
        enemyAnimation.transform.position = Vector3.zero;
        enemyAnimation.GetRenderMain.sortingOrder = 0;

        SetDirection(GlobalEnum.Direction.Bottom);
        IsHitted = false;

        angleKnockBack = 0;

        hitCount = 0;

        monsterID = MonsterID.NONE;
        enemyCategory = MonsterCategory.NONE;
        enemyType = MonsterType.NONE;
        this.cType = CharacterIDEnum.CharacterType.NONE;

        useKnockBack = false;
        moveSpeed = 0;

        colliderEnemy.radius = 0;
        colliderEnemy.offset = Vector2.zero;

        SetCharacterColor(Color.white);

        if (sfxLoop != AudioEnum.SFXID.NONE)
            Chemist_SFX.STOP_SFX_SAVED(sfxLoop, gameObject);
    }

    /// <summary>
    /// Tints only the main renderer of the enemy animation.
    /// </summary>
    public override void SetCharacterColor(Color _color)
    {
        _enemyAnimation.GetRenderMain.color = _color;
    }
}
