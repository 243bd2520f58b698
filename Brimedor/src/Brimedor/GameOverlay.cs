/*
 * In-game overlay service for a level. It shows the level title while a configured FSM is in its
 * title states, plays the raid warning animation, and spawns floating heal, damage, shield and
 * mojo numbers from a pool, returning each one after its fade time. It also keeps one pooled HUD
 * per troll or viking, added with AddUnit and returned with RemoveUnit. InitializeService
 * registers the FSM and level-end listeners that drive the title and warning.
 */
using System.Collections;
using System.Collections.Generic;

using Brimedor.StateMachine;

using Polyglot;

using TrollsModel.Rules;

using UnityEngine;
using UnityEngine.Serialization;

namespace Brimedor
{
    public class GameOverlay : ServiceSingleton<GameOverlay>
    {
        [SerializeField]
        private Camera gameCamera;

        [SerializeField]
        private GameObject levelTitleContent;
        [SerializeField]
        private LocalizedText levelTitleText;

        [SerializeField]
        private GameObject unitHudPrefab;

        [SerializeField]
        private FSMStates levelTitleStates;

        /// <summary>
        /// FormerlySerializedAs lets Unity load values saved under the field name waveWarning into
        /// this field.
        /// </summary>
        [FormerlySerializedAs("waveWarning")]
        [SerializeField]
        private Animator raidWarning;

        [SerializeField]
        private GameObject damageNumberPrefab;
        [SerializeField]
        private GameObject mojoNumberPrefab;

        [SerializeField]
        private Color healNumberColor = Color.green;
        [SerializeField]
        private Color vikingDamageColor = Color.yellow;
        [SerializeField]
        private Color trollDamageColor = Color.red;
        [SerializeField]
        private Color shieldDamageColor = Color.white;
        [SerializeField]
        private Color mojoNumberColor = Color.magenta;
        [SerializeField]
        private Color spellColor = Color.cyan;

        [SerializeField]
        private SpeedUpButton speedUpButton;

        /// <summary>
        /// Parent transform for every pooled number and unit HUD.
        /// </summary>
        [SerializeField]
        private Transform parent;

        /// <summary>
        /// Maps each unit to its HUD object; Dictionary.Add throws if AddUnit is called twice for
        /// the same unit without a RemoveUnit in between.
        /// </summary>
        private Dictionary<Unit, GameObject> unitHuds = new Dictionary<Unit, GameObject>();

        public Camera GameCamera
        {
            get
            {
                return gameCamera;
            }
            set
            {
                gameCamera = value;
            }
        }

        protected override void InitializeService()
        {
            FSMService.AddStateChangedListener(OnStateChanged, levelTitleStates.FSM);
            Stage.LevelGameplayEndedEvent += CloseRaidWarning;
        }

        private void CloseRaidWarning(LevelRule arg1, LevelEndType arg2)
        {
            // Runs on every level gameplay end, whether or not the warning was opened.
            raidWarning.Play("Close");
        }

        public void HideLevelTitle()
        {
            levelTitleContent.SetActive(false);
        }

        public void PlayWaveWarning()
        {
            Singleton<Sound>.Instance.PlayRaidWarning();
            raidWarning.Play("Open");
        }

        private void OnStateChanged(FSMDesc fsm, StateDesc state)
        {
            // Only state changes of the title FSM matter; the title stays visible just while that
            // FSM is in one of levelTitleStates.
            if (levelTitleStates.FSM == fsm)
            {
                bool isLevelStart = levelTitleStates.Is(fsm, state);
                levelTitleContent.SetActive(isLevelStart);
                if (isLevelStart)
                {
                    Levels.UpdateLevelTitle(PausableSingleton<Stage>.Instance.LevelRule, levelTitleText);
                    speedUpButton.UpdateSpeedLabel();
                }

                // Updated on every change of the title FSM, so the speed-up button stays hidden
                // for the whole of a tutorial level.
                speedUpButton.gameObject.SetActive(!PausableSingleton<Stage>.Instance.LevelRule.Tutorial);
            }
        }

