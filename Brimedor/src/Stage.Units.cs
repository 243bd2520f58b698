using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

public partial class Stage
{
        private const string UnitGroup = "Units";

        /// <summary>
        /// Takes the rule's body from the pool and makes it a unit of the stage: a TUnit driven by
        /// an AI (the body's own AI if it brings one, else a TAI), at the given level and stars,
        /// placed and facing as asked, registered and counted. Returns null when the rule has no
        /// body.
        /// </summary>
        public TUnit CreateUnit<TAI, TUnit>(UnitRule rule, Vector2 position, Facing facing, int level, int stars)
            where TAI : AI
            where TUnit : Unit
        {
            if (rule == null)
            {
                Log.ErrorNullRef("Game", "UnitRule", this);
                return null;
            }

            UnitSettings settings = PoolService.Get(rule, AssetHelper.GetGroup(UnitGroup), position);
            if (settings == null)
            {
                Log.Error("Game", "Unable to create " + rule.Name + " at " + position, this);
                return null;
            }

            GameObject body = settings.GameObject;
            TUnit unit = body.GetComponent<TUnit>();
            if (unit == null)
            {
                unit = body.AddComponent<TUnit>();
            }
            AI ai = body.GetComponent<AI>();
            if (ai == null)
            {
                ai = body.AddComponent<TAI>();
            }

            unit.Settings = settings;
            unit.AI = ai;
            ai.Unit = unit;
            ai.Settings = settings;
            unit.UnitRule = rule;
            unit.Level = level;
            unit.Stars = stars;
            unit.Facing = facing;
            unit.Position = position;

            _registry.Add(unit);
            unit.AddUnitToStage();

            if (unit is Troll)
            {
                _trollCounts[rule] = _trollCounts.TryGetValue(rule) + 1;
            }

            // The first boss to come on the field is the stage's boss.
            Viking viking = unit as Viking;
            if (viking != null && rule.Class == UnitClass.Boss && !BossSpawned)
            {
                Boss = viking;
                BossObject = body;
                BossSpawned = true;
            }

            return unit;
        }
}
