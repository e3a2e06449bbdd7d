/*
 * Picks a footstep surface and plays throttled movement sounds for the player. Trigger colliders
 * tagged DIRT, WOOD or GRAVEL set the surface directly; untagged ground falls back on the current
 * map region, which a static region event updates. PLAY_FOOTSTEP counts down a delay and then
 * plays a surface footstep while running, or a single rolling sound while dashing, until
 * RESET_FOOTSTEP re-arms it. INIT subscribes to the region event and OnDestroy unsubscribes.
 */
using UnityEngine;
using CharacterChemist.Animation;

public class CharacterFootStep : MonoBehaviour
{
    private SURFACE_ENUM selectedSurface;
    private GlobalEnum.MapRegion selectedMapRegion;
    [SerializeField]
    private float delayFootstep;

    private MainCharacter mainChar;
    private bool isRolling;
    private float currentDelayFootstep;

    public void INIT(MainCharacter _mc)
    {
        mainChar = _mc;
        selectedSurface = SURFACE_ENUM.GRAVEL;
        // Starting as rolling means the first dash makes no rolling sound until RESET_FOOTSTEP has
        // run.
        isRolling = true;
        RegionDataManager.NewRegionTriggered += NewRegionListener;

        currentDelayFootstep = delayFootstep;
    }

    private void OnDestroy()
    {
        RegionDataManager.NewRegionTriggered -= NewRegionListener;
    }

    /// <summary>
    /// Meant to be called every frame. With a delay of 0.3, at most one sound plays per 0.3
    /// seconds, and the delay restarts even when no sound was played, for example for NPCs.
    /// </summary>
    public void PLAY_FOOTSTEP()
    {
        if (currentDelayFootstep > 0f)
        {
            currentDelayFootstep -= Time.deltaTime;
            return;
        }

        switch(mainChar.CharaType)
        {
            case CharacterIDEnum.CharacterType.PLAYER:

                // Relies on PLAYER characters being PlayerCharacter instances so that their
                // animation state can be read.
                if ((mainChar as PlayerCharacter).characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Dash)
                {
                    if (isRolling == false)
                    {
                        isRolling = true;
                        Chemist_SFX.PLAY_SFX_ATTACHED(AudioEnum.SFXID.SFX_Character_MC_Rolling, mainChar.gameObject);
                    }
                }
                else if ((mainChar as PlayerCharacter).characterAnimation.CurrentAnimation == GlobalEnum.TypeAnimation.Run)
                {
                    Chemist_SFX.PLAY_SFX_FOOTSTEP(selectedSurface, mainChar.gameObject);
                }
                
                break;
            case CharacterIDEnum.CharacterType.NPC:
                break;
        }

        currentDelayFootstep = delayFootstep;
    }

    public void RESET_FOOTSTEP()
    {
        if (isRolling == true)
            isRolling = false;

        Chemist_SFX.RESET_SFX_FOOTSTEP();
    }

    /// <summary>
    /// Tags are matched against the enum names. If several colliders overlap, the last one handled
    /// in the frame decides the surface.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.CompareTag(SURFACE_ENUM.DIRT.ToString()))
        {
            if (selectedSurface != SURFACE_ENUM.DIRT)
            {
                selectedSurface = SURFACE_ENUM.DIRT;
            }
        }
        else if (col.CompareTag(SURFACE_ENUM.WOOD.ToString()))
        {
            if (selectedSurface != SURFACE_ENUM.WOOD)
            {
                selectedSurface = SURFACE_ENUM.WOOD;
            }
        }
        else if (col.CompareTag(SURFACE_ENUM.GRAVEL.ToString()))
        {
            if (selectedSurface != SURFACE_ENUM.GRAVEL)
            {
                selectedSurface = SURFACE_ENUM.GRAVEL;
            }
        }
        else if (col.CompareTag("Untagged"))
        {
            // Untagged ground gives DESERT or SNOW in those regions and GRASS everywhere else.
            // Until the first region event, the region is the enum's default value.
            switch (selectedMapRegion)
            {
                case GlobalEnum.MapRegion.DESERT:
                    if (selectedSurface != SURFACE_ENUM.DESERT)
                    {
                        selectedSurface = SURFACE_ENUM.DESERT;
                    }
                    return;
                case GlobalEnum.MapRegion.SNOW:
                    if (selectedSurface != SURFACE_ENUM.SNOW)
                    {
                        selectedSurface = SURFACE_ENUM.SNOW;
                    }
                    return;
            }

            if (selectedSurface != SURFACE_ENUM.GRASS)
            {
                selectedSurface = SURFACE_ENUM.GRASS;
            }
        }
    }

    private void NewRegionListener(GlobalEnum.MapRegion mapRegion, bool isFromPortal)
    {
        selectedMapRegion = mapRegion;
    }
}
