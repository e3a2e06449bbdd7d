/*
 * Tracks a current page out of a total, shows both as text, and drives left and right arrow
 * buttons. In two-way mode paging wraps around and both arrows stay visible. In one-way mode
 * paging clamps to the range 1 to total, and the arrow at each end hides. Init must run before
 * Change; PageCounterUpdate passes the per-frame update to both arrows.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PageCounter : MonoBehaviour
{
    [SerializeField] private bool twoWay = true;
    [SerializeField] private TextMeshProUGUI currentTxt;
    [SerializeField] private TextMeshProUGUI totalTxt;
    [SerializeField] private ChemistPageButton leftArrow;
    [SerializeField] private ChemistPageButton rightArrow;
    private int current;
    private int total;

    public void Init(int _target, int _current = 1)
    {
        current = _current;
        total = _target;

        leftArrow.gameObject.SetActive(twoWay || current > 1);
        rightArrow.gameObject.SetActive(twoWay || current < total);

        // With one page or fewer, the whole counter is hidden.
        gameObject.SetActive(_target > 1);

        Refresh();
    }

    public void PageCounterUpdate()
    {
        leftArrow.ChemistPageButtonUpdate();
        rightArrow.ChemistPageButtonUpdate();
    }

    /// <summary>
    /// Presses the arrow for the direction of travel. A zero value presses neither arrow but still
    /// refreshes the text.
    /// </summary>
    public void Change(int _value)
    {
        if(_value > 0)
        {
            rightArrow.Press();
        }

        if (_value < 0)
        {
            leftArrow.Press();
        }

        if (twoWay)
        {
            TwoWayControl(_value);
        }
        else
        {
            OneWayControl(_value);
        }
        Refresh();
    }

    /// <summary>
    /// Clamps the page. With total 5 and current 5, a step of +1 gives 6, which is clamped back to
    /// 5, and the right arrow hides.
    /// </summary>
    private void OneWayControl(int _value)
    {
        this.current += _value;
        if (current <= 1)
        {
            current = 1;
        }

        if (current >= total)
        {
            current = total;
        }

        leftArrow.gameObject.SetActive(current > 1);
        rightArrow.gameObject.SetActive(current < total);
    }

    /// <summary>
    /// Wraps the page. With total 3, current 3 plus 1 gives 4, which becomes 1; current 1 minus 1
    /// gives 0, which becomes 3. An overshoot larger than one still lands on 1 or total.
    /// </summary>
    private void TwoWayControl(int _value)
    {
        this.current += _value;
        if (current > total)
        {
            current = 1;
        }

        if (current < 1)
        {
            current = total;
        }
    }

    public void Refresh()
    {
        currentTxt.text = current.ToString();
        totalTxt.text = total.ToString();
    }

    public int GetCurrent
    {
        get { return current; }
    }

    public int GetTotal
    {
        get { return total; }
    }
}
