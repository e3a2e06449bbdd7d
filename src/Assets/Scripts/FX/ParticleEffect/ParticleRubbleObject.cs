/*
 * Pooled debris piece that hops and glides at the same time. Init chains three interpolators: up,
 * then down, then after a 0.2 second pause an end tween whose finish calls Reset. Meanwhile UPDATE
 * slides the piece in a random direction for a random 0.3 to 0.8 seconds. Reset rewinds the
 * tweens, hides the piece and hands it back to its pooling controller.
 */
using UnityEngine;
using AZR;
using System.Collections;

namespace ChemistBattleAI
{
    public class ParticleRubbleObject : MonoBehaviour, IUpdate
    {
        [Header("Interpolator")]
        [SerializeField] private InterpolatorCustom interpolatorCustom_UP;
        [SerializeField] private InterpolatorCustom interpolatorCustom_DOWN;
        [SerializeField] private InterpolatorCustom interpolatorCustom_END;

        [SerializeField] private InterpolatorPosition interpolatorPosition_UP;
        [SerializeField] private InterpolatorPosition interpolatorPosition_DOWN;
        public float speed;
        public AnimationCurve speedCurve;
        private float customSpeedByCurve;

        private float totaldur;
        private ParticleRubblePoolingController controller;
        private Transform trans;
        private bool isPlay;
        private Vector3 offset = new Vector3(0, 0, -10);

        private Vector2 dirMove;

        [Header("Sprite Renderer")]
        [SerializeField] private SpriteRenderer remahRender;
        [SerializeField] private SpriteRenderer shadowRender;

        private float t;
        public void SetController(ParticleRubblePoolingController c)
        {
            controller = c;
        }

        public void Init(ParticleRubbleData data, Vector3 targetPos, Vector3 offset, float height)
        {
            trans = transform;
            remahRender.sprite = data.GetRandomRubbleSprite();
            trans.position = targetPos + offset;
            gameObject.SetActive(true);
            totaldur = UnityEngine.Random.Range(0.3f, 0.8f);
            // Each axis of the slide direction is drawn independently from -2.1 to 2.1, so
            // diagonal slides run faster than straight ones.
            dirMove = new Vector2(UnityEngine.Random.Range(-2.1f, 2.1f), UnityEngine.Random.Range(-2.1f, 2.1f));
            t = 0;
            interpolatorCustom_DOWN.Reset();
            interpolatorCustom_UP.Reset();
            interpolatorCustom_END.Reset();

            // The same height is written as the down tween's start y and the up tween's end y.
            interpolatorPosition_DOWN.StartPosition.y = height;
            interpolatorPosition_UP.EndPosition.y = height;
            interpolatorCustom_UP.PlayForward(false, false, FinishUP);
        }

        void FinishUP()
        {
            interpolatorCustom_DOWN.PlayForward(false, false, FinishDown);
        }

        void FinishDown()
        {
            // The pause runs as a coroutine on this object. Deactivating the object during the
            // wait stops the coroutine, so the end tween never starts.
            StartCoroutine(WaitFinishDown());
        }

        IEnumerator WaitFinishDown()
        {
            yield return new WaitForSeconds(0.2f);
            interpolatorCustom_END.PlayForward(false, false, Reset);

        }

        public void UPDATE()
        {
            if (t < totaldur)
            {
                t += Time.deltaTime;
                // Speed follows the curve over normalized time: with speed 4 and a curve value of
                // 0.5, the piece moves 2 times dirMove per second.
                customSpeedByCurve = speedCurve.Evaluate(t / totaldur) * speed;
                Move(dirMove.x, dirMove.y);
            }
        }

        private void Move(float _x, float _y)
        {
            float _fPositionNextX = this.gameObject.transform.localPosition.x + (_x * (customSpeedByCurve * Time.deltaTime));
            float _fPositionNextY = this.gameObject.transform.localPosition.y + (_y * (customSpeedByCurve * Time.deltaTime));
            // Depth tracks height through z = y / 10, so a piece at y 5 sits at z 0.5.
            float _zAxis = _fPositionNextY / 10f;
            this.gameObject.transform.localPosition = new Vector3(_fPositionNextX, _fPositionNextY, _zAxis);
        }

        public void Reset()
        {
            // Clearing t lets the next Init glide again. The tweens are rewound before the object
            // is hidden and returned.
            t = 0;
            interpolatorCustom_END.Reset();
            interpolatorCustom_DOWN.Reset();
            interpolatorCustom_UP.Reset();
            remahRender.sprite = null;
            trans.position = Vector3.zero;
            gameObject.SetActive(false);

            if (controller != null)
                controller.ResetUnusedObject(this);
        }
    }
}
