/*
 * Value type for four base stats that adds field by field with +, so Health, Stamina, Power, Speed
 * of (10,5,2,1.5) + (3,0,1,0.5) gives (13,5,3,2).
 */
using UnityEngine;

[System.Serializable]
public struct BaseStatus
{
    public int Health;
    public int Stamina;
    public int Power;
    public float Speed;
    public BaseStatus(int health = 0, int stamina = 0, int power = 0, float speed = 0)
    {
        this.Health = health;
        this.Stamina = stamina;
        this.Power = power;
        this.Speed = speed;
    }
    public static BaseStatus operator +(BaseStatus a, BaseStatus b)
    {
        return new BaseStatus(a.Health + b.Health, a.Stamina + b.Stamina, a.Power + b.Power, a.Speed + b.Speed);
    }
}
