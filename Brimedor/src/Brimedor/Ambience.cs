/*
 * Plays the current generated level's ambience sound when a level starts and stops it when the
 * level ends. It hooks into Stage's static level events when the service initializes.
 */
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    public class Ambience : ServiceSingleton<Ambience>
    {
        protected override void InitializeService()
        {
            Stage.LevelStartedEvent += LevelStarted;
            Stage.LevelEndedEvent += LevelEnded;
        }

        /// <summary>
        /// The sound name is read from Stage at the time the level ends, so whatever the generated
        /// level reports then is stopped.
        /// </summary>
        private void LevelEnded(LevelRule desc, LevelEndType endType)
        {
            GeneratedLevel level = Stage.Instance.GeneratedLevel;
            string sound = level.AmbienceSound;
            // A null or empty name means the level has no ambience, so no audio call is made.
            if (!string.IsNullOrEmpty(sound))
                AudioController.Stop(sound);
        }

        private void LevelStarted(LevelRule levelDesc)
        {
            GeneratedLevel level = Stage.Instance.GeneratedLevel;
            string sound = level.AmbienceSound;
            if (!string.IsNullOrEmpty(sound))
                AudioController.Play(sound);
        }
    }
}
