/*
 * Empty MonoBehaviour with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;

public class CreditsEntry : MonoBehaviour
{
}
