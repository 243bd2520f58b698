/*
 * Keeps a Text showing the player's name, refreshing it on enable and on every player-name change,
 * and optionally hides a default name behind a placeholder.
 */
using JetBrains.Annotations;

using UnityEngine;
using UnityEngine.UI;

public class PlayerNameText : MonoBehaviour
{
    [SerializeField]
    private Text text;

    [SerializeField] private Text placeholderText;

    [SerializeField]
    private bool showDefaultName;

    [UsedImplicitly]
    private void OnEnable()
    {
        UpdatePlayerName();
    }

    /// <summary>
    /// Subscribes in Start and unsubscribes only in OnDestroy, so name changes are applied even
    /// while this component is disabled.
    /// </summary>
    [UsedImplicitly]
    private void Start()
    {
        LoginServer.PlayerNameChanged -= this.UpdatePlayerName;
        LoginServer.PlayerNameChanged += this.UpdatePlayerName;
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        LoginServer.PlayerNameChanged -= this.UpdatePlayerName;
    }


    /// <summary>
    /// With a default name and showDefaultName off, the text is emptied and disabled and the
    /// optional placeholder shows "[NO NAME]". In all other cases the text shows the name and the
    /// placeholder is hidden.
    /// </summary>
    private void UpdatePlayerName()
    {

        text.text = LoginServer.HasDefaultPlayerName && !showDefaultName ? string.Empty : LoginServer.PlayerName;
        text.enabled = showDefaultName || !LoginServer.HasDefaultPlayerName;

        if (placeholderText == null)
        {
            return;
        }

        placeholderText.text = "[NO NAME]";
        placeholderText.gameObject.SetActive(!showDefaultName && LoginServer.HasDefaultPlayerName);
    }
}
