/*
 * Enemy subclass that exposes its EnemyAnimation and remembers the last area-layer trigger it
 * entered. It clears that trigger only when it leaves that same collider.
 */
using UnityEngine;
using CharacterChemist;

public class Animal : Enemy
{
    public Collider2D collideArea;

    public EnemyAnimation anim { get { return enemyAnimation; } }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer(StaticText.LAYER_AREA))
        {
            collideArea = col;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col == collideArea)
        {
            collideArea = null;
        }
    }
}
