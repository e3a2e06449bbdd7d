using UnityEngine;

public static class World
{
    private static Game game;
    private static WorldPrefabPool worldPrefabPool;
    private static PlayerCharacter player;
    private static GameCamera gameCamera;
    private static bool pause;

    public static void INIT(Game _game, WorldPrefabPool _worldPrefabPool)
    {
        game = _game;
        worldPrefabPool = _worldPrefabPool;
        pause = false;

        player = worldPrefabPool.playerCharacter as PlayerCharacter;
        if (player == null)
            player = PlayerCharacter.Instance;

        gameCamera = worldPrefabPool.gameCamera;
        if (gameCamera != null && player != null)
            gameCamera.INIT(player.gameObject);

        HIDE_TRAIN();
    }

    public static void UPDATE()
    {
        Chemist_SFX.UPDATE();
        PlayerData.PLAYING_TIME_ELAPSED();

        if (pause)
        {
            NPCManager.UPDATE();
            return;
        }

        TimeManager.UPDATE();

        if (GET_PLAYER != null)
            player.CharacterUpdate();

        NPCManager.UPDATE();
        DialogRoomManager.UPDATE();

        if (ChemistEventPlayer.Instance != null)
            ChemistEventPlayer.Instance.ChemistEventUpdate();

        if (BattleController.Instance != null)
            BattleController.Instance.UPDATE();

        if (DogieManager.Instance != null)
            DogieManager.Instance.UPDATE();

        LightManager.UPDATE();
    }

    public static void FIXED_UPDATE()
    {
        if (DogieManager.Instance != null)
            DogieManager.Instance.FIXED_UPDATE();
    }

    #region TRAIN
    public static void SHOW_TRAIN()
    {
        if (worldPrefabPool.trainInterior != null)
            worldPrefabPool.trainInterior.SetActive(true);

        if (worldPrefabPool.openingTrain != null)
            worldPrefabPool.openingTrain.Show();
    }

    public static void HIDE_TRAIN()
    {
        if (worldPrefabPool.trainInterior != null)
            worldPrefabPool.trainInterior.SetActive(false);

        if (worldPrefabPool.openingTrain != null)
            worldPrefabPool.openingTrain.Hide();
    }

    public static void PLAY_TRAIN()
    {
        if (worldPrefabPool.openingTrain != null)
            worldPrefabPool.openingTrain.Play();
    }

    public static void RESET_TRAIN()
    {
        if (worldPrefabPool.openingTrain != null)
            worldPrefabPool.openingTrain.ResetTrain();
    }
    #endregion

    #region PROPERTIES
    public static bool PAUSE
    {
        get { return pause; }
        set { pause = value; }
    }

    public static Game GAME { get { return game; } }

    public static PlayerCharacter GET_PLAYER
    {
        get
        {
            if (player == null)
                player = PlayerCharacter.Instance;
            return player;
        }
    }

    public static GameCamera GET_GAME_CAMERA { get { return gameCamera; } }

    public static Vector3 GET_CAMERA_POSITION
    {
        get
        {
            if (gameCamera == null)
                return Vector3.zero;

            return gameCamera.transform.position;
        }
    }

    /// <summary>
    /// Position of the object on the game camera's view: (0,0) bottom left, (1,1) top right.
    /// </summary>
    public static Vector3 GET_OBJ_NORMALIZE_POSITION(GameObject _object)
    {
        if (gameCamera == null)
            return new Vector3(0.5f, 0.5f, 0);

        return gameCamera.GetViewportPosition(_object.transform.position);
    }
    #endregion
}
