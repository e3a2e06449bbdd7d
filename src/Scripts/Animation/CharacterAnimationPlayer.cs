using System.Collections.Generic;
using UnityEngine;
using static GlobalEnum;
using System.Collections;
using InControl;
using UnityEngine.UI;
using Lean.Pool;
using System;
using static MenuController;
using Pathfinding.Util;

namespace CharacterChemist.Animation
{
    public class CharacterAnimationPlayer : CharacterAnimationBase
    {

        #region PART ANIMATION DATA 

        [Header("Character Part Animation")]
        [SerializeField] CharacterPartAnimation partAnimation_Hair;
        [SerializeField] CharacterPartAnimation partAnimation_Hat;
        [SerializeField] CharacterPartAnimation partAnimation_Tools;
        [SerializeField] CharacterPartAnimation partAnimation_Torso;
        [SerializeField] CharacterPartAnimation partAnimation_Particle;

        #region COMBAT ANIMATION DATA

        [Header("Character Sprite Data List")]
        [SerializeField] SpriteDataAnimatorList Data_HairList;
        [SerializeField] SpriteDataAnimatorList Data_HatList;

        [SerializeField] SpriteDataAnimatorList Data_ToolsList;
        [SerializeField] SpriteDataAnimatorList Data_TorsoList;
        [SerializeField] SpriteDataAnimatorList Data_ParticleList;
        #endregion

        #endregion

        [Header("Special")]
        [SerializeField] AnimationCurve dashCurve;

        private PlayerCharacter player;
        private bool disableAxis;
        private bool isClimbUp;
        private bool isCharge;
        private bool isStartedUseSkill;
        private bool isCanStacking;
        private float tDelay;
        private bool canAttack;
        public string pushedAction;
        private List<GlobalEnum.TypeAnimation> comboAtk;
        public List<GlobalEnum.TypeAnimation> stackingCombo;

        public CharacterPartAnimation PartAnimation_Hair { get { return partAnimation_Hair; } }
        public CharacterPartAnimation PartAnimation_Hat { get => partAnimation_Hat;  }
        public CharacterPartAnimation PartAnimation_Tools { get => partAnimation_Tools;  }
        public CharacterPartAnimation PartAnimation_Torso { get { return partAnimation_Torso; } }
        public SpriteDataAnimatorList DATA_HAIR_LIST { set { Data_HairList = value; } }
        public SpriteDataAnimatorList DATA_HAT_LIST { set { Data_HatList = value; } }
        public SpriteDataAnimatorList DATA_TOOLS_LIST { set { Data_ToolsList = value; } }
        public SpriteDataAnimatorList DATA_TORSO_LIST { set { Data_TorsoList = value; } }
        public SpriteDataAnimatorList DATA_PARTICLE_LIST { set { Data_ParticleList = value; } }
        public List<GlobalEnum.TypeAnimation> ComboAtk {
            get => comboAtk;
            set
            {
                comboAtk = value;
            }
        }

        #region ATTACK DELAY
        [Header("Attack Delay")]
        public float delayAxe = 1.15f;
        public float delayHammer = 1.15f;
        public float delaySickle = 1.15f;
        #endregion

        private Vector3 offsetSpin = new Vector3(0, 20, 0);

        public bool IsStartedUseSkill { get => isStartedUseSkill; set { isStartedUseSkill = value; } }

        public float GetCurrentDurationAnimation()
        {
            return GetDurationAnimation(selectedAnimation);
        }

