/*
 * Debug label that mirrors the UI state stack's printed form each frame, assigning the Text only
 * when the string differs, so unchanged frames leave it untouched.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Brimedor;
using Brimedor.StateMachine;

public class DebugFSMText : MonoBehaviour
{
    [SerializeField]
    private Text text;

    void Start()
    {
        text.text = string.Empty;
    }

    void Update()
    {
        string printStack = UIStack.Stack.PrintStack();
        if (text.text != printStack)
        {
            text.text = printStack;
        }
    }
}
