/*
 * Disease tuning asset. It builds the symptom patterns for an upgrade level, holds the mini game
 * chance lists, and draws random day counts and sick-NPC counts from inclusive min/max ranges.
 * GET_DISEASE_PATTERN shares its result with DiseaseDataManager, which acts as a one-entry cache
 * keyed by upgrade level.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Disease/DiseaseSettingsDataSO", fileName = "DiseaseSettingsDataSO")]
public class DiseaseSettingsDataSO : ScriptableObject
{
   [Header("SYMPTOM PROGRESSION PATTERN")]
   [SerializeField]
   private List<DiseasePattern> pattern_A;

   [SerializeField]
   private List<DiseasePattern> pattern_B;

   [SerializeField]
   private List<DiseasePattern> pattern_C;

   [SerializeField]
   private List<DiseasePattern> pattern_D;

   [Header("MINI GAMES CHANGES")]
   public List<float>           chanceList_1;

   public List<float>           chanceList_2;

   public List<float>           chanceList_3;

   /// <summary>
   /// Levels add up: each level adds its own pattern group after the lower groups. For example,
   /// level 2 yields A then B then C. A level outside 0–3 yields an empty pattern list, which is
   /// still stored and returned.
   /// </summary>
   public DiseasePatternList    GET_DISEASE_PATTERN(int upgradeLevel)
   {
      List<DiseasePattern> _tempListPattern = new List<DiseasePattern>();

      // The cache is reused only when it is non-empty and was built for the same level. An empty
      // result is therefore rebuilt on every call.
      if(DiseaseDataManager.GetDiseasePatternList.pattern.Count > 0 && DiseaseDataManager.GetDiseasePatternList.upgradeLevel == upgradeLevel)
      {
         return DiseaseDataManager.GetDiseasePatternList;
      }

      switch (upgradeLevel)
      {
         case 0:
            _tempListPattern.AddRange(this.pattern_A);
         break;

         case 1:
            _tempListPattern.AddRange(this.pattern_A);
            _tempListPattern.AddRange(this.pattern_B);
         break;

         case 2:
            _tempListPattern.AddRange(this.pattern_A);
            _tempListPattern.AddRange(this.pattern_B);
            _tempListPattern.AddRange(this.pattern_C);
         break;

         case 3:
            _tempListPattern.AddRange(this.pattern_A);
            _tempListPattern.AddRange(this.pattern_B);
            _tempListPattern.AddRange(this.pattern_C);
            _tempListPattern.AddRange(this.pattern_D);
         break;
      }

      DiseasePatternList _dPatternList = new DiseasePatternList();
      _dPatternList.upgradeLevel = upgradeLevel;
      _dPatternList.pattern = _tempListPattern;

      // The new list replaces the cached one, so a later call at the same level returns this same
      // object instead of rebuilding it.
      DiseaseDataManager.RenewDiseasePatternList(_dPatternList);

      return _dPatternList;
   }

   [Header("NPC SICK SETTINGS")]
   public int                   TOTAL_NPC_SICK = 2;

   public int                   MIN_DAYS_START_DISEASE = 3;

   public int                   MAX_DAYS_START_DISEASE = 4;

   public int                   DEFAULT_NPC_HP = 4;

   public int                   GET_NEXT_START_DISEASE
   {
      get
      {
         // Unity's integer Random.Range excludes its upper bound, so the +1 makes the max
         // reachable. With the defaults 3 and 4, the result is 3 or 4.
         return Random.Range( this.MIN_DAYS_START_DISEASE, this.MAX_DAYS_START_DISEASE + 1);
      }
   }


   [Header("SUDDEN SETTINGS")]
   public int                   MIN_TOTAL_SICK_NPC_SUDDEN_DISEASE = 3;

   public int                   MAX_TOTAL_SICK_NPC_SUDDEN_DISEASE = 5;

   public int                   MIN_DAYS_SUDDEN_DISEASE = 25;

   public int                   MAX_DAYS_SUDDEN_DISEASE = 35;

   public int                   GET_NEXT_SUDDEN_DISEASE
   {
      get
      {
         // Inclusive draw between the min and max days. With the defaults, any value from 25 to
         // 35.
         return Random.Range( this.MIN_DAYS_SUDDEN_DISEASE, this.MAX_DAYS_SUDDEN_DISEASE + 1);
      }
   }

   public int                   GET_TOTAL_SICK_NPC_SUDDEN_DISEASE
   {
      get
      {
         // Inclusive draw between the min and max sick-NPC counts. With the defaults, 3, 4 or 5.
         return Random.Range( this.MIN_TOTAL_SICK_NPC_SUDDEN_DISEASE,this.MAX_TOTAL_SICK_NPC_SUDDEN_DISEASE + 1);
      }
   }

}
