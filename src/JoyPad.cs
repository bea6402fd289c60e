/*
 * A floating touch joystick. It lazily registers a TouchAnywhereActionTI over the viewportFrame
 * share of the screen and subscribes its enter, move and end handlers to it. On enter it counts
 * taps and places the pad at the touch point. On move it clamps the stick inside the pad radius,
 * turns the stick offset into a direction and checks for a fast upward drag. On end it recentres
 * the stick and, outside tutorial mode, deactivates the pad. Touch coordinates pass through
 * truePosition, and subclasses override the virtual hooks.
 */
using UnityEngine;
using TouchInputModule;

public class JoyPad : Utilities.UI.uMonobehaviour {
    
    /// <summary>
    /// Set true on enter and false on end. MovementPad2 copies it into its own isPressed.
    /// </summary>
    protected bool _pressed = false;

    /// <summary>
    /// Reset to 1 when an enter comes later than tapCacheThreshold after the previous one, and
    /// incremented otherwise. OnDoubleTap runs only when it reaches exactly 2.
    /// </summary>
    public int currentTapCount = 0;

    public string pivotImagePath = string.Empty;
    public string stickImagePath = string.Empty;

    /// <summary>
    /// Seconds, compared against Time.time differences between successive enter events.
    /// </summary>
    public float tapCacheThreshold = 0.25f;
    public int maxTapCount = 2;
    /// <summary>
    /// Speed in truePosition units per second. A swipe needs both this and
    /// touchDeltaPositionThreshold to be exceeded.
    /// </summary>
    public float touchSpeedThreshold = 500.0f;
    public float touchDeltaPositionThreshold = 50.0f;

    /// <summary>
    /// The stick offset is divided by this. A stick at (27, 0) with 54 gives a direction of (0.5,
    /// 0).
    /// </summary>
    public float directionLimiter = 54;
    /// <summary>
    /// Below this magnitude the previous direction is kept rather than overwritten.
    /// </summary>
    public float directionMinimumMagnitude = 0.1f;

    /// <summary>
    /// x, y, z, w are fractions multiplied by Screen width and height. They are read only once,
    /// when the action is first created.
    /// </summary>
    public Vector4 viewportFrame;
    /// <summary>
    /// Reference resolution that truePosition scales touch pixels into.
    /// </summary>
    public Vector2 screenSize;

    private float _lastTapTime = 0.0f;
    private Vector2 _startTapPosition = new Vector2();
    private Vector2 lastTouchPosition;

    public UnityEngine.UI.Text text;
	public string stickOffsetName = string.Empty;

    private Game _game = null;
    public Game game {
        get {
            return _game ?? (_game = MonoSingleton<Game>.instance);
        }
    }

    private Player _player = null;
    protected Player player {
        get {
            return _player ?? (_player = Player.instance);
        }
    }

    private TutorialManager2 _tutorialManager = null;
    protected TutorialManager2 tutorialManager {
        get {
            return _tutorialManager ?? (_tutorialManager = MonoSingleton<TutorialManager2>.instance);
        }
    }

    private RectTransform _stick = null;
    public RectTransform stick {
        get {
			// Looked up once. Changing stickOffsetName after the first access does not change the
			// cached stick.
			return _stick ?? (_stick = imageMap["imgStick" + stickOffsetName].GetComponent<RectTransform>());
        }
    }

    public bool isTutorial = false;

    /// <summary>
    /// -1 marks "not yet read". Radius is half the height of this rectTransform and keeps the value
    /// from its first read, even if SetNativeSize later resizes the pad.
    /// </summary>
    private float _radius = -1.0f;
    public float radius {
        get {
            if (_radius == -1.0f) {
                _radius = rectTransform.sizeDelta.y / 2.0f;
            }
            return _radius;
        }
    }

    public int zIndex;

