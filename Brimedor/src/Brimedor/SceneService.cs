/*
 * Keeps one GameScene per SceneState asset found under Resources/SceneStates and opens the game's
 * screens and popups through it. The first AddScene call builds that list and resolves each named
 * field by its asset path. Later AddScene calls attach a loaded scene's root GameObject to its
 * entry. Every Load method then builds whatever context its screen needs and calls
 * GameScene.LoadAsync with the caller's pre and done callbacks. The context is often a
 * quarter-resolution blurred capture of a camera from Blur, or a panel's static Context set just
 * before loading. Village, Worldmap, Chapter and League loads also record which root scene the
 * player came from. Because the fields stay null until that first AddScene, no Load method can be
 * used before it.
 */
using System;
using System.Collections.Generic;
using Brimedor.Db;
using Brimedor.StateMachine;
using Brimedor.Village.UI;
using Prime31;
using Brimedor.Debug;
using Brimedor.Army;
using TrollsModel;
using TrollsModel.Rules;
using Brimedor.Village;
using Brimedor.Village.Shop;

namespace Brimedor
{
    /// <summary>
    /// Manages general loading and state of all game scenes.
    /// </summary>
    public static class SceneService
    {
        #region Fields

        /// <summary>
        /// Starts empty, and that emptiness is how AddScene knows Initialize has not yet run. Each
        /// entry wraps one SceneState asset. FindScene and AddScene search it linearly by path, so
        /// with duplicate paths the first entry wins.
        /// </summary>
        private static readonly List<GameScene> scenes = new List<GameScene>();

        //Utility
        public static float DebugDelay;

        //Events
        public static Action<GameScene> SceneLoadedEvent;

        //Debug
        private static GameScene debug;

        //Village
        private static GameScene village;
        /// <summary>
        /// Like every scene field here, this stays null until Initialize runs. It also stays null
        /// if no SceneState asset has the matching path, in which case calling the matching Load
        /// method would throw a NullReferenceException on LoadAsync.
        /// </summary>
        private static GameScene currency;
        private static GameScene profile;
        private static GameScene profilePart;
        private static GameScene settings;
        private static GameScene mail;
        private static GameScene upgrade;
        private static GameScene info;
        private static GameScene unlock;
        private static GameScene entityUpgrade;
        private static GameScene barracks;
        private static GameScene barracksUpgrade;
        private static GameScene potionPouch;
        private static GameScene collect;
        private static GameScene chestSelect;
        private static GameScene staticRewards;
        private static GameScene achievement;

        /// <summary>
        /// Worldmap and Chapter are two of the root scenes; loading either also updates rootScene.
        /// </summary>
        private static GameScene worldmap;
        private static GameScene chapter;

        //Game
        private static GameScene armySelection;
        private static GameScene game;
        private static GameScene pause;
        private static GameScene levelVictory;
        private static GameScene levelDefeat;

        //Misc
        private static GameScene connection;
        private static GameScene dialogPopup;
        private static GameScene systemPopup;
        private static GameScene lastResort;
        private static GameScene xpReward;

        //Shop
        private static GameScene bannerPopup;
        /// <summary>
        /// Besides the two LoadGemShop overloads, LoadOffer reuses this scene when the missing
        /// currency is Gems.
        /// </summary>
        private static GameScene gemShop;
        private static GameScene goldShop;
        private static GameScene itemShop;
        private static GameScene supplyShop;
        private static GameScene villageShop;
        private static GameScene chestShop;
        private static GameScene singleChestOpen;
        private static GameScene eventDaily;
        private static GameScene leagueEnterance;
        private static GameScene leagueSelection;
        private static GameScene leagueReward;
        private static GameScene leagueAttemptShop;
        private static GameScene push;
        private static GameScene accountName;
        private static GameScene challenge;
        private static GameScene guide;
        private static GameScene cutscene;
        private static GameScene supplyOffer;
        private static GameScene supplyHarvest;
        private static GameScene goldOffer;
        private static GameScene goldHarvest;
        private static GameScene gemHarvest;
        private static GameScene tutorial;
        private static GameScene accountSelection;
        private static GameScene dailyCurrency;
        private static GameScene dailyVideoAd;

        //Profile stuff
        private static GameScene warchiefSelectIcon;
        private static GameScene warchiefSelectFrame;
        private static GameScene warchiefSelectBanner;
        private static GameScene warchiefSelectColor;

        //Name
        private static GameScene changeName;

        //Loading popup
        private static GameScene loadingPopup;

        #endregion

        #region Properties

        /// <summary>
        /// Records which top-level screen was entered last. LoadVillage, LoadWorldmap and
        /// LoadChapter set a fixed value, and LoadLeague stores whatever value its caller passes.
        /// </summary>
        public enum RootScene
        {
            Village,
            Worldmap,
            Chapter
        }

        /// <summary>
        /// Full asset path of Unity's currently active scene, in the same "Assets/Scenes/X.unity"
        /// form used as SceneState paths.
        /// </summary>
        public static string ActiveEditorScenePath
        {
            get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().path; }
        }

