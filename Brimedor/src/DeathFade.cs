using UnityEngine;

public class DeathFade : MonoBehaviour {
	public float FadeDelay;

	public void OnDie(DeathArgs args) {
        // Only Regular deaths fade after FadeDelay; every other death removes the object at once.
        if (args.Death == TrollsModel.Rules.Death.Regular) {
            FadeInOut fade = gameObject.AddComponent<FadeInOut>();
            fade.Delay = FadeDelay;
        }
        else {
            PoolService.Destroy(gameObject);
        }
	}
}
