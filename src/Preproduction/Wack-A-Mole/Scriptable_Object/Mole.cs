using UnityEngine;

//A mole of the whack-a-mole game, its look depends on its MoleID
public class Mole : MonoBehaviour
{
    [SerializeField] private GameObject goodMoleSprite;
    [SerializeField] private GameObject normalMoleSprite;
    [SerializeField] private GameObject badMoleSprite;

    private MoleID moleID;

    public void Appear(MoleID _moleID, Vector3 _position)
    {
        moleID = _moleID;
        transform.localPosition = _position;

        goodMoleSprite.SetActive(moleID == MoleID.GOOD);
        normalMoleSprite.SetActive(moleID == MoleID.NORMAL);
        badMoleSprite.SetActive(moleID == MoleID.BAD);

        gameObject.SetActive(true);
    }

    //Whacked, return what kind of mole it was
    public MoleID Hit()
    {
        MoleID _hitID = moleID;
        Hide();
        return _hitID;
    }

    public void Hide()
    {
        moleID = MoleID.NONE;
        gameObject.SetActive(false);
    }

    public MoleID GetMoleID { get { return moleID; } }
}
