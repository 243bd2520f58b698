/*
 * Fires an Animator trigger repeatedly at random intervals between minTime and maxTime seconds.
 */
using UnityEngine;

public class RandomAnimationTiming : MonoBehaviour {

    public string TriggerName = "Trigger";
    public float minTime = 1f;
    public float maxTime = 5f;

    private float timer;
    private Animator animator;
    public bool playOnceOnAwake;

    void Start()
    {
        animator = GetComponent<Animator>();

        // Without this, timer starts at zero, so Update fires the first trigger on the first frame
        // anyway.
        if(playOnceOnAwake)
        {
            animator.SetTrigger(TriggerName);
            timer = Random.Range(minTime, maxTime);
        }
    }

    void Update()
    {
        if(timer <= 0f)
        {
            animator.SetTrigger(TriggerName);
            timer = Random.Range(minTime, maxTime);
        }
        else
        {
            timer -= Time.deltaTime;
        }
    }
}
