using UnityEngine;

// Clickable objects need this component to function!
public class RaycastEnabled : MonoBehaviour {

}