        /// <summary>
        /// Read-only view of rootScene. It reads Village until some other root scene has been
        /// loaded.
        /// </summary>
        public static RootScene LastRootScene
        {
            get { return rootScene; }
        }

        /// <summary>
        /// Assigned right after the LoadAsync call is made, without waiting for the done callback,
        /// so it names the requested root even while that scene is still loading.
        /// </summary>
        static RootScene rootScene = RootScene.Village;

        #endregion

        /// <summary>
        /// Most recent capture produced by Blur. Blur hands it back when the camera passed in is
        /// null or inactive. It is null until the first successful capture.
        /// </summary>
        public static UnityEngine.RenderTexture LastBackgroundTexture;

        #region Init & Utiltiy Methods

        /// <summary>
        /// Loads every SceneState asset, wraps each one in a GameScene, then binds the named fields
        /// by exact path. It is called only from AddScene when the list is empty. If no SceneState
        /// assets exist, the list stays empty, so the next AddScene runs it again.
        /// </summary>
        static void Initialize()
        {
            // The order of this array decides which entry FindScene returns when two assets share
            // a path.
            var states = UnityEngine.Resources.LoadAll<SceneState>("SceneStates");
            foreach (var state in states)
            {
                scenes.Add(new GameScene(state));
            }

            // Each path must equal a SceneState.Scene string exactly, because the comparison is
            // ordinal and case-sensitive. A miss logs an error and leaves the field null.
            debug = FindScene("Assets/Scenes/Debug.unity");
            village = FindScene("Assets/Scenes/Village.unity");
            currency = FindScene("Assets/Scenes/Currency.unity");
            profile = FindScene("Assets/Scenes/Profile.unity");
            profilePart = FindScene("Assets/Scenes/ProfilePartSelector.unity");
            settings = FindScene("Assets/Scenes/Settings.unity");
            upgrade = FindScene("Assets/Scenes/Upgrade.unity");
            info = FindScene("Assets/Scenes/Info.unity");
            unlock = FindScene("Assets/Scenes/Unlock.unity");
            entityUpgrade = FindScene("Assets/Scenes/EntityUpgrade.unity");
            barracks = FindScene("Assets/Scenes/Barracks.unity");
            barracksUpgrade = FindScene("Assets/Scenes/BarracksUpgrade.unity");
            potionPouch = FindScene("Assets/Scenes/PotionPouch.unity");
            collect = FindScene("Assets/Scenes/Collect.unity");
            chestSelect = FindScene("Assets/Scenes/ChestSelect.unity");
            singleChestOpen = FindScene("Assets/Scenes/SingleChestOpen.unity");
            staticRewards = FindScene("Assets/Scenes/StaticRewards.unity");

            eventDaily = FindScene("Assets/Scenes/EventDaily.unity");

            achievement = FindScene("Assets/Scenes/Achievement.unity");

            chapter = FindScene("Assets/Scenes/Chapter.unity");
            worldmap = FindScene("Assets/Scenes/Worldmap.unity");

            mail = FindScene("Assets/Scenes/Mail.unity");

            armySelection = FindScene("Assets/Scenes/ArmySelection.unity");
            game = FindScene("Assets/Scenes/Game.unity");

            pause = FindScene("Assets/Scenes/LevelPause.unity");
            levelVictory = FindScene("Assets/Scenes/LevelVictory.unity");
            levelDefeat = FindScene("Assets/Scenes/LevelDefeat.unity");

            connection = FindScene("Assets/Scenes/Connection.unity");
            dialogPopup = FindScene("Assets/Scenes/DialogPopup.unity");
            systemPopup = FindScene("Assets/Scenes/SystemPopup.unity");
            lastResort = FindScene("Assets/Scenes/LastResort.unity");
            xpReward = FindScene("Assets/Scenes/XPReward.unity");

            bannerPopup = FindScene("Assets/Scenes/BannerPopup.unity");
            gemShop = FindScene("Assets/Scenes/GemShop.unity");
            goldShop = FindScene("Assets/Scenes/GoldShop.unity");
            itemShop = FindScene("Assets/Scenes/ItemShop.unity");
            supplyShop = FindScene("Assets/Scenes/SupplyShop.unity");
            villageShop = FindScene("Assets/Scenes/VillageShop.unity");
            chestShop = FindScene("Assets/Scenes/ChestShop.unity");

            leagueEnterance = FindScene("Assets/Scenes/LeagueEnterance.unity");
            leagueSelection = FindScene("Assets/Scenes/LeagueSelection.unity");
            leagueReward = FindScene("Assets/Scenes/LeagueReward.unity");
            leagueAttemptShop = FindScene("Assets/Scenes/LeagueAttemptShop.unity");

            challenge = FindScene("Assets/Scenes/Challenge.unity");

            guide = FindScene("Assets/Scenes/Guide.unity");
            cutscene = FindScene("Assets/Scenes/Cutscene.unity");

            supplyOffer = FindScene("Assets/Scenes/SupplyOffer.unity");
            supplyHarvest = FindScene("Assets/Scenes/SupplyHarvest.unity");
            goldOffer = FindScene("Assets/Scenes/GoldOffer.unity");
            goldHarvest = FindScene("Assets/Scenes/GoldHarvest.unity");
            gemHarvest = FindScene("Assets/Scenes/GemHarvest.unity");
            dailyCurrency = FindScene("Assets/Scenes/DailyCurrency.unity");

            tutorial = FindScene("Assets/Scenes/Tutorial.unity");

            accountSelection = FindScene("Assets/Scenes/AccountSelection.unity");
            accountName = FindScene("Assets/Scenes/AccountName.unity");
            push = FindScene("Assets/Scenes/Push.unity");

            warchiefSelectIcon = FindScene("Assets/Scenes/WarchiefSelectIcon.unity");
            warchiefSelectFrame = FindScene("Assets/Scenes/WarchiefSelectFrame.unity");
            warchiefSelectBanner = FindScene("Assets/Scenes/WarchiefSelectBanner.unity");
            warchiefSelectColor = FindScene("Assets/Scenes/WarchiefSelectColor.unity");

            changeName = FindScene("Assets/Scenes/ChangeName.unity");
            dailyVideoAd = FindScene("Assets/Scenes/DailyVideoAd.unity");

            loadingPopup = FindScene("Assets/Scenes/LoadingPopup.unity");
        }

