// The start (no Unity counterpart): what Unity's player does around the game's code, here done by
// hand. It starts the loop, builds the first scene (a root with SceneRoot and Loading) and its
// StartupScripts prefab (one object per service singleton), gives every scene loaded later a root
// with its SceneRoot and the game's scripts that scene holds (the world map: its special areas, an area
// a chapter and a timed event category; the chapter: its buttons to the map and the village), and
// makes the rules' unit, village entity and chapter prefabs and the registries' sprites named after
// the units.
// Scenes and prefabs have no files here: their objects' fields get what a scene with blank art would
// hold, before any Awake: the scene states and state machines the fields name from Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Brimedor;
using Brimedor.Army;
using Brimedor.Assets;
using Brimedor.Campaign;
using Brimedor.Debug;
using Brimedor.Leagues;
using Brimedor.StateMachine;
using Brimedor.Tutorial;
using Brimedor.Village;
using Brimedor.Village.Shop;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Host
    {
        public const string GameScene = "Assets/Scenes/Game.unity";

        private static readonly Type[] StartupScripts =
        {
            typeof(LocalSettings), typeof(LoginSettings), typeof(DebugSettings), typeof(GameProgress), typeof(LoginServer),
            typeof(Rules), typeof(PoolService), typeof(PrefabCache), typeof(PopupService), typeof(PlayGamesService),
            typeof(FadeToBlack), typeof(Tutorials), typeof(Templates), typeof(Levels), typeof(Upgrades), typeof(Unlocks),
            typeof(Currencies), typeof(Chests), typeof(ConsumableItems), typeof(Achievements), typeof(Warchief),
            typeof(League), typeof(Mailbox), typeof(Clock), typeof(ServerTimers), typeof(TimedEvents), typeof(Offers),
            typeof(AdService), typeof(RealMoneyStore), typeof(PushService), typeof(ConnectionService), typeof(TipService),
            typeof(Sound), typeof(Stage), typeof(DownscaleAndBlur), typeof(ProfileDataSource), typeof(Challenges),
            typeof(ChestSpriteRegistry), typeof(SlotSpriteRegistry), typeof(ShardSpriteRegistry),
        };

        /// <summary>
        /// The Game scene's scripts that a level's play reaches.
        /// </summary>
        private static readonly Type[] GameScripts =
        {
            typeof(GameTutorial), typeof(WaveProgressBar), typeof(VikingRushUI), typeof(Layout), typeof(MainGuiConnect),
            typeof(GameOverlay), typeof(CameraEffect),
        };

        /// <summary>
        /// The game's scripts each scene holds, by scene name (Game: GameScripts and ProjectileRegistry).
        /// </summary>
        private static readonly Dictionary<string, Type[]> SceneScripts = new Dictionary<string, Type[]>
        {
            { "AccountName", new[] { typeof(AccountNamePanel) } },
            { "AccountSelection", new[] { typeof(AccountSelectionPanel) } },
            { "Achievement", new[] { typeof(NewAchievementPanel) } },
            { "ArmySelection", new[] { typeof(ArmySelection) } },
            { "BannerPopup", new[] { typeof(BannerPopup) } },
            { "Barracks", new[] { typeof(BarracksPanel) } },
            { "BarracksUpgrade", new[] { typeof(BarracksUpgradePanel) } },
            { "Challenge", new[] { typeof(ChallengePanel) } },
            { "ChangeName", new[] { typeof(ChangeNamePanel) } },
            { "Chapter", new[] { typeof(ChapterPanel), typeof(LoadSceneButton) } },
            { "ChestSelect", new[] { typeof(ChestSelectPanel) } },
            { "ChestShop", new[] { typeof(ChestShopPanel) } },
            { "Collect", new[] { typeof(CollectPanel) } },
            { "Connection", new[] { typeof(ConnectionPanel) } },
            { "Currency", new[] { typeof(CurrencyPanel) } },
            { "Cutscene", new[] { typeof(Cutscene) } },
            { "DailyCurrency", new[] { typeof(DailyCurrencyPanel) } },
            { "DailyVideoAd", new[] { typeof(DailyVideoAdPanel) } },
            { "Debug", new[] { typeof(DebugPopup), typeof(DebugPanel), typeof(DebugButtonPanel), typeof(DebugCheatPanel), typeof(DebugLootPanel),
                typeof(DebugServerPanel), typeof(DebugTutorialPanel), typeof(DebugVillagePanel), typeof(DebugAdsPanel), typeof(DebugAnalyticsPanel), typeof(LogPanel) } },
            { "DialogPopup", new[] { typeof(DialogPopup) } },
            { "EntityUpgrade", new[] { typeof(EntityUpgradePanel) } },
            { "EventDaily", new[] { typeof(EventDailyPanel) } },
            { "GemHarvest", new[] { typeof(GemHarvestPanel) } },
            { "GemShop", new[] { typeof(GemShopPanel) } },
            { "GoldHarvest", new[] { typeof(GoldHarvestPanel) } },
            { "GoldOffer", new[] { typeof(GoldOfferPanel) } },
            { "GoldShop", new[] { typeof(GoldShopPanel) } },
            { "Guide", new[] { typeof(Guide) } },
            { "Info", new[] { typeof(InfoPanel) } },
            { "ItemShop", new[] { typeof(ItemShopPanel) } },
            { "LastResort", new[] { typeof(LastResort) } },
            { "LeagueAttemptShop", new[] { typeof(LeagueAttemptShopPanel) } },
            { "LeagueEnterance", new[] { typeof(LeagueEnterancePanel) } },
            { "LeagueReward", new[] { typeof(LeagueRewardPanel) } },
            { "LeagueSelection", new[] { typeof(LeagueSelectionPanel) } },
            { "LevelDefeat", new[] { typeof(LevelDefeatPanel) } },
            { "LevelPause", new Type[0] },
            { "LevelVictory", new[] { typeof(LevelVictoryPanel) } },
            { "LoadingPopup", new[] { typeof(LoadingPopupPanel) } },
            { "Mail", new[] { typeof(MailPanel) } },
            { "PotionPouch", new[] { typeof(PotionPouchPanel) } },
            { "Profile", new[] { typeof(ProfilePanel) } },
            { "ProfilePartSelector", new[] { typeof(ProfilePartSelectorPanel) } },
            { "Push", new[] { typeof(PushPanel) } },
            { "Settings", new[] { typeof(SettingsPopup), typeof(SettingsPanel) } },
            { "SingleChestOpen", new[] { typeof(SingleChestOpen) } },
            { "StaticRewards", new[] { typeof(StaticRewardPanel) } },
            { "SupplyHarvest", new[] { typeof(SupplyHarvestPanel) } },
            { "SupplyOffer", new[] { typeof(SupplyOfferPanel) } },
            { "SupplyShop", new[] { typeof(SupplyShopPanel) } },
            { "SystemPopup", new[] { typeof(SystemPopup) } },
            { "Tutorial", new[] { typeof(TutorialPanel), typeof(TutorialController), typeof(TutorialArrow), typeof(TutorialFocus), typeof(TutorialTips), typeof(TutorialPrefabMove) } },
            { "Unlock", new[] { typeof(UnlockPanel) } },
            { "Upgrade", new[] { typeof(UpgradePanel) } },
            { "Village", new[] { typeof(VillageController), typeof(VillageOverlay), typeof(VillageEntityPanel), typeof(VillageCameraPanel),
                typeof(VillageGizmoManager), typeof(SidebarMenuManager), typeof(HarvestingEffectManager) } },
            { "VillageShop", new[] { typeof(VillageShopPanel) } },
            { "WarchiefSelectBanner", new[] { typeof(WarchiefSelectBannerPanel) } },
            { "WarchiefSelectColor", new[] { typeof(WarchiefSelectColorPanel) } },
            { "WarchiefSelectFrame", new[] { typeof(WarchiefSelectFramePanel) } },
            { "WarchiefSelectIcon", new[] { typeof(WarchiefSelectIconPanel) } },
            { "Worldmap", new[] { typeof(WorldMapPanel), typeof(CampaignController) } },
            { "XPReward", new[] { typeof(XPReward) } },
        };

        /// <summary>
        /// Prefab fields ("Script.field") and the script their prefab carries.
        /// </summary>
        private static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
        {
            { "GameOverlay.unitHudPrefab", typeof(UnitHud) },
            { "GameOverlay.damageNumberPrefab", typeof(AnimatedDigit) },
            { "GameOverlay.mojoNumberPrefab", typeof(AnimatedDigit) },
            { "UnitHud.healthbarPrefab", typeof(Healthbar) },
            { "UnitHud.abilityCooldownPrefab", typeof(AbilityCooldown) },
            { "WaveProgressBar.markerPrefab", typeof(RectTransform) },
            { "EntitySlotPanel.buttonPrefab", typeof(SlotButton) },
            { "ArmySelection.trollGUISlotPrefab", typeof(TrollGUISlotButton) },
            { "ArmySelection.spellGUISlotPrefab", typeof(TrollGUISlotButton) },
            { "ArmySelection.ultimateSlotPrefab", typeof(TrollGUISlotButton) },
            { "AttemptPanel.GemHolderPrefab", typeof(GemHolder) },
            { "UnitPositionLayout.prefab", typeof(SelectionUnitSlot) },
            // A list: one prefab a digit, 0 to 9.
            { "AnimatedDigit.digitPrefabs", typeof(UnityEngine.UI.Image) },
            { "AccountSelectionPanel.accountPrefab", typeof(AccountEntry) },
            { "NewAchievementPanel.entryPrefab", typeof(NewAchievementEntry) },
            { "BarracksPanel.entryPrefab", typeof(BarracksUnitEntry) },
            { "StatsPanel.statsPrefab", typeof(EntityStat) },
            { "StatsPanel.immunitiesPrefab", typeof(EntityImmunities) },
            { "SkillsPanel.skillPrefab", typeof(EntitySkill) },
            { "SkillsPanel.disabledSkillPrefab", typeof(DisabledEntitySkill) },
            { "ChallengePanel.entryPrefab", typeof(ChallengeEntry) },
            { "ChapterStarMeter.ChestPrefab", typeof(ChestMarker) },
            { "ChestSelectPanel.lootLaunchPrefab", typeof(ChestRewardUFO) },
            { "ChestSelectPanel.lostRewardPrefab", typeof(RewardIconDisplay) },
            { "TabController.tabButton", typeof(UnityEngine.UI.Toggle) },
            // The debug panels' rows (the generic base's name); each takes the control in the row.
            { "UGUIComponentPanel`1.titlePrefab", typeof(Polyglot.LocalizedText) },
            { "UGUIComponentPanel`1.sliderPrefab", typeof(UnityEngine.UI.Slider) },
            { "UGUIComponentPanel`1.toggleIsOnPrefab", typeof(UnityEngine.UI.Toggle) },
            { "UGUIComponentPanel`1.toggleIsOffPrefab", typeof(UnityEngine.UI.Toggle) },
            { "UGUIComponentPanel`1.buttonPrefab", typeof(UnityEngine.UI.Button) },
            { "UGUIComponentPanel`1.popupPrefab", typeof(UnityEngine.UI.Dropdown) },
            { "UGUIComponentPanel`1.inputPrefab", typeof(UnityEngine.UI.InputField) },
            { "EntityUpgradePanel.entryPrefab", typeof(UpgradeEntry) },
            { "GemShopPanel.specialPrefab", typeof(GemShopEntry) },
            { "GemShopPanel.prefab", typeof(GemShopEntry) },
            { "GoldShopPanel.shopEntryPrefab", typeof(GoldShopEntry) },
            { "ItemShopPanel.prefab", typeof(ItemShopEntry) },
            { "Scoreboard.LeaderboardEntryPrefab", typeof(LeaguePlayerEntry) },
            { "MailPanel.MailEntryPrefab", typeof(MailEntry) },
            { "PotionPouchPanel.ButtonPrefab", typeof(ItemField) },
            { "ProfilePartSelectorPanel.entryPrefab", typeof(ProfilePartEntry) },
            { "StaticRewardPanel.RewardImpactPrefab", typeof(RewardIconDisplay) },
            { "StaticRewardPanel.RewardRaisingPrefab", typeof(ChestRewardUFO) },
            { "SystemPopup.buttonPrefab", typeof(UnityEngine.UI.Button) },
            { "VillageGizmoManager.gizmoPrefab", typeof(VillageEntityGizmo) },
            { "HarvestingEffectManager.harvestNumberPrefab", typeof(AnimatedDigit) },
            { "HarvestResource.iconEffectPrefab", typeof(HarvestIconEffect) },
            { "HarvestResource.prefab", typeof(HarvestEffect) },
            { "HarvestResource.buildingEffectPrefab", typeof(PoolAfterSeconds) },
            { "WarchiefSelectBannerPanel.bannerPrefab", typeof(WarchiefBannerEntry) },
            { "WarchiefSelectColorPanel.colorPrefab", typeof(WarchiefColorEntry) },
            { "WarchiefSelectFramePanel.framePrefab", typeof(WarchiefFrameEntry) },
            { "WarchiefSelectIconPanel.iconPrefab", typeof(WarchiefIconEntry) },
            { "CampaignController.levelButtonPrefab", typeof(LevelButton) },
            { "CampaignController.specialButtonPrefab", typeof(LevelButton) },
            { "CampaignChapterLayout.levelButton", typeof(LevelButton) },
            { "CampaignChapterLayout.specialButton", typeof(LevelButton) },
            { "CampaignChapterLayout.finalButton", typeof(LevelButton) },
            { "LevelButton.unlocked", typeof(BaseVisualEffect) },
            { "SettingsPanel.userIdPrefab", typeof(RectTransform) },
            { "UGUIComponentPanel`1.labelPrefab", typeof(RectTransform) },
            { "ChestSpriteRegistry.missingPrefab", typeof(AnimationEventPasson) },
        };

        /// <summary>
        /// Script fields ("Script.field") whose object carries a kind of the field's script: the league's own area.
        /// </summary>
        private static readonly Dictionary<string, Type> Kinds = new Dictionary<string, Type>
        {
            { "WorldMapPanel.LeagueArea", typeof(WorldmapLeagueArea) },
        };

        /// <summary>
        /// What the code finds on a field's object ("Script.field"; path "") or under it by name: the
        /// part's path and the component it carries.
        /// </summary>
        private static readonly Dictionary<string, (string Path, Type Type)[]> Parts = new Dictionary<string, (string, Type)[]>
        {
            { "ChapterPanel.chapterPrefabScrollRect", new[] { ("", typeof(ScrollRectContentTransformStabilizer)) } },
            { "SettingsPanel.userIdPrefab", new[] { ("Background", typeof(UnityEngine.UI.Button)), ("Background", typeof(Animator)), ("Background/Text", typeof(UnityEngine.UI.Text)) } },
            { "UGUIComponentPanel`1.labelPrefab", new[] { ("Text", typeof(UnityEngine.UI.Text)) } },
            { "UGUIComponentPanel`1.inputPrefab", new[] { ("Placeholder", typeof(UnityEngine.UI.Text)) } },
            { "ScoreEntry.gameObject", new[] { ("Label", typeof(UnityEngine.UI.Text)), ("Value", typeof(UnityEngine.UI.Text)) } },
            { "ChestSpriteRegistry.missingPrefab", new[] { ("", typeof(Animator)), ("", typeof(UnityEngine.UI.Button)), ("", typeof(UnityEngine.UI.Image)) } },
            // The slots of the server's three chests.
            { "ChestSelectPanel.chestLocationParent", new[] { ("0", typeof(UnityEngine.UI.Image)), ("1", typeof(UnityEngine.UI.Image)), ("2", typeof(UnityEngine.UI.Image)) } },
            { "WorldMapPanel.VillageArea", new[] { ("", typeof(RectTransform)) } },
            { "WorldMapPanel.LeagueArea", new[] { ("", typeof(RectTransform)) } },
            { "WorldMapPanel.ChallengesArea", new[] { ("", typeof(RectTransform)) } },
            { "WorldMapPanel.BossArea", new[] { ("", typeof(RectTransform)) } },
        };

        /// <summary>
        /// The locations of the panels whose scene is not named after theirs, as the tutorials route them.
        /// </summary>
        private static readonly Dictionary<string, LocationType> SceneLocations = new Dictionary<string, LocationType>
        {
            { "Worldmap", LocationType.Campaign },
            { "ArmySelection", LocationType.Army },
            { "Achievement", LocationType.Achievements },
        };

        /// <summary>
        /// How many levels of a script's own scripts a scene holds under it (a defeat screen's reward counters' labels).
        /// </summary>
        private const int ScriptDepth = 4;

        /// <summary>
        /// The engine loop's filler of a script's empty engine fields, which it otherwise runs at Awake.
        /// </summary>
        private static readonly MethodInfo EnginePlaceholders = typeof(EngineLoop).Assembly.GetType("UnityEngine.Placeholders").GetMethod("Fill", BindingFlags.Static | BindingFlags.NonPublic);

        /// <summary>
        /// Starts the loop and the first scene; the game runs from the next frame.
        /// </summary>
        public static void Start()
        {
            EngineLoop.Start();
            SceneManager.sceneLoaded += (scene, mode) => LoadScene(scene.path);

            GameObject root = SceneRootFor(EngineLoop.FirstScene);
            var prefab = EngineLoop.CreatePrefab("StartupScripts");
            foreach (Type type in StartupScripts)
            {
                Add(prefab, type);
            }
            typeof(SceneRoot).GetField("startupScriptsPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(root.GetComponent<SceneRoot>(), prefab);
            Loading loading = root.AddComponent<Loading>();
            Fill(loading, loading, 0);
            root.SetActive(true);
        }

        /// <summary>
        /// The village's scene state is current, with the account's save game loaded.
        /// </summary>
        public static bool InVillage()
        {
            return FSMService.IsCurrentState("MainFSM", "Village") && GameProgress.HasInstance() && GameProgress.Instance.Loaded;
        }

        private static void LoadScene(string path)
        {
            GameObject root = SceneRootFor(path);
            if (path == GameScene)
            {
                AddGameScene(root);
            }
            else
            {
                AddScripts(root, SceneScripts[root.name]);
                // Screens other than the battle show the rules' units too (the army screen's previews).
                if (Rules.IsLoaded)
                {
                    AddRuleAssets();
                    if (root.name == "Worldmap")
                    {
                        AddAreas(root.GetComponentInChildren<WorldMapPanel>(true));
                    }
                }
                if (root.name == "Chapter")
                {
                    LoadsWorldMap((StackButton)typeof(ChapterPanel).GetField("worldMapButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(root.GetComponentInChildren<ChapterPanel>(true)));
                }
            }
            root.SetActive(true);
        }

        /// <summary>
        /// What the Game scene holds under its root (not awake yet), and the prefabs of the rules' units.
        /// </summary>
        public static void AddGameScene(GameObject root)
        {
            AddScripts(root, GameScripts.Append(typeof(ProjectileRegistry)));
            AddRuleAssets();
        }

        /// <summary>
        /// The prefabs of the rules' units, village entities and chapters, in Resources, and the registries' sprites
        /// named after the units.
        /// </summary>
        private static void AddRuleAssets()
        {
            foreach (UnitRule unit in Rules.Units.Values)
            {
                EngineLoop.AddResource("Units/" + unit.Prefab + "/" + unit.Prefab, UnitBody(unit.Prefab));
            }
            foreach (VillageEntityRule entity in Rules.VillageEntities.Values)
            {
                EngineLoop.AddResource("VillageEntities/" + entity.Prefab, VillageEntityBody(entity.Prefab, true));
                EngineLoop.AddResource("VillageEntities/" + entity.ConstructionSitePrefab, VillageEntityBody(entity.ConstructionSitePrefab, false));
            }
            foreach (CampaignChapterRule chapter in Rules.Campaigns.Values.SelectMany(campaign => campaign.Chapters))
            {
                GameObject layout = EngineLoop.CreatePrefab(chapter.PrefabName);
                layout.AddComponent<RectTransform>();
                Fill(layout.AddComponent<CampaignChapterLayout>(), layout.transform, 0);
                EngineLoop.AddResource("Prefabs/Chapters/" + chapter.PrefabName, layout);
            }
            List<NamedSprite> sprites = Rules.Units.Keys.Select(name => new NamedSprite(name, new Sprite { name = name })).ToList();
            typeof(NamedSpriteRegistry<SlotSpriteRegistry>).GetField("items", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SlotSpriteRegistry.Instance, sprites);
            typeof(ShardSpriteRegistry).GetField("items", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ShardSpriteRegistry.Instance, sprites);
        }

        /// <summary>
        /// The world map's areas: the special ones of the kind their field is named for, an area a chapter of the rules'
        /// campaigns, opened once the chapter before it is complete, and an area a timed event category (a holiday's a
        /// holiday), shown each time the map is.
        /// </summary>
        private static void AddAreas(WorldMapPanel map)
        {
            foreach (FieldInfo field in typeof(WorldMapPanel).GetFields().Where(field => field.FieldType == typeof(WorldmapSpecialArea)))
            {
                var special = (WorldmapSpecialArea)field.GetValue(map);
                special.name = field.Name;
                special.AreaType = (WorldmapSpecialArea.SpecialAreaType)Enum.Parse(typeof(WorldmapSpecialArea.SpecialAreaType), field.Name.Replace("Area", string.Empty));
                special.Button.SetListener(special.OnClick);
            }
            var areas = new List<WorldmapChapterArea>();
            foreach (CampaignRule campaign in Rules.Campaigns.Values)
            {
                WorldmapChapterArea before = null;
                foreach (CampaignChapterRule chapter in campaign.Chapters)
                {
                    var area = (WorldmapChapterArea)Add(map.gameObject, typeof(WorldmapChapterArea));
                    area.gameObject.AddComponent<RectTransform>();
                    area.name = chapter.Name;
                    area.CampaignName = chapter.CampaignName;
                    area.chapterID = chapter.Index;
                    area.parents = before != null ? new[] { before } : new WorldmapChapterArea[0];
                    area.Button.SetListener(area.OnClick);
                    areas.Add(area);
                    before = area;
                }
            }
            map.ChapterAreas = areas.ToArray();

            var events = new List<(TimedContentCategory Category, HolidayEventType Holiday)> { (TimedContentCategory.Daily, HolidayEventType.None), (TimedContentCategory.Weekend, HolidayEventType.None) };
            events.AddRange(Enum.GetValues(typeof(HolidayEventType)).Cast<HolidayEventType>().Where(holiday => holiday != HolidayEventType.None).Select(holiday => (TimedContentCategory.Holiday, holiday)));
            map.EventAreas = events.Select(timedEvent =>
            {
                var area = (WorldmapEventArea)Add(map.Content, typeof(WorldmapEventArea));
                area.gameObject.AddComponent<RectTransform>();
                area.name = (timedEvent.Holiday == HolidayEventType.None ? timedEvent.Category.ToString() : timedEvent.Holiday.ToString()) + "Event";
                area.Category = timedEvent.Category;
                area.holidayType = timedEvent.Holiday;
                area.Button.SetListener(area.OnClick);
                return area;
            }).ToArray();
        }

        /// <summary>
        /// The chapter's world-map button loads the world map, as its LoadSceneButton; its StackButton makes no stack move.
        /// </summary>
        private static void LoadsWorldMap(StackButton button)
        {
            button.direction = StackButton.StackDirection.Dynamic;
            var load = button.gameObject.AddComponent<LoadSceneButton>();
            load.Selectable = button.Selectable;
            load.scene = LoadSceneButton.LoadableScene.Worldmap;
            typeof(LoadSceneButton).GetField("isWorldMap", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(load, true);
        }

        /// <summary>
        /// An object a script under the scene's root (not awake yet), their fields filled once all are there,
        /// as they may name one another.
        /// </summary>
        private static void AddScripts(GameObject root, IEnumerable<Type> types)
        {
            List<Component> scripts = types.Select(type =>
            {
                var child = new GameObject(type.Name);
                child.transform.SetParent(root.transform);
                return child.AddComponent(type);
            }).ToList();
            foreach (Component script in scripts)
            {
                Fill(script, script, 0);
            }
        }

        /// <summary>
        /// A ProjectileDesc for each projectile the rules' units spawn, its prefab carrying the projectile's script.
        /// </summary>
        private static List<ProjectileDesc> Projectiles()
        {
            return Rules.Units.Values.SelectMany(unit => unit.Levels).SelectMany(level => level.Abilities.Values).SelectMany(ability => ability.Effects)
                .SelectMany(effect => effect.Spawns ?? new List<ApplySpawnRule>()).Select(spawn => spawn.Projectile).Where(projectile => projectile != null)
                .GroupBy(projectile => projectile.Name).Select(group =>
                {
                    var desc = new ProjectileDesc { name = group.Key, Prefab = EngineLoop.CreatePrefab(group.Key) };
                    ProjectileRule projectile = group.First();
                    Type script = projectile.Type == ProjectileType.Seeking ? typeof(SeekingProjectile) : projectile.Bounces > 0 ? typeof(BouncingProjectile) : typeof(DefaultProjectile);
                    // None of the scripts a projectile may carry beside it (a chain to its thrower).
                    Fill(desc.Prefab.AddComponent(script), desc.Prefab.transform, ScriptDepth);
                    return desc;
                }).ToList();
        }

        /// <summary>
        /// The scene state of the scene holding the object, if it is in one that has one.
        /// </summary>
        private static SceneState SceneOf(Component owner)
        {
            SceneRoot root = owner.transform.root.GetComponent<SceneRoot>();
            return root != null ? Resources.Load<SceneState>("SceneStates/" + Path.GetFileNameWithoutExtension(root.Scene)) : null;
        }

        /// <summary>
        /// A scene's root object, still inactive, with its SceneRoot naming the scene.
        /// </summary>
        private static GameObject SceneRootFor(string path)
        {
            var root = new GameObject(Path.GetFileNameWithoutExtension(path));
            root.SetActive(false);
            root.AddComponent<SceneRoot>().Scene = path;
            return root;
        }

        /// <summary>
        /// A unit's prefab: its settings, animation, material effect, death and shadow, no art.
        /// </summary>
        private static GameObject UnitBody(string name)
        {
            GameObject body = EngineLoop.CreatePrefab(name);
            var settings = body.AddComponent<UnitSettings>();
            settings.PausableAnimation = body.AddComponent<PausableAnimation>();
            settings.MaterialEffect = body.AddComponent<MaterialEffect>();
            settings.DeathAnimation = body.AddComponent<DeathAnimation>();
            settings.DeathAnimation.UnitSettings = settings;
            settings.Shadow = new EntityShadow();
            Fill(settings.Shadow, settings, 0);
            // The clip the rules' default death plays.
            Fill(settings.PausableAnimation, settings, 0);
            settings.PausableAnimation.NamedClips.Add(new PausableAnimation.NamedClip { Name = "Death", Clip = new AnimationClip { name = "Death" } });
            settings.Visuals = new List<Visual>();
            return body;
        }

        /// <summary>
        /// A village entity's prefab, no art: a building's carries its Building, a construction site's none.
        /// </summary>
        private static GameObject VillageEntityBody(string name, bool building)
        {
            GameObject body = EngineLoop.CreatePrefab(name);
            body.AddComponent<RectTransform>();
            var settings = body.AddComponent<VillageEntitySettings>();
            Fill(settings, settings, 0);
            if (!building)
            {
                settings.Building = null;
            }
            return body;
        }

        /// <summary>
        /// An object under the parent (which is not awake yet) carrying the script, its fields filled.
        /// </summary>
        public static Component Add(GameObject parent, Type type, int depth = 0)
        {
            var child = new GameObject(type.Name);
            child.transform.SetParent(parent.transform);
            Component script = child.AddComponent(type);
            Fill(script, script, depth);
            return script;
        }

        /// <summary>
        /// The empty serialized fields of the game's own types, as the scene file would give them:
        /// an empty string, the state machine or state the field names (mainFSM: MainFSM; offState,
        /// or an FSMState play: Off, Play), a prefab, an empty array or list, a [Serializable] value, or an object
        /// carrying the script, a few levels deep.
        /// </summary>
        private static void Fill(object target, Component owner, int depth)
        {
            foreach ((Type type, FieldInfo field) in Fields(target))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && field.GetValue(target) == null)
                {
                    field.SetValue(target, Value(type.Name + "." + field.Name, field.Name, field.FieldType, target is Component, owner, depth));
                }
                // A panel's location: the one its scene is named after (Connection, Village...) or routed to.
                if (field.FieldType == typeof(LocationType) && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(AbstractStateSingleton<>))
                {
                    LocationType location;
                    string scene = SceneOf(owner)?.name ?? string.Empty;
                    if (SceneLocations.TryGetValue(scene, out location) || Enum.TryParse(scene, out location))
                    {
                        field.SetValue(target, location);
                    }
                }
            }
            // A screen's stack buttons (close, back to the map) step back.
            if (target is StackButton button)
            {
                button.direction = StackButton.StackDirection.Back;
            }

            // And the engine's blank objects, which the loop gives at Awake: a scene file gives every
            // object's fields before the first Awake, which may call into another object.
            if (target is MonoBehaviour script)
            {
                EnginePlaceholders.Invoke(null, new object[] { script });
            }

            // Then what the code finds on those objects or under them by name.
            foreach ((Type type, FieldInfo field) in Fields(target))
            {
                (string Path, Type Type)[] parts;
                if (Parts.TryGetValue(type.Name + "." + field.Name, out parts) && field.GetValue(target) is UnityEngine.Object value)
                {
                    Transform holder = value is Component component ? component.transform : ((GameObject)value).transform;
                    foreach ((string path, Type part) in parts)
                    {
                        AddPart(holder, path, part);
                    }
                }
            }
        }

        /// <summary>
        /// The fields of the target's own and base types that are the game's, with the type declaring each.
        /// </summary>
        private static IEnumerable<(Type Type, FieldInfo Field)> Fields(object target)
        {
            for (Type type = target.GetType(); type != null && type.Assembly == typeof(Stage).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return (type, field);
                }
            }
        }

        /// <summary>
        /// The component on the object at the path under the holder (the holder itself for ""), made as a UI object if missing.
        /// </summary>
        private static void AddPart(Transform holder, string path, Type part)
        {
            Transform target = path.Length == 0 ? holder : holder.Find(path);
            if (target == null)
            {
                int slash = path.LastIndexOf('/');
                target = new GameObject(path.Substring(slash + 1), typeof(RectTransform)).transform;
                target.SetParent(slash < 0 ? holder : holder.Find(path.Substring(0, slash)));
            }
            target.gameObject.AddComponent(part);
        }

        private static object Value(string key, string fieldName, Type type, bool inScript, Component owner, int depth)
        {
            string name = char.ToUpperInvariant(fieldName[0]) + fieldName.Substring(1);
            string stateName = name.EndsWith("State") && name.Length > 5 ? name.Substring(0, name.Length - 5) : name;
            StateDesc state = FSMService.FsmDescs.SelectMany(fsm => fsm.States).FirstOrDefault(s => s.Name == stateName);
            Type prefab;
            if (Prefabs.TryGetValue(key, out prefab))
            {
                // One prefab for a GameObject or script field, ten for the digits' list.
                bool list = typeof(IList).IsAssignableFrom(type);
                var assets = Enumerable.Range(0, list ? 10 : 1).Select(digit =>
                {
                    GameObject asset = EngineLoop.CreatePrefab(fieldName);
                    Fill(asset.AddComponent(prefab), asset.transform, depth + 1);
                    return asset;
                }).ToList();
                return list ? assets : type == typeof(GameObject) ? assets[0] : (object)assets[0].GetComponent(type);
            }
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type == typeof(SceneState))
            {
                // A panel's own scene is the one loading; another is named by the field (dialogScene: DialogPopup).
                return fieldName == "scene" ? SceneOf(owner)
                    : name.EndsWith("Scene") ? Resources.LoadAll<SceneState>("SceneStates").FirstOrDefault(scene => scene.name.StartsWith(name.Substring(0, name.Length - 5), StringComparison.OrdinalIgnoreCase)) : null;
            }
            if (type == typeof(List<ProjectileDesc>))
            {
                return Projectiles();
            }
            if (type == typeof(FSMDesc))
            {
                return FSMService.FSMByName(name);
            }
            if (type == typeof(StateDesc))
            {
                return state;
            }
            if (type == typeof(FSMState))
            {
                // The state in the machine of the owner's scene where that has it (off: its Off), else in
                // the machine holding it, else named with its machine (mainVillage: MainFSM's Village).
                SceneState scene = SceneOf(owner);
                FSMDesc machine = scene != null && scene.State.FSM.States.Contains(state) ? scene.State.FSM : FSMService.FsmDescs.FirstOrDefault(fsm => fsm.States.Contains(state));
                if (machine == null)
                {
                    machine = FSMService.FsmDescs.FirstOrDefault(fsm => name.StartsWith(fsm.Name.Replace("FSM", string.Empty)));
                    state = machine?.States.FirstOrDefault(s => name == machine.Name.Replace("FSM", string.Empty) + s.Name);
                }
                return new FSMState { FSM = machine, State = state };
            }
            // The places a layout puts its slots at (more than an army, a wave or a chapter fills), a unit
            // card's five rank stars and an event area's gems, one a daily attempt.
            int count = fieldName.EndsWith("Positions") ? 12 : key == "BarracksUpgradePanel.Stars" ? 5 : key == "WorldmapEventArea.VictoryGems" ? 3 : 0;
            if (count > 0 && (type == typeof(List<Transform>) || type == typeof(Transform[]) || type == typeof(GameObject[])))
            {
                List<Transform> children = Enumerable.Range(0, count).Select(i =>
                {
                    var child = new GameObject(fieldName + i);
                    child.transform.SetParent(owner.transform);
                    return child.transform;
                }).ToList();
                return type == typeof(GameObject[]) ? children.Select(child => child.gameObject).ToArray() : type.IsArray ? children.ToArray() : (object)children;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (typeof(IList).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }
            if (!inScript && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract)
            {
                // A [Serializable] value's engine objects, which the loop gives only to scripts: a child of the owner.
                var child = new GameObject(fieldName);
                child.transform.SetParent(owner.transform);
                return type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)child.AddComponent(type);
            }
            if (type.Assembly != typeof(Stage).Assembly || type.IsAbstract || type == typeof(SceneRoot))
            {
                return null;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                // One of the scene's scripts, else its own, a few levels deep.
                Transform scene = owner.transform.root;
                return scene.gameObject.GetComponentsInChildren<Component>(true).FirstOrDefault(script => script.transform.parent == scene && type.IsInstanceOfType(script))
                    ?? (depth < ScriptDepth ? Add(owner.gameObject, Kinds.TryGetValue(key, out Type kind) ? kind : type, depth + 1) : null);
            }
            // [Serializable] values, as deep as Unity serializes them.
            if (type.IsDefined(typeof(SerializableAttribute)) && !type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null && depth < 10)
            {
                object value = Activator.CreateInstance(type);
                Fill(value, owner, depth + 1);
                return value;
            }
            return null;
        }
    }
}
