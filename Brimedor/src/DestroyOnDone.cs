using UnityEngine;

public class DestroyOnDone : MonoBehaviour
{

	void OnDone ()
	{
	    // Returns this object through PoolService when an OnDone message or call reaches it.
	    PoolService.Destroy(gameObject);
	}
}
