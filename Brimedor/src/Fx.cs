using UnityEngine;

/// <summary>
/// Base component with a virtual Pulse that does nothing; overriding types supply the behaviour.
/// </summary>
public class Fx : MonoBehaviour
{
    public virtual void Pulse()
    {
    }
}
