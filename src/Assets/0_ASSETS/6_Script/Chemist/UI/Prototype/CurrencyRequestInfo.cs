/*
 * Holds serialized references to a currency icon and its target counter and has no behaviour of
 * its own.
 */
using UnityEngine;

public class CurrencyRequestInfo : MonoBehaviour
{
    [SerializeField] private tk2dSprite currencyIcon;
    [SerializeField] private TargetCounter currencyCounter;
}
