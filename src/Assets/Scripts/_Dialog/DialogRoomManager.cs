/*
 * Keeps one DialogRoom for each ChemistDialogRoomSO in AssetsManager.Instance.dialogRoomPool and
 * answers lookups over them. INIT must run before UPDATE or any FIND method, because the pool and
 * its cached count are set only there. UPDATE then ticks only the rooms whose isActive is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class DialogRoomManager {
	#region MEMBER
		private static List<DialogRoom> dialogRoomPool;
		/// <summary>
		/// Cached pool size used by the loops. The pool is filled only in INIT, so this count stays
		/// in step with it.
		/// </summary>
		private static int dialogRoomCnt;
	#endregion

	#region INIT & UPDATE
		public static void INIT() { 
			dialogRoomPool = new List<DialogRoom>();

			foreach(ChemistDialogRoomSO ldialogRoom in AssetsManager.Instance.dialogRoomPool) {
				DialogRoom newDialogRoom = new DialogRoom();

				newDialogRoom.INIT(ldialogRoom);
				dialogRoomPool.Add(newDialogRoom);
			}
			
			dialogRoomCnt = dialogRoomPool.Count;
		}
		
		public static void UPDATE() {

			for(int i = 0; i < dialogRoomCnt; i++) {
				if(dialogRoomPool[i].isActive) {
					dialogRoomPool[i].NpcDialogRoomUpdate();
				}
			}
		}
	#endregion

	#region GET
		public static DialogRoom FIND_ROOM_WITH_ID(ChemistDialogRoomEnum.ChemistDialogRoomID id) {
			// Returns null when no room has the id, otherwise the first match, scanning the pool
			// up to twice.
			return dialogRoomPool.Exists(x => x.GetDialogRoomID == id) ? dialogRoomPool.Find(x => x.GetDialogRoomID == id) : null;
		}

		/// <summary>
		/// Returns only the first room whose joined ids contain the NPC, or null if there is none.
		/// </summary>
		public static DialogRoom FIND_ROOM_WITH_NPC(NPCEnum.NpcID _npcID) {
			
			DialogRoom room = null;

			for(int i = 0; i < dialogRoomCnt; i++) {
				if(dialogRoomPool[i].GetJoinedNpcIDList.Contains(_npcID)) {
					room = dialogRoomPool[i];
					break;
				}
			}

			return room;
		}		
		
		/// <summary>
		/// Unlike the id overload, collects every room the NPC instance has joined. The list is
		/// empty, never null, when there are none.
		/// </summary>
		public static List<DialogRoom> FIND_ROOM_WITH_NPC(NPC _npc) {

			List<DialogRoom> roomList = new List<DialogRoom>();

			for(int i = 0; i < dialogRoomCnt; i++) {
				if(dialogRoomPool[i].GetJoinedNpcList.Contains(_npc)) {
					roomList.Add(dialogRoomPool[i]);
				}
			}

			return roomList;
		}

		public static List<DialogRoom> FIND_ACTIVE_ROOM() {
			return dialogRoomPool.Where(x => x.isActive).ToList();
		}
	#endregion
}
