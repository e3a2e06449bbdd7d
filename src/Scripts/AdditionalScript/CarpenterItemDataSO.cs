/*
 * Editor-created asset that holds a list of RoomObjectIDSorter entries for the carpenter shop
 * data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

[SerializeField, CreateAssetMenu(fileName = "New Carpenter Item List Data", menuName = "Chemist/Shop/Carpenter Data SO")]
public class CarpenterItemDataSO : ScriptableObject {
    public List<RoomObjectIDSorter> roomObjectIDList;
}
