using Polyglot;
using UnityEngine;

namespace Brimedor.Tutorial
{
    /// <summary>
    /// The tutorial's line of text at the edge of the screen, shown by TutorialController.
    /// </summary>
    public class TutorialTips : Singleton<TutorialTips>
    {
        [SerializeField]
        private ContentPanel content;
        [SerializeField]
        private LocalizedText text;

        public bool IsOpen { get; private set; }

        public void Show(string textKey)
        {
            text.Key = textKey;
            content.SetActive(true);
            IsOpen = true;
        }

        public void Close()
        {
            content.SetActive(false);
            IsOpen = false;
        }
    }
}
