/*
 * Editor-tuned upgrade settings: a total count, an HP upgrade bonus and an HP prefix string, all
 * exposed read-only.
 */
using GlobalEnum;
using UnityEngine;

[CreateAssetMenu(menuName = "Upgrade/Status", fileName = "Upgrade Status SO")]
public class UpgradeStatusSO : ScriptableObject
{
    [SerializeField] int totalSO = 10;

    [Header("BONUS")]
    [SerializeField] int bonusUpgradeHP = 10;

    [Header("PREFIX")]
    [SerializeField] string prefixHP = "HP_";

    public int TotalSO => totalSO;
    public int BonusUpgrageHP => bonusUpgradeHP;
    public string PrefixHP => prefixHP; 
}
