/*
 * Plays FMOD sound effects by enum id and sets the mixer bus volumes. Every playback method turns
 * an SFXID into an event path through GetEventPath, where numeric ranges of the enum pick a folder
 * under event:/SFX/. The one-shot methods create and release an instance per call. PLAY_SFX_SAVED
 * keeps one instance per pair of id and GameObject in libSfxSaved, so FADE_SFX_SAVED can fade it
 * and STOP_SFX_SAVED can stop it. PLAY_SFX_ATTACHED_PARAM keeps one instance per id. INIT must run
 * before the volume setters, because it looks up the buses they write to, and UPDATE must be
 * called repeatedly for a fade to advance.
 */
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

public static class Chemist_SFX
{
    static string path = "event:/SFX/";

    private static float delayFootStep;
    static List<SfxSaved> libSfxSaved = new List<SfxSaved>();
    static Dictionary<AudioEnum.SFXID, EventInstance> libSfxParam = new Dictionary<AudioEnum.SFXID, EventInstance>();
    static bool initialized = false;
    public static void INIT()
    {
        if (!initialized)
        {
            initialized = true;
            delayFootStep = -1;
        }

        // The bus lookups and SET_DEFAULT_VOLUME run on every call, outside the initialized guard,
        // so calling INIT again resets any volumes chosen through the setters back to the
        // defaults.
        MASTER_CHANNEL = RuntimeManager.GetBus("Bus:/");
        BGM_CHANNEL = RuntimeManager.GetBus("Bus:/BGM");
        AMBIENCE_CHANNEL = RuntimeManager.GetBus("Bus:/Ambience");
        SFX_CHANNEL = RuntimeManager.GetBus("Bus:/SFX");

        SET_DEFAULT_VOLUME();
    }

    #region Play One Shot
    /// <summary>
    /// Maps attack and skill animations to weapon sounds, with the A and B variants of an attack
    /// sharing one sound. Any other animation yields NONE, which PLAY_SFX_ATTACHED ignores, so it
    /// stays silent. The sound follows the player object.
    /// </summary>
    public static void PLAY_SFX_WEAPON(GlobalEnum.TypeAnimation anim)
    {
        var sfxID = AudioEnum.SFXID.NONE;
        switch (anim)
        {
            case GlobalEnum.TypeAnimation.Atk1:
            case GlobalEnum.TypeAnimation.Atk1B:
                sfxID = AudioEnum.SFXID.SFX_Character_MC_SickleAttack;
                break;
            case GlobalEnum.TypeAnimation.Skill1:
                sfxID = AudioEnum.SFXID.SFX_Character_MC_SickleSkill;
                break;
            case GlobalEnum.TypeAnimation.Atk2:
            case GlobalEnum.TypeAnimation.Atk2B:
                sfxID = AudioEnum.SFXID.SFX_Character_MC_HammerAttack;
                break;
            case GlobalEnum.TypeAnimation.Skill2:
                sfxID = AudioEnum.SFXID.SFX_Character_MC_HammerSkill;
                break;
            case GlobalEnum.TypeAnimation.Atk3:
            case GlobalEnum.TypeAnimation.Atk3B:
                sfxID = AudioEnum.SFXID.SFX_Character_MC_AxeAttack;
                break;
            case GlobalEnum.TypeAnimation.Skill3:
                sfxID = AudioEnum.SFXID.SFX_Character_MC_AxeSkill;
                break;
        }
        PLAY_SFX_ATTACHED(sfxID, PlayerCharacter.Instance.gameObject);
    }
    public static void RESET_SFX_FOOTSTEP()
    {
        if (delayFootStep != -1)
        {
            delayFootStep = -1;
        }
    }

