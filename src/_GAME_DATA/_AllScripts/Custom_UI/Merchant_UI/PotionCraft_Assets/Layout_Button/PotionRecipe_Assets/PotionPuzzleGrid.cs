/*
 * Cell of the potion puzzle board. It fades its frame, plays or stops up to four water animations,
 * and toggles a block overlay together with its isBlocked and isActive flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PotionPuzzleGrid : ChemistCustomButton{

    [SerializeField]
    tk2dBaseSprite gridBlock;

    [HideInInspector]
    public bool isActive, isBlocked;
    
    [SerializeField]
    List<tk2dSpriteAnimator> waterAnimationSpriteList;
    
    [SerializeField]
    List<Cynobex.SpritedowAnimator.SpriteAnimator> waterGridAnimList;

    public void SetGridOpacity(float _a){
        Color _color = buttonFrame.color;
        _color.a = _a;
        buttonFrame.color = _color;
    }

    public void StartWater(List<bool> _list){
        // Reads indices 0 to 3, so both the flag list and waterGridAnimList need at least four
        // entries; only entries flagged true start and become visible.
        for(int i=0; i<4; i++){
            if(_list[i]){
                waterGridAnimList[i].PlayStartingAtFrame(0,false,false,Cynobex.SpritedowAnimator.LoopType.repeat);
                waterGridAnimList[i].gameObject.SetActive(true);
            }
        }
    }

    public void StopWater(){
        for(int i=0; i<4;i++){
            waterGridAnimList[i].Stop();
            waterGridAnimList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True hides the overlay and sets both flags. False shows the overlay at alpha 0.2, dims the
    /// frame to alpha 0.5, and clears both flags.
    /// </summary>
    public bool blocked{
        set{
            if(value){
                gridBlock.gameObject.SetActive(false);
                isBlocked = true;
                isActive = true;
            }
            else{
                Color _blockColor = buttonFrame.color;
                _blockColor.a = 0.5f;

                Color _color = gridBlock.color;
                _color.a = 0.2f;
                gridBlock.gameObject.SetActive(true);
                gridBlock.color = _color;

                buttonFrame.color = _blockColor;

                isBlocked = false;
                isActive = false;
            }
        }
    }
}
