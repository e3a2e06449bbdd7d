/*
 * Maps field IDs to the positions where the dog waits. Callers can check a field with HasKey
 * before reading it with GetPosition.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Dog Waiting Point", menuName = "Chemist/Dog Waiting Point")]
public class DogWaitingPointSO : ScriptableObject
{
   public DogWaitPositionDict dogWaitingPositionList;

   /// <summary>
   /// The dictionary lookup expects the field to be present, so check with HasKey first.
   /// </summary>
   public Vector3 GetPosition(GlobalEnum.FieldID _fieldID)
   {
       return dogWaitingPositionList[_fieldID];
   }

   public bool HasKey(GlobalEnum.FieldID _fieldID)
   {
       return dogWaitingPositionList.ContainsKey(_fieldID);
   }

}
