/*
 * Grants and takes back DLC furniture at the start of each in-game day by checking for marker
 * files next to the game install. INIT builds the lookup tables, works out PATH from the player's
 * data path, and subscribes to TimeManager.OnDayStart. SET_DLC_OBJECT must supply the DLCObject
 * before the first day starts, because the handler uses it without a null check. At each day
 * start, an item is handed to the DLC object if its GOG info file exists and the player neither
 * holds it nor has it stored in the room editor. An item whose file is missing is taken back. The
 * OLD region repeats the same logic, keyed by DLC_ENUM names and a different file pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IO = System.IO;

#region ENUM
	public class DLC_ENUM {
		/// <summary>
		/// Member names matter: IS_HAVE_FILE_DLC turns each name into a file name such as
		/// PPDLC-EXCALIBUR.potper, so renaming a member changes the file it looks for.
		/// </summary>
		public enum DLC_NAME {
			NONE = 0,
			CHRISTMAS_TREE = 1,
			SANTA_SLED = 2,
			SNOWMAN_PLUSH_TOY = 3,
			RUDOLPH_PLUSH = 4,
			CAPITAL_CHEMIST_EQUIPMENT = 5,
			CAPITAL_ANTIQUE_CLOCK = 6,
			SMALL_FAIRY_SPRING = 7,
			EXCALIBUR = 8,
			WOODEN_BEAR_STATUE = 9,
			/// <summary>
			/// Implicit values start here at 10 and count up to 31 for POTION_PERMIT_POSTER_M, so
			/// inserting a member above this point shifts every later value.
			/// </summary>
			LUNAR_NEW_YEAR_LATERN,
			LUNAR_NEW_YEAR_LANTERNS,
			LUCKY_CAT_STATUE,
			ORIENTAL_FOLDING_WALL,
			RED_FLOWER_ARRANGEMENT,
			HALLOWEEN_SKULL,
			JACK_O_LANTERN_LIGHT,
			WITCH_BROOM,
			SPOOKY_GHOST,
			WHITE_CAT,
			AQUARIUM, 
			SURFBOARD, 
			SEASHELL_LIGHTING_WALL, 
			SEASHELL_LIGHTING_STAND, 
			SEASHELL_LIGHTING_DESK_LAMPS, 
			PIRATE_SHIP_MODEL, 
			MINIATURE_BLIMP, 
			VENDING_MACHINE, 
			GIANT_NOXE_PLUSH_DOLL, 
			ANIMAL_PLUSHIES, 
			POTION_PERMIT_POSTER_F,
			POTION_PERMIT_POSTER_M,
		}
	}
#endregion

#region CLASS
	public class DLCManager
	{
		/// <summary>
		/// Folder that holds the DLC marker files. It is null until INIT_PATH runs, and
		/// Path.Combine would throw if a file check ran before then.
		/// </summary>
		private static string PATH;
		private static DlcItemIDDict dlcItemIDDict;
		private static DLCObject dlcObject;
		/// <summary>
		/// Reused across days: it is cleared at each day start and refilled, and this same instance
		/// is passed to the DLC object.
		/// </summary>
		private static List<ItemEnum.ItemID> itemIDList;
		/// <summary>
		/// Keys are the numeric ids placed in goggame-&lt;id&gt;.info file names, and values are
		/// the furniture item each file unlocks.
		/// </summary>
		private static Dictionary<ulong, ItemEnum.ItemID> gogDLCList;
		/// <summary>
		/// Prefix and extension for the OLD-region file names, for example PPDLC-WHITE_CAT.potper.
		/// </summary>
		private static string PREFIX_DLC = "PPDLC-", EXTENSION = ".potper";
		#region INIT & UPDATE
		/// <summary>
		/// The tables and PATH must exist before the first OnDayStart. Calling INIT again rebuilds
		/// them but adds a second handler subscription, so the check would then run twice per day.
		/// </summary>
		public static void INIT() { 
			itemIDList = new List<ItemEnum.ItemID>();
			INIT_DLC_GOG_LIST();
			INIT_DLC_ITEMID_DICT();
			INIT_PATH();
			TimeManager.OnDayStart += CHECK_DLC_ON_DAY_START;
		}

		/// <summary>
		/// Maps each DLC_ENUM name except NONE to its furniture item. Only the OLD-region methods
		/// read this table.
		/// </summary>
		private static void INIT_DLC_ITEMID_DICT() {
			dlcItemIDDict = new DlcItemIDDict();
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.CHRISTMAS_TREE, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_TREE);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SANTA_SLED, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_SLEIGH);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SNOWMAN_PLUSH_TOY, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_SNOWMAN);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.RUDOLPH_PLUSH, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_REINDEER);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.CAPITAL_CHEMIST_EQUIPMENT, ItemEnum.ItemID.FURNITURE_DECO_CAPITAL_EQUIPMENTS);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.CAPITAL_ANTIQUE_CLOCK, ItemEnum.ItemID.FURNITURE_MISC_CAPITAL_CLOCK);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SMALL_FAIRY_SPRING, ItemEnum.ItemID.FURNITURE_DECO_FAIRY_FOUNTAIN);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.EXCALIBUR, ItemEnum.ItemID.FURNITURE_DECO_SWORD_PEDESTAL);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.WOODEN_BEAR_STATUE, ItemEnum.ItemID.FURNITURE_DECO_STATUE_BEAR);
			//Lunar New Year
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.LUNAR_NEW_YEAR_LATERN, ItemEnum.ItemID.FURNITURE_LIGHT_LUNAR_LANTERN);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.LUNAR_NEW_YEAR_LANTERNS, ItemEnum.ItemID.FURNITURE_LIGHT_LUNAR_LANTERN_SET);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.LUCKY_CAT_STATUE, ItemEnum.ItemID.FURNITURE_DECO_LUCKYCAT);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.ORIENTAL_FOLDING_WALL, ItemEnum.ItemID.FURNITURE_MISC_FOLDING_SCREEN);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.RED_FLOWER_ARRANGEMENT, ItemEnum.ItemID.FURNITURE_DECO_STATUE_FLOWER);
			//Halloween
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.HALLOWEEN_SKULL, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_SKULL);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.JACK_O_LANTERN_LIGHT, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_LANTERN);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.WITCH_BROOM, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_WITCHBROOM);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SPOOKY_GHOST, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_GHOST);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.WHITE_CAT, ItemEnum.ItemID.FURNITURE_DECO_CAT);
			//Beach(Miami)
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.AQUARIUM, ItemEnum.ItemID.FURNITURE_DECO_AQUARIUM_001);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SURFBOARD, ItemEnum.ItemID.FURNITURE_DECO_BEACH_SURFBOARD);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SEASHELL_LIGHTING_WALL, ItemEnum.ItemID.FURNITURE_LIGHT_BEACH_WALLLAMP);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SEASHELL_LIGHTING_STAND, ItemEnum.ItemID.FURNITURE_LIGHT_BEACH_FLOORLAMP);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.SEASHELL_LIGHTING_DESK_LAMPS, ItemEnum.ItemID.FURNITURE_LIGHT_BEACH_DESKLAMP);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.PIRATE_SHIP_MODEL, ItemEnum.ItemID.FURNITURE_DECO_STATUE_SHIP);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.MINIATURE_BLIMP, ItemEnum.ItemID.FURNITURE_DECO_BLIMP);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.VENDING_MACHINE, ItemEnum.ItemID.FURNITURE_DECO_VENDING_MACHINE);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.GIANT_NOXE_PLUSH_DOLL, ItemEnum.ItemID.FURNITURE_DECO_DOLL_NOXE);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.ANIMAL_PLUSHIES, ItemEnum.ItemID.FURNITURE_DECO_DOLL_KIPPS);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.POTION_PERMIT_POSTER_F, ItemEnum.ItemID.FURNITURE_DECO_POSTER_01);
			dlcItemIDDict.Add(DLC_ENUM.DLC_NAME.POTION_PERMIT_POSTER_M, ItemEnum.ItemID.FURNITURE_DECO_POSTER_02);
		}

		/// <summary>
		/// Trims trailing segments from Application.dataPath to reach the folder that holds the
		/// marker files: one segment on Windows and other platforms, two on macOS, where the data
		/// path sits inside the app bundle.
		/// </summary>
		private static void INIT_PATH() {
			if(Application.platform == RuntimePlatform.WindowsPlayer) {
				PATH = Application.dataPath;
				
				PATH = SUB_STRING_BY_PLATFORM(PATH, 1);
			}
			else if(Application.platform == RuntimePlatform.OSXPlayer) {
				PATH = Application.dataPath;
				
				PATH = SUB_STRING_BY_PLATFORM(PATH, 2);
			}
			else {
				PATH = Application.dataPath;
				
				PATH = SUB_STRING_BY_PLATFORM(PATH, 1);
			}
		}
		
		public static void SET_DLC_OBJECT(DLCObject _dlcObject) {
			dlcObject = _dlcObject;
		}

		/// <summary>
		/// Clears the list first so the previous day's items are not offered again, then collects
		/// new grants before revoking. The two passes never act on the same entry, because granting
		/// needs the file present and revoking needs it absent. The DLC object is shown only when
		/// at least one item qualifies.
		/// </summary>
		private static void CHECK_DLC_ON_DAY_START(object s, EventArgs e) {

			itemIDList.Clear();

			GET_DLC_ITEMID_GOG(ref itemIDList);
			CHECK_DLC_FILE_REFUND_GOG();

			dlcObject.gameObject.SetActive(itemIDList.Count > 0);

			if(itemIDList.Count > 0) {
				// Passes the shared list itself, which the next day start clears and refills.
				dlcObject.SetItemIDList(itemIDList);
			}
		}


		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so repeating an id here would stop INIT.
		/// </summary>
		private static void INIT_DLC_GOG_LIST() {
			gogDLCList = new Dictionary<ulong, ItemEnum.ItemID>();

			gogDLCList.Add(2117583903, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_TREE);
			gogDLCList.Add(1604027437, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_SLEIGH);
			gogDLCList.Add(1884743251, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_SNOWMAN);
			gogDLCList.Add(2116011857, ItemEnum.ItemID.FURNITURE_DECO_CHRISTMAS_REINDEER);
			gogDLCList.Add(1689571645, ItemEnum.ItemID.FURNITURE_DECO_CAPITAL_EQUIPMENTS);	
			gogDLCList.Add(1461536011, ItemEnum.ItemID.FURNITURE_MISC_CAPITAL_CLOCK);
			gogDLCList.Add(1892663161, ItemEnum.ItemID.FURNITURE_DECO_FAIRY_FOUNTAIN);
			gogDLCList.Add(1868739015, ItemEnum.ItemID.FURNITURE_DECO_SWORD_PEDESTAL);
			gogDLCList.Add(2005015264, ItemEnum.ItemID.FURNITURE_DECO_STATUE_BEAR);
			//Lunar New Year
			gogDLCList.Add(2079381116, ItemEnum.ItemID.FURNITURE_LIGHT_LUNAR_LANTERN);
			gogDLCList.Add(1860845151, ItemEnum.ItemID.FURNITURE_LIGHT_LUNAR_LANTERN_SET);
			gogDLCList.Add(1385148467, ItemEnum.ItemID.FURNITURE_DECO_LUCKYCAT);
			gogDLCList.Add(2059035234, ItemEnum.ItemID.FURNITURE_MISC_FOLDING_SCREEN);
			gogDLCList.Add(1914891210, ItemEnum.ItemID.FURNITURE_DECO_STATUE_FLOWER);
			//Halloween
			gogDLCList.Add(2124583971, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_SKULL);
			gogDLCList.Add(1952491497, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_LANTERN);
			gogDLCList.Add(1481813616, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_WITCHBROOM);
			gogDLCList.Add(1197247136, ItemEnum.ItemID.FURNITURE_DECO_HALLOWEEN_GHOST);
			gogDLCList.Add(1581122931, ItemEnum.ItemID.FURNITURE_DECO_CAT);
			//Beach(Miami)
			gogDLCList.Add(2103184059, ItemEnum.ItemID.FURNITURE_DECO_AQUARIUM_001);
			gogDLCList.Add(1165521164, ItemEnum.ItemID.FURNITURE_DECO_BEACH_SURFBOARD);
			gogDLCList.Add(2128395216, ItemEnum.ItemID.FURNITURE_LIGHT_BEACH_WALLLAMP);
			gogDLCList.Add(1656408799, ItemEnum.ItemID.FURNITURE_LIGHT_BEACH_FLOORLAMP);
			gogDLCList.Add(1535415640, ItemEnum.ItemID.FURNITURE_LIGHT_BEACH_DESKLAMP);
			gogDLCList.Add(1703127180, ItemEnum.ItemID.FURNITURE_DECO_STATUE_SHIP);
			gogDLCList.Add(1612188619, ItemEnum.ItemID.FURNITURE_DECO_BLIMP);
			gogDLCList.Add(1227059685, ItemEnum.ItemID.FURNITURE_DECO_VENDING_MACHINE);
			gogDLCList.Add(1139521879, ItemEnum.ItemID.FURNITURE_DECO_DOLL_NOXE);
			gogDLCList.Add(1541845170, ItemEnum.ItemID.FURNITURE_DECO_DOLL_KIPPS);
			gogDLCList.Add(1165075603, ItemEnum.ItemID.FURNITURE_DECO_POSTER_01);
			gogDLCList.Add(1084682738, ItemEnum.ItemID.FURNITURE_DECO_POSTER_02);
		}

		/// <summary>
		/// Looks in PATH for goggame-&lt;id&gt;.info; for key 2117583903 it checks for
		/// goggame-2117583903.info.
		/// </summary>
		private static bool IS_HAVE_FILE_DLC_GOG(ulong dlcName) {
			if(IO.File.Exists(IO.Path.Combine(PATH, "goggame-" + dlcName.ToString() + ".info"))) {
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// An item qualifies when its file exists, the player holds none of it, its ItemID name
		/// matches a RoomObjectID member, and it is not already stored in the room editor. An item
		/// whose name has no RoomObjectID counterpart is never offered.
		/// </summary>
		private static void GET_DLC_ITEMID_GOG(ref List<ItemEnum.ItemID> _itemIdList) {
			foreach (var dlc in gogDLCList) {

				ChemistFurnitureEnum.RoomObjectID objID;

				// Relies on ItemID and RoomObjectID sharing member names. A failed parse falls
				// back to NONE, which the condition below rejects.
				if(System.Enum.TryParse(dlc.Value.ToString(), out objID) == false) {
					objID = ChemistFurnitureEnum.RoomObjectID.NONE;
				}

				if(IS_HAVE_FILE_DLC_GOG(dlc.Key) && PlayerData.GetTotalItem(dlc.Value) == 0 && objID != ChemistFurnitureEnum.RoomObjectID.NONE && !RoomEditor.Instance.IsHaveStoredRoomObject(objID)) {
					_itemIdList.Add(dlc.Value);
				}
			}
		}

		/// <summary>
		/// For every id whose file is missing, asks RemoveItem for a count of 1 if any copy is
		/// held, refunds a stored room object, and locks the item. This runs at every day start for
		/// as long as the file stays absent.
		/// </summary>
		private static void CHECK_DLC_FILE_REFUND_GOG() {
			foreach (var dlc in gogDLCList) {
				if(!IS_HAVE_FILE_DLC_GOG(dlc.Key)) {
					if(PlayerData.GetTotalItem(dlc.Value) > 0) {
						PlayerData.RemoveItem(dlc.Value, 1);
					}

					ChemistFurnitureEnum.RoomObjectID objID;

					// Unlike the grant pass, a failed parse here still goes on to the room editor
					// check, with NONE.
					if(System.Enum.TryParse(dlc.Value.ToString(), out objID) == false) {
						objID = ChemistFurnitureEnum.RoomObjectID.NONE;
					}

					if(RoomEditor.Instance.IsHaveStoredRoomObject(objID)) {
						RoomEditor.Instance.RefundDLC(objID);
					}

					// Locks only when the item is unlocked, so later days leave the state as it
					// is.
					if(!ItemDataManager.GET_ITEM_LOCK_STATE(dlc.Value)) {
						ItemDataManager.LOCK_ITEM_STATE(dlc.Value);
					}
				}
			}
		}
		#endregion

		#region OLD
		/// <summary>
		/// Older check for PATH/PPDLC-&lt;name&gt;.potper, keyed by DLC_ENUM name.
		/// </summary>
		private static bool IS_HAVE_FILE_DLC(DLC_ENUM.DLC_NAME dlcName) {
		
			if(IO.File.Exists(IO.Path.Combine(PATH, PREFIX_DLC + dlcName.ToString() + EXTENSION))) {				
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// Same grant rules as GET_DLC_ITEMID_GOG, but driven by dlcItemIDDict and the PPDLC file
		/// names.
		/// </summary>
		private static void GET_DLC_ITEMID(ref List<ItemEnum.ItemID> _itemIdList) {
			foreach (var dlc in dlcItemIDDict) {

				ChemistFurnitureEnum.RoomObjectID objID;

				if(System.Enum.TryParse(dlc.Value.ToString(), out objID) == false) {
					objID = ChemistFurnitureEnum.RoomObjectID.NONE;
				}

				if(IS_HAVE_FILE_DLC(dlc.Key) && PlayerData.GetTotalItem(dlc.Value) == 0 && objID != ChemistFurnitureEnum.RoomObjectID.NONE && !RoomEditor.Instance.IsHaveStoredRoomObject(objID)) {
					_itemIdList.Add(dlc.Value);
				}
			}
		}

		/// <summary>
		/// Same revoke steps as CHECK_DLC_FILE_REFUND_GOG, using the PPDLC file check.
		/// </summary>
		private static void CHECK_DLC_FILE_REFUND() {
			foreach (var dlc in dlcItemIDDict) {
				if(!IS_HAVE_FILE_DLC(dlc.Key)) {
					if(PlayerData.GetTotalItem(dlc.Value) > 0) {
						PlayerData.RemoveItem(dlc.Value, 1);
					}

					ChemistFurnitureEnum.RoomObjectID objID;

					if(System.Enum.TryParse(dlc.Value.ToString(), out objID) == false) {
						objID = ChemistFurnitureEnum.RoomObjectID.NONE;
					}

					if(RoomEditor.Instance.IsHaveStoredRoomObject(objID)) {
						RoomEditor.Instance.RefundDLC(objID);
					}

					if(!ItemDataManager.GET_ITEM_LOCK_STATE(dlc.Value)) {
						ItemDataManager.LOCK_ITEM_STATE(dlc.Value);
					}
				}
			}
		}
		#endregion

		#region HELPER
		/// <summary>
		/// Removes the last amount path segments by cutting at the last slash on each pass, since
		/// the length expression reduces to _lastIndex. It slices PATH, which equals s at both call
		/// sites, and each cut is a prefix of PATH, so each pass trims the previous result. For
		/// example, "/Games/PP/PP_Data" with amount 1 gives "/Games/PP". If there are fewer slashes
		/// than amount, LastIndexOf returns -1 and Substring throws.
		/// </summary>
		private static string SUB_STRING_BY_PLATFORM(string s, int amount) {
			string _value = s;
			
			for(int i = 0; i < amount; i++) {
				int _lastIndex = _value.LastIndexOf("/");		
				_value = PATH.Substring(0, _value.Length - (_value.Length - _lastIndex));
			}
			
			return _value;
		}
		#endregion
	}
#endregion
