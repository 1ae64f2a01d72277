using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

namespace Velsazo {

  /// Touch Input manager. Can handle swipes and taps. Gestures should be read instantly on the same frame.
  /// If you need gestures to persist after thats up to you to manage.
  /// If Android simulator sends top-left as 0,0 thats probably due to Camera "TargetDisplay" set to 0.
  ///^All Gestures are deleted and invalid at the end of frame^
  public sealed class VoInput : SingletonManager<VoInput> {

    // Max amount of concurrent inputs
    public const int MaxTouches = 16;

    public const float TapTime = 0.5f;
    public const float TapDist = 0.04f; // within 4% of screen 

    public const float DoubleTapTime = 0.35f; // Two tap gestures within this timespan 
    public const float DoubleTapDist = 0.08f; // Allowed distance between tap locations

    public const float HoldTime = 0.2f;
    public const float HoldDist = 0.02f;

    public int lastTapCount { get; set; }
    public float lastTapTime { get; set; }
    public Vector2 lastTapPos { get; set; }
    public int numFakeTouches { get; set; }

    public const int InvalidTouchId = int.MinValue;

    // Store essential info about a single slide/swipe.
    // Sanely update it. Store it full-motion until queried, then return
    // time-tampered that frame.

    private Gesture[] gestures;
    private Flick[] flicks;
    private Slide[] slides;
    private Hold[] holds;
    private Tap[] taps;

    private Gesture mouseGesture = null;

    private bool useMouseInput => !Application.isMobilePlatform || Application.isEditor;

    /// Returns all active slides.
    /// Slide data is cleared at the end of the frame so you can't access them then.
    public Slide[] GetSlides() {
      return slides.Where(s => s.valid && !s.isMouse).ToArray();
    }
    public Slide GetSlide() {
      return slides.FirstOrDefault(s => s.valid && !s.isMouse);
    }
    public Slide GetSlide(int touchID) {
      return slides.FirstOrDefault(s => s.valid && s.touchID == touchID);
    }
    public Slide GetMouse() {
      return slides.SingleOrDefault(s => s.valid && s.isMouse);
    }
    public Slide GetSlideOrMouse() {
      return slides.FirstOrDefault(s => s.valid);
    }

    public Flick[] GetFlicks() {
      return flicks.Where(f => f.valid).ToArray();
    }
    public Flick GetFlick() {
      return flicks.FirstOrDefault(f => f.valid);
    }
    public Hold[] GetHolds() {
      return holds.Where(h => h.valid).ToArray();
    }
    public Hold GetHold() {
      return holds.FirstOrDefault(h => h.valid);
    }

    public Tap[] GetTaps() {
      return taps.Where(t => t.valid).ToArray();
    }
    public Tap GetTap() {
      return taps.FirstOrDefault(t => t.valid);
    }

    // Setup inputs
    public void OnEnable() {
      flicks = new Flick[MaxTouches];
      slides = new Slide[MaxTouches];
      holds = new Hold[MaxTouches];
      taps = new Tap[MaxTouches];
      gestures = new Gesture[MaxTouches];
      for (int i = 0; i < MaxTouches; i++) {
        flicks[i] = new Flick();
        slides[i] = new Slide();
        holds[i] = new Hold();
        taps[i] = new Tap();
        gestures[i] = new Gesture();
      }
      Clear();
    }

    private void Clear() {
      for (int i = 0; i < MaxTouches; i++) {
        flicks[i].active = false;
        flicks[i].consumed = false;
        slides[i].active = false;
        slides[i].consumed = false;
        holds[i].active = false;
        holds[i].consumed = false;
        taps[i].active = false;
        taps[i].consumed = false;
      }
    }