    /// <summary>
    /// Surfaces without a case stay at NONE and play nothing.
    /// </summary>
    public static void PLAY_SFX_FOOTSTEP(SURFACE_ENUM surface, GameObject obj)
    {   
        var sfxID = AudioEnum.SFXID.NONE;

        switch (surface)
        {
            case SURFACE_ENUM.DIRT:
                sfxID = AudioEnum.SFXID.SFX_Character_General_StepDirt;
                break;
            case SURFACE_ENUM.GRASS:
                sfxID = AudioEnum.SFXID.SFX_Character_General_StepGrass;
                break;
            case SURFACE_ENUM.WOOD:
                sfxID = AudioEnum.SFXID.SFX_Character_General_StepWood;
                break;
            case SURFACE_ENUM.GRAVEL:
                sfxID = AudioEnum.SFXID.SFX_Character_General_StepGravel;
                break;
            case SURFACE_ENUM.SNOW:
                sfxID = AudioEnum.SFXID.SFX_Character_General_StepSnow;
                break;
            case SURFACE_ENUM.DESERT:
                sfxID = AudioEnum.SFXID.SFX_Character_General_StepSand;
                break;
        }
        PLAY_SFX_ATTACHED(sfxID, obj);
    }
    /// <summary>
    /// UI sounds are attached to the listener's own object.
    /// </summary>
    public static void PLAY_SFX_UI(AudioEnum.SFXID id)
    {
        PLAY_SFX_ATTACHED(id, Chemist_Audio_Listener.Instance.gameObject);
    }
    // SFX Editor
    static EventInstance sfxEditor;
    /// <summary>
    /// Keeps the last preview handle so the previous preview is stopped immediately before a new
    /// one starts, leaving one preview sounding at a time. The released instance is freed by FMOD
    /// once it stops, and triggerCue lets an event held at a sustain point move past it.
    /// </summary>
    public static void PLAY_SFX_EDITOR(AudioEnum.SFXID id)
    {
        var path = GetEventPath(id);

        GameObject obj = Chemist_Audio_Listener.Instance.gameObject;
        sfxEditor.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        sfxEditor = RuntimeManager.CreateInstance(path);
        RuntimeManager.AttachInstanceToGameObject(sfxEditor, obj.transform, obj.GetComponent<Rigidbody2D>());
        sfxEditor.start();
        sfxEditor.release();
        sfxEditor.triggerCue();
    }
    /// <summary>
    /// Play SFX sekali pada gameObject tertentu
    /// </summary>
    public static void PLAY_SFX_ATTACHED(AudioEnum.SFXID id, GameObject target)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;
        var sfx = RuntimeManager.CreateInstance(GetEventPath(id));
        // Attaching makes FMOD update the event's 3D position from target every frame, so the
        // sound follows the object. release right after start frees the instance once it finishes.
        RuntimeManager.AttachInstanceToGameObject(sfx, target.transform, target.GetComponent<Rigidbody2D>());
        sfx.start();
        sfx.release();
    }
    /// <summary>
    /// Play SFX sekali sehingga tiap Play akan instantiate sfx baru
    /// </summary>
    public static void PLAY_SFX_ONE_SHOT(AudioEnum.SFXID id, Vector3 target)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;
        // PlayOneShot plays the event once at a fixed world position and keeps no handle.
        RuntimeManager.PlayOneShot(GetEventPath(id), target);
    }
    public static void PLAY_SFX_ONE_SHOT_3D(AudioEnum.SFXID id, GameObject target)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;

        EventInstance sfx = RuntimeManager.CreateInstance(GetEventPath(id));
        // The 3D attributes are read once from target, so unlike PLAY_SFX_ATTACHED the sound stays
        // where the object was when it started.
        sfx.set3DAttributes(target.To3DAttributes());
        sfx.start();
        sfx.release();
    }

    #endregion

    #region helper function
    /// <summary>
    /// Chooses a folder from the enum's integer value, then appends the enum name. For example, an
    /// id whose value is 60 becomes event:/SFX/MC/ followed by its name, and 300 goes to UI/.
    /// Values 201 to 250 and 700 to 799 both map to Object/, and any value outside every range,
    /// such as 800, yields an empty string, so enum values must stay within these ranges.
    /// </summary>
    static string GetEventPath(AudioEnum.SFXID id)
    {
        var eventRef = string.Empty;
        int index = (int)id;

        if (1 <= index && index <= 50)
        {
            eventRef = path + "Footstep/" + id.ToString();
        }
        else if (51 <= index && index <= 100)
        {
            eventRef = path + "MC/" + id.ToString();
        }
        else if (101 <= index && index <= 150)
        {
            eventRef = path + "Animal/" + id.ToString();
        }
        else if (151 <= index && index <= 200)
        {
            eventRef = path + "Splash Hit/" + id.ToString();
        }
        else if (201 <= index && index <= 250)
        {
            eventRef = path + "Object/" + id.ToString();
        }
        else if (251 <= index && index <= 450)
        {
            eventRef = path + "UI/" + id.ToString();
        }
        else if (451 <= index && index <= 550)
        {
            eventRef = path + "Mini Game/" + id.ToString();
        }
        else if (551 <= index && index <= 598)
        {
            eventRef = path + "Melody/" + id.ToString();
        }
        else if (599 <= index && index <= 699)
        {
            eventRef = path + "Enemy/" + id.ToString();
        }
        else if (700 <= index && index <= 799)
        {
            eventRef = path + "Object/" + id.ToString();
        }
        return eventRef;
    }
    /// <summary>
    /// Linear search for the pair of id and target. When none matches, it returns a
    /// default-constructed EventInstance.
    /// </summary>
    public static EventInstance GET_SFX_SAVED(AudioEnum.SFXID id, GameObject target)
    {
        var sfx = new EventInstance();
        for (int i = 0; i < libSfxSaved.Count; i++)
        {
            if (libSfxSaved[i].sfxID == id && libSfxSaved[i].gameObject == target)
            {
                sfx = libSfxSaved[i].sfx;
                break;
            }
        }
        return sfx;
    }
    #endregion

    #region One Game Object
    /// <summary>
    /// Creates one instance per pair of id and target on first use, attaches it to target and
    /// stores it. Later calls reuse it and call start only while it reports STOPPED, so calling
    /// this every frame keeps one sound going rather than restarting it. The instance is not
    /// released here, so it stays usable by FADE_SFX_SAVED and STOP_SFX_SAVED.
    /// </summary>
    public static void PLAY_SFX_SAVED(AudioEnum.SFXID id, GameObject target)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;

        var path = GetEventPath(id);
        var sfx = new EventInstance();
        bool isNew = true;
        for (int i = 0; i < libSfxSaved.Count; i++)
        {
            if (libSfxSaved[i].sfxID == id && libSfxSaved[i].gameObject == target)
            {
                sfx = libSfxSaved[i].sfx;
                isNew = false;
                break;
            }
        }
        if (isNew)
        {
            sfx = RuntimeManager.CreateInstance(path);
            RuntimeManager.AttachInstanceToGameObject(sfx, target.transform, target.GetComponent<Rigidbody2D>());
            libSfxSaved.Add(new SfxSaved(id, target, sfx));
        }
        PLAYBACK_STATE playbackState;
        sfx.getPlaybackState(out playbackState);

        if (playbackState == PLAYBACK_STATE.STOPPED)
        {
            sfx.start();
        }
    }
    /// <summary>
    /// Shared state for one fade: starting a new fade replaces fadeSfx and both volumes, so only
    /// one saved sound fades at a time.
    /// </summary>
    static bool isFade = false;
    static float fadeStartVolume;
    static float fadeTargetVolume;
    static float fadeDur;
    static float tFade;
    static EventInstance fadeSfx;
    /// <summary>
    /// Does nothing when the pair has no saved instance. The fade lasts one second and starts from
    /// the instance's current volume.
    /// </summary>
    public static void FADE_SFX_SAVED(AudioEnum.SFXID id, GameObject target, float targetVolume)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;

        for (int i = 0; i < libSfxSaved.Count; i++)
        {
            if (libSfxSaved[i].sfxID == id && libSfxSaved[i].gameObject == target)
            {
                fadeSfx = libSfxSaved[i].sfx;
                fadeSfx.getVolume(out fadeStartVolume);
                fadeTargetVolume = targetVolume;
                fadeDur = 1;
                isFade = true;
                break;
            }
        }
    }
    /// <summary>
    /// Advances by unscaled time, so it keeps running while Time.timeScale is 0. For example, with
    /// a start of 1 and a target of 0.2, the volume is 0.6 after 0.5 seconds. Once tFade reaches 1,
    /// the exact target is set and the fade ends.
    /// </summary>
    public static void FADE()
    {
        if (!isFade)
            return;

        tFade += Time.unscaledDeltaTime;

        if (tFade < fadeDur)
        {
            fadeSfx.setVolume(Mathf.Lerp(fadeStartVolume, fadeTargetVolume, tFade / fadeDur));
        }
        else
        {
            fadeSfx.setVolume(fadeTargetVolume);
            isFade = false;
            tFade = 0;
        }
    }

    /// <summary>
    /// Stops the pair's instance at once, releases it and removes the entry, so a later
    /// PLAY_SFX_SAVED creates a fresh instance.
    /// </summary>
    public static void STOP_SFX_SAVED(AudioEnum.SFXID id, GameObject target)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;
        int indexRemove = -1;

        for (int i = 0; i < libSfxSaved.Count; i++)
        {
            if (libSfxSaved[i].sfxID == id && libSfxSaved[i].gameObject == target)
            {
                EventInstance sfx = libSfxSaved[i].sfx;
                sfx.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                sfx.release();
                indexRemove = i;
                break;
            }
        }
        if (indexRemove != -1)
            libSfxSaved.RemoveAt(indexRemove);
    }
    #endregion

    #region Sfx Param
    /// <summary>
    /// The dictionary is keyed by id only. target matters only when the instance is first created,
    /// and later calls with another object reuse the instance still attached to the first one.
    /// start runs on every call, for new and reused instances alike, after the parameter is set.
    /// </summary>
    public static void PLAY_SFX_ATTACHED_PARAM(AudioEnum.SFXID id, GameObject target, string param_name, int valueParam)
    {
        if (id == AudioEnum.SFXID.NONE)
            return;

        var path = GetEventPath(id);

        EventInstance sfx = new EventInstance();

        if (libSfxParam.ContainsKey(id))
        {
            foreach (KeyValuePair<AudioEnum.SFXID, EventInstance> kvp in libSfxParam)
            {
                if (kvp.Key == id)
                {
                    sfx = kvp.Value; //yang didapatkan bukan instance baru, tapi object lama yg sama
                    sfx.setParameterByName(param_name, valueParam);
                    break;
                }
            }
        }
        else
        {
            sfx = RuntimeManager.CreateInstance(path);
            RuntimeManager.AttachInstanceToGameObject(sfx, target.transform, target.GetComponent<Rigidbody2D>());
            libSfxParam.Add(id, sfx);

            sfx.setParameterByName(param_name, valueParam);
        }
        sfx.start();        
    }
    #endregion
    #region Volume
    
    /// <summary>
    /// Bus handles looked up in INIT. The setters below write to them, so INIT has to have run
    /// first.
    /// </summary>
    static Bus MASTER_CHANNEL;
    static Bus BGM_CHANNEL;
    static Bus AMBIENCE_CHANNEL;
    static Bus SFX_CHANNEL;

    /// <summary>
    /// The last volume written to each bus, kept public so it can be read back.
    /// </summary>
    public static float MASTER_VOLUME = 0;
    public static float BGM_VOLUME = 0;
    public static float AMBIENCE_VOLUME = 0;
    public static float SFX_VOLUME = 0;

    /// <summary>
    /// FADE advances only when this is called, one step per call.
    /// </summary>
    public static void UPDATE()
    {
        FADE();
    }
    /// <summary>
    /// Divides a whole-number step by 10, so 7 gives 0.7 and 10 gives full level. The value is not
    /// clamped.
    /// </summary>
    public static void SET_MASTER_VOLUME(int _volume)
    {
        MASTER_VOLUME = (float) _volume / 10;
        MASTER_CHANNEL.setVolume(MASTER_VOLUME);
    }
    public static void SET_BGM_VOLUME(int _volume)
    {
        BGM_VOLUME = (float) _volume / 10;
        BGM_CHANNEL.setVolume(BGM_VOLUME);
    }
    public static void SET_AMBIENCE_VOLUME(int _volume)
    {
        AMBIENCE_VOLUME = (float) _volume / 10;
        AMBIENCE_CHANNEL.setVolume(AMBIENCE_VOLUME);
    }
    public static void SET_SFX_VOLUME(int _volume)
    {
        SFX_VOLUME = (float) _volume / 10;
        SFX_CHANNEL.setVolume(SFX_VOLUME);
    }
    /// <summary>
    /// Master at full level; BGM, ambience and SFX at 0.8.
    /// </summary>
    public static void SET_DEFAULT_VOLUME()
    {
        MASTER_VOLUME = 1;
        MASTER_CHANNEL.setVolume(MASTER_VOLUME);

        BGM_VOLUME = 0.8f;
        BGM_CHANNEL.setVolume(BGM_VOLUME);

        AMBIENCE_VOLUME = 0.8f;
        AMBIENCE_CHANNEL.setVolume(AMBIENCE_VOLUME);

        SFX_VOLUME = 0.8f;
        SFX_CHANNEL.setVolume(SFX_VOLUME);
    }
    #endregion
}
/// <summary>
/// One saved effect: the id and GameObject together are the lookup key in libSfxSaved, and sfx is
/// the instance created for that pair.
/// </summary>
public class SfxSaved
{
    public AudioEnum.SFXID sfxID;
    public GameObject gameObject;
    public EventInstance sfx;

    public SfxSaved(AudioEnum.SFXID sfxID, GameObject gameObject, EventInstance sfx)
    {
        this.sfxID = sfxID;
        this.gameObject = gameObject;
        this.sfx = sfx;
    }
}