        //---------------------------------

        public static bool IsActiveEditorScene(string scene)
        {
            // Plain string equality against the full path. For example, "Assets/Scenes/Game.unity"
            // matches only when the active scene's path is exactly that string.
            return ActiveEditorScenePath == scene;
        }

        //---------------------------------

        public static void AddScene(string scenePath, UnityEngine.GameObject go)
        {
            //Initialize manager when first scene is added
            if (scenes.Count == 0)
            {
                // The one-time setup runs inside a GameSceneTimed scope labelled with this
                // message. Disposing the scope at the end of the using block closes it.
                using (new GameSceneTimed("Initialized scene service."))
                {
                    Initialize();
                }
            }
            // This searches the list directly instead of calling FindScene, so a scene without a
            // SceneState asset is skipped here without logging an error.
            var scene = scenes.Find((s) => { return s.SceneState.Scene == scenePath; });
            if (scene != null)
            {
                // Overwrites any GameObject stored earlier for the same scene path.
                scene.GameObject = go;
            }
        }

        //---------------------------------

        public static GameScene FindScene(string scene)
        {
            // A null or empty path returns null without searching and without logging.
            if (string.IsNullOrEmpty(scene))
                return null;

            // Linear search by path, which returns the first entry whose SceneState.Scene matches.
            var returnScene = scenes.Find((s) => { return s.SceneState.Scene == scene; });
            if (returnScene == null)
            {
                // The error is only logged. The method still returns null, so callers such as
                // Initialize end up storing null.
                Log.ErrorNullRef("Scene", "Could not find scene " + scene, null);
            }
            return returnScene;
        }

        //---------------------------------

        public static void LoadSceneFadeToBlack(Action loadSceneMethod)
        {
            // StartCoroutine needs a MonoBehaviour and this class is static, so the coroutine runs
            // on Prime31's AbstractManager.coroutineSurrogate.
            AbstractManager.coroutineSurrogate.StartCoroutine(LaodSceneTransition(loadSceneMethod));
        }

        /// <summary>
        /// Fades out, runs the caller's load action, then fades back in. Each fade is awaited
        /// through yield return before the next step starts. If FadeToBlack has no instance, both
        /// fades are replaced by error logs, but the load action still runs.
        /// </summary>
        static System.Collections.IEnumerator LaodSceneTransition(Action loadSceneMethod)
        {
            if (FadeToBlack.Instance != null)
            {
                // The fade-out is skipped when the game is already hidden. The fade-in below still
                // runs whenever an instance exists.
                if (!FadeToBlack.Instance.IsHidden)
                    yield return FadeToBlack.Instance.HideGame();
            }
            else
            {
                Log.Error("SceneService", "FadeToBlack cannot hide game because FadeToBlack has no instance", null);
            }

            // When the action is null, the screen simply fades out and back in.
            if (loadSceneMethod != null) {
                loadSceneMethod();
            }

            if (FadeToBlack.Instance != null)
            {
                yield return FadeToBlack.Instance.ShowGame();
            }
            else
            {
                Log.Error("SceneService", "FadeToBlack cannot show game because FadeToBlack has no instance", null);
            }
        }

        #endregion

        #region Load Scene Methods

        //----- Reusable

        public static void LoadCurrency(Action pre = null, Action done = null)
        {
			// The currency scene is loaded with a null context and no captured background.
			currency.LoadAsync (null, pre, done);
        }

        //----- Profile

