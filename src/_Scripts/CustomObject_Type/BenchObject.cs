/*
 * Bench whose seats are its ChairObject children, cached on first use and sorted left to right by
 * world x. Nap seats one NPC on every seat at once, and ResetNap and ClearAllCharacter release the
 * seats. IsBothEmpty is true only when there is no napper and no seat is occupied.
 */
using System.Collections.Generic;
using UnityEngine;

public class BenchObject : MonoBehaviour
{
    [SerializeField] private Vector3 napOffset;
    [SerializeField] private Vector3 waitingOffset = new Vector3(0f, -20f, 0f);

    private List<ChairObject> seatList;
    private NPC napCharacter;

    public void Nap(NPC _npc)
    {
        napCharacter = _npc;
        // Each Set moves the NPC to that seat's sit point, so the last seat in the sorted list,
        // the rightmost one, decides where the NPC ends up and which way it faces.
        foreach (ChairObject _seat in GetSeats)
        {
            _seat.Set(_npc, Vector3.zero);
        }
    }

    public void ResetNap()
    {
        if (napCharacter == null)
        {
            return;
        }

        foreach (ChairObject _seat in GetSeats)
        {
            // Reset frees only the seats held by the napper; a seat held by anyone else stays
            // occupied.
            _seat.Reset(napCharacter);
        }
        napCharacter = null;
    }

    public void ClearAllCharacter()
    {
        foreach (ChairObject _seat in GetSeats)
        {
            // Passing null frees each seat, whoever sits on it.
            _seat.Reset(null);
        }
        napCharacter = null;
    }

    private List<ChairObject> GetSeats
    {
        get
        {
            if (seatList == null)
            {
                // The true argument includes inactive children. The list is never rebuilt, so
                // chairs added later are not seen.
                seatList = new List<ChairObject>(GetComponentsInChildren<ChairObject>(true));
                seatList.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
            }
            return seatList;
        }
    }

    public bool IsBothEmpty
    {
        get
        {
            if (napCharacter != null)
            {
                return false;
            }

            foreach (ChairObject _seat in GetSeats)
            {
                if (!_seat.IsEmpty)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public ChairObject GetLeftSeat { get { return GetSeats.Count > 0 ? GetSeats[0] : null; } }
    public Vector3 GetNapPosition { get { return transform.position + napOffset; } }
    public Vector3 GetWaitingPosition { get { return transform.position + waitingOffset; } }
}
