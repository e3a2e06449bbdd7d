/*
 * A pooled ambient fireflies effect tied to the game clock. Init configures every particle
 * system's emission rate and colours, then stops and hides them, and sets the light to zero radius
 * in the data's colour. UPDATE waits until the game hour exceeds data.spawnTime, then starts the
 * particles and grows the light radius over five seconds. Reset stops the particles and zeroes the
 * light and timers.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace ChemistBattleAI
{
    public class FirefliesObject : MonoBehaviour, IUpdate
    {
        [SerializeField]
        private List<ParticleSystem> pss;
        [SerializeField]
        private UnityEngine.Experimental.Rendering.Universal.Light2D light;

        private Color fadeOutColor = new Color(0, 0, 0, 0);
        private FirefliesPoolingController controller;

        private FirefliesData data;

        private bool isStart;
        private float durFadeIn;
        private float t;

        public FirefliesData Data
        {
            get { return data; }
        }
        public void SetController(FirefliesPoolingController c)
        {
            controller = c;
        }
        public void Init(FirefliesData data, Vector3 targetPos)
        {
            for (int i = 0; i < pss.Count; i++)
            {
                ParticleSystem.EmissionModule emission = pss[i].emission;
                // The emission rate is a constant totalFireflies particles per second.
                emission.rateOverTime = new ParticleSystem.MinMaxCurve(data.totalFireflies);

                ParticleSystem.MainModule main = pss[i].main;
                main.startColor = new ParticleSystem.MinMaxGradient(data.firefliesStartColor);

                Gradient grad = new Gradient();
                // Both colour keys use the same colour and both alpha keys are 1, so particles
                // keep one opaque colour through their whole lifetime.
                grad.SetKeys(new GradientColorKey[] { new GradientColorKey(data.firefliesOverLifetimeColor, 0.0f), new GradientColorKey(data.firefliesOverLifetimeColor, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 1.0f), new GradientAlphaKey(1.0f, 1.0f) });

                ParticleSystem.ColorOverLifetimeModule colorOvertime = pss[i].colorOverLifetime;
                colorOvertime.color = new ParticleSystem.MinMaxGradient(grad);

                // The particles stay stopped and hidden until UPDATE decides the hour has come.
                pss[i].Stop();
                pss[i].gameObject.SetActive(false);
            }

            durFadeIn = 0;
            light.pointLightOuterRadius = 0;
            light.color = data.lightingColor;

            this.data = data;
            transform.localPosition = targetPos;
            gameObject.SetActive(true);
            isStart = false;
        }

        public void UPDATE()
        {
            // The start fires once, on the first frame where the current hour is strictly past
            // spawnTime.
            if(data.spawnTime < TimeManager.GET_TIME_IN_HOUR && !isStart)
            {
                isStart = true;
                for (int i = 0; i < pss.Count; i++)
                {
                    pss[i].gameObject.SetActive(true);
                    pss[i].Play();
                }

                // A non-zero durFadeIn switches on the light growth below.
                durFadeIn = 5;
            }


            if(durFadeIn > 0)
            {
                if(t < durFadeIn)
                {
                    t += Time.deltaTime;
                    // The radius grows linearly from 0 to data.targetColor. For example, 2.5 s
                    // into the 5 s fade it is half of that value.
                    light.pointLightOuterRadius = Mathf.Lerp(0, data.targetColor, t / durFadeIn);
                }
            }
        }

        /// <summary>
        /// Unlike the other pooled objects, this neither deactivates the object nor notifies the
        /// controller.
        /// </summary>
        public void Reset()
        {
            t = 0;
            durFadeIn = 0;
            isStart = false;
            light.pointLightOuterRadius = 0;
            for (int i = 0; i < pss.Count; i++)
            {

                pss[i].Stop();
                pss[i].gameObject.SetActive(false);
            }
        }
    }
}
