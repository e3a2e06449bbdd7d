/*
 * One caterpillar segment that trails a follow target each frame, choosing a body or tail
 * animation by enemy ID in Init and running it from the enemy's shared frame index. Movement eases
 * toward the target faster the farther away it is. The facing direction is taken from the
 * segment's previous position toward the enemy's position. Init must run before Update does
 * anything.
 */
using UnityEngine;
using UnityEngine.Playables;

public class CaterpillarNail : MonoBehaviour
{
    public SpriteRenderer render;
    public Enemy enemy;
    public PlayerCharacter player;
    
    public GameObject followTarget;
    public float baseRange = 20;
    public int index;

    AIAnimationCaterpillarNail anim;
    [Header("Settings Grave")]
    public AIAnimationCaterpillarNail graveBody;
    public AIAnimationCaterpillarNail graveTail;

    [Header("Settings Grave")]
    public AIAnimationCaterpillarNail brownBody;
    public AIAnimationCaterpillarNail brownTail;
    
    bool doUpdate;
    public GlobalEnum.Direction direction;
    private Vector3 lastP;
    private Vector2 dirMove;
    private Vector3 lastPos;
    float dis;

    /// <summary>
    /// Precondition: the enemy's ID must be the grave or brown caterpillar, since only those cases
    /// assign anim before anim.Init is called.
    /// </summary>
    public void Init(Enemy enemy, bool isTail, GameObject followTarget, int index, Transform root)
    {
        transform.SetParent(root);
        this.enemy = enemy;
        this.followTarget = followTarget;
        this.index = index;
        player = PlayerCharacter.Instance;
        switch (enemy.GetID)
        {
            case MonsterEnum.MonsterID.GRAVE_CATERPILLAR:
                anim = Instantiate(isTail ? graveTail : graveBody);
            break;

            case MonsterEnum.MonsterID.BROWN_CATERPILLAR:
                anim = Instantiate(isTail ? brownTail : brownBody);
            break;
        }
        anim.Init(enemy);
        doUpdate = true;

    }

    void Update()
    {
        // doUpdate stays false until Init, so Update does nothing before then; a stopped enemy
        // also freezes the segment and its animation.
        if (!doUpdate || enemy.IsStop) return;

        anim.Run(this, render, enemy.IndexFrameAnimation);
        dis = Vector3.Distance(followTarget.transform.position, this.transform.position);

        Vector3 posTarget = followTarget.transform.position;
        // Step size scales with distance: deltaTime 0.016, distance 10, baseRange 20 and speed 5
        // give 0.016*10/20*5 = 0.04 of the way this frame; the clamp below caps it at half.
        float progress = Time.deltaTime * dis / baseRange * enemy.MoveSpeed;
        // Depth follows height on screen, e.g. a target at y 15 gets z 1.5.
        posTarget.z = posTarget.y /10f;
        if (progress > .5f) { progress = .5f; }
        // Copy taken before moving so SetDirection can use the pre-move position.
        Vector3 previousPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        transform.position = Vector3.Slerp(this.transform.position, posTarget, progress);

        SetDirection(previousPos, enemy.POSITION);

    }

    protected void SetDirection(Vector3 lastPosition, Vector3 nextPosition)
    {
        // The Vector3 difference converts to Vector2 and drops z, so only the planar offset
        // matters; a zero offset gives None.
        Vector2 vectorToTarget = nextPosition - lastPosition;

        if (vectorToTarget == Vector2.zero)
        {
            direction = GlobalEnum.Direction.None;
        }

        else
        {
            // Atan2 returns radians in (-pi, pi], and 3.14 stands in for pi to split it into
            // quarters: (0.785, 2.355] is Top, (-0.785, 0.785] is Right, (-2.355, -0.785] is
            // Bottom and the rest is Left. For example, the vector (0, 1) gives 1.57, so Top.
            float directionAngle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x);

            if (directionAngle <= 3.14f / 2 + 3.14f / 4 && directionAngle > 3.14f / 4)
            {
                direction = GlobalEnum.Direction.Top;
            }
            else if (directionAngle <= 3.14f / 4 && directionAngle > -3.14f / 4)
            {
                direction = GlobalEnum.Direction.Right;
            }
            else if (directionAngle <= -3.14f / 4 && directionAngle > -3.14f / 2 - 3.14f / 4)
            {
                direction = GlobalEnum.Direction.Bottom;
            }
            else
            {
                direction = GlobalEnum.Direction.Left;
            }
        }
    }

    protected Vector2 DegreeToVector2(float angle)
    {
        float radian = angle * Mathf.Deg2Rad;

        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));

    }


}
