/*
 * Popup whose content is shown by Show and hidden by the close button. Setup fills a localized
 * text from a key and optional parameters, and a second text with the current stage's enemy level.
 */
using UnityEngine;
using UnityEngine.UI;
using Polyglot;
using Brimedor;

public class InfoPopup : MonoBehaviour
{
    [SerializeField]
    private GameObject content;

    [SerializeField]
    private Button closeButton;

    [SerializeField]
    private LocalizedText locText;

    [SerializeField]
    private Text vikingLevelPoppUpText;

    void Awake()
    {
        closeButton.onClick.AddListener(OnClickCloseButton);
    }

    public void Show()
    {
        content.SetActive(true);
    }

    public void Setup(string key, object[] parameters = null)
    {
        locText.UpdateLayout(key, parameters);
        // Needs Stage.Instance and its GeneratedLevel to exist when Setup is called.
        vikingLevelPoppUpText.text = Stage.Instance.GeneratedLevel.EnemyLevel.ToString();
    }

    private void OnClickCloseButton()
    {
        content.SetActive(false);
    }
}