        public void LoadData(SaveObject save)
        {
            Debug.Log("LOAD COLOR MC");
            Material mtrlTorso = partAnimation_Torso.PartSprite.material;
            Material mtrlHair = partAnimation_Hair.PartSprite.material;
            mtrlTorso.SetColor("_SkinColor", save.skinColor);
            mtrlHair.SetColor("_HairColor", save.hairColor);
            mtrlTorso.SetColor("_EyesColor", save.eyesColor);
            mtrlTorso.SetColor("_ClothColor", save.clothColor);
            mtrlTorso.SetColor("_CapeColor", save.capeColor);

            Color skinHairColor = new Color();
            Vector3 multi1 = mtrlTorso.GetVector("_Multi_1");
            Vector3 multi2 = mtrlTorso.GetVector("_Multi_2");

            Color.RGBToHSV(save.skinColor, out float h, out float s, out float v);

            float hueA = (h + 0.6f) % 1f;
            float skinThreshold = 0.5f;

            if (hueA <= skinThreshold)
            {
                skinHairColor.r = save.skinColor.r * multi1.x * multi1.x;
                skinHairColor.g = save.skinColor.g * multi1.y * multi1.y;
                skinHairColor.b = save.skinColor.b * multi1.z * multi1.z;
            }
            else
            {
                skinHairColor.r = save.skinColor.r * multi2.x * multi2.x;
                skinHairColor.g = save.skinColor.g * multi2.y * multi2.y;
                skinHairColor.b = save.skinColor.b * multi2.z * multi2.z;
            }
            mtrlHair.SetColor("_SkinColor", skinHairColor);

            PlayerCharacter.Instance.characterCreationGenderAndHair.ChangeGender(save.gender, true);
            PlayerCharacter.Instance.characterCreationGenderAndHair.ChangeHair(save.hairID);
        }

        #region PUBLIC METHOD
        public override void INIT(MainCharacter _mainChar)
        {
            base.INIT(_mainChar);

            selectedSetting = dataSetting.GetSetting(selectedAnimation);
            player = (PlayerCharacter)_mainChar;
            isCanStacking = false;
            stackingCombo = new List<GlobalEnum.TypeAnimation>();
        }

