/*
 * Shows a localized banner and closes it after a timeout by moving the scene's state machine to
 * OffState. The banner's text comes from the static Context. Open passes Context to Initialize,
 * which sets the text, resets the elapsed timer and may override ShowingTime. Update then adds
 * frame time and calls Close once the timer passes ShowingTime. Context must therefore be assigned
 * before the dialog opens.
 */
using JetBrains.Annotations;
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor {
	public class BannerPopup : StateDialogSingleton<BannerPopup> {

		[UnityEngine.SerializeField]
		private Polyglot.LocalizedText text;
		public Polyglot.LocalizedText Text {
			get { return text;}
			set { text = value; }
		}

		[UnityEngine.SerializeField]
		private float showingTime;
		public float ShowingTime {
			get { return showingTime; }
			set { showingTime = value; }
		}

		[UnityEngine.SerializeField]
		private StateMachine.StateDesc offState;
		public StateMachine.StateDesc OffState {
			get { return offState; }
			set { offState = value; }
		}

		public class BannerContext {
			[UnityEngine.SerializeField]
			string key;
			public string Key {
				get { return key; }
				set { key = value; }
			}

			[UnityEngine.SerializeField]
			object[] parameters;
			public object[] Parameters {
				get { return parameters; }
				set { parameters = value; }
			}

			[UnityEngine.SerializeField]
			private float showingTime;
			public float ShowingTime {
				get { return showingTime; }
				set { showingTime = value; }
			}

			/// <summary>
			/// A showingTime of zero or less, including the -1 default, leaves the field at 0, so
			/// the popup keeps its own ShowingTime.
			/// </summary>
			public BannerContext(string key, float showingTime = -1f, params object[] parameters) {
				this.key = key;
				this.parameters = parameters;
				if (showingTime > 0f)
					this.showingTime = showingTime;
			}
		}

		public static bool IsOpened {
			get { return HasInstance() && Instance.IsOpen; }
		}

		public static BannerContext Context { get; set; }
		
		protected override void Open() {
			base.Open();

			Initialize(Context);
		}

		private void Initialize(BannerContext context) {
			Text.UpdateLayout(context.Key, context.Parameters);
			timeOpened = 0f;
			// An override is written to the popup's own field, so it stays in effect for later
			// opens whose context gives no time.
			if (context.ShowingTime > 0f)
				ShowingTime = context.ShowingTime;
		}

		private float timeOpened = -1f;
		
		[UsedImplicitly]
		public void Update() {
			// Once timeOpened passes ShowingTime this check fails, so Close is not called again
			// until the next open resets the timer.
			if (IsOpened && timeOpened < ShowingTime) {
				timeOpened += Time.deltaTime;
				if (timeOpened > ShowingTime) {
					Close();
				}
			}
		}
		
		public void Close() {
			FSMService.Go(Scene.State.FSM, OffState);
		}
	}
}
