using System;
using System.Collections.Generic;
using UnityEngine;
using Cynobex.SpritedowAnimator;

//The grinder of the mash part time : every mash makes it turn faster, it slows down by itself
public class MashObjectTools : PartTimeObject
{
    private const int MAX_SPEED_ID = 3;

    [SerializeField] private float speedPerMash = 0.25f;
    [SerializeField] private float speedDecay = 0.75f;//speed lost per second
    [SerializeField] private SpriteAnimator toolAnim;
    [SerializeField] private List<GameObject> goodsList;//the goods made, one shown for each score

    private float speed;
    private int speedID;

    public EventHandler OnSpeedUpdate;//sender is the new speed id (0 - 3)

    public override void Call()
    {
        base.Call();
        speed = 0;
        speedID = -1;
        UpdateSpeedID();
    }

    private void Update()
    {
        if (speed <= 0) return;

        speed -= speedDecay * Time.unscaledDeltaTime;
        if (speed < 0)
        {
            speed = 0;
        }
        UpdateSpeedID();
    }

    public void Mash()
    {
        speed = Mathf.Min(speed + speedPerMash, MAX_SPEED_ID);
        UpdateSpeedID();

        if (toolAnim != null)
        {
            toolAnim.PlayStartingAtFrame(0, true, false, LoopType.repeat);
        }
    }

    private void UpdateSpeedID()
    {
        int _speedID = Mathf.Clamp(Mathf.FloorToInt(speed), 0, MAX_SPEED_ID);
        if (_speedID == speedID) return;

        speedID = _speedID;
        if (OnSpeedUpdate != null)
        {
            OnSpeedUpdate(speedID, EventArgs.Empty);
        }
    }

    public void ResetGoods()
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            goodsList[i].SetActive(false);
        }
    }

    public void IncreaseGoods(int _goodsCount)
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            goodsList[i].SetActive(i < _goodsCount);
        }
    }

    public int GetSpeedID { get { return speedID; } }
}
