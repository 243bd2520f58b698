namespace Brimedor
{
    /// <summary>
    /// Counts the reasons the game is paused; while the count is above zero every pausable
    /// behaviour, singleton and coroutine stands still.
    /// </summary>
    public class Pause : PausableSingleton<Pause>
    {
        private int pauseCount;

        public int PauseCount
        {
            get { return pauseCount; }
            set
            {
                pauseCount = value;
                PausableCoroutineBehaviour.PauseAll = pauseCount > 0;
            }
        }

        /// <summary>
        /// Adds one pause when stopTime is set; StopPause takes it away.
        /// </summary>
        public void StartPause(bool stopTime)
        {
            if (stopTime)
            {
                PauseCount++;
            }
        }

        public void StopPause()
        {
            PauseCount--;
        }
    }
}
