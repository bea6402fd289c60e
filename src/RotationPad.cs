/*
 * Turns touches into a virtual joystick: the first touch moves both pad graphics under the finger
 * and sets the center, drags move the knob within 54 pixels and update direction, a fast upward
 * swipe boosts, and two touches starting within tapThreshold seconds bomb. Handlers are attached
 * through the lazily created action, and the enabled property attaches or detaches them. Progress
 * values returned by TutorialManager2 drive the alpha and size of the on-pad text.
 */
using UnityEngine;

public class RotationPad : MonoBehaviour
{
    // The pad for dragging
    const string RPAD1 = "Prefabs/Application/rpad_1";
    const string RPAD2 = "Prefabs/Application/rpad_2";

    [HideInInspector]
    public bool pressed = false;

    public bool fadePads = false;
    public float fadeTime; // Time it takes to fade a pad out.

    // The GUI pads
    public GUITexture dpad1;
    public GUITexture dpad2;
    public GUIText rpad1_text;

    TutorialManager2 _tutorialManager;

    Vector2 _dpad1StartPosition = Vector2.zero;
    Vector2 _dpad2StartPosition = Vector2.zero;

    TouchRotationAnywhereTI _action;
    float fadeTimer;
    protected bool _boostEnabled;
    protected bool _bombEnabled;
    float lastTap;
    float tapTime;
    Vector2 lastTouchPosition;
    public float radius = 100f;
    public float maxDelta = 0.05f;
    float _originalTextSize = -1f;
    Vector3 _center = Vector2.zero;
    Vector3 _direction = Vector3.zero;
    /// <summary>
    /// Maximum gap in seconds between two touch starts for OnEnteredEvent to count a double tap.
    /// </summary>
    float tapThreshold = 0.25f;

    public float originalTextSize
    {
        get
        {
            // -1 marks the size as unread; the first read caches the label's font size.
            if (_originalTextSize == -1)
            {
                _originalTextSize = rpad1_text.fontSize;
            }
            return _originalTextSize;
        }
    }

    protected TutorialManager2 tutorialManager
    {
        get
        {
            return _tutorialManager ??
                   (_tutorialManager = MonoSingleton<TutorialManager2>.instance);
        }
    }

