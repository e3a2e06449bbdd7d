/*
 * Base asset for a tool: animations and combo list, weapon type, sprite animator data, level,
 * particle ID and base status, all set in the editor and exposed read-only. It has no menu entry
 * of its own; the projectile and weapon subclasses add theirs.
 */
using CharacterChemist;
using System.Collections.Generic;
using UnityEngine;
using GlobalEnum;

public class ToolsData : ScriptableObject
{
    [SerializeField] protected bool isSpawnAfterFinished;
    [SerializeField] protected TypeAnimation normalAnimation;
    [SerializeField] protected TypeAnimation skillAnimation;
    [SerializeField] protected WeaponTypeEnum weaponType;
    [SerializeField] protected SpriteDataAnimatorList dataAnimatorList;
    [SerializeField] protected SpriteDataAnimatorList dataAnimatorParticleList;

    [SerializeField] protected int toolsLevel;
    [SerializeField] protected List<TypeAnimation> comboList;

    [Header("Particle ID")]
    [SerializeField] protected ParticleID _particleID;
    public ParticleID particleID => _particleID;
    public List<TypeAnimation> ComboList => comboList;
    public int ToolsLevel => toolsLevel;
    public bool IsSpawnAfterFinished => isSpawnAfterFinished;

    [Header("Status")]
    [SerializeField] protected BaseStatus normalStatus;
    public BaseStatus NormalStatus => normalStatus;
    /// <summary>
    /// Empty by default; subclasses override it, as the weapon data does by asking
    /// ChemistUpgradeManager.
    /// </summary>
    public virtual string IconName => "";


    public TypeAnimation NormalAnimation => normalAnimation;
    public TypeAnimation SkillAnimation => skillAnimation;
    public WeaponTypeEnum WeaponType => weaponType;
    public SpriteDataAnimatorList DataAnimatorList => dataAnimatorList;
    public SpriteDataAnimatorList DataAnimatorParticleList => dataAnimatorParticleList;

}
