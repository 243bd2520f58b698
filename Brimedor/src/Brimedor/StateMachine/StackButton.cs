/*
 * Shows or hides its own GameObject based on the chosen stack direction and the UI stack, and on
 * click performs that direction's navigation. Start makes the button's own GameObject the content
 * and subscribes to FSM state changes, so visibility is rechecked after each change. Update
 * rechecks it when the inspector direction changes at runtime. A click runs a coroutine that can
 * fade out, then clears the stack, pops it, or goes to a remembered state, then fades back in. A
 * Back click stores the popped entry in a static field shared by all instances, which a Forward
 * button passes to FSMService.Go.
 */
using System.Collections;
using Brimedor;
using UnityEngine;

namespace Brimedor.StateMachine
{
	public class StackButton : AbstractButton
	{
		private GameObject content;

		#region Supporting Types

		public enum StackDirection
		{
			Clear,
			Back,
			Dynamic,
			Forward
		}

		#endregion

		#region Inspector Properties


		public StackDirection direction;

		#endregion

		#region Inspector Fields
		
		public bool fadeToBlack;
		
		#endregion


		#region Accessors

		public FSMState FSMState { get; set; }
		
		#endregion

		private void Start()
		{
			if (content == null)
			{
				content = gameObject;

				FSMService.AddStateChangedListener(ActivateContent, FSMState?.FSM);
			}

			SetGraphics();
		}

		/// <summary>
		/// Starts at Clear, the enum default, so Update skips a Clear button at first; Start sets
		/// its graphics.
		/// </summary>
		private StackDirection _direction;
		private void Update()
		{
			if (_direction != direction)
			{
				_direction = direction;

				SetGraphics();
			}
		}

		private void SetGraphics()
		{
			if (direction == StackDirection.Clear)
			{
				content.SetActive(true);
			}
			else if (direction == StackDirection.Back)
			{
				content.SetActive(true);
			}
			else if (direction == StackDirection.Dynamic)
			{
				// Dynamic is hidden only when the stack is empty; a count of one or more shows it.
				if (UIStack.Stack.Count > 1)
				{
					content.SetActive(true);
				}
				else if (UIStack.Stack.Count == 1)
				{
					content.SetActive(true);
				}
				else
				{
					content.SetActive(false);
				}
			}
			else if (direction == StackDirection.Forward
				&& StackButton.previousState != null)
			{
				content.SetActive(true);
			}
			else
			{
				content.SetActive(false);
			}
		}

		/// <summary>
		/// Static, so every StackButton shares it: Back writes it and Forward reads it.
		/// </summary>
		private static FSMState previousState;
		
		private void ActivateContent(FSMDesc fsmDesc, StateDesc stateDesc)
		{
			SetGraphics();
		}

		public override void OnClick()
		{
			StartCoroutine(DoTransition());
		}

		private IEnumerator DoTransition()
		{
			if (fadeToBlack && Singleton<FadeToBlack>.HasInstance())
			{
				yield return Singleton<FadeToBlack>.Instance.HideGame();					
			}
			
			if (direction == StackDirection.Clear)
			{
				FSMService.ClearStack();
			}
			else if (direction == StackDirection.Back)
			{
				StackButton.previousState = null;

				// The top entry is saved before Pop, so a later Forward click can return to it.
				if (UIStack.Stack.Peek() != null)
				{
					StackButton.previousState = UIStack.Stack.Peek();
				}
				UIStack.Stack.Pop();
			}
			else if (StackButton.previousState != null && direction == StackDirection.Forward)
			{
				FSMService.Go(StackButton.previousState);
			}

			if (fadeToBlack)
			{
				yield return Singleton<FadeToBlack>.Instance.ShowGame();					
			}
		}

		public void UpdateLayer(int layer)
		{
			if (content == null)
			{
				content = gameObject;
			}

			content.layer = layer;
		}

		/// <summary>
		/// Setting content here makes Start skip its own check, so the listener is added only once,
		/// whichever runs first.
		/// </summary>
		public void SetActive(bool b)
		{
			if (content == null)
			{
				content = gameObject;

				FSMService.AddStateChangedListener(ActivateContent, FSMState?.FSM);
			}

			content.SetActive(b);
		}
	}
}
