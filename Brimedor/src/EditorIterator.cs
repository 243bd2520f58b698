/*
 * Steps an IEnumerator by hand, one MoveNext per Update, and stops when it is exhausted. Calls to
 * the static Start are compiled out unless UNITY_EDITOR is defined.
 */
using System.Collections;
using System.Diagnostics;

public class EditorIterator
{
    private readonly IEnumerator routine;

    private EditorIterator(IEnumerator _routine)
    {
        routine = _routine;
    }

    [Conditional("UNITY_EDITOR")]
    public static void Start(IEnumerator _routine)
    {
    }

    private void Start()
    {
    }

    public void Stop()
    {
    }

    private void Update()
    {
        if (routine.MoveNext())
        {
            return;
        }
        Stop();
    }
}