        public static void LoadProfile(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            // The UI layer name is handed to Blur as its mask. The Warchief selectors below pass
            // null instead, and LoadChangeName passes an empty string.
            profile.LoadAsync(Blur(camera, "UI"), pre, done);
        }

        //--- Profile Icon

        public static void LoadWarchiefSelectIcon(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            warchiefSelectIcon.LoadAsync(Blur(camera, null), pre, done);
        }

        //--- Profile Frame

        public static void LoadWarchiefSelectFrame(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            warchiefSelectFrame.LoadAsync(Blur(camera, null), pre, done);
        }

        //--- Profile Banner

        public static void LoadWarchiefSelectBanner(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            warchiefSelectBanner.LoadAsync(Blur(camera, null), pre, done);
        }

        //--- Profile Color

        public static void LoadWarchiefSelectColor(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            warchiefSelectColor.LoadAsync(Blur(camera, null), pre, done);
        }

        //--- Change Warchief Name

        public static void LoadChangeName(UnityEngine.Camera camera, Action pre = null, Action done = null, Action completeScreenAction = null, Action cancelScreenAction = null)
        {
            // The same context object is stored statically on ChangeNamePanel and also passed to
            // LoadAsync. The complete and cancel actions travel inside it; LoadLeague uses the
            // complete action to chain into league selection.
            Brimedor.Village.UI.ChangeNamePanel.Context = new Brimedor.Village.UI.ChangeNamePanel.ChangeNameContext(completeScreenAction, cancelScreenAction, Blur(camera, ""));
            changeName.LoadAsync(Brimedor.Village.UI.ChangeNamePanel.Context, pre, done);
        }

        //--- Part Selector

        public static void LoadProfilePartSelector(string partType, Action pre = null, Action done = null)
        {
            // The part-type string itself is the scene context, and no background is captured.
            profilePart.LoadAsync(partType, pre, done);
        }

        #region Debug scenes

        /// <summary>
        /// The tab is applied from the done callback passed to LoadAsync. This method accepts no
        /// pre or done of its own.
        /// </summary>
        public static void LoadDebug(DebugPopup.TabIndex tabIndex)
        {
            debug.LoadAsync(null, null, () =>
            {
                Singleton<DebugPopup>.Instance.SelectedTab = tabIndex;
            });
        }

        #endregion

        //--- Guide

        public static void LoadGuide(TrollsModel.LocationType locationType = TrollsModel.LocationType.Village, TrollsModel.TutorialRules.GuideRule rule = null, Action closeAction = null, Action pre = null, Action done = null)
        {
            // The guide's settings go into the static Guide.Context before loading, and LoadAsync
            // receives a null context. This means the guide screen must read its data from
            // Guide.Context.
            Guide.Context = new Guide.GuideContext(locationType, rule, closeAction);
            guide.LoadAsync(null, pre, done);
        }

        //--- Cutscene

        public static void LoadCutscene(TrollsModel.LocationType location, CutsceneScript cutsceneScript, Cutscene.CutsceneComplete closeAction, Action pre = null, Action done = null)
        {
            // Same pattern as LoadGuide: the data travels through Cutscene.Context, and LoadAsync
            // gets null.
            Cutscene.Context = new Cutscene.CutsceneContext(location, cutsceneScript, closeAction);
            cutscene.LoadAsync(null, pre, done);
        }

        //--- Settings

        public static void LoadSettings(UnityEngine.Camera camera, string mask = "UI", Action pre = null, Action done = null)
        {
            // Captures a blurred background with the given mask, which defaults to "UI". The
            // overload below takes a ready-made texture instead.
            settings.LoadAsync(Blur(camera, mask), pre, done);
        }

        //--- Graphic Helper

        public static UnityEngine.RenderTexture Blur(UnityEngine.Camera camera, string mask = "")
        {
            // A null or inactive camera cannot be captured, so the previous capture is reused.
            // That value may itself be null.
            if (camera == null || !camera.gameObject.activeInHierarchy)
            {
                return LastBackgroundTexture;
            }

            // Without a DownscaleAndBlur instance, this logs and returns null, leaving
            // LastBackgroundTexture as it was.
            if (!DownscaleAndBlur.HasInstance())
            {
                Log.ErrorNullRef("Scene", "DownscaleAndBlur.Instance", null);
                return null;
            }
            // The capture is taken at a quarter of the camera's pixel size using integer division.
            // For example, 1920x1080 gives 480x270, and a width of 1366 gives 341.
            var texture = DownscaleAndBlur.Instance.CaptureAndBlur(camera, camera.pixelWidth / 4, camera.pixelHeight / 4, mask);
            // Cached so that a later Blur call with a missing or inactive camera can return it.
            LastBackgroundTexture = texture;
            return texture;
        }

        /// <summary>
        /// Skips capturing altogether and passes the given texture straight to LoadAsync as the
        /// context.
        /// </summary>
        public static void LoadSettings(UnityEngine.Texture texture, Action pre = null, Action done = null)
        {
            settings.LoadAsync(texture, pre, done);
        }

