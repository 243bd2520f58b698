using System.Collections;
using UnityEngine;

namespace Brimedor.Tutorial
{
    /// <summary>
    /// Flies a copy of a prefab from one point to another, e.g. a pickup to the mojo counter, and
    /// removes it on arrival.
    /// </summary>
    public class TutorialPrefabMove : Singleton<TutorialPrefabMove>
    {
        [SerializeField]
        private float duration = 1f;

        public bool IsActive { get; private set; }

        public void Move(GameObject prefab, Vector3 from, Vector3 to)
        {
            StartCoroutine(DoMove(Instantiate(prefab), from, to));
        }

        private IEnumerator DoMove(GameObject moving, Vector3 from, Vector3 to)
        {
            IsActive = true;
            for (float time = 0; time < duration; time += Time.deltaTime)
            {
                moving.transform.position = Vector3.Lerp(from, to, time / duration);
                yield return null;
            }
            Destroy(moving);
            IsActive = false;
        }
    }
}
