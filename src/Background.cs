/*
 * Drives a three-depth scrolling backdrop built from two tiles per depth. Start caches each tile's
 * SpriteRenderer and BackgroundController, then pushes a scroll speed per depth, plus a shared
 * wrap limit and shift distance, into all six controllers. The controllers then do the per-frame
 * moving and wrapping themselves. Back tiles get the slowest speed and front tiles the fastest, so
 * nearer layers move further each frame. setSclollSpeed and setRead use the references cached in
 * Start, so they must be called only after it has run.
 */
using UnityEngine;

public class Background : MonoBehaviour {

    [SerializeField]
    GameObject backgroundBack1 = default;

    [SerializeField]
    GameObject backgroundBack2 = default;

    [SerializeField]
    GameObject backgroundMiddle1 = default;

    [SerializeField]
    GameObject backgroundMiddle2 = default;

    [SerializeField]
    GameObject backgroundFront1 = default;

    [SerializeField]
    GameObject backgroundFront2 = default;

    BackgroundController backgroundBack1Controller;
    BackgroundController backgroundBack2Controller;
    BackgroundController backgroundMiddle1Controller;
    BackgroundController backgroundMiddle2Controller;
    BackgroundController backgroundFront1Controller;
    BackgroundController backgroundFront2Controller;

    /// <summary>
    /// Y below which a tile's controller wraps it; all six tiles share it, so each pair wraps at
    /// the same height.
    /// </summary>
    const float lowerLimit = -6.24f;

    /// <summary>
    /// Distance above its partner tile at which a wrapped tile is placed; with the partner at y =
    /// 0.1, the wrapped tile lands at 6.45.
    /// </summary>
    const float shiftUp = 6.35f;

    private SpriteRenderer backgroundBack1SR;
    private SpriteRenderer backgroundBack2SR;
    private SpriteRenderer backgroundMiddle1SR;
    private SpriteRenderer backgroundMiddle2SR;
    private SpriteRenderer backgroundFront1SR;
    private SpriteRenderer backgroundFront2SR;

    // Use this for initialization
    void Start () {
        // Each of the six objects needs both a SpriteRenderer and a BackgroundController; if one
        // is missing, the field is left without a component and later use of it fails.
        backgroundBack1SR = backgroundBack1.GetComponent<SpriteRenderer>();
        backgroundBack2SR = backgroundBack2.GetComponent<SpriteRenderer>();
        backgroundMiddle1SR = backgroundMiddle1.GetComponent<SpriteRenderer>();
        backgroundMiddle2SR = backgroundMiddle2.GetComponent<SpriteRenderer>();
        backgroundFront1SR = backgroundFront1.GetComponent<SpriteRenderer>();
        backgroundFront2SR = backgroundFront2.GetComponent<SpriteRenderer>();

        backgroundBack1Controller = backgroundBack1.GetComponent<BackgroundController>();
        backgroundBack2Controller = backgroundBack2.GetComponent<BackgroundController>();
        backgroundMiddle1Controller = backgroundMiddle1.GetComponent<BackgroundController>();
        backgroundMiddle2Controller = backgroundMiddle2.GetComponent<BackgroundController>();
        backgroundFront1Controller = backgroundFront1.GetComponent<BackgroundController>();
        backgroundFront2Controller = backgroundFront2.GetComponent<BackgroundController>();

        //スクロールスピード設定
        backgroundBack1Controller.scrollSpeed = 0.02f;
        backgroundBack2Controller.scrollSpeed = 0.02f;
        backgroundMiddle1Controller.scrollSpeed = 0.03f;
        backgroundMiddle2Controller.scrollSpeed = 0.03f;
        backgroundFront1Controller.scrollSpeed = 0.04f;
        backgroundFront2Controller.scrollSpeed = 0.04f;

        backgroundBack1Controller.lowerLimit = lowerLimit;
        backgroundBack2Controller.lowerLimit = lowerLimit;
        backgroundMiddle1Controller.lowerLimit = lowerLimit;
        backgroundMiddle2Controller.lowerLimit = lowerLimit;
        backgroundFront1Controller.lowerLimit = lowerLimit;
        backgroundFront2Controller.lowerLimit = lowerLimit;

        backgroundBack1Controller.shiftUp = shiftUp;
        backgroundBack2Controller.shiftUp = shiftUp;
        backgroundMiddle1Controller.shiftUp = shiftUp;
        backgroundMiddle2Controller.shiftUp = shiftUp;
        backgroundFront1Controller.shiftUp = shiftUp;
        backgroundFront2Controller.shiftUp = shiftUp;
    }

    /// <summary>
    /// Speeds are in units per frame and go to both tiles of a depth, so the pair keeps its
    /// spacing; passing (0.02, 0.03, 0.04) restores the values set in Start.
    /// </summary>
    public void setSclollSpeed(float back, float middle, float front)
    {
        backgroundBack1Controller.scrollSpeed = back;
        backgroundBack2Controller.scrollSpeed = back;
        backgroundMiddle1Controller.scrollSpeed = middle;
        backgroundMiddle2Controller.scrollSpeed = middle;
        backgroundFront1Controller.scrollSpeed = front;
        backgroundFront2Controller.scrollSpeed = front;
    }

    public void setRead()
    {
        // Replaces each tile's tint with opaque pure red (RGB 1, 0, 0); nothing here restores the
        // previous color.
        backgroundBack1SR.color = new Color(255f / 255f, 0f / 255f, 00f / 255f, 255f / 255f);
        backgroundBack2SR.color = new Color(255f / 255f, 0f / 255f, 00f / 255f, 255f / 255f);
        backgroundMiddle1SR.color = new Color(255f / 255f, 0f / 255f, 00f / 255f, 255f / 255f);
        backgroundMiddle2SR.color = new Color(255f / 255f, 0f / 255f, 00f / 255f, 255f / 255f);
        backgroundFront1SR.color = new Color(255f / 255f, 0f / 255f, 00f / 255f, 255f / 255f);
        backgroundFront2SR.color = new Color(255f / 255f, 0f / 255f, 00f / 255f, 255f / 255f);
    }
}
