/*
 * Shows one mail in the mailbox list. UpdateEntryData binds a Mail and its owning MailPanel and
 * sets the read, unread and stamp visuals, while ReadThis and CollectThis change only the visuals.
 * DisplayThisMail hands the entry back to its panel for display.
 */
using Brimedor;
using Brimedor.UI;
using Brimedor.Village.UI;
using UnityEngine;
using UnityEngine.UI;

public class MailEntry : MonoBehaviour
{
	[SerializeField] private Text SubjectText;
	[SerializeField] private Button button;

	[SerializeField] private MegaImage backgroundImage;
	[SerializeField] private GameObject readObject;
	[SerializeField] private GameObject unreadObject;
	[SerializeField] private GameObject collectableStamp;
	[SerializeField] private GameObject collectedStamp;

	[SerializeField] private LayoutElement selectScaler;
	[SerializeField] private float sizeIncrease;
	private MailPanel mailPanel;

	[SerializeField] private float randomAngle = 5f;
	[SerializeField] private float randomXPos = 5f;

	public Mail Mail { get; private set; }

	public void Awake()
	{
		// Each entry gets a random tilt within plus or minus randomAngle degrees and a horizontal
		// stretch of 1 plus or minus randomXPos.
		this.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-this.randomAngle, this.randomAngle));
		this.transform.localScale = Vector3.one + Vector3.right * Random.Range(-this.randomXPos, this.randomXPos);
		this.selectScaler.preferredHeight = 0;
	}

	public void UpdateEntryData(MailPanel mailPanel, Mail mail)
	{
		this.mailPanel = mailPanel;
		this.Mail = mail;
		this.readObject.SetActive(mail.Read);
		this.unreadObject.SetActive(!mail.Read);
		this.collectableStamp.SetActive(mail.Collectable && !mail.Collected);
		this.collectedStamp.SetActive(mail.Collected);
		this.SubjectText.text = mail.LocSubject;
	}

	public void SetExtraSize(float value)
	{

		// Called repeatedly, it eases the preferred height toward value times sizeIncrease at 100
		// units per second; for example, value 1 and sizeIncrease 40 reach 40 from 0 in 0.4
		// seconds.
		this.selectScaler.preferredHeight = Mathf.MoveTowards(this.selectScaler.preferredHeight, value * this.sizeIncrease, Time.deltaTime * 100);
	}

	public void ReadThis()
	{
		this.readObject.SetActive(true);
		this.unreadObject.SetActive(false);
	}

	public void CollectThis()
	{
		this.collectableStamp.SetActive(false);
		this.collectedStamp.SetActive(true);
	}

	public void DisplayThisMail()
	{
		this.mailPanel.DisplayMail(this);
	}

	public void SetButtonInteractable(bool interactable)
	{
		this.button.interactable = interactable;
		// Non-interactable entries are brightened with an overbright of 0.2.
		this.backgroundImage.Overbright = interactable ? 0 : 0.2f;
	}
}
