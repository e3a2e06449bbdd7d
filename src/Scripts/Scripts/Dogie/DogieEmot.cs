using System;
using System.Collections.Generic;

using UnityEngine;

using GlobalEnum;

/* Handle dogie expression */
public class DogieEmot : MonoBehaviour
{
    public float delaySwitch;//delay switch each emot
    public List<EmoticonIDEnum> emotList;//emot list

    private float t;
    private EmoticonIDEnum currentActiveID;//current emot
    private Vector3 dogiePos;//dogie position

    //wake up dogie
    public void INIT(Vector3 pos)
    {
        this.dogiePos = pos;
    }

    //call specific emot
    public void PLAY_EMOT(EmoticonIDEnum id)
    {
        // Duplicate requests are ignored, so each emot appears in the list at most once.
        if (emotList.Contains(id)) return;
        emotList.Add(id);

        // Only the first emot in an empty list is spawned here. Later ones wait for UPDATE to
        // rotate them in, and resetting t restarts that rotation delay.
        if (emotList.Count == 1)
        {//check if emot list is one
            if (BattleController.Instance.emoticonPoolingController.Spawn(id, DogieManager.Instance.transform, dogiePos, 10000, false))
            {
                // currentActiveID changes only when the spawn succeeds.
                currentActiveID = id;
            }
        }
        t = 0;
    }

    //stop specific emot
    public void STOP_EMOT(EmoticonIDEnum id)
    {
        if (!emotList.Contains(id)) return;
        emotList.Remove(id);

        //check current emot playing with emot name
        if (currentActiveID == id) {
            BattleController.Instance.emoticonPoolingController.StopEmoticon(id, DogieManager.Instance.transform);
            //this is to check if emot list have other emot name
            if (emotList.Count > 0) {
                // The loop breaks on its first pass, so the replacement is always emotList[0].
                for (int i = 0; i < emotList.Count; i++) {
                    currentActiveID = emotList[i];
                    BattleController.Instance.emoticonPoolingController.Spawn(emotList[i], DogieManager.Instance.transform, dogiePos, 10000, false);
                    break;
                }
            }
        }
    }

    //main update function
    public void UPDATE()
    {
        // With zero or one emot there is nothing to rotate.
        if (emotList.Count <= 1) return;
        t += Time.deltaTime;
        //switch to another emot in the list after the delay
        if (t > delaySwitch)
        {
            t = 0;
            //play not used emot
            for (int i = 0; i < emotList.Count; i++)
            {
                // Picks the first entry that isn't the current one. With [A, B] and A active this
                // gives B, then A, and so on.
                if (emotList[i] != currentActiveID)
                {
                    if (!BattleController.Instance.emoticonPoolingController.UsedEmotListID.Contains(emotList[i]))
                    {
                        BattleController.Instance.emoticonPoolingController.Spawn(emotList[i], DogieManager.Instance.transform, dogiePos, 10000, false);
                    }
                    //stop first playing emot
                    if (BattleController.Instance.emoticonPoolingController.UsedEmotListID.Contains(emotList[i]))
                    {
                        // The current emot is stopped only once the next one is in UsedEmotListID.
                        BattleController.Instance.emoticonPoolingController.StopEmoticon(currentActiveID, DogieManager.Instance.transform);
                    }
                    currentActiveID = emotList[i];
                    break;
                }
            }
        }
    }
}
