/*
 * MonoBehaviour that boots and drives a game session. Awake initializes World with the prefab pool
 * and puts the transition screen up. Start runs the INIT coroutine, which hands the pools to their
 * managers, initializes the editors and controllers, waits half a second, then calls StartGame.
 * StartGame loads the save slot and chooses LoadGame or NewGame from an opening-event state. Only
 * after that does it set doUpdate, so Update and FixedUpdate forward ticks to World from then on.
 * QuitGame clears doUpdate again.
 */
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Gates the World tick. It is false until StartGame finishes and again after QuitGame.
	/// </summary>
	bool doUpdate;
	public WorldPrefabPool _worldPrefabPool;
	public RegionDataPool regionDataPool;
	public CampTentPool campTentPool;
	private void Awake()
	{
		doUpdate = false;
		World.INIT(this, _worldPrefabPool);
		// The transition is shown here and removed later, after a delay in LoadGame or
		// StartPrologEvent.
		UIManager.TRANSITION.CallStatic();
	}
	private void Start()
	{
		StartCoroutine(INIT());
	}

	private void Update()
	{
		if (!doUpdate)
			return;
		World.UPDATE();
	}
	private void FixedUpdate()
	{
		if (!doUpdate)
			return;
		World.FIXED_UPDATE();
	}
	IEnumerator INIT()
	{
		RegionDataManager.SET(regionDataPool);
		CampTentManager.SET(campTentPool);
		RoomEditor.Instance.INIT();
		BattleController.Instance.INIT();
		DialogRoomManager.INIT();
		TempSavePerDayManager.Instance.GENERATE();

		// Half a second passes between manager setup and game start.
		yield return new WaitForSeconds(0.5f);
		StartGame();
	}
	/// <summary>
	/// Starts a session straight away, skipping the INIT coroutine. The managers must already have
	/// been set.
	/// </summary>
	public void INIT_FROM_GAME()
	{
		StartGame();
	}
	/// <summary>
	/// Clears the state of each listed manager and the room editor, for example before starting
	/// another session.
	/// </summary>
	public void RESET_MANAGER()
	{
		//SAVE MANAGER
		PlayerData.RESET();
		ItemDataManager.RESET();
		PotionDataManager.RESET();
		WorldMapManager.RESET();
		JournalNotificationManager.RESET();
		DiseaseDataManager.RESET();
		QuestDataManager.RESET();
		ChemistUpgradeManager.RESET();
		TutorialManager.RESET();
		RecipeDataManager.RESET();
		BattleManager.RESET();
		FishingManager.RESET();
		TimeManager.RESET();
		WeatherManager.RESET_MANAGER();
		NPCManager.RESET();
		ChemistEventManager.RESET();
		CampTentManager.RESET();
		ChemistObjectManager.RESET();

		RoomEditor.Instance.ResetRoomEditor();
	}
	/// <summary>
	/// Fresh start: unlocks the level-0 potions, gives the default items, shows the train and hides
	/// the map, then plays the prologue.
	/// </summary>
	public void NewGame()
	{
		PotionDataManager.UNLOCK_POTIONS_BY_DISEASE_LEVEL(0);
		PlayerData.DEFAULT_ITEMS();
		ChemistEventManager.ACTIVATE_INITIAL_EVENT();
		World.SHOW_TRAIN();
		RegionDataManager.HIDE_MAP();
		StartPrologEvent();
	}

	public void LoadGame()
	{
		UIManager.GAME_HUD.ForceShow();
		World.HIDE_TRAIN();

		// The transition is removed half a second later, after the HUD is shown and control is
		// switched.
		LeanTween.delayedCall(.5f, () => UIManager.TRANSITION.RemoveStatic());
		ControllerManager.SWITCH_CONTROL(ControllerEnum.ControlType.GAME);
		// Begins a day from the loaded state.
		TimeManager.StartANewDay(false, true);
	}

	public void QuitGame()
	{
		PlayerCharacter.Instance.SetPosition(PlayerCharacter.Instance.spawnPos);
		Chemist_BGM.STOP_CURRENT_BGM(0.5f);
		doUpdate = false;
	}

	/// <summary>
	/// Runs as async void, so Unity does not wait on it. Ticking begins only when doUpdate is set
	/// at the end.
	/// </summary>
	async void StartGame()
	{
		// A completed train-interior opening event means the player is past the prologue, so the
		// loaded game continues.
		if (await CheckFromLoadData())
			LoadGame();
		else
			NewGame();

		UIManager.GAME_HUD.Refresh();

		AchievementManager.CheckAchievement(AchievementEnum.ACHIEVEMENT_GROUP.NEW_GAME, 1);

		doUpdate = true;
	}
	void StartPrologEvent()
	{
		World.RESET_TRAIN();
		ChemistEventManager.ACTIVATE_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE);
		ChemistEventManager.PLAY_EVENT(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAIN_ARRIVE);
		ChemistEventManager.ACTIVATE_INITIAL_EVENT();

		// The transition stays up for two seconds while the opening train event starts.
		LeanTween.delayedCall(2f, () => UIManager.TRANSITION.RemoveStatic());
	}
	async Task<bool> CheckFromLoadData()
	{
		// The slot number is read from PlayerPrefs. PlayFromLoadData still runs when no save comes
		// back (null).
		SaveObject saveObject = await SaveSystemManager.LOAD(PlayerPrefs.GetInt(SaveSystemManager.SLOT));
		if (saveObject != null)
			PlayerData.LOAD(saveObject);

		SaveSystemManager.PlayFromLoadData(saveObject);
		PlayerCharacter.Instance.InitCreationMC();

		return ChemistEventManager.GET_EVENT_STATE(ChemistEventEnum.ChemistEventID.EVENT_NEUTRAL_OPENING_TRAININTERIOR) == EventState.COMPLETED;
	}
}
