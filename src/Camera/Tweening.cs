/*
 * Easing curves for animation: each maps elapsed time t over duration d to a value that starts at
 * b and moves by c, returning b at t = 0 and b + c at t = d.
 */
using System;

public static class Tweening
{
    public static double CubicEaseIn(double t, double b, double c, double d)
    {
        double p = c;
        t = t / d;
        return p * t * t * t + b;
    }

    public static double CubicEaseOut(double t, double b, double c, double d)
    {
        double p = c;
        t = t / d - 1;
        return p * (t * t * t + 1) + b;
    }

    public static double Linear(double t, double b, double c, double d)
    {
        return c * t / d + b;
    }

    public static double BackEaseOut(double t, double b, double c, double d)
    {
        double p = c;
        t = t / d - 1;
        // The 1.70158 term makes the curve pass b + c before settling: halfway, t = -0.5 gives
        // 0.25 × 0.35079 + 1 ≈ 1.088, so the value is b + 1.088c.
        return p * (t * t * ((1.70158 + 1) * t + 1.70158) + 1) + b;
    }

    public static double ExpoEaseIn(double t, double b, double c, double d)
    {
        // Without this check, t = 0 would give b + c·2^-10, which for c = 100 is b + 0.098 and not
        // exactly b.
        if (t == 0)
        {
            return b;
        }

        return c * Math.Pow(2, 10 * (t / d - 1)) + b;
    }

    public static double SineEaseIn(double t, double b, double c, double d)
    {
        return -c * Math.Cos(t / d * (Math.PI / 2)) + c + b;
    }

    public static double SineEaseOut(double t, double b, double c, double d)
    {
        return c * Math.Sin(t / d * (Math.PI / 2)) + b;
    }
}
