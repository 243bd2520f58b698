/*
 * Each frame, forces every listed clip's AnimationState on with its configured speed and weight.
 * When the speed is about zero, it holds the clip at Frame.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class DebugAnimation : MonoBehaviour
{
    public Action[] Actions;

	private void Update ()
    {
        foreach (var action in Actions)
        {
            var state = GetComponent<Animation>()[action.Clip.name];
            state.enabled = true;
            state.speed = action.Speed;
            state.weight = action.Weight;
            if (Mathf.Approximately(action.Speed, 0))
            {
                // Frame is converted at 30 frames per second, so Frame 45 pins the clip at 1.5 s.
                state.time = action.Frame / 30f;
            }
        }
	}

    [System.Serializable]
    public class Action
    {
        public AnimationClip Clip;
        public int Frame;
        public float Speed = 1;
        public float Weight = 1;
    }
}
