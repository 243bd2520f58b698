/*
 * Pops the top of the shared UI stack when clicked, then ignores further clicks for three seconds,
 * so rapid taps pop only one entry.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

public class PopStateOnClick : MonoBehaviour
{
    bool isPopping;

    [UsedImplicitly]
    public void OnClick()
    {
        this.PopState();
    }

    private void PopState()
    {
        if (this.isPopping)
        {
            return;
        }

        this.StartCoroutine(this.PopStateRoutine());
    }

    private IEnumerator PopStateRoutine()
    {
        this.isPopping = true;
        UIStack.Stack.Pop();

        yield return new WaitForSeconds(3f);
        this.isPopping = false;
    }

    private void Awake()
    {
        this.isPopping = false;
    }

    private void Start()
    {
        this.isPopping = false;
    }

    /// <summary>
    /// Deactivating the game object stops the coroutine before it clears the flag, so the flag is
    /// reset here.
    /// </summary>
    private void OnEnable()
    {
        this.isPopping = false;
    }
}
