/*
 * Reports each pet to the achievement check, adding one to the dog-petting achievement group.
 */
using System;
using UnityEngine;

public class DogiePet : MonoBehaviour
{
    public Action<bool> OnPet;
    private readonly int TOTAL_MINUTES = 60;

    public void PET()
    {
        AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.PET_DOG, 1);
    }
}
