/*
 * Singleton controller for the in-level progress bar. Level start and level end drive a state
 * machine, and its on and off states show or hide the shared content. It owns five bar variants
 * (wave, boss, heal, food and time). Start hooks each variant's activation event, starts the
 * variant and switches it off, so a variant only appears once its own flag turns it on. Each
 * pausable update then ticks only the variants whose content is visible.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using TrollsModel.Rules;
using UnityEngine;

namespace Brimedor
{
    public class Progressbar : PausableSingleton<Progressbar>
    {
        [SerializeField]
        private FSMDesc progressbarFSM;
        [SerializeField]
        private StateDesc offState;
        [SerializeField]
        private StateDesc onState;
        [SerializeField]
        private GameObject content;
        [SerializeField]
        private GameObject highlight;
        [SerializeField]
        private GameObject background;
        [SerializeField]
        private WaveProgressbarState wave;
        [SerializeField]
        private BossProgressbarState boss;
        [SerializeField]
        private HealProgressbarState heal;
        [SerializeField] 
        private FoodProgressbarState food;
        [SerializeField]
        private TimeProgressbarState time;
        
        private bool visibilityChanged;
        /// <summary>
        /// Filled in Awake from the serialized variants; Start and PausableUpdate both index it, so
        /// Awake must run first.
        /// </summary>
        List<ProgressbarState> states;

        public GameObject Background
        {
            get
            {
                return background;
            }
            set
            {
                background = value;
            }
        }

        public void Awake()
        {
            base.Awake();
            states = new List<ProgressbarState> {
                    wave, boss, heal, food, time
                };
            
        }

#pragma warning disable 114
        [UsedImplicitly]
        public void Start()
#pragma warning restore 114
        {
            // OnStateChanged compares the fsm argument itself and ignores any other machine.
            FSMService.AddStateChangedListener(OnStateChanged, progressbarFSM);

            // Removing before adding means a second Start cannot subscribe the same handler twice,
            // so one event never calls it twice.
            Stage.LevelEndedEvent -= InstanceOnLevelEndedEvent;
            Stage.LevelEndedEvent += InstanceOnLevelEndedEvent;

            Stage.LevelStartedEvent -= OnLevelStarted;
            Stage.LevelStartedEvent += OnLevelStarted;

            for (var i = 0; i < states.Count; i++)
            {
                var state = states[i];
                state.ActiveChanged -= ProgressbarStateOnActiveChanged;
                state.ActiveChanged += ProgressbarStateOnActiveChanged;
                // Each variant starts, which hooks its flag listener, and is then forced inactive.
                // That hides its contents and raises ActiveChanged, so the background is switched
                // off at startup too.
                state.Start();
                state.SetActive(false);
            }            
        }

        private void OnStateChanged(FSMDesc fsm, StateDesc state)
        {
            if (progressbarFSM != fsm)
                return;

            // States other than on and off leave the content as it is.
            if (state == onState)
            {
                content.SetActive(true);
            }
            else if (state == offState)
            {
                content.SetActive(false);
            }
        }

        private void InstanceOnLevelEndedEvent(LevelRule levelDesc, LevelEndType levelEndType)
        {
            // Level end and level start only move the machine; the content is toggled when
            // OnStateChanged hears the resulting state.
            FSMService.Go(progressbarFSM, offState);
        }

        private void ProgressbarStateOnActiveChanged(bool isActive)
        {
            // The background follows whichever variant changed last, so a variant turning off
            // hides it even if another is still on.
            ToggleBackground(isActive);
            visibilityChanged = true;
        }

        private void OnLevelStarted(LevelRule obj)
        {
            FSMService.Go(progressbarFSM, onState);
        }

        private void ToggleBackground(bool toggle)
        {
            if (Background != null)
            {
                Background.SetActive(toggle);
            }

            visibilityChanged = true;
        }

        protected override void PausableUpdate()
        {
            for (var i = 0; i < states.Count; i++)
            {
                var state = states[i];
                // Variants whose contents are all inactive in the hierarchy are skipped, so hidden
                // bars do no per-frame work.
                if (!state.IsContentActive)
                    continue;

                state.PausableUpdate();
            }

            if (!visibilityChanged)
                return;

            visibilityChanged = false;
        }

        /// <summary>
        /// Maps a bar type to a state name; any value not listed yields "Off".
        /// </summary>
        public static string TypeToState(ProgressBarType type)
        {
            switch (type)
            {
                case ProgressBarType.Round:
                    return "Round";
                case ProgressBarType.Progress:
                    return "Progress";
                case ProgressBarType.BossHealth:
                    return "BossHealth";
                case ProgressBarType.GatherMoonstone:
                    return "GatherMoonstone";
                case ProgressBarType.Heal:
                    return "Heal";
                case ProgressBarType.Timer:
                    return "Timer";
                default:
                    return "Off";
            }
        }
    }
}
