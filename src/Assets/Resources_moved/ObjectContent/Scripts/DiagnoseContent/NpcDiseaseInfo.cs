/*
 * Shows a patient's portrait, name, symptom complaints and satisfaction bar in a panel that fades
 * and slides in and out. Set fills one SymptomComplaintList row per symptom in the disease data,
 * hides the spare rows and leaves the panel transparent. Show and Hide tween the alpha of every
 * cached child sprite, text and the portrait while moving the panel sideways. CureSymptom ticks
 * the matching row, adds that symptom's points to the disease's currentSP after 0.3 s, and after 2
 * s raises OnDiseaseUpdate with the all-cured flag as sender. Set must run before CureSymptom,
 * because diseaseData and totalSymptom are filled there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cinemachine;
using UnityEngine.AddressableAssets;

public class NpcDiseaseInfo : MonoBehaviour
{
    private readonly Vector3 DEFAULT_POSITION = new Vector3(-200f, 150f, 0f); 
    private readonly float SHOW_POSITION = -235f;
    private readonly float HIDE_POSITION = -260f;
    private readonly float NPC_POTRAIT_SCALE = 1.8f;
    
    private DiseaseData diseaseData;
    
    [SerializeField] private List<SymptomComplaintList> symptomComplaintList;
    /// <summary>
    /// Counts rows whose symptomCure flag is set. Rows hidden by Set have the flag cleared by Hide,
    /// so they never add to the count.
    /// </summary>
    private int symptomCureCnt {
        get {
            int _cnt = 0;
            for (int i = 0; i < symptomComplaintList.Count; i++) {
                if (symptomComplaintList[i].symptomCure) {
                    _cnt++;
                }
            }
            return _cnt;
        }
    }
    
    private int totalSymptom;
    /// <summary>
    /// True once the cured rows reach the symptom count. With zero symptoms it is true at once.
    /// </summary>
    private bool allSymptomCure => symptomCureCnt >= totalSymptom;

    /// NPC Details
    [SerializeField] private Image npcImage;
    [SerializeField] private TextMeshProUGUI npcNameTxt;
    
    /// Patient Satisfaction
    [SerializeField] private DiagnoseSatisfactionLevel diagnoseSatisfactionLevel;
    public float GetSatisfactionPercentage => diagnoseSatisfactionLevel.GetSatisfactionPercentage;
    
    private tk2dBaseSprite[] tk2dSpriteAr;
    private SpriteRenderer[] spriteAr;
    private TextMeshProUGUI[] textAr;
    
    public EventHandler OnDiseaseUpdate;
    [SerializeField] private AudioEnum.SFXID completeSFX;

    private void Awake() {
        // Inactive children are included so that SetAlpha also reaches objects that are switched
        // on later.
        tk2dSpriteAr = GetComponentsInChildren<tk2dBaseSprite>(true);
        spriteAr = GetComponentsInChildren<SpriteRenderer>(true);
        textAr = GetComponentsInChildren<TextMeshProUGUI>(true);
        
        SetAlpha(0);
    }

    /// <summary>
    /// With 5 rows and 3 symptoms, rows 0 to 2 are filled and rows 3 and 4 are hidden.
    /// </summary>
    public void Set(DiseaseData _diseaseData, NPCEnum.NpcID _npcID = NPCEnum.NpcID.NONE)
    {
        diseaseData = _diseaseData;
        List<SymptomPointData> _listSymptomData = _diseaseData.symptomDataList;
        int _totalSymptom = _listSymptomData.Count;

        for (int i = 0; i < symptomComplaintList.Count; i++) {
            if (i < _totalSymptom) {
                symptomComplaintList[i].Set(_listSymptomData[i]);
            }
            else {
                symptomComplaintList[i].Hide();
            }
        }
        
        // Counts every symptom in the data, not only those that got a row.
        totalSymptom = _listSymptomData.Count;

        // With NONE, the portrait and name from the previous call stay as they were.
        if (_npcID != NPCEnum.NpcID.NONE) {
            NPCDatas _npc = NPCManager.GET_NPC_DATA(_npcID);
            PotraitDataManager.SET_POTRAIT(npcImage, _npcID, NPC_POTRAIT_SCALE);
            npcNameTxt.text = _npc.GetNPCName;
        }
        
        diagnoseSatisfactionLevel.Set(_diseaseData.currentSP, _diseaseData.targetSP);
        
        SetAlpha(0);
    }

    public void Show() {
        gameObject.SetActive(true);
        // The panel always starts from x = -200 and slides to -235, so an earlier Hide position
        // does not carry over.
        transform.localPosition = DEFAULT_POSITION;
        
        SetAlpha(0);
        LeanTween.value(0f, 1f, 0.3f)
            .setOnUpdate(OnAlpha);

        void OnAlpha(float _a) {
            SetAlpha(_a);
        }
        
        LeanTween.moveLocalX(gameObject, SHOW_POSITION, 0.3f);
    }
    
    /// <summary>
    /// Fades out and slides to x = -260 from the current position; the game object stays active.
    /// </summary>
    public void Hide()
    {
        SetAlpha(1);
        LeanTween.value(1f, 0f, 0.3f)
            .setOnUpdate(OnAlpha);
        
        void OnAlpha(float _a) {
            SetAlpha(_a);
        }
        
        LeanTween.moveLocalX(gameObject, HIDE_POSITION, 0.3f);
    }

    public void CureSymptom(SymptomPointData _symptomData) {
        // The row is found by reference equality with the SymptomPointData object that was passed
        // to that row's Set.
        SymptomComplaintList _symptom = GetSymptomListByData(_symptomData);
        _symptom.SymptomCure();
        
        // Update Score when animation is complete!
        LeanTween.value(0f, 1f, 0.3f).setOnComplete(CompleteAnim);
        
        void CompleteAnim() {
            SetSatisfactionLevel(_symptomData.GetSymptomDifficulty);
        }
        
        // The event fires 2 s after the cure. The boolean allSymptomCure is passed as the sender
        // argument, so listeners read it by casting sender to bool.
        LeanTween.value(0f, 1f, 2f).setOnComplete(Complete);
        
        void Complete() {
            OnDiseaseUpdate(allSymptomCure, EventArgs.Empty);
        }
    }

    private SymptomComplaintList GetSymptomListByData(SymptomPointData _symptomData) {
        return symptomComplaintList.Find((SymptomComplaintList _data) => _data.GetSymptomPointData == _symptomData);
    }

    public void SetSatisfactionLevel(int _score) {
        // The stored value is clamped to 0..targetSP. For example, currentSP 90, targetSP 100 and
        // score 15 give 100, but the bar below still receives the raw 15.
        diseaseData.currentSP = Mathf.Clamp(diseaseData.currentSP + _score, 0, diseaseData.targetSP);
        diagnoseSatisfactionLevel.SetSatisfactionLevel(_score);
    }

    /// <summary>
    /// Only the alpha is changed; each component keeps its own RGB.
    /// </summary>
    public void SetAlpha(float _a) {
        Color _c;
        
        // Set sprite alpha (for TK)
        foreach (tk2dBaseSprite _t in tk2dSpriteAr) {
            _c = _t.color;
            _c.a = _a;
            _t.color = _c;
        }
        
        // Set text alpha
        foreach (TextMeshProUGUI _t in textAr) {
            _c = _t.color;
            _c.a = _a;
            _t.color = _c;
        }
        
        // Set spriteRenderer alpha (for Unity's SpriteRenderer)
        foreach (SpriteRenderer _sr in spriteAr) {
            _c = _sr.color;
            _c.a = _a;
            _sr.color = _c;
        }
        
        _c = npcImage.color;
        _c.a = _a;
        npcImage.color = _c;
    }
}
