using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Velsazo
{
    [System.Serializable]
    public class BaseInput
    {
        public int touchID = 0;
        public bool consumed = false;
        public bool active = false;
        /// <summary>
        /// Input counts only while active and not yet consumed by a reader.
        /// </summary>
        public bool valid => active && !consumed;     
    }

    /// <summary>
    /// Vector is pixels per second over the gesture's lifetime; dir is its normalized direction.
    /// </summary>
    public class Flick : BaseInput
    {
        public Vector2 dir;
        public Vector2 vector;
        public Vector2 startPos;

        public bool onRelease = false;
    }

    [System.Serializable]
    class Gesture
    {
        //Universals
        public bool active = false; //Whether this gesture is tracked or not. It is not the same as valid or allowingflick.
        public int touchID; //If negative, it's a mouseclick.
        public bool mouseControlled = false;
        public bool mouseKeepAround = false; //If true, we don't delete it when the left mouse button is released
        public bool isMouse = false;

        public bool canFlick = false; //This becomes true when our finger moves > a threshold away from its root position. 
        public bool hasMoved = false; //This becomes true when our finger moves away from its hold position. Compared against hasHeld
        public bool hasHeld = false; //This becomes true when we start to move after having held still for a certain time.
        public bool isNew = false;
        public float lifetime = 0;
        public float holdTime = 0f;
        public Vector2 startPos;
        public Vector2 prevPos;
        public Vector2 rootPos;
        public Vector2 dir;
        public Vector2 holdPos;
        public Vector2 saveStartPos;
        public Vector2 saveCurPos;
        public float saveLifeTime = 0f;

        public bool consumed = false;

        public void NewTouch(Touch t)
        {
            touchID = t.fingerId;
            Reset(t.position);
            NewTouchFinish();
        }

        public void FakeNewTouch()
        {
            VoInput.I.numFakeTouches++;
            // Each fake touch takes the next negative ID (first -1, second -2); End(true)
            // decrements the counter so IDs are reused.
            touchID = -VoInput.I.numFakeTouches;
            mouseControlled = true;
            mouseKeepAround = false;
            Reset(Input.mousePosition);
            NewTouchFinish();
        }
        public void NewTouchFinish()
        {
            // Seeding prevPos with startPos makes the first Tick measure its delta from the
            // touch-down point.
            prevPos = startPos;
            saveCurPos = startPos;
            saveStartPos = startPos;
            saveLifeTime = 0f;
            isNew = true;
            consumed = false;
        }

        public void Reset(Vector2 curPos)
        {
            active = true;
            holdPos = curPos;
            startPos = curPos;
            rootPos = curPos;
            canFlick = false;
            hasMoved = false;
            hasHeld = false;
            lifetime = 0f;
            holdTime = 0f;
            dir = Vector2.zero;
        }

        /// <summary>
        /// Emits a Slide every frame unless consumed. A Hold returns early, skipping direction,
        /// root and flick checks that frame.
        /// </summary>
        public void Tick(Vector2 curPos, bool released = false)
        {
            if (consumed) return;

            float screenMax = Mathf.Max(Screen.width, Screen.height);

            //Real-time variables
            Vector2 deltaPos = curPos - prevPos;
            Vector2 curDist = rootPos - curPos;
            // Keeps the root from before this frame so a reversal can restore it after Reset.
            Vector2 prevRootPos = rootPos;
            bool prevHasHeld = hasHeld;
            saveCurPos = curPos;

            saveLifeTime += Time.deltaTime;
            lifetime += Time.deltaTime; //Increment lifetime - Note this is the lifetime of this current gesture

            //Slide
            Slide newslide = VoInput.I.NewSlide();
            newslide.touchID = touchID;
            newslide.curPos = curPos;
            newslide.prevPos = prevPos;
            newslide.rootPos = rootPos;
            newslide.startPos = saveStartPos;
            newslide.lifetime = lifetime;
            newslide.moved = hasMoved;
            newslide.isMouse = isMouse;
            newslide.flick = DoesPassFlickThreshold();
            newslide.state = released ? SlideState.RELEASED : (isNew ? SlideState.NEW : SlideState.HELD);

            {
                prevPos = curPos;
                isNew = false;

                //Check to see whether we haven't moved for a while - hold checking
                //Continue to increment hold time until it's more than the max hold distance from the new position
                //At that point, note that we are officially in a hold state - staying within max distance for 0.2 seconds

                if ((curPos - holdPos).magnitude <= VoInput.HoldDist * screenMax)
                {
                    holdTime += Time.deltaTime; //Increment the hold time by the time of one frame

                    // Hold means staying within 2% of the longer screen side (38.4 px on 1920) for
                    // over 0.2 s; a hold frame emits no flick.
                    if (holdTime > VoInput.HoldTime) //If held for 0.2 seconds, register a hold
                    {
                        Hold newhold = VoInput.I.NewHold();
                        newhold.touchID = touchID;
                        newhold.pos = curPos;
                        newhold.startPos = saveStartPos;
                        newhold.lifetime = holdTime;
                        newhold.hasMoved = hasMoved;
                        newhold.firstHold = !hasHeld;
                        return;
                    }
                }
                else //We've moved - effectively a movement "pause" has been crossed. If we've held enough, store, then reset. Otherwise, just reset
                {
                    // hasHeld is set only when leaving a still period that lasted at least 0.2 s.
                    if (holdTime >= VoInput.HoldTime)
                    {
                        hasHeld = true;
                    }
                    holdPos = curPos; //Keep track of our new positions
                    holdTime = 0f;

                    hasMoved = true;

                    // Flicking is allowed once the finger is beyond 20% of the longer side from
                    // the root, e.g. 384 px on 1920.
                    if ((curPos - rootPos).magnitude > 0.2f * screenMax)
                    {
                        canFlick = true;
                    }
                }

                // Direction and root tracking apply only while the finger is down.
                if (released) return;
                

                //We're still down - check for sudden reversal back to start
                if (dir.sqrMagnitude == 0f)
                    dir = deltaPos.normalized;
                else
                {
                    // Any movement against the first direction ends this segment, which may emit a
                    // flick, then restarts it here but keeps the old root and held state and
                    // allows flicking.
                    if (Vector2.Dot(deltaPos, dir) < 0f)
                    {
                        End(false);
                        Reset(curPos);

                        canFlick = true;
                        rootPos = prevRootPos;
                        hasMoved = true;
                        hasHeld = prevHasHeld;
                        return;
                    }
                }

                //Update our root position if we're moving away from it (along this axis - don't adjust if going towards it)
                if (Mathf.Sign(deltaPos.x) == Mathf.Sign(curDist.x) && Mathf.Abs(deltaPos.x) > 0f)
                    rootPos.x = Mathf.Lerp(rootPos[0], curPos[0], 6f * Time.deltaTime); //Move slowly
                // Same rule for y. A factor of 6 times deltaTime moves the root about a tenth of
                // the gap per frame at 60 fps; the Abs check skips zero deltas because
                // Mathf.Sign(0) is 1.
                if (Mathf.Sign(deltaPos.y) == Mathf.Sign(curDist.y) && Mathf.Abs(deltaPos.y) > 0f)
                    rootPos.y = Mathf.Lerp(rootPos[1], curPos[1], 6f * Time.deltaTime);

                // Runs each held frame so a flick can fire mid-gesture; firing clears canFlick.
                End(false);
            }
        }

        public void ReTick()
        {
            // Repeats the last position, giving a zero-delta slide and more hold time.
            Tick(prevPos);
        }

        public void End(bool released)
        {
            // Captured before release zeroes touchID so emitted inputs keep the original ID.
            int localTouchID = touchID;
            if (released)
            {
                if(touchID < 0)
                {
                    VoInput.I.numFakeTouches--;
                }
                active = false;
                touchID = 0;
            }
            // A consumed gesture is still deactivated on release but emits nothing.
            if (consumed) return;
            float screenMax = Mathf.Max(Screen.width, Screen.height);

            //Check to see if we crossed the flick threshold-- if so, send out a flick, and for this gesture, don't flag this as a potential tap
            if(canFlick || released)
            {
                if(dir.sqrMagnitude > 0f)
                {
                    if(DoesPassFlickThreshold())
                    {
                        Vector2 saveDelta = saveCurPos - startPos;
                        Flick newflick = VoInput.I.NewFlick();
                        // Flooring lifetime at one frame avoids dividing by zero on the first
                        // frame.
                        newflick.vector = saveDelta / Mathf.Max(lifetime, Time.deltaTime);
                        newflick.dir = saveDelta.normalized;
                        newflick.onRelease = released;
                        newflick.startPos = startPos;
                        newflick.touchID = localTouchID;
                        canFlick = false;
                        return;
                    }
                }
            }
           
            //If not marked as a flick, mark it as a potential tap, and if released quickly enough, store this.
            if (released && saveLifeTime < VoInput.TapTime)
            {
                //Check to see if we had a substantial enough drag (taps can't have been significantly dragged)
                float dragDist = (saveStartPos - saveCurPos).magnitude / screenMax;
                //Timing and positioning are for combining taps into doubletap
                float curTapTime = Time.time - VoInput.I.lastTapTime;
                float curTapPos = (saveCurPos - VoInput.I.lastTapPos).magnitude / screenMax;
                // Taps need release within 0.5 s and drag under 4% of the longer side; double taps
                // need 0.35 s and 8% from the previous tap (76.8 px and 153.6 px on 1920).
                if (dragDist < VoInput.TapDist)
                {
                    Tap newtap = VoInput.I.NewTap();
                    newtap.touchID = localTouchID;

                    newtap.pos = saveCurPos;

                    if (curTapTime < VoInput.DoubleTapTime && curTapPos < VoInput.DoubleTapDist)
                        newtap.count = VoInput.I.lastTapCount + 1;
                    else
                        newtap.count = 1;

                    // Tap history changes only when a tap is emitted.
                    VoInput.I.lastTapTime = Time.time;
                    VoInput.I.lastTapPos = newtap.pos;
                    VoInput.I.lastTapCount = newtap.count;
                }
            }
        }

        public bool DoesPassFlickThreshold()
        {
            //Cannot be a flick without a direction
            if (dir.sqrMagnitude == 0) return false;

            float screenMax = Mathf.Max(Screen.width, Screen.height);

            Vector2 curDelta = (saveCurPos - startPos) / screenMax;
            float amount = curDelta.magnitude;
            float pace = amount / lifetime;

            float minAmount = 0.02f;
            // Required pace grows with distance: a move of 0.1 screen lengths needs 0.2739 per
            // second, so it must finish within about 0.365 s.
            float minPace = 1.739f * amount + 0.1f;

            return amount >= minAmount && pace >= minPace;
        }
    }

    public class Hold : BaseInput
    {
        public Vector2 startPos;
        public Vector2 pos;
        public float lifetime;

        public bool hasMoved;
        public bool firstHold;
    }

    public class Slide : BaseInput
    {
        public Vector2 curPos;
        public Vector2 prevPos;
        public Vector2 rootPos;
        public Vector2 startPos;
        public float lifetime;
        public bool moved;
        public bool flick;
        public bool released;
        public bool isMouse;
        public SlideState state;
    }

    public class Tap : BaseInput
    {
        /// <summary>
        /// Lets a null or invalid tap test as false.
        /// </summary>
        public static implicit operator bool(Tap tap) { return tap != null && tap.valid; }
        public Vector2 pos;
        public int count;
    }
}
