/*
 * Pooled sprite that drifts along a chain of circular arcs, swinging left and right. Init builds
 * the whole route up front as a list of segments and starts the first one. UPDATE moves the sprite
 * along the current arc, then loads the next segment, and the final segment fades the sprite out
 * over one second. When the route ends or the fade completes, Reset hides the object and hands it
 * back to its pooling controller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChemistBattleAI
{
    public class ParticleLeafObject : MonoBehaviour, IUpdate
    {
        private ParticleLeafPoolingController controller;

        [SerializeField] private SpriteRenderer render;

        public AnimationCurve curve;

        /// <summary>
        /// Each Vector4 packs one segment in the sprite's local space: x and y are its start, z and
        /// w its end. Each segment begins where the previous one ended.
        /// </summary>
        public List<Vector4> listDown;
        public Vector2 randomTimeHide;

        /// <summary>
        /// START, END, newRadius and newDuration stage the next segment; Move copies them into the
        /// private start, end, radius and duration fields.
        /// </summary>
        public Vector2 START;
        public Vector2 END;
        public int counter;
        public float newRadius;
        public float newDuration;
        public GlobalEnum.Direction selectedDir;

        public float defaultRadius;
        public float defaultDuration;
        public float defaultDistance;

        public Vector2 minMaxXStartSpawn;
        public Vector2 minMaxYStartSpawn;
        public Vector2 minMaxX;
        public float maxYMin;

        private float t, timehide;
        private Color ColorShow, ColorHide;

        private bool isFinish;

        private Transform mover;
        private Vector2 start, end;
        private float radius, duration;

        private float startAngle, travel, progress;
        private Vector2 center;
        private float absRadius;

        private void Awake()
        {
            ColorShow = Color.white;
            ColorHide = Color.white;
            // The hidden colour is white with zero alpha, which is the target of the final fade.
            ColorHide.a = 0;
            mover = render.transform;
        }

        public void SetController(ParticleLeafPoolingController c)
        {
            controller = c;
        }

        public void Init(ParticleLeafData data, Transform parent, Vector3 offset, Color color)
        {
            if (data == null)
                return;


            if (listDown == null)
            {
                listDown = new List<Vector4>();
            }
            else
            {
                listDown.Clear();
            }

            transform.SetParent(parent);
            ColorShow = color;
            t = 0;
            isFinish = false;

            render.sprite = data.GetRandomSprite();
            render.color = ColorShow;
            render.transform.localScale = data.GetRandomSize();

            transform.localPosition = Vector3.zero + offset;

            defaultRadius = data.defaultRadius;
            defaultDuration = data.defaultDuration;
            defaultDistance = data.defaultDistance;

            minMaxXStartSpawn = data.minMaxXStartSpawn;
            minMaxYStartSpawn = data.minMaxYStartSpawn;
            minMaxX = data.minMaxX;
            maxYMin = data.maxYMin;

            timehide = 0;
            int count = 0;
            // Data ids above 400 get one extra segment after the first. Other ids get 2 or 3,
            // because the integer Random.Range excludes its maximum.
            if ((int)data.id > 400)
            {
                count = 1;
            }
            else
            {
                count = Random.Range(2, 4);
            }

            selectedDir = (Random.Range(0, 2) == 0 ? GlobalEnum.Direction.Right : GlobalEnum.Direction.Left);

            // The first segment starts on the chosen side of the spawn x range and ends on the
            // opposite side, with an end height between its start height and the range's maximum.
            float thisx = selectedDir == GlobalEnum.Direction.Right ? Random.Range(0, minMaxXStartSpawn.y) : Random.Range(minMaxXStartSpawn.x, 0);
            float newx = selectedDir == GlobalEnum.Direction.Left ? Random.Range(0, minMaxXStartSpawn.y) : Random.Range(minMaxXStartSpawn.x, 0);
            Vector2 down = new Vector2(thisx, Random.Range(minMaxYStartSpawn.x, minMaxYStartSpawn.y));
            Vector2 up = new Vector2(newx, Random.Range(down.y, minMaxYStartSpawn.y));

            selectedDir = (selectedDir == GlobalEnum.Direction.Right ? GlobalEnum.Direction.Left : GlobalEnum.Direction.Right);

            listDown.Add(new Vector4(down.x, down.y, up.x, up.y));

            for (int i = 0; i < count; i++)
            {
                newx = selectedDir == GlobalEnum.Direction.Right ? Random.Range(0, minMaxX.y) : Random.Range(minMaxX.x, 0);

                down = up;

                // Middle segments end at a random height between the previous end and maxYMin; the
                // final one is drawn between maxYMin and maxYMin - 10.
                float newmaxYMin= (i == count - 1) ? Random.Range(maxYMin, maxYMin - 10) : Random.Range(down.y, maxYMin);

                up = new Vector2(newx, newmaxYMin);


                listDown.Add(new Vector4(down.x, down.y, up.x, up.y));

                selectedDir = (selectedDir == GlobalEnum.Direction.Right ?
                    GlobalEnum.Direction.Left : GlobalEnum.Direction.Right);
            }
            counter = 0;
            if(listDown != null && listDown.Count > 0)
            {
                START = new Vector2(listDown[counter].x, listDown[counter].y);
                END = new Vector2(listDown[counter].z, listDown[counter].w);

                // The radius sign follows horizontal travel: ending further left gives a positive
                // radius, ending further right a negative one. The sign picks which side the arc
                // bulges to.
                newRadius = START.x > END.x ? defaultRadius : -defaultRadius;
                newDuration = defaultDuration;

                // defaultDistance is replaced with 60 here, and that 60 is the value UPDATE uses
                // to scale later durations.
                defaultDistance = 60;
            }

            Move();
        }

        void Move()
        {
            start = START;
            end = END;
            radius = newRadius;
            duration = newDuration;

            var dir = end - start;
            var dist = dir.magnitude;
            absRadius = Mathf.Abs(radius);
            // A chord longer than the diameter cannot be spanned, so the radius grows to half the
            // chord. The arc then becomes a half circle centred on the midpoint.
            if (dist > 2f * absRadius)
            {
                radius = absRadius = dist / 2f;
            }

            // The centre lies on the perpendicular through the chord midpoint, at distance
            // sqrt(r^2 - d^2/4). Start (0,0), end (4,0) and radius 5 give normal (0,-1) times
            // about 4.58, so the centre is (2, -4.58).
            var normal = new Vector2(dir.y, -dir.x) / dist;
            normal *= Mathf.Sign(radius) * Mathf.Sqrt(radius * radius - dist * dist / 4f);

            center = start + dir / 2f + normal;

            var diff = start - center;
            startAngle = Mathf.Atan2(diff.y, diff.x);

            var diff2 = end - center;
            var endAngle = Mathf.Atan2(diff2.y, diff2.x);
            // Adding 5pi keeps the operand positive before the modulo, so travel is the signed
            // sweep wrapped into -pi to pi. startAngle 3 and endAngle -3 give about 0.28, a short
            // turn across pi rather than -6.
            travel = (endAngle - startAngle + (5f * Mathf.PI)) % (2f * Mathf.PI) - Mathf.PI;

            progress = 0;
        }

        public void UPDATE()
        {
            if (progress < 1)
            {
                // timehide becomes 1 only when the last segment starts. The fade therefore runs
                // during that segment, and Reset is called once t passes one second.
                if(timehide == 1)
                {
                    t += Time.deltaTime;
                    render.color = Color.Lerp(ColorShow, ColorHide, t / timehide);
                    if (t > timehide)
                    {
                        isFinish = true;
                        Reset();
                    }
                }


                // The animation curve eases progress along the sweep; z is pinned at -50 for every
                // point.
                var angle = startAngle + (curve.Evaluate(progress) * travel);
                mover.localPosition = center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * absRadius;
                mover.localPosition = new Vector3(mover.localPosition.x, mover.localPosition.y, -50);
                progress += (Time.deltaTime) / duration;
            }
            else
            {
                counter++;
                if(counter < listDown.Count)
                {
                    if(listDown != null && listDown.Count > 0)
                    {
                        START = new Vector2(listDown[counter].x, listDown[counter].y);
                        END = new Vector2(listDown[counter].z, listDown[counter].w);
                        newRadius = START.x > END.x ? defaultRadius : -defaultRadius;
                        // Later segments scale time by 60 divided by their length: with
                        // defaultDuration 1, a 30-unit segment takes 2 seconds.
                        newDuration = defaultDuration * (defaultDistance / Vector2.Distance(START, END));

                        if (counter ==  listDown.Count - 1)
                        {
                            timehide = 1;
                        }
                        Move();
                    }
                }
                else
                {
                    Reset();
                }
            }
        }

        public void Reset()
        {
            // Sends the object to the world origin, hides it, and returns it to the controller if
            // SetController was called.
            transform.position = Vector3.zero;
            gameObject.SetActive(false);
            if (controller != null)
                controller.ResetUnusedObject(this);
        }
    }
}
