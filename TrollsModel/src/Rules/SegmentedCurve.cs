/*
 * Piecewise-linear curve over keypoints read as sorted by ascending Key. Interpolate returns a
 * constant for zero or one keypoint, extends the first or last segment beyond the ends unless the
 * matching Cap flag holds the end value, and otherwise lerps between the two keypoints around x.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
    [ProtoContract(SkipConstructor = true)]
    public class SegmentedCurve
    {
        [ProtoMember(1)]
        public List<Keypoint> Keypoints;

        [ProtoMember(2)]
        public bool CapBeginning;
        [ProtoMember(3)]
        public bool CapEnd;

        public float Interpolate(float x)
        {
            if (Keypoints == null || Keypoints.Count == 0)
                return 0;

            if (Keypoints.Count == 1)
                return Keypoints[0].Value;
            
            // With keypoints (0,0) and (10,100), x = -2 gives -20 uncapped or 0 with CapBeginning;
            // a zero-width end segment returns the end value instead of dividing.
            if( x < Keypoints[0].Key )
            {
                var kp1 = Keypoints[0];

                if (CapBeginning)
                    return kp1.Value;
            
                var kp2 = Keypoints[1];
            
                float xDelta = kp2.Key - kp1.Key;
                float yDelta = kp2.Value - kp1.Value;
            
                if (xDelta == 0)
                    return kp1.Value;

                return kp1.Value + (x - kp1.Key) * (yDelta / xDelta);
            }

            // Same example at x = 15 gives 150 uncapped or 100 with CapEnd.
            if (x > Keypoints[Keypoints.Count - 1].Key)
            {
                var kp1 = Keypoints[Keypoints.Count - 1];

                if (CapEnd)
                    return kp1.Value;

                var kp0 = Keypoints[Keypoints.Count - 2];

                float xDelta = kp1.Key - kp0.Key;
                float yDelta = kp1.Value - kp0.Value;
                
                if (xDelta == 0)
                    return kp1.Value;
                
                return kp1.Value + (x - kp1.Key) * (yDelta / xDelta);
            }

            // find and lerp against the correct keypoints
            for (int i = 0; i < Keypoints.Count; i++)
            {
                var kp = Keypoints[i];

                if (kp.Key == x)
                {
                    return kp.Value;
                }

                // x = 5 lands here at i = 1 and gives 50; i is never 0 here because an x below the
                // first key already returned.
                if (x < kp.Key)
                {
                    var p = Keypoints[i - 1];

                    float xDelta = kp.Key - p.Key;
                    float yDelta = kp.Value - p.Value;
                    
                    if (xDelta == 0)
                        return kp.Value;
            
                    return p.Value + (x - p.Key) * (yDelta / xDelta);
                }
            }

            // Reached only for a NaN x, since every comparison above is then false; any other x
            // returns by the last keypoint at the latest.
            throw new InvalidOperationException("Code should never get here");
        }
    }
}