        public void UPDATE(ref Vector2 move, string _pushedAction, GlobalEnum.Direction currentDirection, IInteractiveObject interactObject, List<IInteractiveObject> interactObjectList, bool isHold, bool isRelease, bool isUseSkill
            )
        {
            if (IS_STOP)
            {
                Debug.Log("RETURN");
                return;
            }

            if (interactObjectList != null && interactObjectList.Count > 0)
            {
                foreach(IInteractiveObject obj in interactObjectList)
                {
                    if (obj != null)
                    {
                        if (obj.ToString().Contains("ClimbPoint"))
                        {
                            isClimbUp = true;
                            isAnimate = false;
                        }
                        else if (obj.ToString().Contains("ClimbEndPoint"))
                        {
                            move = player.CurrentDirection.GetVectorFromDirection();
                            isAnimate = true;
                        }

                    }
                }
            }
            else
            {
                if (isClimbUp)
                {
                    isClimbUp = false;
                }
            }

            pushedAction = _pushedAction;
            if (!CheckMatch(stackingCombo, comboAtk) && stackingCombo.Count > 0 && pushedAction == "PETAK")
            {
                if ((selectedAnimation == TypeAnimation.Atk1 || selectedAnimation == TypeAnimation.Atk1B || selectedAnimation == TypeAnimation.Atk2 || selectedAnimation == TypeAnimation.Atk2B || selectedAnimation == TypeAnimation.Atk3 || selectedAnimation == TypeAnimation.Atk3B))
                {
                    isCanStacking = true;
                }

            }
            if (player != null)
            {
                tDelay += Time.deltaTime;
                switch (player.SelectedAtk)
                {
                    case TypeAnimation.Atk1:
                        {
                            canAttack = tDelay > delaySickle;
                            break;
                        }
                    case TypeAnimation.Atk2:
                        {
                            canAttack = tDelay > delayHammer;
                            break;
                        }
                    case TypeAnimation.Atk3:
                        {
                            canAttack = tDelay > delayAxe;
                            break;
                        }
                }
            }

            if (!isAnimate)
            {

                if (pushedAction == "PETAK" && canAttack)
                {
                    switch (_animState)
                    {
                        case AnimState.NORMAL:
                            {
                                if (player.WeaponType == WeaponTypeEnum.ACID_TRAP)
                                {
                                    _animState = AnimState.ATTACK;
                                    selectedAnimation = player.SelectedAtk;
                                }
                                else
                                {
                                    _animState = AnimState.ATTACK;
                                    if (isStartedUseSkill)
                                    {
                                        selectedAnimation = player.SelectedSkill;
                                    }
                                    else
                                    {
                                        selectedAnimation = player.SelectedAtk;
                                    }

                                    stackingCombo.Add(selectedAnimation);
                                    Chemist_SFX.PLAY_SFX_WEAPON(selectedAnimation);
                                    isStartedUseSkill = false;
                                    player.Reset();
                                    move = Vector2.zero;
                                }


                                break;
                            }
                    }
                }
                else if (pushedAction == "SILANG")
                {
                    switch (_animState)
                    {
                        case AnimState.NORMAL:
                            {
                                if (player.characterRolling.IsCanRolling())
                                {
                                    selectedAnimation = TypeAnimation.Dash;

                                    AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.ROLL, 1);
                                }
                                break;
                            }
                    }
                }
                else
                {
                    if (move != Vector2.zero && !isRelease)
                    {
                        switch (_animState)
                        {
                            case AnimState.NORMAL:
                                {
                                    selectedAnimation = TypeAnimation.Run;
                                    break;
                                }
                            case AnimState.FISHING:
                                {
                                    break;
                                }
                            case AnimState.HORSERIDE:
                                {
                                    selectedAnimation = TypeAnimation.RunHorseride;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        switch (_animState)
                        {
                            case AnimState.NORMAL:
                                {
                                    selectedAnimation = TypeAnimation.Idle;
                                    if (stackingCombo.Count > 0)
                                    {
                                        stackingCombo.Clear();
                                    }

                                    break;
                                }
                            case AnimState.FISHING:
                                {
                                    selectedAnimation = TypeAnimation.FishIdle;
                                    break;
                                }
                            case AnimState.HORSERIDE:
                                {
                                    selectedAnimation = TypeAnimation.IdleHorseride;
                                    break;
                                }
                        }
                    }
                }
            }
            switch (selectedAnimation)
            {
                case GlobalEnum.TypeAnimation.Dash:
                    {
                        move = player.ExtraDirection.GetVectorFromDirection();
                        if (selectedSetting.typeAnimation == GlobalEnum.TypeAnimation.Dash && move != Vector2.zero)
                        {
                            player.EnergySpeed = Mathf.Lerp(150f, 0, dashCurve.Evaluate(t / selectedSetting.durationAnimation));

                            if (player.EnergySpeed < 1)
                            {
                                move = Vector2.zero;
                            }
                        }
                        break;
                    }
                case GlobalEnum.TypeAnimation.Idle:
                    {

                        if (player != null && player.EnergySpeed != 100f)
                        {
                            player.EnergySpeed = 100f;
                        }
                        break;
                    }
                case TypeAnimation.Atk1:
                case TypeAnimation.Atk2:
                case TypeAnimation.Atk3:
                case TypeAnimation.Atk1B:
                case TypeAnimation.Atk2B:
                case TypeAnimation.Atk3B:
                    {
                        if (frame == 0)
                        {
                            if (player.controller.Rotate == Vector2.left || player.controller.Rotate == Vector2.up || player.controller.Rotate == Vector2.right || player.controller.Rotate == Vector2.down)
                            {
                                move = new Vector2(player.controller.Rotate.X, player.controller.Rotate.Y);
                                player.SetDirection(move.GetDirectionFromVector());
                            }

                        }
                    }
                    break;

                case TypeAnimation.Charge1:
                case TypeAnimation.Charge2:
                case TypeAnimation.Charge3:
                    {
                        move = Vector2.zero;
                        break;
                    }
            }

            if (isUseSkill && !isStartedUseSkill)
            {
                isStartedUseSkill = true;
                originalPosition = new Vector3(player.POSITION.x, player.POSITION.y, player.POSITION.z);
            }

            if (currentAnimation != selectedAnimation)
            {
                currentAnimation = selectedAnimation;

                selectedSetting = dataSetting.GetSetting(currentAnimation);

                SetLayering(currentDirection);
                Reset(0);

                if (!selectedSetting.looping)
                {
                    isAnimate = true;
                }
            }

            float delta = Time.deltaTime;
            Play(currentDirection, delta, interactObject, isHold && !isRelease, selectedSetting.durationAnimation, selectedSetting.totalFrame);
        }

        protected void Play(GlobalEnum.Direction dir, float delta, IInteractiveObject interactiveObject, bool isHold, float durationAnimation, int totalFrame)
        {
            if (lastFrame != frame)
            {
                if (player != null)
                {
                    player.characterCollider.IsShowCollider(dir, frame, selectedSetting);
                }
               
                lastFrame = frame;
                if (player != null && currentAnimation == player.SelectedTools.NormalAnimation && player.SelectedTools is ToolsData_Projectile && frame == 1)
                {
                    BattleController.Instance.bulletPoolingController.SpawnBullet(CharacterIDEnum.CharacterType.PLAYER, ((ToolsData_Projectile)player.SelectedTools).projectileID, player.POSITION, player.CurrentDirection, default(Vector2), true);
                }


            }

            base.Play(dir, delta, durationAnimation, totalFrame);

            PlayPerPart(dir, delta, partAnimation_Hat, Data_HatList, frame, null);
            PlayPerPart(dir, delta, partAnimation_Hair, Data_HairList, frame, null);
            PlayPerPart(dir, delta, partAnimation_Tools, Data_ToolsList, frame, selectedSetting.customLayer == null ? null : selectedSetting.customLayer.GetLayerCustomByDirection(dir));
            PlayPerPart(dir, delta, partAnimation_Torso, Data_TorsoList, frame, null);
            PlayPerPart(dir, delta, partAnimation_Particle, Data_ParticleList, frame, null);

            if (isHold) { return; }

            if (t >= selectedSetting.durationAnimation)
            {
                if (selectedAnimation == GlobalEnum.TypeAnimation.Dash)
                {
                    player.EnergySpeed = 100f;
                }
                if (selectedSetting.looping)
                {
                    Reset(0);
                }




                if (!selectedSetting.looping)
                {
                    FinishedAnimation();

                    if (isCharge)
                    {
                        isCharge = false;

                        return;
                    }

                    if (_animState == GlobalEnum.AnimState.END)
                    {
                        player.DisableController();
                        return;
                    }
                    bool isChecking = true;
                    if (isCanStacking && _animState == GlobalEnum.AnimState.ATTACK)
                    {
                        selectedAnimation = GetNextAnimation();
                        if (selectedAnimation != GlobalEnum.TypeAnimation.NONE)
                        {
                            stackingCombo.Add(selectedAnimation);
                            isCanStacking = false;
                        }
                        isChecking = selectedAnimation == GlobalEnum.TypeAnimation.NONE;
                    }
                    if (isChecking)
                    {
                        if (CheckMatch(stackingCombo, comboAtk))
                        {
                            if (player.holdAction > 0)
                            {
                                player.holdAction = 0.1f;
                            }
                           
                        }

                        isCanStacking = false;
                        isStartedUseSkill = false;
                        _animState = GlobalEnum.AnimState.NORMAL;
                        if (stackingCombo.Count > 0)
                        {
                            stackingCombo.Clear();
                        }

                        canAttack = false;
                        tDelay = 0;
                    }
                }
            }
        }
        

        private GlobalEnum.TypeAnimation GetNextAnimation()
        {
            GlobalEnum.TypeAnimation _typeAnimation = TypeAnimation.Atk1;
            int _index = stackingCombo.Count;
            try
            {
                if (stackingCombo.Contains(TypeAnimation.Atk1) || stackingCombo.Contains(TypeAnimation.Atk2) || stackingCombo.Contains(TypeAnimation.Atk3))
                {
                    _typeAnimation = comboAtk[_index];
                    Chemist_SFX.PLAY_SFX_WEAPON(_typeAnimation);
                }
            }
            catch (Exception)
            {
                return TypeAnimation.NONE;
            }

            return _typeAnimation;
        }

        public void PlayAnimation(GlobalEnum.TypeAnimation anim)
        {
            isAnimate = true;
            selectedAnimation = anim;
        }

        public void StopAnimationLooping()
        {
            isAnimate = false;
        }

        public void DoFainted()
        {
            player.SetDirection(Direction.Bottom);
            _animState = GlobalEnum.AnimState.END;
            PlayAnimation(GlobalEnum.TypeAnimation.Fainted);
        }

        public void PassedOut()
        {
            player.SetDirection(Direction.Bottom);
            _animState = GlobalEnum.AnimState.END;
            PlayAnimation(GlobalEnum.TypeAnimation.Sleepy);
        }

        public void ReturnToIdle(Direction _direction = Direction.Bottom)
        {
            player.SetDirection(_direction);
            _animState = GlobalEnum.AnimState.NORMAL;
            PlayAnimation(GlobalEnum.TypeAnimation.Idle);
            isAnimate = false;
        }

        public bool IsCombo()
        {
            return stackingCombo.Count > 0;
        }

        private bool CheckMatch(List<GlobalEnum.TypeAnimation> l1, List<GlobalEnum.TypeAnimation> l2)
        {
            if (l1 == null || l2 == null)
            {
                return false;
            }
            if (l1.Count != l2.Count)
            {
                return false;
            }


            for (int i = 0; i < l1.Count; i++)
            {
                if (l1[i] != l2[i])
                {
                    return false;
                }
            }

            return true;
        }

        protected override void FinishedAnimation()
        {
            base.FinishedAnimation();
            player.characterCollider.FinishedAnimation();
        }

        public override IEnumerator HitAnimation()
        {
            yield return StartCoroutine(base.HitAnimation());

            float diff = 0.1f;

            for (int totalBlink = 4, i = 0; i < totalBlink; i++)
            {
                HitBlink(false, Color.white);
                yield return new WaitForSeconds(diff);

                HitBlink(true, new Color(174 / 255f, 97 / 255f, 106 / 255f, 150 / 255f));
                yield return new WaitForSeconds(diff);
            }

            yield return new WaitForSeconds(0.3f);


            HitBlink(true, Color.white);


            player.Reset();
        }

        private void HitBlink(bool isEnable, Color color)
        {
            partAnimation_Hair.PartSprite.enabled = isEnable;
            partAnimation_Hat.PartSprite.enabled = isEnable;
            partAnimation_Tools.PartSprite.enabled = isEnable;
            partAnimation_Torso.PartSprite.enabled = isEnable;
            partAnimation_Particle.PartSprite.enabled = isEnable;

            partAnimation_Hair.PartSprite.color = color;
            partAnimation_Hat.PartSprite.color = color;
            partAnimation_Tools.PartSprite.color = color;
            partAnimation_Torso.PartSprite.color = color;
            partAnimation_Particle.PartSprite.color = color;
        }

        #region SET LAYERING
        protected override void SetLayering(GlobalEnum.Direction dir)
        {
            for (int i = 0; i < listSpriteLayering.Count; i++)
            {
                if (listSpriteLayering[i].Dir == dir)
                {
                    if (partAnimation_Hair != null)
                        partAnimation_Hair.SetPartLayer(listSpriteLayering[i].PartLayer_Hair);

                    if (partAnimation_Hat != null)
                        partAnimation_Hat.SetPartLayer(listSpriteLayering[i].PartLayer_Hat);

                    if (partAnimation_Tools != null)
                        partAnimation_Tools.SetPartLayer(listSpriteLayering[i].PartLayer_Tools);

                    if (partAnimation_Torso != null)
                        partAnimation_Torso.SetPartLayer(listSpriteLayering[i].PartLayer_Torso);

                    if (partAnimation_Particle != null)
                        partAnimation_Particle.SetPartLayer(listSpriteLayering[i].PartLayer_Particle);
                }
            }
        }
        #endregion

        public override void Reset(int totalFrame = 0)
        {
            base.Reset(selectedSetting.totalFrame);
            {
                if (player != null)
                {
                    player.characterCollider.ResetCollider();
                }
                if (partAnimation_Hair != null)
                    partAnimation_Hair.Reset();

                if (partAnimation_Hat != null)
                    partAnimation_Hat.Reset();

                if (partAnimation_Tools != null)
                    partAnimation_Tools.Reset();

                if (partAnimation_Torso != null)
                    partAnimation_Torso.Reset();

                if (partAnimation_Particle != null)
                    partAnimation_Particle.Reset();
            }
        }

        public List<SpriteRenderer> GetSprites()
        {
            List<SpriteRenderer> list = new List<SpriteRenderer>();
            list.Add(partAnimation_Torso.PartSprite);
            list.Add(partAnimation_Hair.PartSprite);
            return list;
        }
        #endregion
    }
}