    protected TouchRotationAnywhereTI action
    {
        get
        {
            if (_action == null)
            {
                RectTI touchRect = new RectTI(Screen.width * 0.55f, 0, Screen.width * 0.45f, Screen.height);
                _action = new TouchRotationAnywhereTI(touchRect);
                _action.name = "Rotation";
                _action.zIndex = 1;
                // Built and registered with TouchInput only on first access; OnDestroy removes the
                // cached _action.
                TouchInput.AddActionSimulator(_action);
            }
            return _action;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Read here to cache the label's starting size before SetTextSize can change it.
        float fntSize = originalTextSize;
        // dpad1's position is in viewport units, so the center is converted to screen pixels to
        // match touch positions.
        _center = Camera.main.ViewportToScreenPoint(dpad1.transform.position);

        _dpad1StartPosition = dpad1.transform.position;
        _dpad2StartPosition = dpad2.transform.position;

        AddTouchListeners();
    }

    void OnDestroy()
    {
        TouchInput.RemoveActionSimulator(_action);
    }

    void AddTouchListeners()
    {
        // Removing first keeps a single subscription per handler when this runs again through the
        // enabled setter.
        RemoveTouchListeners();

        action.onEnteredEvent += OnEnteredEvent;
        action.onMovedEvent += OnMovedEvent;
        action.onEndedEvent += OnEndedEvent;
    }

    void RemoveTouchListeners()
    {
        action.onEnteredEvent -= OnEnteredEvent;
        action.onMovedEvent -= OnMovedEvent;
        action.onEndedEvent -= OnEndedEvent;
    }

    public new bool enabled
    {
        get
        {
            return base.enabled;
        }
        set
        {
            // Assigns base.enabled and then branches on the value assigned.
            if (base.enabled = value)
            {
                AddTouchListeners();
            }
            else
            {
                RemoveTouchListeners();
            }
        }
    }

    public Vector3 direction
    {
        get
        {
            return _direction;
        }
    }

    public void Show()
    {
        dpad1.gameObject.SetActive(true);
        dpad2.gameObject.SetActive(true);
    }

    public void Reset()
    {
        dpad1.gameObject.SetActive(false);
        dpad2.gameObject.SetActive(false);
        dpad2.transform.position = dpad1.transform.position;
        _direction = Vector3.zero;
    }

    void CalculateMoveDirection(TouchTI touch)
    {
        Vector3 sPos = touch.position;

        Vector3 p = new Vector3(sPos.x, sPos.y, 0);
        Vector3 diff = p - _center;
        if (diff.magnitude > 54f)
        {
            // Clamps the knob to 54 pixels: a touch 108 pixels right of center puts the knob 54
            // pixels right and gives direction (1, 0).
            diff = diff.normalized * 54f;
        }
        Vector3 screenPos = diff + _center;
        dpad2.transform.position = Camera.main.ScreenToViewportPoint(screenPos);

        Vector3 finalDirection = new Vector3((screenPos.x - _center.x)/54f, (screenPos.y - _center.y)/54f, 0);

        // Moves under 5.4 pixels, 0.1 of the radius, keep the previous direction instead of
        // setting it near zero.
        if (finalDirection.magnitude > .1f)
        {
            _direction = finalDirection;
        }
    }

    void FadeGUIPads()
    {
        // Alpha falls by 0.33 per second and stops at 0, so a pad at 0.5 fades out in about 1.5
        // seconds.
        this.dpad1.color = new Color(this.dpad1.color.r,
                                    this.dpad1.color.g,
                                    this.dpad1.color.b,
                                    Mathf.Clamp(this.dpad1.color.a - (Time.deltaTime * .33f), 0, 1));

        this.dpad2.color = new Color(this.dpad2.color.r,
                                    this.dpad2.color.g,
                                    this.dpad2.color.b,
                                    Mathf.Clamp(this.dpad2.color.a - (Time.deltaTime * .33f), 0, 1));
    }

    void UnFadeGUIPads()
    {
        // Restores both pads to half alpha at once.
        this.dpad1.color = new Color(this.dpad1.color.r,
                                    this.dpad1.color.g,
                                    this.dpad1.color.b,
                                    .5f);
        this.dpad2.color = new Color(this.dpad2.color.r,
                                    this.dpad2.color.g,
                                    this.dpad2.color.b,
                                    .5f);
    }

    void OnEnteredEvent(TouchTI touch)
    {
        lastTap = tapTime;
        tapTime = Time.time;
        // lastTap holds the previous touch's start time, so a second touch within 0.25 seconds
        // bombs.
        if(tapTime-lastTap <= tapThreshold)
        {
            Player.instance.Bomb();
        }
        pressed = true;
        Vector3 newPos = Camera.main.ScreenToViewportPoint(touch.position);
        // Adjust the joystick to the first touch 
        this.dpad2.transform.position = newPos;
        this.dpad1.transform.position = newPos;
        // Get the origin

        _center = Camera.main.ViewportToScreenPoint(dpad1.transform.position);

        CalculateMoveDirection(touch);
    }

    void OnMovedEvent(TouchTI touch)
    {
        float movementPerSecond = touch.deltaPosition.magnitude / Time.deltaTime;
        // Speed is in pixels per second: a 60-pixel upward move in a 0.016 s frame is 3750, so it
        // boosts rather than steers.
        if (movementPerSecond > 500 && touch.deltaPosition.y > 50)
        {
            float val = tutorialManager.OnBoostUpdate();
            Player.instance.Boost();
            // -1 from the tutorial manager means no text change.
            if (val!=-1)
            {
                SetTextAlpha(1 - val);
            }
        }
        else
        {
        
            CalculateMoveDirection(touch);
            float val = tutorialManager.OnShootingUpdate();
            if (val != -1)
            {
                SetTextAlpha(1 - val);
                // (val*10) % 2 + 1 runs from 1 to 3, so the size pulses; val 0.35 gives 2.5 times
                // the original size.
                SetTextSize((((val * 10) % 2) + 1) * originalTextSize);
            }
        }
    }
    void OnEndedEvent(TouchAbstractActionTI action)
    {
        // _direction is left as it was; only Reset clears it.
        pressed = false;
        // Move the joystick back to the origin
        dpad2.transform.position = dpad1.transform.position;

    }

    public void SetText(string valStr)
    {
        // Null or empty text hides the label; any other text shows it at full alpha.
        bool active = valStr != string.Empty && valStr != null;
        this.rpad1_text.gameObject.SetActive(active);
        this.rpad1_text.text = valStr;

        if (active)
        {
            SetTextAlpha(1);
        }
    }

    public void SetTextAlpha(float val)
    {
        Color newCol = rpad1_text.color;
        newCol.a = val;
        rpad1_text.color = newCol;
    }

    public void SetTextSize(float val)
    {
        // The cast truncates, so 25.9 becomes 25.
        rpad1_text.fontSize = (int)val;
    }
}
