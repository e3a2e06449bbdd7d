/*
 * Debug list button that holds one EnemyData, shows its monster name, and shifts 5 units right on
 * x while the cursor is over it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemySpawnerListButton : ChemistCustomButton
{
    [SerializeField]
    private TextMeshProUGUI buttonTxt;

    private Vector3 defaultPosition;
    private Vector3 activePosition;

    private EnemyData enemyData;

    public void SetEnemyData(EnemyData _enemyData)
    {
        enemyData = _enemyData;
        buttonTxt.text = enemyData.GetMonsterName;
    }

    /// <summary>
    /// Must run after the layout has placed the button, because both the rest and hover positions
    /// are taken from its position at that moment.
    /// </summary>
    public void AssignButtonListPosition()
    {
        defaultPosition = this.transform.localPosition;
        activePosition = this.transform.localPosition;

        activePosition.x += 5f;
    }

    public override void OnCursorIn(bool withSound = true)
    {
        // withSound is not forwarded, so the base handler runs with its own default.
        base.OnCursorIn();
        this.transform.localPosition = activePosition;
    }

    public override void OnCursorLeave()
    {
        base.OnCursorLeave();
        this.transform.localPosition = defaultPosition;
    }

    public EnemyData GetEnemyData
    {
        get { return enemyData; }
    }
}