    void Update() {
      Clear();

      for (int i = 0; i < MaxTouches; i++) {
        var g = gestures[i];
        if (!g.active) continue;
        if (g.touchID >= 0 && !TouchExists(g.touchID)) {
          g.Tick(g.saveCurPos, true);
          g.End(true);
        }
      }

      // Handle touches
      /// Take every active finger and catch it up with its on-screen event
      /// So that all slides etc can be read this frame.
      for (int i = 0; i < Input.touchCount; i++) {
        var touch = Input.GetTouch(i);
        int gestureIndex = GetGestureIndex(touch.fingerId);

        if (touch.phase == TouchPhase.Canceled ||
            touch.phase == TouchPhase.Ended) {
          // Touch ending, make sure its tracked
          if (gestureIndex == -1) continue;
          gestures[gestureIndex].Tick(touch.position, true);
          gestures[gestureIndex].End(true);
          continue;
        }

        if (gestureIndex == -1) {
          // New touch?
          // Dont bother if its hitting UGUI.
          if (IsOverlappingCanvas(touch.position)) continue;

          for (int k = 0; k < MaxTouches; k++) {
            if (gestures[k].active) continue;
            gestures[k].NewTouch(touch);
            gestureIndex = k;
            break;
          }
          Assert.IsTrue(gestureIndex != -1, "Ran out of touches!");
          if (gestureIndex == -1) continue;
        }
        else if (touch.phase == TouchPhase.Began) {
          // Potentially reuse touch
          // Hmm, to handle iOS taps on same frame make sure we have
          // both a new, and the finger last frame, so two gestures are created
          gestures[gestureIndex].NewTouch(touch);
        }

        gestures[gestureIndex].active = true;
        gestures[gestureIndex].Tick(touch.position, false);
      }

      if (useMouseInput) {
        var inScreen = IsOnScreen(Input.mousePosition) &&
          !VoCanvas.RaycastScreenPos(Input.mousePosition);

        // Cancel mouse controlled gesture when outside screen
        if (mouseGesture == null && inScreen) {
          for (int k = 0; k < MaxTouches; k++) {
            if (gestures[k].active) continue;
            gestures[k].FakeNewTouch();
            gestures[k].isMouse = true;
            mouseGesture = gestures[k];
            break;
          }
        }
        else if (mouseGesture != null && !inScreen) {
          mouseGesture.mouseControlled = false;
          mouseGesture.isMouse = false;
          mouseGesture.End(false);
          mouseGesture.active = false;
          mouseGesture = null;
        }

        if (Input.GetMouseButtonDown(0)) {


          if (!inScreen) return;

          // Create new if btn down
          for (int k = 0; k < MaxTouches; k++) {
            if (gestures[k].active) continue;
            gestures[k].FakeNewTouch();
            break;
          }
        }

        // Update all, end all but mouseControlled mouse gesture
        for (int i = 0; i < MaxTouches; i++) {
          if (!gestures[i].active) continue;
          var endMouseGesture = Input.GetMouseButtonUp(0) && gestures[i] != mouseGesture;
          if (gestures[i].mouseControlled)
            gestures[i].Tick(Input.mousePosition, endMouseGesture);
        }

        // if btn up end mouseControlled
        if (Input.GetMouseButtonUp(0)) {
          for (int i = 0; i < MaxTouches; i++) {
            if (!gestures[i].mouseControlled || gestures[i] == mouseGesture) continue;
            gestures[i].mouseControlled = false;
            if (!gestures[i].mouseKeepAround)
              gestures[i].End(true);
            break;
          }
        }


        // Editor only: keep or release a fake extra press with the arrow keys
        if (Application.isEditor) {
          if (Input.GetKeyDown(KeyCode.DownArrow)) {

            for (int i = 0; i < MaxTouches; i++) {
              if (!gestures[i].active || !gestures[i].mouseControlled ||
                  gestures[i] == mouseGesture) continue;
              gestures[i].mouseKeepAround = true;
              break;
            }
          }
          if (Input.GetKeyDown(KeyCode.UpArrow)) {

            for (int i = 0; i < MaxTouches; i++) {
              if (!gestures[i].active || gestures[i].mouseControlled ||
                  gestures[i] == mouseGesture) continue;
              gestures[i].mouseKeepAround = false;
              gestures[i].End(true);
              break;
            }
          }
        }


      }
    }

    /// Convert world pos to screen pos
    public static Vector3 ScreenPos(Vector3 pos, Camera cam = null) {
      if (cam == null) cam = Camera.main;
      return cam.WorldToScreenPoint(pos);
    }

