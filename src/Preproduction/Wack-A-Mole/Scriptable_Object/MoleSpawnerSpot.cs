using UnityEngine;

//A hole of the whack-a-mole game, a mole stays there for appearTime
public class MoleSpawnerSpot : MonoBehaviour
{
    [HideInInspector] public float appearTime;

    private Mole mole;
    private float timeElapsed;

    public void Init()
    {
        if (mole != null)
        {
            mole.Hide();
        }
        mole = null;
        timeElapsed = 0;
    }

    public void AddMoleToSpawnerSpot(Mole _mole, MoleID _moleID)
    {
        if (_mole == null || _moleID == MoleID.NONE) return;

        mole = _mole;
        timeElapsed = 0;
        mole.Appear(_moleID, transform.localPosition);
    }

    public void UPDATE()
    {
        if (mole == null) return;

        timeElapsed += Time.unscaledDeltaTime;
        if (timeElapsed >= appearTime || !mole.gameObject.activeSelf)
        {
            mole.Hide();
            mole = null;
        }
    }

    //Whack this hole, return the mole that was hit
    public MoleID Hit()
    {
        if (mole == null) return MoleID.NONE;

        MoleID _hitID = mole.Hit();
        mole = null;
        return _hitID;
    }

    public Mole Mole { get { return mole; } }
}
