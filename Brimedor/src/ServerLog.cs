/*
 * Unity component whose nested Entry class has no members.
 */
using SimpleJSON;
using UnityEngine;

public class ServerLog : MonoBehaviour
{
    public class Entry
    {}
}
