using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// Holds the game's constants asset, loaded once from Resources when no scene gave it one.
    /// </summary>
    public class ConstantsService : Singleton<ConstantsService>
    {
        [SerializeField]
        private GameConstants constants;

        public GameConstants Constants
        {
            get
            {
                if (constants == null)
                {
                    constants = Resources.Load("GameConstants") as GameConstants;
                }
                return constants;
            }
        }
    }
}
