/*
 * Singleton over Unity's static Cursor API. It shows or hides the cursor using the configured
 * texture and mode, locks or unlocks it, and reports the current lock state.
 */
using UnityEngine;
using Brimedor;
using Brimedor.StateMachine;
using Polyglot;

public class CursorService : Singleton<CursorService>
{
    [SerializeField] private uint cursorId;

    [SerializeField] private Texture2D texture;
    public Texture2D Texture
    {
        get { return texture; }
        set { texture = value; }
    }

    [SerializeField] private CursorMode mode;
    public CursorMode Mode
    {
        get { return mode; }
        set { mode = value; }
    }

    public bool IsLocked { get { return Cursor.lockState == CursorLockMode.Locked; } }
    public bool IsConfined { get { return Cursor.lockState == CursorLockMode.Confined; } }

    /// <summary>
    /// Resets to the system cursor before hiding, so ShowCursor must apply the texture again.
    /// </summary>
    public void HideCursor()
    {
        Cursor.SetCursor(null, Vector2.zero, mode);
        Cursor.visible = false;
    }

    public void ShowCursor()
    {
        // A zero hotspot puts the click point at the texture's top-left corner.
        Cursor.SetCursor(Texture, Vector2.zero, mode);    
        Cursor.visible = true;
    }

    public void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;    
    }

    /// <summary>
    /// Setting None also ends a Confined state; nothing here sets Confined.
    /// </summary>
    public void UnlockCursor()
    {
        Cursor.lockState = CursorLockMode.None;    
    }

}
