/*
 * Serializable settings record whose constructor supplies the defaults: master volume 10, the
 * other three volumes 8, and vsync, vibration and fullscreen 1. The first-time trailer flag starts
 * true, the keyboard key list starts empty, and the id and type selectors start at 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using InControl;
using TMPro;
using Vector3 = UnityEngine.Vector3;

[System.Serializable]
public class setData {

    public int MASTER_VOLUME;
    public int AMBIENCE_VOLUME;
    public int BGM_VOLUME;
    public int SFX_VOLUME;
    public int RESOLUTION_ID;
    public int VYSNC;
    public int VIBRATION;
    public int LANGUAGE_ID;
    public int KEYBOARD_SETTING_TYPE;
    public int KEYBOARD_MOVEMENT_TYPE;
    /// <summary>
    /// Uses InControl's Key type; the constructor creates an empty list rather than leaving it
    /// null.
    /// </summary>
    public List<Key> KEYBOARD_KEYS;
    public int FULLSCREEN;
    public bool FIRST_TIME_TRAILER;

    public setData()
    {
        MASTER_VOLUME = 10;
        AMBIENCE_VOLUME = 8;
        BGM_VOLUME = 8;
        SFX_VOLUME = 8;
        RESOLUTION_ID = 0;
        VYSNC = 1;
        VIBRATION = 1;
        LANGUAGE_ID = 0;
        KEYBOARD_SETTING_TYPE = 0;
        KEYBOARD_MOVEMENT_TYPE = 0;
        KEYBOARD_KEYS = new List<Key>();
        FULLSCREEN = 1;
        FIRST_TIME_TRAILER = true;
    }
}
