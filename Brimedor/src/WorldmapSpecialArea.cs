/*
 * A world-map area of one of four kinds chosen in the inspector. IsAvailable treats the village as
 * always open and the other kinds as open only when their Content object is active in the
 * hierarchy. OnClick either loads the matching scene or shows a banner explaining why the area is
 * closed, and OnLocalize rewrites the name label, plus the league's required warchief level when
 * OffContentDesc is set.
 */
using System;
using UnityEngine;
using Polyglot;
using Brimedor;
using TrollsModel.Rules;
using TrollsModel;

public class WorldmapSpecialArea:WorldmapArea {
    public enum SpecialAreaType {
        Village,
        League,
        Boss,
        Challenges,
    }

    public SpecialAreaType AreaType;
    public LocalizedText OffContentDesc;

    public override void OnLocalize() {
        SetTextValues();
    }

    protected void OnEnable() {
        switch (AreaType) {
            case SpecialAreaType.Village:
                break;
            case SpecialAreaType.League:
                break;
            case SpecialAreaType.Challenges:
                break;
            case SpecialAreaType.Boss:
                break;
        }
    }

    public override bool IsAvailable() {
        bool result = false;
        switch (AreaType) {
            case SpecialAreaType.Village:
                result = true;
                break;
            case SpecialAreaType.League:
                // activeInHierarchy also counts parents, so an inactive parent of Content makes
                // the area unavailable.
                result = Content.activeInHierarchy;
                break;
            case SpecialAreaType.Challenges:
                result = Content.activeInHierarchy;
                break;
            case SpecialAreaType.Boss:
                result = Content.activeInHierarchy;
                break;
        }
        return result;
    }

    public void OnClick() {
        base.OnClick();
        if (IsAvailable()) {
            switch (AreaType) {
                case SpecialAreaType.Village:
                    // Village and Challenges are loaded through a callback handed to
                    // LoadSceneFadeToBlack, while League loads directly with the world-map camera
                    // and Worldmap as the root scene.
                    SceneService.LoadSceneFadeToBlack(() => SceneService.LoadVillage());
                    break;
                case SpecialAreaType.League:
                    SceneService.LoadLeague(Singleton<WorldMapPanel>.Instance.worldMapCam, SceneService.RootScene.Worldmap);
                    break;
                case SpecialAreaType.Challenges:
                    SceneService.LoadSceneFadeToBlack(() => SceneService.LoadChallenges(Singleton<WorldMapPanel>.Instance.worldMapCam));
                    break;
                case SpecialAreaType.Boss:
                    break;
            }
        } else {
            switch (AreaType) {
                case SpecialAreaType.Village:
                    SceneService.LoadSceneFadeToBlack(() => SceneService.LoadVillage());
                    break;
                case SpecialAreaType.League:
                    // The required warchief level comes from the HasWarchiefLevel unlock
                    // condition and fills the first placeholder of the localized banner text.
                    int requiredWarchiefLevel = Rules.Settings.League.LeagueUnlockConditions.Find(x => x.Type == GameProgressConditionType.HasWarchiefLevel).WarchiefLevel;
                    SceneService.LoadBannerPopup(string.Format(Localization.Get("LEAGUE_CLOSED_BANNERPOPUP"), requiredWarchiefLevel));
                    break;
                case SpecialAreaType.Challenges:
                    // These two banners are fixed English strings, not localization keys, so they
                    // do not follow the language setting.
                    SceneService.LoadBannerPopup("Challenges are not open for some reason...");
                    break;
                case SpecialAreaType.Boss:
                    SceneService.LoadBannerPopup("Coming Soon");
                    break;
            }
        }
    }

    public void SetTextValues() {
        // Without a name label the method logs and returns before touching OffContentDesc as well.
        if (nameDisplay == null) {
            Log.Error("WorldmapArea", "NameDisplay is null");
            return;
        }
        // "NULL" remains only if AreaType holds a value outside the four cases.
        string nameText = "NULL";
            switch (AreaType) {
                case SpecialAreaType.Village:
                    nameText = Polyglot.Localization.Get("VILLAGE");
                    break;
                case SpecialAreaType.League:
                    nameText = Polyglot.Localization.Get("LEAGUE_TITLE");
                    if (OffContentDesc != null) {
                        // Same lookup as the closed-league banner: the level of the first
                        // HasWarchiefLevel unlock condition becomes the description's parameter,
                        // so the settings must contain such a condition.
                        int requiredWarchiefLevel = Rules.Settings.League.LeagueUnlockConditions.Find(x => x.Type == GameProgressConditionType.HasWarchiefLevel).WarchiefLevel;
                        OffContentDesc.SetParameter(requiredWarchiefLevel);
                    }
                    break;
                case SpecialAreaType.Challenges:
                    nameText = Polyglot.Localization.Get("CHALLENGES_TITLE");
                    break;
                case SpecialAreaType.Boss:
                    // Fixed English text, unlike the other names, so it stays the same in every
                    // language.
                    nameText = "Boss Raid";
                    break;
            }
        nameDisplay.text = nameText;
    }
}
