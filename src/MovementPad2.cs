/*
 * A JoyPad that mirrors its pressed state into the public isPressed and tells the tutorial manager
 * about each direction update. Its direction calculation repeats the base logic but also logs the
 * scaled stick offset.
 */
using UnityEngine;
using TouchInputModule;

public class MovementPad2 : JoyPad {

    public bool isPressed;

    protected override void Initialize() {
        base.Initialize();
        // Copies the pressed state from the base class at Awake time. This is false unless _pressed
        // was already set.
        isPressed = _pressed;
    }

    protected override void OnEnteredEvent(TouchTI touch) {
        base.OnEnteredEvent(touch);
        // Set after the base handler, so it is true even if the base handler reactivated the pad.
        isPressed = true;
    }

    protected override void CalculateDirection (TouchTI touch)
    {
        if (player.isBoosting) {
			return;
		}

        var pos = stick.anchoredPosition / directionLimiter;
        Debug.Log (pos);
        if (pos.magnitude > directionMinimumMagnitude) {
            _direction = pos;
            // Called on every move event whose scaled offset exceeds the minimum, not just once
            // per touch.
            tutorialManager.OnMovementUpdate();
        }
    }

    protected override void OnEndedEvent (TouchAbstractActionTI action)
    {
        base.OnEndedEvent (action);
        // Cleared after the base handler has recentred the stick.
        isPressed = false;
    }

    protected override void OnDoubleTap(TouchTI touch) {
        base.OnDoubleTap(touch);
    }

}
