/*
 * A pooled loot pickup. Init copies the item's data, sets the icon and shadow, and starts the drop
 * animation chain: the UP interpolator, then DOWN, then a 0.2 s wait, then END, and finally
 * Magnet. While in the DROP state, UPDATE slides the loot in a random direction at a curve-shaped
 * speed. Magnet enables the collider and switches to the MAGNET state, in which the loot flies
 * toward a player within 150 units. Touching the main-character layer collects it: the item is
 * added to the player, a notification shows for wood and stone pieces, a sound plays, and the loot
 * returns to the controller.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace ChemistBattleAI
{
    public class LootDropObject : MonoBehaviour, IUpdate
    {
        private readonly Vector3 offset = new Vector3(0, 0, -10);
        private readonly Vector2 shadowSize = new Vector2(0.6f, 0.6f);

        [SerializeField]
        private ChemistGroundShadow shadow;
        [SerializeField]
        private tk2dSprite itemIcon;
        [SerializeField]
        private CircleCollider2D collider;

        /// <summary>
        /// A per-drop copy filled from the item database in Init.
        /// </summary>
        private ItemData itemData;

        public float speed;

        private LootState state;
        private LootDropPoolingController controller;

        private Transform trans;

        private bool isPlay;

        private Vector2 dirMove;
        public AnimationCurve speedCurve;
        private float customSpeedByCurve;
        /// <summary>
        /// The length of the scatter slide, chosen at random between 0.3 s and 0.8 s on each Init.
        /// </summary>
        private float totaldur;

        private bool hasCollect;
        /// <summary>
        /// Set when the loot touches an obstacle or the default layer. It freezes the scatter slide
        /// until Reset.
        /// </summary>
        private bool holdMove;

        #region Interpolator
        [Header("Interpolator")]
        [SerializeField] AZR.InterpolatorCustom interpolatorCustom_UP;
        [SerializeField] AZR.InterpolatorCustom interpolatorCustom_DOWN;
        [SerializeField] AZR.InterpolatorCustom interpolatorCustom_END;

        [SerializeField] AZR.InterpolatorPosition interpolatorPosition_UP;
        [SerializeField] AZR.InterpolatorPosition interpolatorPosition_DOWN;


        #endregion
        private float t;

        float distance;
        float angle;
        float degre;
        public void SetController(LootDropPoolingController c)
        {
            controller = c;
        }
        /// <summary>
        /// The item is looked up by ID, and the loot is placed at targetPos plus offset. height is
        /// the peak of the up-and-down animation.
        /// </summary>
        public void Init(ItemEnum.ItemID itemID, Vector3 targetPos, Vector3 offset, float height)
        {
            trans = transform;
            state = LootState.DROP;


            // A new ItemData is filled by CloneItem, so the loot does not hold the database entry
            // itself.
            itemData = new ItemData();
            itemData.CloneItem(ItemDataManager.GET_ITEM_DATA_BY_ID(itemID));

            itemIcon.SetSprite(itemData.itemIconName);

            // The collider stays off until Magnet, so nothing can be collected during the drop
            // animation.
            collider.enabled = false;

            shadow.SetSize(shadowSize);

            trans.position = targetPos + offset;
            gameObject.SetActive(true);

            totaldur = Random.Range(0.3f, 0.8f);
            // Each component is random in the range -2.1 to 2.1 and is not normalised, so the
            // slide speed also depends on the length of this vector.
            dirMove = new Vector2(Random.Range(-2.1f, 2.1f), Random.Range(-2.1f, 2.1f)); ;
            t = 0;
            interpolatorCustom_DOWN.Reset();
            interpolatorCustom_UP.Reset();
            interpolatorCustom_END.Reset();

            // The UP animation ends at height and the DOWN animation starts there, so the two join
            // at the same peak.
            interpolatorPosition_DOWN.StartPosition.y = height;
            interpolatorPosition_UP.EndPosition.y = height;
            // Each stage's completion callback starts the next stage, ending in Magnet.
            interpolatorCustom_UP.PlayForward(false, false, FinishUP);
        }

        private void FinishUP()
        {
            interpolatorCustom_DOWN.PlayForward(false, false, FinishDown);
        }

        private void FinishDown()
        {
            StartCoroutine(WaitFinishDown());
        }

        private System.Collections.IEnumerator WaitFinishDown()
        {
            // The loot rests 0.2 s on the ground before the END stage plays.
            yield return new WaitForSeconds(0.2f);
            interpolatorCustom_END.PlayForward(false, false, Magnet);
        }

        void Magnet()
        {
            collider.enabled = true;
            hasCollect = false;
            state = LootState.MAGNET;
        }
        /// <summary>
        /// DROP only slides for totaldur seconds and then rests. MAGNET moves only while the player
        /// is close.
        /// </summary>
        public void UPDATE()
        {
            switch (state)
            {
                case LootState.DROP:
                    {
                        if (t < totaldur)
                        {
                            t += Time.deltaTime;

                            // The curve is sampled at the fraction of the slide elapsed and scaled
                            // by speed.
                            customSpeedByCurve = speedCurve.Evaluate((t)/totaldur) * speed;
                            Move(dirMove.x, dirMove.y);
                        }
                    }
                    break;
                case LootState.MAGNET:
                    //magent to player
                    distance = Vector3.Distance(trans.position, PlayerCharacter.Instance.POSITION);
                    // Loot 150 units or more away from the player stays put.
                    if (distance < 150)
                    {
                        // The angle is converted to degrees and straight back to radians, so the
                        // cos and sin give a unit vector toward the player. For example, a player
                        // directly above gives 90 degrees and the direction (0, 1).
                        angle = Mathf.Atan2(PlayerCharacter.Instance.POSITION.y - trans.position.y, PlayerCharacter.Instance.POSITION.x - trans.position.x) * 180 / Mathf.PI;
                        degre = angle * Mathf.Deg2Rad;
                        MoveToPlayer( Mathf.Cos(degre), Mathf.Sin(degre));
                    }
                    break;
                default:
                    break;
            }
        }

        private void Move(float _x, float _y)
        {
            // Contact with an obstacle or the default layer stops the scatter slide.
            if (holdMove) return;
            float moveX = gameObject.transform.localPosition.x + _x * (customSpeedByCurve * Time.deltaTime);
            float moveY = gameObject.transform.localPosition.y + _y * (customSpeedByCurve * Time.deltaTime);
            // z follows y / 10, as in the other battle objects.
            float moveZ = moveY / 10;
            gameObject.transform.localPosition = new Vector3(moveX, moveY, moveZ);
        }

        private void MoveToPlayer(float _x, float _y)
        {
            // The magnet pull moves at a fixed 320 units per second.
            float moveX = gameObject.transform.localPosition.x + _x * (320 * Time.deltaTime);
            float moveY = gameObject.transform.localPosition.y + _y * (320 * Time.deltaTime);
            float moveZ = moveY / 10;
            gameObject.transform.localPosition = new Vector3(moveX, moveY, moveZ);
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            // Collection requires the MAGNET state, and the collider is only enabled from that
            // point.
            if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_MAIN_CHARACTER) && state == LootState.MAGNET)
            {
                Collect();
            }

            // Obstacle and default-layer contacts freeze the scatter slide in any state.
            if(col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_OBSTACLES) || col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_DEFAULT))
            {
                holdMove = true;
            }
        }

        private void Collect()
        {
            // hasCollect prevents a second trigger from granting the item twice.
            if (hasCollect) return;
            collider.enabled = false;
            hasCollect = true;
            trans.position = Vector3.zero;

            t = 0;
            PlayerData.AddItem(itemData, true);
            // Only these eight wood and stone piece IDs trigger the player's notification.
            if (itemData.itemID == ItemEnum.ItemID.CURRENCY_WOOD_PIECE_A ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_WOOD_PIECE_B ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_WOOD_PIECE_C ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_WOOD_PIECE_D ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_STONE_PIECE_A ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_STONE_PIECE_B ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_STONE_PIECE_C ||
                itemData.itemID == ItemEnum.ItemID.CURRENCY_STONE_PIECE_D)
                PlayerCharacter.Instance.CallWoodStoneNotification(itemData.itemID);

            Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_UI_ItemAcquired, PlayerCharacter.Instance.gameObject);
            Reset();
        }

        /// <summary>
        /// Rewinds the three interpolators, clears holdMove, parks the loot at the origin and hands
        /// it to the controller. The state is set again by the next Init.
        /// </summary>
        public void Reset()
        {
            holdMove = false;
            t = 0;
            interpolatorCustom_END.Reset();
            interpolatorCustom_DOWN.Reset();
            interpolatorCustom_UP.Reset();
            trans.position = Vector3.zero;
            if (controller != null)
            {
                controller.ResetUnusedObject(this);
            }
        }

        private enum LootState
        {
            DROP,
            MAGNET
        }
    }
}
