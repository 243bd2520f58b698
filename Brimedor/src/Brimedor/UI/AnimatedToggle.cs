/*
 * UI Toggle that copies its isOn state into the Animator's "IsOn" bool. It resyncs on Start, on
 * enable, on every selection-state transition and after each pointer click.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;using UnityEngine.Serialization;

namespace Brimedor.UI
	{
			[AddComponentMenu("UI/Animated Toggle", 31)]
			[RequireComponent(typeof(RectTransform))]
			public class AnimatedToggle : UnityEngine.UI.Toggle
			{
					public AnimatedToggle()
					{}
		

					protected override void Start ()
					{
							base.Start ();
							ToggleAnimation();
					}

					protected override void OnEnable ()
					{
							base.OnEnable ();
							ToggleAnimation();
					}

					protected override void DoStateTransition (SelectionState state, bool instant)
					{
							base.DoStateTransition (state, instant);
							ToggleAnimation();
					}

					void ToggleAnimation()
					{
							// The update is skipped when there is no animator, when it is
							// inactive, or when it has no controller, because there would be no
							// parameter to drive.
							if(this.animator == null || !this.animator.isActiveAndEnabled || this.animator.runtimeAnimatorController == null)
							{
									return ;
							}
							this.animator.SetBool("IsOn", isOn);
					}

					public void SetDirty()
					{
							ToggleAnimation();
					}

					public override void OnPointerClick (PointerEventData eventData)
					{
							base.OnPointerClick (eventData);
							SetDirty();
					}

					/// <summary>
					/// The attribute tells the IDE that this method is reached without a direct
					/// call, for example from an event trigger. The method only flips isOn.
					/// </summary>
					[UsedImplicitly]
					public void Toggle(BaseEventData data)
					{
							isOn = !isOn;
					}
			}

	}
