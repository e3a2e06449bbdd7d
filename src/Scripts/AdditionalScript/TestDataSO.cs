/*
 * Odin's SerializedScriptableObject lets this asset serialize a dictionary from field id to a
 * small data class holding one monster id.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[CreateAssetMenu(fileName = "TestDataSO", menuName = "Chemist/TestDataSO")]
public class TestDataSO : SerializedScriptableObject
{
    public Dictionary<GlobalEnum.FieldID, TestClassData> testDicitonary;
}

public class TestClassData
{
    public MonsterEnum.MonsterID testID;
}
