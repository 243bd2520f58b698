// Stand-in for UnityEngine.Video.VideoPlayer: nothing is shown. Play plays a blank clip, which is
// playing for the rest of that frame and over on the next; Stop ends it at once.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        private int playedFrame = -1;

        public bool isPlaying { get { return playedFrame >= 0 && Time.frameCount <= playedFrame; } }

        public Texture texture { get; } = new RenderTexture { name = "Video" };

        public void Play() { playedFrame = Time.frameCount; }

        public void Stop() { playedFrame = -1; }
    }
}
