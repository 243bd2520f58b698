/*
 * Named star-rating settings: a StageResultType choosing between trolls lost and mojo spent, plus
 * an integer array of maximums for each of the two measures.
 */
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class StarCalculationRule : INamedRule
    {
        public enum StageResultType
        {
            TrollsLost, 
            MojoSpent
        }
        
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public StageResultType Type;
        
        [ProtoMember(3)]
        public int[] MaxTrollsLost;

        [ProtoMember(4)]
        public int[] MaxMojoSpent;
    }
}