    /// Convert screen pos to world pos
    public static Vector3 WorldPos(Vector3 pos, Camera cam = null) {
      if (cam == null) cam = Camera.main;
      return cam.ScreenToWorldPoint(pos + Vector3.forward);
    }

    /// Scale from screenscale to worldscale
    public static Vector3 WorldScale(Vector3 pos, Camera cam = null) {
      if (cam == null) cam = Camera.main;
      return WorldPos(pos, cam) - cam.ScreenToWorldPoint(Vector3.forward);
    }

    /// eg camera transform forward
    public static Vector3 WorldPos(Vector3 pos, Vector3 planeNormal, Vector3 planeOrigin, Camera cam = null) {
      if (cam == null) cam = Camera.main;
      var ray = cam.ScreenPointToRay(pos);
      var plane = new Plane(planeNormal, planeOrigin);
      float enter;
      plane.Raycast(ray, out enter);
      return ray.GetPoint(enter);
    }

    public static bool IsOverlappingCanvas(Vector3 pos) {
      return VoCanvas.RaycastScreenPos(pos);
    }

    public static bool IsOnScreen(Vector3 pos) {
      if (pos.x < 0f || pos.y < 0f) return false;
      if (pos.x > Screen.width || pos.y > Screen.height) return false;
      return true;
    }

    /// Creates a new slide, ready to be consumed like the other slides
    public Slide NewSlide() {
      return AddTouch(slides) as Slide;
    }

    public Flick NewFlick() {
      return AddTouch(flicks) as Flick;
    }

    public Hold NewHold() {
      return AddTouch(holds) as Hold;
    }

    public Tap NewTap() {
      return AddTouch(taps) as Tap;
    }

    private BaseInput AddTouch(BaseInput[] array) {
      for (int i = 0; i < MaxTouches; i++) {
        if (!array[i].active) {
          array[i].active = true;
          return array[i];
        }
      }
      Assert.IsTrue(false, "");
      return null;
    }

    private int GetGestureIndex(int touchID) {
      for (int i = 0; i < MaxTouches; i++) {
        if (gestures[i].active && gestures[i].touchID == touchID) {
          return i;
        }
      }

      return -1;
    }

    public bool TouchExists(int fingerId) {
      for (int i = 0; i < Input.touchCount; i++) {
        if (Input.GetTouch(i).fingerId == fingerId) {
          return true;
        }
      }

      return false;
    }

    public Touch GetTouch(int fingerId) {
      for (int i = 0; i < Input.touchCount; i++) {
        Touch touch = Input.GetTouch(i);

        if (touch.fingerId == fingerId) {
          return touch;
        }
      }
      Assert.IsTrue(false, "Touch doesn't exist!");
      return new Touch();
    }

    public bool ValidPos(Vector2 pos) {
      if (pos.sqrMagnitude == 0f) return false;
      if (pos[0] <= 0 || pos[0] >= Screen.width) return false;
      if (pos[1] <= 0 || pos[1] >= Screen.height) return false;
      return true;
    }

    public void Consume(BaseInput input) {
      input.consumed = true;
      Consume(input.touchID);
    }

    public void Consume(int touchID) {
      for (int i = 0; i < MaxTouches; i++) {
        if (gestures[i].touchID == touchID) gestures[i].consumed = true;
        if (taps[i].touchID == touchID) taps[i].consumed = true;
        if (flicks[i].touchID == touchID) flicks[i].consumed = true;
        if (slides[i].touchID == touchID) slides[i].consumed = true;
        if (holds[i].touchID == touchID) holds[i].consumed = true;
      }
    }

    public void ConsumeAll() {
      foreach (var s in slides) Consume(s);
    }

#if UNITY_EDITOR
    public void OnDrawGizmos() {
      var sz = Vector3.one * 100f;
      sz.z = 0f;
      var pos = Vector3.zero;
      Gizmos.color = Color.cyan;
      foreach (var t in gestures) {
        if (!t.active) {
          continue;
        }
        Gizmos.DrawWireCube(pos + (Vector3)t.prevPos * 0.5f, sz);
      }
    }
#endif
  }
}
