/*
 * Cutscene asset created from the editor's asset menu: an optional background prefab plus an
 * ordered array of events that Cutscene plays from first to last.
 */
using System;
using UnityEngine;

[CreateAssetMenu( menuName = "Trolls Cutscene" )]
public class CutsceneScript : ScriptableObject
{
    public GameObject background;

    public CutsceneEvent[] events;

    [Serializable]
    public class CutsceneEvent
    {
        public enum EventType
        {
            FadeToBlack,
            Letterbox,
            Text,
            ChangeCharacter,
            TriggerAnimation,
            PlayAudio,
            ChangeBG,
            ScrollBG,
            WaitForClick,
            WaitForTime,
            ToggleGUIElement,
            ScrollToTarget
        }

        public enum Side
        {
            Left,
            Right
        }

        public enum Align
        {
            Left,
            Center,
            Right
        }

        public enum GUIElements
        {
            Warchief
        }

        /// <summary>
        /// type decides which other fields are read; text, for instance, is a localization key for
        /// Text, a trigger name for TriggerAnimation, a sound for PlayAudio and an object name for
        /// ScrollToTarget.
        /// </summary>
        public EventType type;

        public Side side;

        public Align align;

        public GUIElements gui;

        public bool toggle;

        public string text;

        public GameObject prefab;

        public float floatValue;

        public float intValue;

        public Vector2 vector2;
    }
}
