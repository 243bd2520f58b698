using UnityEngine;

namespace Brimedor
{
    /// <summary>
    /// The victory screen's stars: as many are lit as the level was won with.
    /// </summary>
    public class VictoryStars : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] stars = new GameObject[0];

        private int count;

        /// <summary>
        /// Lights the first stars, one per star won, and puts out the rest.
        /// </summary>
        public int Stars
        {
            get { return count; }
            set
            {
                count = value;
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i].SetActive(i < count);
                }
            }
        }

        /// <summary>
        /// Puts out every star; the count won stays.
        /// </summary>
        public void Deactivate()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(false);
            }
        }
    }
}
