/*
 * Info popup with two serialized LocalizedText references, star3 and star2, and a Setup method
 * that takes a StarCalculationRule.
 */
using Brimedor;
using Polyglot;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.Serialization;

public class StarInfoPopup : InfoPopup
{
    [SerializeField]
    LocalizedText star3;

    [SerializeField]
    LocalizedText star2;

    public void Setup(StarCalculationRule starCalculation)
    {
        
    }
}
