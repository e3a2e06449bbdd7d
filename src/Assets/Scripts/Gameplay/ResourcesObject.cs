/*
 * Runs one harvestable field resource (plant, rock or tree) from saved field state through to its
 * destruction. Spawn copies the saved status and loots, then picks sprites, particle system,
 * layer, collider and shadow by resource type and by whether health is already gone. It then
 * places the object with a depth taken from its height and activates it with the pathfinding
 * scanner. HitAndApplyDamage is the per-hit entry point: it shakes the tilt material, cuts power
 * when the tool level is below the resource level, changes health and shows the bar, and at zero
 * health starts a type-specific death coroutine that drops loots and reports an achievement. Spawn
 * must run before any hit, because hits read the data, baseStatus and currentstatus that it sets.
 */
using System.Collections;
using System.Collections.Generic;
using ChemistBattleAI;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class ResourcesObject : MonoBehaviour
{
    [SerializeField]
    float toolsReqTime = 1;

    ResourcesPoolingController controller;

    public void SetController(ResourcesPoolingController c)
    {
        controller = c;
    }

    /// <summary>
    /// Gives this instance its own copy of the serialized material. DoShake calls SetFloat on it,
    /// so only this object tilts and the shared asset is left alone.
    /// </summary>
    void Awake()
    {
        if (materialTilt != null) materialTilt = new Material(materialTilt);
    }

    /// <summary>
    /// A material made with new Material is not freed with the GameObject, so the copy made in
    /// Awake is destroyed here.
    /// </summary>
    void OnDestroy()
    {
        if (materialTilt != null) Destroy(materialTilt);
    }

    public GlobalEnum.FieldID FIELD_ID;
    public GlobalEnum.SpawnPointType SPAWN_POINT_TYPE;
    public int INDEX_POSITION;

    [SerializeField] SpriteRenderer renderBase = null;
    [SerializeField] SpriteRenderer renderAddOn = null;
    [SerializeField] SpriteRenderer renderChunkTree = null;
    [SerializeField] SpriteRenderer renderTreeFall = null;
    [SerializeField] CircleCollider2D collider = null;
    [SerializeField] GameObject shadeArea = null;

    [Header("Tools Req")]
    [SerializeField] GameObject toolsReq = null;
    [SerializeField] tk2dSprite toolsReqIcon = null;
    IEnumerator routineToolsReq = null;

    [Header("Shadow")]
    [SerializeField] ChemistGroundShadow shadow = null;
    [SerializeField] Vector2 shadowSize;
    [SerializeField] Vector2 shadowOffset;

    [Header("Curve")]
    [SerializeField] AnimationCurve curveShadow;
    [SerializeField] AnimationCurve curveTilt;

    public BarUIObject barUI = null;

    [Header("Particle")]
    [SerializeField] ParticleSystem ps1 = null;
    [SerializeField] ParticleSystem ps2 = null;
    /// <summary>
    /// Points to ps2 for trees and ps1 for every other type, as chosen in Spawn. The unused one is
    /// deactivated there.
    /// </summary>
    ParticleSystem ps = null;

    /// <summary>
    /// The serialized value is replaced in Spawn by the saved srf.LOOTS, and the death coroutines
    /// drop from that.
    /// </summary>
    [SerializeField] CollectItems_Dict loots;

    public ResourcesEnum.ResourcesID RESOURCES_ID { get { return data.resourcesID; }}
    public int LEVEL { get { return level; } }


    BaseStatus currentstatus;
    /// <summary>
    /// baseStatus is the mature (FASE_2) status, whose Health is the maximum used for clamping and
    /// the bar fractions. currentstatus is the live status that hits change.
    /// </summary>
    BaseStatus baseStatus;
    int level;
    ResourcesData data;
    ResourcesEnum.ResourcesType selectedResType;
    ResourcesEnum.ResourcesFase currentFase;
    [SerializeField] Material materialTilt = null;
    Material materialDestroy;
    Material materialDefault;
    public CollectItems_Dict Loots { get { return loots; } }
    public ResourcesEnum.ResourcesType SelectedResourcesType { get { return selectedResType; }}
    public BaseStatus GetStatus { get { return currentstatus; }}
    public Vector3 dataOffset {  get { return data.barUiOffset; } }
    public Rules RULES_TO_KILL { get { return data.RulesToKill; } }
    public bool IsDied { get { return isDied; } }
    /// <summary>
    /// Set in Spawn when the saved state has no health or no spawn time, and set again when a hit
    /// brings health to zero. While it is true, HitAndApplyDamage returns at once.
    /// </summary>
    bool isDied;

    GlobalEnum.MapRegion currentMapRegion;
    MapTrackerDummy mapTracker;
    MapResourceEnum.MapResourceID mapResourceID;
    /// <summary>
    /// The phase is FASE_2 once the saved spawn time has reached data.mature_spawn. For example,
    /// with mature_spawn 5, a spawn time of 5 gives FASE_2 and 4 gives FASE_1. The phase only picks
    /// which tree-falling frames play on death.
    /// </summary>
    public void Spawn(ResourcesData data, TempSave_RESOURCES_FIELD srf)
    {
        currentFase = srf.CURRENT_SPAWN_TIME >= data.mature_spawn ? ResourcesEnum.ResourcesFase.FASE_2 : ResourcesEnum.ResourcesFase.FASE_1;

        this.data = data;

        FIELD_ID = srf.FIELD_ID;
        SPAWN_POINT_TYPE = srf.SPAWN_POINT_TYPE;
        INDEX_POSITION = srf.INDEX_POSITION;

        baseStatus = data.Status_Fase2;
        currentstatus = srf.STATUS;
        loots = srf.LOOTS;

        selectedResType = data.type;
        level = data.level;

        // If RulesToKill is null, only an error is logged and spawning goes on; RULES_TO_KILL then
        // returns null to callers.
        if (data.RulesToKill != null)
        {
            data.RulesToKill.Init();
        }
        else
        {
            Debug.LogError("Resources ID = " + data.resourcesID + " Rules is Empty");
        }

        // Both renderers get the same per-instance tilt material, so one SetFloat in DoShake tilts
        // them together.
        renderBase.material = materialTilt;
        renderAddOn.material = materialTilt;

        if (data.spriteFaseData.chunkTreeSprite != null)
        {
            renderChunkTree.material = materialTilt;

            if (data.spriteFaseData.chunkTreeSprite != null)
            {
                renderChunkTree.color = renderBase.color;
            }
        }

        currentMapRegion = BattleController.Instance.CurrentMapRegion;

        // Plants go on the resources layer; rocks and trees go on the obstacles layer.
        gameObject.layer = LayerMask.NameToLayer(
            selectedResType == ResourcesEnum.ResourcesType.PLANT ?
            StaticText.LAYER_RESOURCES :
            StaticText.LAYER_OBSTACLES);

        // Trees draw a base trunk, an optional chunk and the crown add-on as separate sprites.
        // They are stacked in local z as base -6.5, chunk -7.5 and add-on -10.
        if(selectedResType == ResourcesEnum.ResourcesType.TREE)
        {
            ps1.gameObject.SetActive(false);
            ps2.gameObject.SetActive(true);
            ps = ps2;

            renderBase.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.spriteFaseData.baseTreeSprite.name);

            if(data.spriteFaseData.chunkTreeSprite != null)
            {
                renderChunkTree.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.spriteFaseData.chunkTreeSprite.name);
            }
            else
            {
                renderChunkTree.sprite = null;
            }
            
            shadeArea.gameObject.SetActive(false);
            renderBase.transform.localPosition = new Vector3(0, 0, -6.5f);
            
            if (data.spriteFaseData.chunkTreeSprite != null)
            {
                renderChunkTree.transform.localPosition = new Vector3(0, 0, -7.5f);
            }
           
            renderAddOn.transform.localPosition = new Vector3(0, 0, -10);
        }
        else
        {
            // Non-tree resources have no base or chunk sprite. They are drawn only through
            // renderAddOn at the local origin.
            ps2.gameObject.SetActive(false);
            ps1.gameObject.SetActive(true);
            ps = ps1;

            renderBase.sprite = null;
            renderChunkTree.sprite = null;

            shadeArea.gameObject.SetActive(false);
            renderBase.transform.localPosition = new Vector3(0, 0, 0);
            renderChunkTree.transform.localPosition = new Vector3(0, 0, 0);
            renderAddOn.transform.localPosition = new Vector3(0, 0, 0); 
        }

        ps.Play();

        // The resource counts as dead when health is at or below zero or when the spawn time is 0.
        // A dead non-tree shows its fase_1 sprite. A dead tree keeps its sprite but takes alpha 0
        // from the base color, which hides the add-on and the chunk.
        if (srf.STATUS.Health <= 0|| srf.CURRENT_SPAWN_TIME == 0)
        {
            isDied = true;

            if (selectedResType != ResourcesEnum.ResourcesType.TREE)
            {
                renderAddOn.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.spriteFaseData.fase_1_Sprite.name);
                renderAddOn.color = data.color;
            }
            else
            {
                Color c = renderBase.color;
                c.a = 0;
                renderAddOn.color = c;

                if(data.spriteFaseData.chunkTreeSprite != null)
                {
                    renderChunkTree.color = c;
                }
            }

            // The particle system played just above is stopped again here, so a dead resource
            // emits nothing.
            ps.Stop();
            ps.gameObject.SetActive(false);
        }
        else
        {
            // A living resource always shows the fase_2 sprite, whatever currentFase is.
            isDied = false;

            renderAddOn.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.spriteFaseData.fase_2_Sprite.name);
            renderAddOn.color = data.color;

            ps.gameObject.SetActive(true);
            if (!ps.isPlaying)
            {
                ps.Play();
            }
            
        }

        collider.radius = data.colliderRadius;
        collider.offset = data.colliderOffset;

        // Runs after isDied is settled, because SetShadow picks the fase 1 or fase 2 shadow values
        // from it.
        SetShadow();

        // The collider offset is subtracted so the collider's centre, not the pivot, lands on the
        // spawn point. Then z = y / 10, so an object at y 120 gets z 12 and objects lower on the
        // map get a smaller z, as StaticObject does.
        Vector3 pos = RegionDataManager.GetPosition_RegionField(srf.FIELD_ID, srf.SPAWN_POINT_TYPE, srf.INDEX_POSITION);
        pos -= new Vector3(data.colliderOffset.x, data.colliderOffset.y, 0);
        pos.z = pos.y / 10.0f;
        this.transform.position = pos;

        AStarScanner.Instance.ObjectActivate(this.gameObject, true);

        // The tracker id is the resource id and spawn index joined by an underscore, for example
        // ending in "_3" for INDEX_POSITION 3.
        string id = string.Format("{0}_{1}", this.data.resourcesID, this.INDEX_POSITION);
        mapTracker = this.GetComponent<MapTrackerDummy>();
        mapTracker.Set(id);
    }
    public void ResourcesUpdate()
    {
            
    }
    

    void AddGraph()
    {
    }

    public void SetBarUIObject(BarUIObject barUI) 
    {
        this.barUI = barUI;
    }
    

    /// <summary>
    /// The ground shadow uses the fase 1 sprite, size and offset when dead and the fase 2 values
    /// when alive. renderTreeFall always gets the fase 2 shadow, pushed 5 further in z, and
    /// DoAnimationTreeFalling_FASE later swaps its sprite frame by frame.
    /// </summary>
    void SetShadow()
    {
        shadow.SetSprite(isDied ? data.shadowSpriteFase_1 : data.shadowSpriteFase_2);
        shadow.SetSize(isDied ? data.shadowSizeFase_1 : data.shadowSizeFase_2);
        shadow.SetPosition(isDied ? data.shadowOffsetFase_1 : data.shadowOffsetFase_2);

        renderTreeFall.sprite = data.shadowSpriteFase_2;
        renderTreeFall.transform.localScale = new Vector3(data.shadowSizeFase_2.x, data.shadowSizeFase_2.y, this.transform.localScale.z);
        renderTreeFall.transform.localPosition = new Vector3(0, 0, 5) + data.shadowOffsetFase_2;
    }
    #region SPECIAL FUNCTION HIT
    /// <summary>
    /// Health changes by adding totalPower and is clamped to the range 0 to the maximum, so a
    /// negative totalPower lowers it. A totalPower of 0, including one cut to 0 by the penalty,
    /// plays only particles and the wrong-hit sound. It then returns without changing health or
    /// saving state.
    /// </summary>
    public void HitAndApplyDamage(PlayerCharacter player ,int totalPower)
    {
        if (isDied) return;
        Shake();

        int tLevel = player.SelectedTools.ToolsLevel;
        // The tool is wrong when the resource level is higher than the selected tool's level, for
        // example a level 3 rock hit with a level 2 tool.
        bool isWrongTools = data.level > tLevel;
        bool isPlaySimpleParticle = true;

        if (isWrongTools && totalPower != 0)
        {
            // Integer math truncates toward zero. With a penalty of 30, -10 becomes -3 and -3
            // becomes 0, and a 0 result then takes the early return below after the
            // ineffective-impact particle.
            totalPower = totalPower * BattleController.Instance.BATTLE_SETTINGS.penaltyResourcesDmgPercent / 100;
            BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_Ineffective, this.transform.position, new Vector3(0, 0, -90), default(Vector3));
            isPlaySimpleParticle = false;

            if (TutorialManager.GET_TUTORIAL_STATE(TutorialEnum.TutorialID.TOOLS_UPGRADE) == TutorialEnum.TutorialState.ACTIVE)
            {
                UIManager.TUTORIAL_UI.Call(TutorialEnum.TutorialID.TOOLS_UPGRADE);
            }
        }

        // Runs only when no penalty was applied. Zero power shows the two null impact particles;
        // otherwise the tool's own particle plays.
        if (isPlaySimpleParticle)
        {
            if (totalPower == 0)
            {
                BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_Null, this.transform.position, new Vector3(0, 0, -90), default(Vector3));
                BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_Impact_NullX, this.transform.position, new Vector3(0, 0, -90), default(Vector3));
            }
            else
            {
                BattleController.Instance.particlePoolingController.SpawnParticle(player.SelectedTools.particleID, this.transform.position, new Vector3(0, 0, -90), default(Vector3));
            }
        }

        if (totalPower == 0)
        {
            Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Resources_Wrong, player.gameObject);
            return;
        }



        // Both values are fractions of max health, taken before health changes. With 30 of 100
        // health and power -10, a = 0.3 and b = -0.1, and health becomes 20. A power of -150
        // clamps b to -1 and health to 0.
        float a = (float)currentstatus.Health / (float)baseStatus.Health;
        float b = Mathf.Clamp((float)totalPower / (float)baseStatus.Health, -1, 1);

        BattleController.Instance.barUIPoolingController.SpawnBar(gameObject, a, b, data.barUiOffset);
        currentstatus.Health = Mathf.Clamp(currentstatus.Health + totalPower, 0, baseStatus.Health);

        int totalRemah = 0;
        int totalLeaf = 0;
        // Only a correct tool gets the "A" sound and debris. The integer Random.Range excludes its
        // maximum, so rocks throw 2–4 crumbs, plants 4–9 leaves and trees 2–5 leaves.
        switch (selectedResType)
        {
            case ResourcesEnum.ResourcesType.ROCK:
                if (!isWrongTools)
                {
                    Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Rock_CorrectA, player.gameObject);

                    totalRemah = UnityEngine.Random.Range(2, 5);
                    for (int i = 0; i < totalRemah; i++)
                    {
                        BattleController.Instance.particleRemahPoolingController.SpawnParticle(data.spriteFaseData.particelRemahID, this.transform.position, Vector3.zero, Random.Range(40, 80));


                        Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Object_Stone_Crack, player.gameObject);
                    }
                }
                else
                {
                    Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Rock_CorrectB, player.gameObject);
                }

                break;
            case ResourcesEnum.ResourcesType.PLANT:
                if (!isWrongTools)
                {
                    Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Plant_CorrectA, player.gameObject);

                    totalLeaf = UnityEngine.Random.Range(4, 10);
                    for (int i = 0; i < totalLeaf; i++)
                    {
                        BattleController.Instance.particleLeafPoolingController.SpawnParticle(data, this.transform, Vector3.zero);
                    }
                }
                else
                {
                    Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Plant_CorrectB, player.gameObject);
                }

                break;
            case ResourcesEnum.ResourcesType.TREE:
                if (!isWrongTools)
                {
                    Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Tree_CorrectA, player.gameObject);

                    totalLeaf = UnityEngine.Random.Range(2, 6);
                    for (int i = 0; i < totalLeaf; i++)
                    {
                        BattleController.Instance.particleLeafPoolingController.SpawnParticle(data, this.transform, Vector3.zero);
                    }
                   
                }
                else
                {
                    Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Hit_Tree_CorrectB, player.gameObject);
                }
                break;
        }

        // Death stops the ambient particles and starts the animation for this type; trees also get
        // a flag for whether they were still in FASE_1. The health bar is reset and detached so it
        // is not shown for a dead object.
        if(currentstatus.Health <= 0)
        {
            isDied = true;
            ps.Stop();
            ps.gameObject.SetActive(false);
            

            switch (selectedResType)
            {
                case ResourcesEnum.ResourcesType.PLANT:
                    StartCoroutine(DoAnimationPlantDestroy());
                    break;
                case ResourcesEnum.ResourcesType.ROCK:
                    StartCoroutine(DoAnimationRockDestroy());
                    break;
                case ResourcesEnum.ResourcesType.TREE:
                   StartCoroutine(DoAnimationTreeFalling_FASE(player, currentFase == ResourcesEnum.ResourcesFase.FASE_1 ? true:false));
                    break;
            }

            if(barUI != null)
            {
                barUI.Reset();
                SetBarUIObject(null);
            }
        }

        // Runs after every nonzero hit, including the killing one, so the per-day record holds the
        // new health and death state.
        TempData_RESOURCES_PerDay.Instance.UpdateStatusResources(this.FIELD_ID, this);
    }
    #endregion
    #region  TOOLS REQ
    void ShowToolsReq()
    {
        if (routineToolsReq != null)
        {
            StopCoroutine(routineToolsReq);
            toolsReq.SetActive(false);
            routineToolsReq = null;
        }

        toolsReqIcon.SetSprite(data.GetToolsReqName());
        toolsReq.transform.localPosition = new Vector3(0, 0, -110) + data.toolsReqOffset;
        toolsReq.SetActive(true);

        routineToolsReq = HideToolsReq();
        StartCoroutine(routineToolsReq);
    }

    IEnumerator HideToolsReq()
    {
        yield return new WaitForSeconds(toolsReqTime);
        toolsReq.SetActive(false);
    }
    #endregion
    #region DAMAGE ANIMATION
    Vector3 defaultOffsetTree = new Vector3(0, 0, -8);
    public virtual void SetCharacterColor(Color _color)
    {
        renderBase.color = _color;
        renderAddOn.color = _color;
    }

    /// <summary>
    /// Fades renderAddOn's alpha from 1 to 0 over 0.3 s, or 0.5 s for trees. It keeps renderBase's
    /// RGB, read once at the start.
    /// </summary>
    IEnumerator HideSprite(SpriteRenderer render)
    {
        Color baseColor = renderBase.color;
        float t = 0;

        float durT = 0.3f;
        if (selectedResType == ResourcesEnum.ResourcesType.TREE)
        {
            durT = 0.5f;
        }

        while (t < durT)
        {
            t += Time.deltaTime;

            baseColor.a = Mathf.Lerp(1, 0, t / durT);
            renderAddOn.color = baseColor;
            yield return null;
        }
    }


    #endregion

    public Coroutine Shake()
    {
        return StartCoroutine(DoShake());
    }

    /// <summary>
    /// Plays two passes of 0.1 s each. Every frame sets the shader tilt to curveTilt at t/dur times
    /// the multiplier (0.05, or 0.01 for trees). Each pass ends by writing 0, so the sprite always
    /// comes back upright.
    /// </summary>
    IEnumerator DoShake()
    {
        float dur = 0.1f;
        int totalLooping = 2;
        float multiplier = 0.05f;

        if (selectedResType == ResourcesEnum.ResourcesType.TREE)
        {
            multiplier = 0.01f;
        }

        for (int looping = 0; looping < totalLooping; looping++)
        {
            float t = 0;
            while (t < dur)
            {
                t += Time.deltaTime;
                materialTilt.SetFloat("TiltUpUV_TiltUpUV_Value_1", curveTilt.Evaluate(t / dur) * multiplier);
                yield return null;
            }
            materialTilt.SetFloat("TiltUpUV_TiltUpUV_Value_1", 0);
        }
    }


    #region DIED ANIMATION
    /// <summary>
    /// Each loot entry drops its item Value times at the plant's position. The add-on then fades
    /// while the base shows the fase_1 sprite with the fase 1 shadow, and 40–49 leaves and a smoke
    /// puff spawn. The achievement is counted one frame later.
    /// </summary>
    IEnumerator DoAnimationPlantDestroy()
    {
        if(Loots != null)
        {
            foreach(KeyValuePair<ItemIDData, int> t in Loots)
            {
                for (int i = 0; i < t.Value; i++)
                {
                    BattleController.Instance.lootDropPoolingController.SpawnLootDrop(t.Key.GetItemID, this.transform.position, default(Vector3));
                }
            }
        }

        this.StartCoroutine(HideSprite(renderAddOn));

        renderBase.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.spriteFaseData.fase_1_Sprite.name);
        shadow.SetSize(data.shadowSizeFase_1);
        shadow.transform.localPosition = data.shadowOffsetFase_1;

        int total = UnityEngine.Random.Range(40, 50);

        for (int i = 0; i < total; i++)
        {
            BattleController.Instance.particleLeafPoolingController.SpawnParticle(data, this.transform, Vector3.zero);
        }

        BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_SmokeForPlants, this.transform.position, new Vector3(0, 10, 0), default(Vector3));

        yield return null;

        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FORAGE_PLANTS, 1);
    }

    /// <summary>
    /// Spawns 4–6 crumbs and three death particles at offsets of -10 to 9 on each axis. It plays
    /// the destroy sound on the player singleton, then drops every loot entry Value times before
    /// fading to the fase_1 sprite and shadow.
    /// </summary>
    IEnumerator DoAnimationRockDestroy()
    {
        int total = Random.Range(4, 7);
        for (int i = 0; i < total; i++)
        {
            BattleController.Instance.particleRemahPoolingController.SpawnParticle(data.spriteFaseData.particelRemahID, this.transform.position, Vector3.zero, Random.Range(40, 80));
        }

        //PARTICLE
        for (int i = 0; i < 3; i++)
        {
            Vector3 posParticle = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0);
            BattleController.Instance.particlePoolingController.SpawnParticle(GlobalEnum.ParticleID.particle_monster_died, transform.position, posParticle, default(Vector3));
        }

        Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Object_Stone_Destroyed, PlayerCharacter.Instance.gameObject);

        if (Loots != null)
        {
            foreach (KeyValuePair<ItemIDData, int> t in Loots)
            {
                for (int i = 0; i < t.Value; i++)
                {
                    BattleController.Instance.lootDropPoolingController.SpawnLootDrop(t.Key.GetItemID, this.transform.position, new Vector3(1, 1, 1));
                }
            }
        }

        this.StartCoroutine(HideSprite(renderAddOn));

        renderBase.sprite = ChemistTextureAtlasManager.GET_SPRITE(data.spriteFaseData.fase_1_Sprite.name);
        shadow.SetSize(data.shadowSizeFase_1);
        shadow.transform.localPosition = data.shadowOffsetFase_1;

        yield return null;
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FORAGE_STONES, 1);
    }

    IEnumerator DoAnimationTreeFalling_FASE_1(PlayerCharacter player)
    {
        Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Object_Tree_Destroyed, player.gameObject);
        Vector3 offsetLoot = new Vector3(0, -80, -100);

        if(Loots != null)
        {
            foreach (KeyValuePair<ItemIDData, int> t in Loots)
            {
                for (int i = 0; i < t.Value; i++)
                {
                    BattleController.Instance.lootDropPoolingController.SpawnLootDrop(t.Key.GetItemID, this.transform.position, offsetLoot);
                }
            }
        }   

        this.StartCoroutine(HideSprite(renderAddOn));
        yield return new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// The tree falls away from the player: if it stands to the player's right, the Right frame
    /// lists play. Each frame lasts duration / frame count, so 11 frames over 1.1 s change every
    /// 0.1 s. The loop ends when either time or frames run out, and an empty list skips it. The
    /// shadow lists are read with the same counter as the frames.
    /// </summary>
    IEnumerator DoAnimationTreeFalling_FASE(PlayerCharacter player, bool isFase1)
    {
        GlobalEnum.ParticleID particleID = isFase1 ? GlobalEnum.ParticleID.particle_TreeSmoke_1 : GlobalEnum.ParticleID.particle_TreeSmoke_2;

        SpriteFaseData faseData = data.spriteFaseData;
        List<Sprite> sprites = new List<Sprite>();

        if (isFase1)
        {
            if(transform.position.x > player.transform.position.x)
            {
                sprites = faseData.treeFallingSpritesRight_fase1;
            }
            else
            {
                sprites = faseData.treeFallingSpritesLeft_fase1;
            }

        }
        else
        {
            if (transform.position.x > player.transform.position.x)
            {
                sprites = faseData.treeFallingSpritesRight;
            }
            else
            {
                sprites = faseData.treeFallingSpritesLeft;
            }

        }


        float duration = isFase1 ? 1f : 1.1f;
        float t = 0;
        float c = 0;
        int counter = 0;
        int indexShowShake = 0;
        // This is the frame at which the smoke spawns: frame 2 in FASE_1 and frame 10 in FASE_2.
        indexShowShake = isFase1? 2 : 10;
        bool willFallingIsToRight = transform.position.x > player.transform.position.x;

        // Loots land to the side the tree falls, 45 units in FASE_1 or 80 in FASE_2, and below the
        // trunk.
        Vector3 offsetLoot_Fase_1 = new Vector3(willFallingIsToRight ? 45 :-45, -70, 0);
        Vector3 offsetLoot_Fase_2 = new Vector3((willFallingIsToRight ? 80 : -80), -80, 0);

        Vector3 offsetLoot = isFase1 ? offsetLoot_Fase_1 : offsetLoot_Fase_2;

        Chemist_SFX.PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID.SFX_Object_Tree_Destroyed, player.gameObject);
        //SFX

        Color c1 = shadow.GetComponent<SpriteRenderer>().color;
        float div = duration / (float)sprites.Count;
        Color colorShade = shadeArea.GetComponent<SpriteRenderer>().color;

        while (t < duration && counter < sprites.Count)
        {
            t += Time.deltaTime;

            if (t > c)
            {
                renderAddOn.sprite = sprites[counter];
                renderTreeFall.sprite = willFallingIsToRight ? faseData.treeFallingSpritesShadowRight[counter] : faseData.treeFallingSpritesShadowLeft[counter];

                //renderChunkTree
                if (data.spriteFaseData.chunkTreeSprite != null && renderChunkTree.sprite != null)
                {
                    renderChunkTree.sprite = willFallingIsToRight ? faseData.treeChunkFallingSpritesRight_fase1[counter] : faseData.treeChunkFallingSpritesLeft_fase1[counter];
                }

                if (counter == indexShowShake)
                {

                    // An x scale of -1 mirrors the smoke when the tree falls right. Only a mature
                    // tree's impact adds camera shake, 10–19 leaves and vibration.
                    Vector3 scale = new Vector3((willFallingIsToRight ? -1 : 1), 1, 1);
                    Vector3 posParticle = new Vector3(offsetLoot.x, offsetLoot.y + 10, -100);

                    BattleController.Instance.particlePoolingController.SpawnParticle(particleID, transform.position, posParticle, scale);

                    if (!isFase1)
                    {
                        GameCamera.Instance.ShakeCamera(0.3f, 7.0f);

                        int total = Random.Range(10, 20);
                        Vector3 offsetLeafX = new Vector3(offsetLoot.x, offsetLoot.y + Random.Range(30f, 50f), 0);

                        for (int i = 0; i < total; i++)
                        {
                            BattleController.Instance.particleLeafPoolingController.SpawnParticle(data, this.transform, offsetLeafX);
                        }

                        VibrationManager.Instance.PlayVibration(0.30f, 0.30f, 0.50f);
                    }
                }

                counter++;
                c += div;
            }

            // The fase 1 shadow and the shade colour are written again every frame while the
            // frames play.
            shadow.SetSize(data.shadowSizeFase_1);
            shadow.transform.localPosition = data.shadowOffsetFase_1;
            shadeArea.GetComponent<SpriteRenderer>().color = colorShade;

            yield return null;
        }

        // Loots are held back until 0.5 s after the fall so they appear once the tree is down.
        yield return new WaitForSeconds(0.5f);

        //Loots

        if (Loots != null)
        {
            foreach (KeyValuePair<ItemIDData, int> loot in Loots)
            {
                for (int i = 0; i < loot.Value; i++)
                {
                    BattleController.Instance.lootDropPoolingController.SpawnLootDrop(loot.Key.GetItemID, this.transform.position, offsetLoot);
                }
            }
        }

        this.StartCoroutine(HideSprite(renderAddOn));
        renderAddOn.sprite = null;

        if (data.spriteFaseData.chunkTreeSprite != null)
        {
            renderChunkTree.sprite = null;
        }
        // Waits for a full fade before the tree achievement is counted.
        yield return StartCoroutine(HideSprite(renderAddOn));

        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.FORAGE_TREE, 1);

    }



    #endregion



}
