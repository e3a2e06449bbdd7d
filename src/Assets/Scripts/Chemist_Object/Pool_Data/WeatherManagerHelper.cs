/*
 * Holds the scene's weather references: a light, the state dictionary, the emitters and per-region
 * particle emitters. On Awake it hands itself to WeatherManager.INIT and then persists across
 * scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

[System.Serializable]
public class WeatherEmitter
{
    public GlobalEnum.MapRegion mapRegion;

    public ParticleSystem weatherParticle;

    /// <summary>
    /// Hidden from the Inspector and never set in this file.
    /// </summary>
    [HideInInspector]
    public float rateOver;
}

public class WeatherManagerHelper : MonoBehaviour
{
    public Light2D weatherLightColor;
    public WeatherStateDict weatherStateDict;

    public GameObject weatherEmiterNormal;

    public List<WeatherEmitter> weatherEmitterList;

    public ParticleSystem testRain;

    private void Awake()
    {
        WeatherManager.INIT(this);

        DontDestroyOnLoad(this);
    }
}