        //--- Mail

        public static void LoadMail(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            mail.LoadAsync(Blur(camera, "UI"), pre, done);
        }

        //--- Village

        public static void LoadVillage(Action pre = null, Action done = null)
        {
            // The village is a root scene, so rootScene is set as soon as the load is requested.
            village.LoadAsync(null, pre, done);
            rootScene = SceneService.RootScene.Village;
        }

        //--- Upgrade

        public static void LoadUpgrade(UnityEngine.Camera camera, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
        {
            // Upgrade, Unlock and Info all go through LoadUpgradeEntityPanel. They differ only in
            // the target scene and in whether the background is captured here or supplied by the
            // caller.
            LoadUpgradeEntityPanel(Blur(camera, "UI"), upgrade, upgradeRule, level, pre, done);
        }

        //--- Unlock

        public static void LoadUnlock(UnityEngine.Camera camera, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
        {
            LoadUpgradeEntityPanel(Blur(camera, "UI"), unlock, upgradeRule, level, pre, done);
        }

        //--- Info

        public static void LoadInfo(UnityEngine.RenderTexture backgroundTexture, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
        {
            // Uses the caller's texture as is. Passing LastBackgroundTexture is one way to reuse
            // an earlier capture.
            LoadUpgradeEntityPanel(backgroundTexture, info, upgradeRule, level, pre, done);
        }


        //--- Collect

        public static void LoadCollect(Upgrade upgrade, bool entityUpgrade, Action pre = null, Action done = null, Action onClose = null)
        {
            // The data travels through the static CollectPanel.Context, and LoadAsync receives
            // null.
            CollectPanel.Context = new CollectPanelContext(upgrade, entityUpgrade, onClose);
            collect.LoadAsync(null, pre, done);
        }

        //--- Chest

        public static void LoadChestSelect(UnityEngine.Texture background, bool fromStage = false, Action pre = null, Action done = null, Action onScreenClose = null)
        {
            // Unlike Collect, this context is passed directly to LoadAsync and is not stored on
            // the panel type.
            ChestSelectPanel.ChestSelectContext context = new ChestSelectPanel.ChestSelectContext(background, fromStage, onScreenClose);
            chestSelect.LoadAsync(context, pre, done);
        }

        //--- Static Rewards

        public static void LoadStaticRewards(UnityEngine.Texture background, bool fromStage = false, Action pre = null, Action done = null, Action onScreenClose = null)
        {
            StaticRewardPanel.StaticRewardPanelContext context = new StaticRewardPanel.StaticRewardPanelContext(background, fromStage, onScreenClose);
            staticRewards.LoadAsync(context, pre, done);
        }

        //--- Single Chest Open

        public static void LoadSingleChestOpen(bool isGoldChest, UnityEngine.RenderTexture background, Action pre = null, Action done = null)
        {
            // The background and chest flag travel through SingleChestOpen.Context, and LoadAsync
            // receives null.
            SingleChestOpen.Context = new SingleChestOpenContext(background, isGoldChest);
            singleChestOpen.LoadAsync(null, pre, done);
        }

        //--- Daily Event

        public static void LoadDailyEvent(Action pre = null, Action done = null)
        {
            eventDaily.LoadAsync(null, pre, done);
        }

        //--- Barracks

        public static void LoadEntityUpgrade(bool army, UnityEngine.Camera camera, LocationType location, UpgradeType type, bool showAll = false, UpgradeRule rule = null, bool scrollInsta = false, Action<UpgradeEntry> scrollDone = null, Action pre = null, Action done = null)
        {
            // Both filters stay null unless showAll is false and ArmyService reports a current
            // army rule.
            string[] bannedCategories = null;
            string[] onlyCategories = null;

            ArmyRule currentArmyRule = ArmyService.FindCurrentArmyRule;
            if (!showAll && currentArmyRule != null)
            {
                bannedCategories = currentArmyRule.BannedCategories;
                onlyCategories = currentArmyRule.KeepCategories;
            }

            // onlyCategories, taken from KeepCategories, comes before bannedCategories in the
            // constructor's argument order. Swapping them would invert the filtering.
            var context = new Brimedor.Village.EntityUpgradePanel.EntityUpgradePanelContext(army, Blur(camera, "UI"), location, type, showAll, rule, scrollInsta, scrollDone, onlyCategories, bannedCategories);

            entityUpgrade.LoadAsync(context, pre, done);
        }

        /// <summary>
        /// Uses the same category-filter logic as LoadEntityUpgrade, but fixes the army flag to
        /// false and the upgrade type to Unit.
        /// </summary>
        public static void LoadBarracks(UnityEngine.Camera camera, LocationType location, bool showAll = false, UpgradeRule rule = null, bool scrollInsta = false, Action<BarracksUnitEntry> scrollDone = null, Action pre = null, Action done = null)
        {
            string[] bannedCategories = null;
            string[] onlyCategories = null;

            ArmyRule currentArmyRule = ArmyService.FindCurrentArmyRule;
            if (!showAll && currentArmyRule != null)
            {
                bannedCategories = currentArmyRule.BannedCategories;
                onlyCategories = currentArmyRule.KeepCategories;
            }

            var context = new BarracksPanel.BarracksPanelContext(false, Blur(camera, "UI"), location, UpgradeType.Unit, showAll, rule, scrollInsta, scrollDone, onlyCategories, bannedCategories);

            barracks.LoadAsync(context, pre, done);

        }

        //--- Barracks Upgrade

        public static void LoadBarracksUpgrade(UnityEngine.Texture background, UpgradeRule upgradeRule, Action pre = null, Action done = null)
        {
            // The level is fixed at 0. The as-cast leaves texture null when the background is a
            // Texture but not a RenderTexture.
            UpgradeEntity context = new UpgradeEntity(upgradeRule, 0)
            {
                texture = background as UnityEngine.RenderTexture
            };
            barracksUpgrade.LoadAsync(context, pre, done);
        }

        //--- Potion Pouch

        public static void LoadPotionPouch(UnityEngine.Camera camera, UpgradeRule upgradeRule, Action pre = null, Action done = null)
        {
            // Blur is called with a null mask here, whereas most popups use "UI".
            PotionPouchPanel.PotionPouchContext context = new PotionPouchPanel.PotionPouchContext()
            {
                rule = upgradeRule,
                texture = Blur(camera, null),
            };
            potionPouch.LoadAsync(context, pre, done);
        }

        //--- Achievements

        public static void LoadAchievements(UnityEngine.Camera camera, string mask = "UI", Action pre = null, Action done = null)
        {
            achievement.LoadAsync(Blur(camera, mask), pre, done);
        }

        //----- Private

        static void LoadUpgradeEntityPanel(UnityEngine.RenderTexture backgroundTexture, GameScene scene, UpgradeRule upgradeRule, int level, Action pre = null, Action done = null)
        {
            // Bundles the rule, level and background into one UpgradeEntity, which becomes the
            // scene context for Upgrade, Unlock and Info.
            UpgradeEntity context = new UpgradeEntity(upgradeRule, level)
            {
                texture = backgroundTexture,
            };
            scene.LoadAsync(context, pre, done);
        }

        //--- Game

        public static void LoadPause(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            // The pause screen captures with an empty mask.
            pause.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        //---- Victory

        public static void LoadVictoryPanel(UnityEngine.Camera camera, int stars, int trollsLost, Action pre = null, Action done = null)
        {
            // The stars, trolls lost and background all travel through LevelVictoryPanel.Context,
            // and LoadAsync receives null.
            LevelVictoryPanel.Context = new LevelVictoryPanel.VictoryContext()
            {
                Stars = stars,
                TrollsLost = trollsLost,
                texture = Blur(camera, "UI")
            };

            levelVictory.LoadAsync(null, pre, done);
        }

        //--- Defeat

        public static void LoadDefeatPanel(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            levelDefeat.LoadAsync(Blur(camera, "UI"), pre, done);
        }

        #region Misc

        //--- Banner

        public static void LoadBannerPopup(string context, float showingTime = -1f, Action pre = null, Action done = null, params object[] parameters)
        {
            // While a banner is already open, the request is dropped entirely. It is not queued,
            // and neither pre nor done is invoked.
            if (BannerPopup.IsOpened)
                return;

            // The context string is stored inside BannerContext and is also passed to LoadAsync as
            // the scene context.
            BannerPopup.Context = new BannerPopup.BannerContext(context, showingTime, parameters);
            bannerPopup.LoadAsync(context, pre, done);
        }

        //--- Small Loading Popup

        public static void LoadLoadingPopup(string context, Action successAction, Action failureAction, Action timeoutAction = null, Action pre = null, Action done = null, float minLoadTime = 2f, float maxLoadTime = 10, params object[] parameters)
        {
            // Same single-instance guard as the banner: a second request while one is open is
            // ignored, and its callbacks are never called.
            if (LoadingPopupPanel.IsOpened)
                return;

            // The minimum and maximum load times, 2 and 10 by default, are stored in
            // LoadingContext along with the success, failure and timeout actions.
            LoadingPopupPanel.Context = new LoadingPopupPanel.LoadingContext(successAction, failureAction, timeoutAction, context, minLoadTime, maxLoadTime, parameters);
            loadingPopup.LoadAsync(context, pre, done);
        }

        //--- Dialog

        public static void LoadDialogPopup(DialogPopup.DialogPopupContext context, Action pre = null, Action done = null)
        {
            // The dialog context is both stored statically and passed to LoadAsync. The System
            // Popup, Last Resort and XP Reward loaders below follow the same pattern.
            DialogPopup.Context = context;
            dialogPopup.LoadAsync(context, pre, done);
        }

        //--- Connection Screen

        public static void LoadConnection(Action pre = null, Action done = null)
        {
            connection.LoadAsync(null, pre, done);
        }

        //--- System Popup

        public static void LoadSystemPopup(SystemPopup.SystemPopupContext context, Action pre = null, Action done = null)
        {
            SystemPopup.Context = context;
            systemPopup.LoadAsync(context, pre, done);
        }

        //--- Last Resort

        public static void LoadLastResort(LastResort.LastResortContext context, Action pre = null, Action done = null)
        {
            LastResort.Context = context;
            lastResort.LoadAsync(context, pre, done);
        }

        //--- XP Reward

        public static void LoadXPReward(XPReward.XPRewardContext context, Action pre = null, Action done = null)
        {
            XPReward.Context = context;
            xpReward.LoadAsync(context, pre, done);
        }

        //--- Gem shop

        /// <summary>
        /// Gem shop without given background.
        /// </summary>
        public static void LoadGemShop(UnityEngine.Camera camera, int minimumValue = 0, Action pre = null, Action done = null, string ignoreLayer = "UI")
        {
            // The minimum value goes into the static GemShopPanel.Context. The blurred capture,
            // masked with ignoreLayer, becomes the LoadAsync context.
            GemShopPanel.Context = new GemShopContext()
            {
                MinimumValue = minimumValue,
            };
            gemShop.LoadAsync(Blur(camera, ignoreLayer), pre, done);
        }

        /// <summary>
        /// Gem shop with given background.
        /// </summary>
        public static void LoadGemShop(UnityEngine.Texture texture, int minimumValue = 0, Action pre = null, Action done = null)
        {
            // Same as the overload above, except the caller's texture is used instead of a new
            // capture.
            GemShopPanel.Context = new GemShopContext()
            {
                MinimumValue = minimumValue,
            };
            gemShop.LoadAsync(texture, pre, done);
        }

        //--- Chests

        public static void LoadChestShop(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            chestShop.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        //--- Challenges

        public static void LoadChallenges(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            challenge.LoadAsync(Blur(camera, "UI"), pre, done);
        }

        //--- League

        public static void LoadLeague(UnityEngine.Camera camera, RootScene rootScene, Action pre = null, Action done = null, bool checkPlayerName = true)
        {
            // The parameter shadows the field, so the class-name prefix is required here. The root
            // is recorded before any branch runs, so it is set even when the entrance or
            // change-name screen is shown instead of selection.
            SceneService.rootScene = rootScene;

            // The entrance screen opens when the player is not in a league or the current group
            // has finished. The name check below is never reached in that case.
            if (!League.InLeague || League.CurrentGroupFinished)
            {
                LoadLeagueEnterance(camera, pre, done);
            }
            else if (checkPlayerName && LoginServer.HasDefaultPlayerName && LoginServer.AccountRenameCount == 0)
            {
                // The rename screen is shown only when checkPlayerName is true, the player still
                // has the default name, and the account has never been renamed. On completion it
                // opens league selection with a new capture from the same camera. The same pre and
                // done are handed to both loads.
                LoadChangeName(camera, pre, done, completeScreenAction: () => { LoadLeagueSelection(camera, pre, done); });
            }
            else
            {
                LoadLeagueSelection(camera, pre, done);
            }
        }

        public static void LoadLeagueSelection(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            leagueSelection.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        public static void LoadLeagueAttemptShop(UnityEngine.Camera camera, Action pre = null, Action done = null, Action onComplete = null)
        {
            // The completion action and a background captured with an empty mask are packed into
            // one context, which is passed directly to LoadAsync.
            LeagueAttemptShopPanel.LeagueAttemptShopContext context = new LeagueAttemptShopPanel.LeagueAttemptShopContext(onComplete, Blur(camera, string.Empty));

            leagueAttemptShop.LoadAsync(context, pre, done);
        }

        public static void LoadLeagueEnterance(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            leagueEnterance.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        public static void LoadLeagueReward(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            leagueReward.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        //--- GOLD SHOP

        public static void LoadGoldShop(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            goldShop.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        //--- SUPPLY SHOP

        public static void LoadSupplyShop(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            supplyShop.LoadAsync(Blur(camera, string.Empty), pre, done);
        }

        //--- VILLAGE SHOP

        public static void LoadVillageShop(UnityEngine.Camera camera, Offer offer = null, Action pre = null, Action done = null, Action onScreenClose = null)
        {
            // The background, optional offer and close action travel through the static
            // VillageShopPanel.Context, and LoadAsync receives null.
            VillageShopPanel.Context = new VillageShopPanel.VillageShopContext(Blur(camera, "UI"), offer, onScreenClose);
            villageShop.LoadAsync(null, pre, done);
        }

        //--- Battle Preparation

        public static void LoadArmySelection(GeneratedLevel generated, Action pre = null, Action done = null)
        {
            // The stage's generated level is replaced only when one is given. With null, Stage
            // keeps whatever level it already holds.
            if (generated != null)
            {
                Stage.Instance.UpdateGeneratedLevel(generated);
            }
            armySelection.LoadAsync(null, pre, done);
        }

        //----

        public static void LoadGame(Action pre = null, Action done = null)
        {
            game.LoadAsync(null, pre, done);
        }

        //--- Chapter

        public static void LoadChapter(TrollsModel.Rules.CampaignChapterRule chapterRule, Action pre = null, Action done = null)
        {
            // The chapter rule itself is the scene context, and rootScene becomes Chapter as soon
            // as the load is requested.
            chapter.LoadAsync(chapterRule, pre, done);
            rootScene = SceneService.RootScene.Chapter;
        }

        //--- Worldmap

        public static void LoadWorldmap(Action pre = null, Action done = null)
        {
            worldmap.LoadAsync(null, pre, done);
            rootScene = SceneService.RootScene.Worldmap;
        }


        //--- Missing Currency

        public static void LoadMissingCurrency(UnityEngine.Camera camera, CurrencyValue currencyValue, Action success = null, Action pre = null, Action done = null)
        {
            // Blur uses its default empty mask here. The success action rides inside the context
            // for whichever screen is chosen below.
            var context = new Brimedor.Village.MissingCurrencyContext()
            {
                background = Blur(camera),
                CurrencyValue = currencyValue,
                Success = success
            };
            // Chooses between the harvest and offer screens. Harvest is chosen when the amount
            // that can be harvested plus the amount already held covers the required value. For
            // example, with 500 needed, 300 held and 250 harvestable, 550 >= 500, so the harvest
            // screen opens. With only 100 harvestable, 400 < 500, so the offer screen opens.
            int harvestAmount = Harvest.Instance.CanHarvest(currencyValue.Type);
            if (harvestAmount + Currencies.Get(currencyValue.Type) >= currencyValue.Value)
            {
                LoadHarvest(context, pre, done);
            }
            else
            {
                LoadOffer(context, pre, done);
            }
        }

        //--- Missing Currency Harvest

        static void LoadHarvest(Brimedor.Village.MissingCurrencyContext context, Action pre = null, Action done = null)
        {
            // Supply and Gems each have their own harvest scene. Every other currency falls
            // through to the gold harvest scene.
            switch (context.CurrencyValue.Type)
            {
                case Currency.Supply:
                    supplyHarvest.LoadAsync(context, pre, done);
                    break;

                case Currency.Gems:
                    gemHarvest.LoadAsync(context, pre, done);
                    break;

                // Every currency other than Supply and Gems uses the gold screens.
                default:
                    goldHarvest.LoadAsync(context, pre, done);
                    break;
            }
        }

        //--- Missing Currency Offer

        static void LoadOffer(Brimedor.Village.MissingCurrencyContext context, Action pre = null, Action done = null)
        {
            // Gems open the gem shop with the MissingCurrencyContext as the scene context.
            // GemShopPanel.Context is not set here, so it keeps whatever an earlier LoadGemShop
            // stored.
            switch (context.CurrencyValue.Type)
            {
                case Currency.Supply:
                    supplyOffer.LoadAsync(context, pre, done);
                    break;

                case Currency.Gems:
                    gemShop.LoadAsync(context, pre, done);
                    break;

                default:
                    // Mirrors LoadHarvest: any currency other than Supply and Gems uses the gold
                    // offer screen.
                    goldOffer.LoadAsync(context, pre, done);
                    break;
            }
        }

        //----------------------

        public static void LoadTutorial(Action pre = null, Action done = null)
        {
            tutorial.LoadAsync(null, pre, done);
        }

        //----------------------

        public static void LoadAccountSelection(List<DbPlayer> accounts, Action pre = null, Action done = null)
        {
            // The account list itself is the scene context, and no background is captured.
            accountSelection.LoadAsync(accounts, pre, done);
        }

        //----------------------

        public static void LoadDailyCurrency(Action pre = null, Action done = null)
        {
            dailyCurrency.LoadAsync(null, pre, done);
        }

        //----------------------

        public static void LoadAccountName(Action pre = null, Action done = null)
        {
            accountName.LoadAsync(null, pre, done);
        }

		//----------------------

		public static void LoadPush(UnityEngine.Camera camera, TrollsModel.Push.PushType type, TrollsModel.TutorialRules.TutorialRule rule, Action pre = null, Action done = null)
        {
            // The push type, tutorial rule and blurred background travel through
            // PushPanel.Context, and LoadAsync receives null.
            PushPanel.Context = new PushPanel.PushContext() {
				Tutorial = rule,
                Type = type,
                texture = Blur(camera, "UI")
            };
            push.LoadAsync(null, pre, done);
        }

        public static void LoadVideoAdGold(UnityEngine.Camera camera, Action pre = null, Action done = null)
        {
            // Opens the daily video ad scene with a background blurred using the "UI" mask.
            dailyVideoAd.LoadAsync(Blur(camera, "UI"), pre, done);
        }

        #endregion

        #endregion
    }
}