    private TouchAnywhereActionTI _action;
    protected TouchAnywhereActionTI action {
        get {
            // The action is created and registered with TouchInput on first access; OnDestroy
            // unregisters it.
            if (_action == null) {
                RectTI tframe = new RectTI(
                    viewportFrame.x * Screen.width,
                    viewportFrame.y * Screen.height,
                    viewportFrame.z * Screen.width,
                    viewportFrame.w * Screen.height
                );
                _action = new TouchAnywhereActionTI(tframe);
                _action.name = this.name;
                // Abs before the cast, so a negative zIndex becomes its positive magnitude.
                _action.zIndex = (uint)Mathf.Abs(this.zIndex);
                TouchInput.AddActionSimulator(_action);
            }
            return _action;
        }
    }

    private Vector2 _originalPosition = new Vector2();
    public Vector2 originalPosition {
        get {
            // The zero vector is the "unset" marker, so an anchored position of exactly (0, 0) is
            // re-read on every access.
            if (_originalPosition == new Vector2()) {
                _originalPosition = rectTransform.anchoredPosition;
            }
            return _originalPosition;
        }
    }

    private float _originalTextFontSize = -1.0f;
    public float originalTextFontSize {
        get {
            if (_originalTextFontSize == -1.0f) {
                _originalTextFontSize = text.fontSize;
            }
            return _originalTextFontSize;
        }
    }

    /// <summary>
    /// Initialize runs first so the original position and font size are captured before any touch
    /// moves the pad. AddTouchListeners then creates the action through the property.
    /// </summary>
    private void Awake() {
        Initialize();
        AddTouchListeners();
    }

    private void OnDestroy() {
        TouchInput.RemoveActionSimulator(_action);
    }

    protected virtual void Initialize() {
        // Reading the properties only forces their lazy capture; the locals are discarded.
        float fntSize = originalTextFontSize;
        Vector2 pos = originalPosition;
    }

    public void UpdateValues() {
        // With both anchors at the lower-left corner, anchoredPosition is measured from that
        // corner, in the same space as the values truePosition returns.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.zero;

        Vector2 pos = originalPosition;
        float fntSize = originalTextFontSize;

        // Pivot image
        Sprite pivotSprite = Resources.Load<Sprite>(pivotImagePath);
        // Resources.Load returns null for a missing path, which leaves the current image
        // untouched.
        if (pivotSprite != null) {
            var pivotImage = this.GetComponent<UnityEngine.UI.Image>();
            if (pivotImage == null) {
                pivotImage = this.gameObject.AddComponent<UnityEngine.UI.Image>();
            }
            pivotImage.sprite = pivotSprite;
            pivotImage.SetNativeSize();
        }

        // Stick image
        Sprite stickSprite = Resources.Load<Sprite>(stickImagePath);
        if (stickSprite != null) {
            var stickImage = imageMap["imgStick" + stickOffsetName];
            if (stickImage == null) {
                stickImage = this.gameObject.AddComponent<UnityEngine.UI.Image>();
            }
            stickImage.sprite = stickSprite;
            stickImage.SetNativeSize();
        }
    }

    private void AddTouchListeners() {
        // Removing first keeps handlers from being subscribed twice, because removing an absent
        // handler does nothing.
        RemoveTouchListeners();
        action.onEnteredEvent += OnEnteredEvent;
        action.onMovedEvent += OnMovedEvent;
        action.onEndedEvent += OnEndedEvent;
    }

    private void RemoveTouchListeners() {
        action.onEnteredEvent -= OnEnteredEvent;
        action.onMovedEvent -= OnMovedEvent;
        action.onEndedEvent -= OnEndedEvent;
    }

    public new bool enabled {
        get{ return base.enabled; }
        set{ 
            // The assignment sets base.enabled and then branches on the new value. This runs only
            // when the call goes through a JoyPad-typed reference, since the property hides the
            // base one.
            if (base.enabled = value) {
                AddTouchListeners();
            }
            else {
                RemoveTouchListeners();
            }
        }
    }

    public void SetActive(bool flag) {
        this.gameObject.SetActive(flag);
    }

    private Vector3 _center = Vector2.zero;
    protected Vector3 _direction = Vector3.zero;
    public Vector3 direction {
        get{ return _direction; }
    }

    public void NormalizeDirection() {
        _direction = _direction.normalized;
    }

