/*
 * Holds the event IDs that are excluded from game progression, with a membership check and a count
 * of those events.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Event Game Progression Setting", menuName= "Chemist/Settings/Event Game Progression Setting")]
public class EventGameProgressionSetting : ScriptableObject
{
   [Header("Unwanted Event for Progression")]
   public List<ChemistEventEnum.ChemistEventID> UNWANTED_EVENT_LIST_FOR_PROGRESSION;

   /// <summary>
   /// Linear Contains search over the configured list.
   /// </summary>
   public bool CHECK_IS_ON_UNWANTED_LIST(ChemistEventEnum.ChemistEventID _eventID)
   {
      bool _returnValue = UNWANTED_EVENT_LIST_FOR_PROGRESSION.Contains(_eventID);
      return _returnValue;
   }

   /// <summary>
   /// Counts the list entries, so an ID listed twice is counted twice.
   /// </summary>
   public int UNWANTED_EVENT_COUNT
   {
       get
       {
           return this.UNWANTED_EVENT_LIST_FOR_PROGRESSION.Count;
       }
   }
}
