/*
 * Tracks a fishing HP value between 0 and the max set by SetHP. ReduceHp and RegenHp move it by
 * multiplier times deltaTime per call, but only after SetActivate has been set true. The class
 * exposes no getter for the value.
 */
using UnityEngine;

public class FishingStatus
{
    private float maxHP;
    private float hp;
    private bool isActive;

    public void SetHP(float _hp)
    {
        this.maxHP = _hp;
        this.hp = _hp;
    }

    public void ResetHP()
    {
        this.hp = this.maxHP;
    }

    public void ReduceHp(float _multiplier)
    {
        if (!this.isActive) return;
        this.hp = Mathf.Max(0f, this.hp - _multiplier * Time.deltaTime);
    }

    public void RegenHp(float _multiplier)
    {
        if (!this.isActive) return;
        this.hp = Mathf.Min(this.maxHP, this.hp + _multiplier * Time.deltaTime);
    }

    public bool SetActivate { set { this.isActive = value; } }
}