    public void Reset() {
        // The base end handler ignores its argument, so null is accepted.
        OnEndedEvent(null);
        rectTransform.anchoredPosition = originalPosition;
        text.rectTransform.localScale = Vector3.one;

        // Stops any iTween animation still running on the text so it cannot undo the scale reset.
        iTween.Stop(text.gameObject);
    }

    /// <summary>
    /// Worked example with threshold 0.25: enters at 1.00, 1.20 and 1.40 give counts 1, then 2
    /// (OnDoubleTap resets it to 0), then 1.
    /// </summary>
    protected virtual void OnEnteredEvent(TouchTI touch) {
        _pressed = true;

        // Reactivates the pad that OnEndedEvent may have deactivated.
        this.gameObject.SetActive(true);

        if (Time.time - _lastTapTime <= tapCacheThreshold) {
            ++currentTapCount;
            if (currentTapCount == 2) {
                OnDoubleTap(touch);
            }
        }
        else {
            currentTapCount = 1;
        }
        _lastTapTime = Time.time;
        // Stored before CalculatePadPosition, which places the pad at this point.
        _startTapPosition = truePosition(touch.position);

        CalculatePadPosition(touch);
    }

    protected virtual void OnMovedEvent(TouchTI touch) {
        // Check for swipe up
        CalculateStickDirection(touch);
        CalculateDirection(touch);

        var dragDistance = truePosition(touch.deltaPosition);
        // Example: a 20-unit delta over 0.016 s is 1250 units/s, above 500, but the y of 20 is
        // under 50, so there is no swipe.
        var speed = dragDistance.magnitude / Time.deltaTime;

        if (speed > touchSpeedThreshold &&
            dragDistance.y > touchDeltaPositionThreshold) {
            OnSwipeUp(touch);
        }
    }

    protected virtual void OnEndedEvent(TouchAbstractActionTI action) {
        _pressed = false;
        // Only the stick is recentred; direction keeps its last value.
        stick.anchoredPosition = Vector2.zero;
        if (GameModeManager.instance._gameMode != GameModeManager.GameModes.TUTORIAL_MODE) {
            this.gameObject.SetActive (false);
        }
    }

    protected virtual void CalculatePadPosition(TouchTI touch) {
        if (!isTutorial) {
            // In tutorial mode the pad stays where it is and only the stick is recentred.
            rectTransform.anchoredPosition = _startTapPosition;
        }
        stick.anchoredPosition = Vector2.zero;
    }

    protected virtual void CalculateStickDirection(TouchTI touch) {
        var stickPos = truePosition(touch.position) - _startTapPosition;

        // Limit the posiion of stick to the radius of dpad pivot
        if (stickPos.magnitude > radius) {
            // With radius 50, an offset of (60, 80), length 100, becomes (30, 40).
            stickPos = stickPos.normalized * radius;
        }
        stick.anchoredPosition = stickPos;
    }

    protected virtual void CalculateDirection(TouchTI touch) {
        // While boosting, direction is frozen at its last value.
        if (player.isBoosting) {
            return;
        }
        var pos = stick.anchoredPosition / directionLimiter;
        if (pos.magnitude > directionMinimumMagnitude) {
            _direction = pos;
        }
    }

    protected virtual void OnDoubleTap(TouchTI touch) {
        currentTapCount = 0;
    }

    protected virtual void OnSwipeUp (TouchTI touch) {
        // Do nothing!
    }

    public Vector2 truePosition(Vector2 touchPos) {
        // The parameter is a struct copy, so the caller's vector is not changed. Example: with
        // screenSize (1280, 720) on a 2560x1440 screen, (1000, 500) becomes (500, 250).
        touchPos.x *= screenSize.x / Screen.width;
        touchPos.y *= screenSize.y / Screen.height;

        return touchPos;
    }

    public void SetText(string valStr) {
        // Null or empty hides the text and leaves its previous string in place.
        bool show = valStr != null && valStr != string.Empty;
        text.gameObject.SetActive (show);

        if (show) {
            text.text = valStr;
        }
    }

    public void SetTextAlpha(float val) {
        Color txtColor = text.color;
        txtColor.a = val;
        text.color = txtColor;
    }

    public void SetTextSize(float val) {
        // The cast truncates, so 17.9 becomes 17.
        text.fontSize = (int)val;
    }
}
