/*
 * Serializable pairing of a field ID with the spawn point data for that field, exposed through
 * read-write properties.
 */
using System;
using UnityEngine;
using GlobalEnum;

[Serializable]
public class RegionField
{
    [SerializeField] private FieldID _fieldID;
    [SerializeField] private BaseSpawnPointData[] _baseSpawnPointDatas;

    public FieldID fieldID { get => _fieldID; set => _fieldID = value; }

    public BaseSpawnPointData[] baseSpawnPointDatas { get => _baseSpawnPointDatas; set => _baseSpawnPointDatas = value; }
}
