/*
 * Shows a dialog asking the player to enable one kind of push notification, driven by the static
 * Context, which must be set before the dialog opens. Open puts the context's render texture
 * behind the dialog and fills in the text and buttons. Either button finishes the tutorial, stores
 * the choice, closes the dialog and logs it, and a yes also starts push reception.
 */
using System;
using UnityEngine;
using TrollsModel;
using Polyglot;

public class PushPanel : Brimedor.StateDialogSingleton<PushPanel>
{
	[SerializeField]
	private LocalizedText text;
	public LocalizedText Text { get { return text; } set { text = value; } }

	[SerializeField]
	private Brimedor.ButtonContent yesButton;
	public Brimedor.ButtonContent YesButton { get { return yesButton; } set { yesButton = value; } }

	[SerializeField]
	private Brimedor.ButtonContent noButton;
	public Brimedor.ButtonContent NoButton { get { return noButton; } set { noButton = value; } }

	/// <summary>
	/// Static, so OnButton reads the tutorial from whatever context is current at click time, while
	/// the type comes from the context captured when the layout was built.
	/// </summary>
	public static PushContext Context { get; set; }
	public class PushContext {
		public TrollsModel.TutorialRules.TutorialRule Tutorial { get; set; }
		public string Text { get { return Tutorial.TextLocalizationKey; } }
		public string Guide { get { return Tutorial.GuideLocalizationKey; } }
		public TrollsModel.Push.PushType Type { get; set; }
		public RenderTexture texture;
	}

	protected override void Open()
	{
		base.Open();
		RenderTexture texture = Context.texture;
		DialogPanel.Background.texture = texture;
		UpdateLayout(Context);
	}

	private void UpdateLayout(PushPanel.PushContext context)
	{
		Text.Key = context.Text;


		YesButton.SetListener(() => OnButton(context.Type, true));
		NoButton.SetListener(() => OnButton(context.Type, false));

		// Counted each time the dialog opens, before any answer is given.
		GameProgress.UpdatePushAskCount(context.Type);
	}

	void OnButton(TrollsModel.Push.PushType type, bool on)
	{
		Singleton<Tutorials>.Instance.FinishTutorial(Context.Tutorial);
		Singleton<LocalSettings>.Instance.SetPushEnabled(type, on);
		PopSelf();
		AnalyticsService.LogEvent("Push", "Type", (int)type, "Enabled", on);
		if (on)
		{
			Singleton<PushService>.Instance.StartReceivingPushMessages();
		}
	}
}
