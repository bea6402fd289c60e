/*
 * Extends JoyPad by tracking whether a touch is down in isPressed and mapping gestures to player
 * actions: a double tap bombs, an upward swipe boosts, and steering reports shooting progress to
 * the tutorial while the player can shoot.
 */
using UnityEngine;

public class RotationPad2 : JoyPad
{
    public bool isPressed = false;

    #region Methods

    protected override void Initialize()
    {
        base.Initialize();
        // At initialization isPressed is false when the component is enabled and true when it is
        // disabled.
        if (enabled)
        {
            isPressed = false;
        }
        else
        {
            isPressed = true;
        }
    }

    protected override void OnEnteredEvent(TouchTI touch)
    {
        base.OnEnteredEvent(touch);

        isPressed = true;
    }

    protected override void OnMovedEvent(TouchTI touch)
    {
        base.OnMovedEvent(touch);
    }
	
	protected override void OnEndedEvent(TouchAbstractActionTI action)
    {
        base.OnEndedEvent(action);
        isPressed = false;
    }
    #endregion
	
	#region Tutorial Events

    protected override void OnDoubleTap(TouchTI touch)
    {
        base.OnDoubleTap(touch);
        player.Bomb();
    }

    protected override void OnSwipeUp(TouchTI touch)
    {
        base.OnSwipeUp(touch);
        player.Boost();
    }

    protected override void CalculateDirection(TouchTI touch)
    {
        base.CalculateDirection(touch);
        if (player.canShoot)
        {
            tutorialManager.OnShootingUpdate();
        }
    }
    #endregion
}
