/*
 * Builds the character preview for character creation by swapping the torso and hair sprite lists
 * on a CharacterAnimationPlayer and recording the choice in PlayerData. ChangeGender picks the
 * torso list and, unless told to skip, re-applies the current hair index. ChangeHair then resolves
 * that index against the list for the current gender. When inGame is false, Awake starts the
 * player as male with hair 0, and Update refreshes it every frame facing bottom. Each change also
 * forces one refresh, so the preview updates even while disableUpdate is set.
 */
using CharacterChemist.Animation;
using System.Collections.Generic;
using UnityEngine;

public class CharacterCreationGenderAndHair : MonoBehaviour
{
    public CharacterAnimationPlayer animPlayer;

    public bool inGame;

    public bool disableUpdate;

    [HeaderAttribute("Gender SO")]
    public CharacterChemist.SpriteDataAnimatorList maleTorso;
    public CharacterChemist.SpriteDataAnimatorList femaleTorso;

    [HeaderAttribute("Hair SO")]
    public List<CharacterChemist.SpriteDataAnimatorList> maleHairList;
    public List<CharacterChemist.SpriteDataAnimatorList> femaleHairList;

    private CharacterIDEnum.CharacterGender gender;
    private int hairStyleID;

    public CharacterIDEnum.CharacterGender testGender;
    public int testIndex;

    private void Awake()
    {
        if (!inGame)
        {
            if (animPlayer != null)
                animPlayer.INIT(null);

            gender = CharacterIDEnum.CharacterGender.MALE;
            hairStyleID = 0;
        }
    }

    private void Update()
    {
        if (disableUpdate)
            return;

        if (!inGame && animPlayer != null)
        {
            Vector2 value = Vector2.zero;

            animPlayer.UPDATE(ref value, "NONE", GlobalEnum.Direction.Bottom,null, null, false, false, false);
        }
    }

    public void ChangeGender(CharacterIDEnum.CharacterGender _gender, bool skipChangeHair = false)
    {
        gender = _gender;
        switch (gender)
        {
            case CharacterIDEnum.CharacterGender.MALE:
                animPlayer.DATA_TORSO_LIST = maleTorso;
                break;
            case CharacterIDEnum.CharacterGender.FEMALE:
                animPlayer.DATA_TORSO_LIST = femaleTorso;
                break;
        }

        // Hair is re-applied after the gender switch because the same index now points into a
        // different list; e.g. if femaleHairList has 3 entries, index 3 falls back to 0.
        if(!skipChangeHair)
            ChangeHair(hairStyleID);

        PlayerData.GENDER = gender;

        Vector2 value = Vector2.zero;
        animPlayer.UPDATE(ref value, "NONE", GlobalEnum.Direction.Bottom, null, null, false, false, false);
    }

    public void ChangeHair(int _hairStyleID)
    {
        switch (gender)
        {
            case CharacterIDEnum.CharacterGender.MALE:
                // An index at or past the end of the list falls back to 0; the index must not be
                // negative.
                hairStyleID = (_hairStyleID >= maleHairList.Count) ? 0 : _hairStyleID;
                animPlayer.DATA_HAIR_LIST = maleHairList[hairStyleID];
                break;
            case CharacterIDEnum.CharacterGender.FEMALE:
                hairStyleID = (_hairStyleID >= femaleHairList.Count) ? 0 : _hairStyleID;
                animPlayer.DATA_HAIR_LIST = femaleHairList[hairStyleID];
                break;
        }

        PlayerData.HAIR_STYLE_ID = hairStyleID;

        Vector2 value = Vector2.zero;
        animPlayer.UPDATE(ref value, "NONE", GlobalEnum.Direction.Bottom, null, null, false, false, false);
    }

    [ContextMenu("test Gender")]
    public void TestGender()
    {
        ChangeGender(testGender);
    }

    [ContextMenu("test Index")]
    public void TestIndex()
    {
        ChangeHair(testIndex);
    }
}
