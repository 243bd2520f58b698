/*
 * Animates a sprite-sheet material by shifting its main texture offset through a TileX by TileY
 * grid at FrameRate frames per second, from a pausable coroutine. Playback loops, ping-pongs, or
 * ends after FrameCount frames. When it ends, the offset is reset, the renderer is shown or hidden
 * according to HideOnStop, and the root object can be destroyed. Stop only clears the flag, so the
 * coroutine leaves its loop on the next frame.
 */
using UnityEngine;

public class TiledTextureAnimator : PausableCoroutineBehaviour {
    public float FrameRate = 10f;
    public bool Loop = true;
    public bool PlayOnAwake = true;
    public int TileX;
    public int TileY;
    public int FrameCount;
    public bool PingPong;

    public bool ManageRenderer = true;
    public bool HideOnStop;

    public bool PlayOnEnable;

    public bool AutoDestroy;

    private bool playing;

    [SerializeField]
    private Renderer _renderer;
    private Material _material;

    private void OnEnable() {
        if (PlayOnEnable) {
            Play();
        }
    }

    private void Start () {
        Init();

        if (ManageRenderer && !PlayOnEnable) {
            _renderer.enabled = !HideOnStop;
        }

        if (PlayOnAwake) {
            Play();
        }
    }

    private void Init() {
        if (_renderer == null) {
            _renderer = GetComponent<Renderer>();
        }
        if (_material == null) {
            // Renderer.material gives this object its own material copy, which OnDestroy releases.
            _material = _renderer.material;
        }
    }

    private void OnDestroy() {
        PoolService.Destroy(_material);
    }

    public void Play () {
        // Once Animate has set playing, further Play calls do not start a second coroutine on the
        // same material.
        if (!playing) {
            StartPausableCoroutine(Animate());
        }
    }

    public void Stop() {
        playing = false;
    }

    System.Collections.IEnumerator Animate() {

        Init();

        playing = true;

        if (ManageRenderer) {
            _renderer.enabled = true;
        }

        var time = 0f;
        var sign = 1f;
        while (playing) {
            // In ping-pong mode, reaching the end reverses direction from the last frame: with 8
            // frames at 10 fps, time turns at 0.8 seconds and goes back to 0.7.
            if (PingPong && time >= (FrameCount / FrameRate)) {
                time = (FrameCount - 1) / FrameRate;
                sign = -1f;
            }
            // With Loop set, a ping-pong return to zero restarts forward from frame 1 instead of
            // showing frame 0 twice.
            if (PingPong && Loop && time <= 0f) {
                time = 1f / FrameRate;
                sign = 1f;
            }
            // Truncating time times FrameRate gives the frame: 0.25 seconds at 10 fps is frame 2.
            var index = (int)(time * FrameRate);
            if (!Loop && (index >= FrameCount || index < 0)) {
                break;
            }

            index = index % FrameCount;

            var size = new Vector2(1f / TileX, 1f / TileY);
            var uIndex = index % TileX;
            // Frames run left to right along rows, top row first, because texture v grows upward:
            // frame 5 in a 4 by 2 grid is column 1 of the bottom row, offset (0.25, 0).
            var vIndex = TileY - 1 - index / TileX;
            var offset = new Vector2(uIndex * size.x, vIndex * size.y);

            if (_material != null) {
                _material.mainTextureOffset = offset;
            }

            time += sign * Time.deltaTime;

            yield return null;
        }

        // Reached after a break or after Stop, and puts the renderer and offset back to their
        // resting state.
        playing = false;

        if (ManageRenderer) {
            _renderer.enabled = !HideOnStop;
        }

        if (_material != null) {
            _material.mainTextureOffset = Vector2.zero;
        }

        if (AutoDestroy) {
            PoolService.Destroy(Transform.root.gameObject);
        }
    }
}