        public void CreateHealNumber(Unit target, int number)
        {
            if (!Singleton<LocalSettings>.Instance.DamageNumbers || number == 0)
            {
                return;
            }

            // Heal numbers always get velocity multiplier 1.
            CreateNumber(target.DamageNumberPoint.position, number, healNumberColor, 1, damageNumberPrefab);
        }

        public void CreateDamageNumber(IEffectSource source, Unit target, int number)
        {
            if (!Singleton<LocalSettings>.Instance.DamageNumbers || number == 0)
            {
                return;
            }

            // Colour precedence: red for trolls, yellow for vikings, and cyan for any hit from
            // SpellService.Source. For example, a spell hitting a viking is cyan but still moves
            // with multiplier 1.
            Color color = trollDamageColor;
            bool isViking = target is Viking;
            if (isViking)
            {
                color = vikingDamageColor;
            }

            if (source == SpellService.Source)
            {
                color = spellColor;
            }

            CreateNumber(target.DamageNumberPoint.position, number, color, isViking ? 1 : -1, damageNumberPrefab);
        }

        public void CreateShieldDamageNumber(Unit target, int number)
        {
            if (!Singleton<LocalSettings>.Instance.DamageNumbers || number == 0)
            {
                return;
            }

            bool isViking = target is Viking;

            CreateNumber(target.DamageNumberPoint.position, number, shieldDamageColor, isViking ? 1 : -1, damageNumberPrefab);
        }

        public void CreateMojoNumber(Vector3 position, int number)
        {
            if (!Singleton<LocalSettings>.Instance.MojoNumbers || number == 0)
            {
                return;
            }

            // Mojo numbers have their own setting, prefab, colour, and a fixed multiplier of -1.
            CreateNumber(position, number, mojoNumberColor, -1, mojoNumberPrefab);
        }

        private void CreateNumber(Vector3 position, int number, Color color, int velocityMultiplier, GameObject prefab)
        {
            GameObject go = PoolService.Get(prefab, parent, position, Quaternion.identity, Vector3.one);
            var digit = go.GetComponent<AnimatedDigit>();
            digit.VelocityMultiplier = velocityMultiplier;
            digit.Color = color;
            digit.Number = number;
            digit.Position = position;
            // The prefab is passed along so PutNumber returns the object to the pool it came from
            // once the digit's FadeTime has passed.
            StartCoroutine(PutNumber(go, digit.FadeTime, prefab));
        }

        private IEnumerator PutNumber(GameObject number, float fadeTime, GameObject prefab)
        {
            yield return new WaitForSeconds(fadeTime);

            PoolService.Put(prefab, number);
        }

        public void AddUnit(Unit unit)
        {
            // Other unit types get no HUD and no entry in unitHuds.
            if (unit is Troll || unit is Viking)
            {
                GameObject go = PoolService.Get(unitHudPrefab, parent, Vector3.zero, Quaternion.identity, Vector3.one);
                var unitHealth = go.GetComponent<UnitHud>();
                if (unit is Troll || unit is Viking)
                {
                    unitHealth.Unit = unit;
                    unitHealth.CreateHealthbar();
                    // Only a troll whose rule has a player with an active ability gets a cooldown
                    // display.
                    if (unit is Troll && unit.Rule.Player != null && unit.Rule.Player.ActiveAbility != null)
                    {
                        unitHealth.CreateCooldown();
                    }
                }

                unitHuds.Add(unit, go);
            }
        }

        public void RemoveUnit(Unit unit)
        {
            GameObject go = unitHuds.TryGetValue(unit);

            // Nothing happens when the lookup yields null.
            if (go != null)
            {
                var unitHealth = go.GetComponent<UnitHud>();
                // The healthbar and cooldown are destroyed before the HUD goes back to the pool,
                // so a reused HUD starts without them.
                unitHealth.DestroyHealthbar();
                unitHealth.DestroyCooldown();
                unitHuds.Remove(unit);

                PoolService.Put(unitHudPrefab, go);
            }
        }
    }
}
