/*
 * Named, protobuf-serialized settings for procedural power curves: integer lengths for build-up,
 * pre-wave and interstitial parts, a wave count, break values, a wave power increase and several
 * SegmentedCurve fields.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class ProceduralPowerCurveRule : INamedRule
    {
        [ProtoMember(1)]
        public string Name { get; set; }
        
        [ProtoMember(2)]
        public int BuildUpLength;
        
        [ProtoMember(3)]
        public int PreWaveLength;

        [ProtoMember(5)]
        public int InterstitialLength;

        [ProtoMember(6)]
        public float WavePowerIncrease;

        /// <summary>
        /// Each curve is a SegmentedCurve, so a consumer samples it with Interpolate, which returns
        /// 0 when the curve has no keypoints.
        /// </summary>
        [ProtoMember(7)]
        public SegmentedCurve BlockDurationCurve;

        [ProtoMember(8)]
        public SegmentedCurve BasePowerCurve;

        [ProtoMember(9)]
        public SegmentedCurve BasePowerGrowthCurve;

        [ProtoMember(10)]
        public SegmentedCurve BudgetGrowthCurve;
        
        [ProtoMember(11)]
        public int WaveCount;

        [ProtoMember(12)]
        public float NormalBreak;

        [ProtoMember(13)]
        public float PreWaveBreak;

        [ProtoMember(14)]
        public float WaveBreak;

        [ProtoMember(15)]
        public float WaveEndBreak;

        [ProtoMember(16)]
        public SegmentedCurve SpecialEnemyPercentCurve;
        
        [ProtoMember(17)]
        public SegmentedCurve WaveLengthCurve;
    }
}
