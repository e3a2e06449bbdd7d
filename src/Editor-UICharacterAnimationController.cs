/*
 * Drives a UI animation preview for either a character or a monster. Each play method starts its
 * animation, moves the preview camera, and sets collectionActive. Update then ticks only the
 * matching animator each frame. Sprite collections are found by NPC id, and monster animations by
 * the first logic entry whose text contains "IDLE". Inspector fields and context-menu entries run
 * the same calls in the editor.
 */
using CharacterChemist;
using CharacterChemist.Animation.UI;
using ChemistBattleAI;
using UnityEngine;

public class UICharacterAnimationController : MonoBehaviour
{
    [SerializeField] private Camera cameraPreviewUI;
    [SerializeField] private CharacterAnimationUI characterAnimationUI;
    [SerializeField] private CharacterEnemyAnimationUI characterEnemyAnimationUI;

    [Header("MC, NPC and PET")]
    [SerializeField] private SpriteDataCollections[] dataCollections;
    [Header("Enemies")]
    [SerializeField] private EnemyData[] enemyDatas;

    /// <summary>
    /// Chooses which preview Update drives: true for character previews, false for monster
    /// previews.
    /// </summary>
    bool collectionActive = false;

    [Header("Editorrrr")]
    public NPCEnum.NpcID iddddd;
    public MonsterEnum.MonsterID monid;
    public GlobalEnum.TypeAnimation testanim;
    public GlobalEnum.Direction dirrrr;

    public void Init()
    {
    }

    private void Update()
    {
        if (!collectionActive)
        {
            characterEnemyAnimationUI.UPDATE();
            return;
        }
        characterAnimationUI.UPDATE();
    }
    #region API

    public void UI_PlayAnimationMC(GlobalEnum.TypeAnimation typeAnimation, GlobalEnum.Direction direction , Vector3 offset = new Vector3())
    {
        characterAnimationUI.UI_PlayAnimation(typeAnimation, direction, GetCollection(NPCEnum.NpcID.NONE));
        // The player character uses the collection whose id is NONE. The camera sits at z = -3
        // plus the given offset.
        cameraPreviewUI.transform.localPosition = new Vector3(0,0,-3) + offset;
        collectionActive = true;
    }
    public void UI_PlayAnimationNPC(NPCEnum.NpcID npcID, GlobalEnum.TypeAnimation typeAnimation, GlobalEnum.Direction direction, Vector3 offset = new Vector3())
    {
        characterAnimationUI.UI_PlayAnimation(typeAnimation, direction, GetCollection(npcID));
        cameraPreviewUI.transform.localPosition = new Vector3(0, 0, -3) + offset;
        collectionActive = true;
    }
    public void UI_PlayAnimationMonster(MonsterEnum.MonsterID monsterID, GlobalEnum.Direction direction, Vector3 offset = new Vector3())
    {
        characterEnemyAnimationUI.UI_PlayAnimation(monsterID, direction, GetAnimationMonster(monsterID));
        // Moving the camera to x = 1000 frames the monster preview rather than the character one.
        cameraPreviewUI.transform.localPosition = new Vector3(1000, 0, -3) + offset;
        collectionActive = false;
    }
    #endregion

    /// <summary>
    /// Returns the first collection with a matching id; otherwise it logs an error and returns
    /// null.
    /// </summary>
    private SpriteDataCollections GetCollection(NPCEnum.NpcID _targetID) { for (int a = 0; a < dataCollections.Length; a++) if (dataCollections[a].id == _targetID) return dataCollections[a]; Debug.LogError("Collection no found!!"); return null; }
    /// <summary>
    /// Within the first enemy whose monsterID matches, it returns the animation of the first logic
    /// entry whose ToString text, in upper case, contains "IDLE". If there is no match, it logs an
    /// error and returns null.
    /// </summary>
    private AIAnimation GetAnimationMonster(MonsterEnum.MonsterID _id) { for (int a = 0; a < enemyDatas.Length; a++) if (enemyDatas[a].monsterID == _id) for (int b = 0; b < enemyDatas[a].listLogic.Count; b++) if (enemyDatas[a].listLogic[b].ToString().ToUpper().Contains("IDLE")) return enemyDatas[a].listLogic[b].GetAnimation; Debug.LogError("AIAnimationAndCollider no found!!"); return null; }

    #region Editorrrr

    [ContextMenu("mc")] void playmc() { UI_PlayAnimationMC(testanim, dirrrr); }
    [ContextMenu("npc")] void playnpc() { UI_PlayAnimationNPC(iddddd, testanim, dirrrr); }
    [ContextMenu("monster")] void playmonster() { UI_PlayAnimationMonster(monid, dirrrr); }

    #endregion
}
