/*
 * An older movement pad built from two GUITextures whose positions are in viewport space. It
 * registers a touch action over the left 45% of the screen at zIndex 1. On enter both textures
 * jump to the touch point and the centre is stored in screen pixels. Moves clamp the knob (dpad2)
 * to 54 pixels from the centre and set direction to the offset divided by 54, and the end event
 * snaps the knob back onto the base.
 */
using UnityEngine;
using TouchInputModule;

public class MovementPad : MonoBehaviour 
{
	private const string DPAD1 = "Prefabs/Application/dpad_1";
	private const string DPAD2 = "Prefabs/Application/dpad_2";

	[HideInInspector]
	public bool pressed;
	public bool fadePads;
	public float fadeTime;
	public GUITexture dpad1;
	public GUITexture dpad2;
	public GUIText dpad1_text;

	private TutorialManager2 _tutorialManager = null;
	protected TutorialManager2 tutorialManager {
		get {
			return _tutorialManager ?? (_tutorialManager = MonoSingleton<TutorialManager2> .instance);
		}
	}

	private 	Player 		player 			= null;

	private 	Vector2 	_dpad2StartPosition	= new Vector2();
	private 	Vector2 	_dpad1StartPosition	= new Vector2();

	private TouchAnywhereActionTI _action;
	
	private float fadeTimer;
	private float lastTap;
	private float tapTime;
	
	public float radius = 100.0f;
	public float maxDelta = 0.05f;
	
	private float _originalTextSize =  -1.0f;
	/// <summary>
	/// -1 marks "not yet read". Start forces the capture of the initial font size.
	/// </summary>
	public float originalTextSize {
		get {
			if (_originalTextSize == -1.0f) {
				_originalTextSize = dpad1_text.fontSize;
			}
			return _originalTextSize;
		}
	}
	
	private Vector3 _center = Vector2.zero;
	private Vector3 _direction = Vector3.zero;
	private float tapThreshold = 0.25f;
	
	protected TouchAnywhereActionTI action {
		get {
			if (_action == null) {
				RectTI tframe = new RectTI(0.0f, 0.0f, Screen.width * 0.45f, Screen.height);
				_action = new TouchAnywhereActionTI(tframe);
				_action.name = "Movement";  
				_action.zIndex = 1;
				TouchInput.AddActionSimulator(_action);
			}
			return _action;
		}
	}
	
	private void Start()
	{
		float fntSize = this.originalTextSize;

		// An action that the property created earlier is kept, with its listeners.
		if (_action == null) {
			RectTI tframe = new RectTI(0.0f, 0.0f, Screen.width * 0.45f, Screen.height);
			_action = new TouchAnywhereActionTI(tframe);
			_action.name = "Movement";  
			_action.zIndex = 1;
			TouchInput.AddActionSimulator(_action);
		}
		
		// dpad1's position is treated as viewport coordinates and converted to screen pixels to
		// match touch positions.
		_center = Camera.main.ViewportToScreenPoint(dpad1.transform.position);
		
		_dpad1StartPosition = dpad1.transform.position;
		_dpad2StartPosition = dpad2.transform.position;
		
		player 		= Player.instance;
		_direction = Vector3.zero;
		
		AddTouchListeners();
	}
	
	private void OnDisable() {
	}
	
	private void OnDestroy() 
	{
		TouchInput.RemoveActionSimulator(_action);
	}
	
	private void AddTouchListeners() {
		RemoveTouchListeners();
		action.onEnteredEvent += OnEnteredEvent;	
		action.onMovedEvent	+= OnMovedEvent;	
		action.onEndedEvent	+= OnEndedEvent;	
	}
	
	private void RemoveTouchListeners() {
		action.onEnteredEvent -= OnEnteredEvent;	
		action.onMovedEvent	-= OnMovedEvent;	
		action.onEndedEvent	-= OnEndedEvent;	
	}

	public new bool enabled {
		get{ return base.enabled; }
		set{ 
			// Assignment inside the condition: base.enabled is set, then listeners are added or
			// removed according to the new value.
			if (base.enabled = value) {
				AddTouchListeners();
			}
			else {
				RemoveTouchListeners();
			}
		}
	}
	
	public Vector3 direction {
		get {
			return _direction;
		}
		set {
			_direction = value;
		}
	}

	public void Show() {
		dpad1.gameObject.SetActive(true);
		dpad2.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Hides both pads and puts the knob back onto the base.
	/// </summary>
	public void Reset() {
		dpad1.gameObject.SetActive(false);
		dpad2.gameObject.SetActive(false);
		dpad2.transform.position = dpad1.transform.position;
	}
	
	private void CalculateMoveDirection(TouchTI touch)
	{
		if (player.isBoosting)
		{
			return;
		}

		var touchPos = touch.position;
		
		// Example: centre (100, 100), touch (160, 180): the offset (60, 80) has length 100, above
		// 54, so it becomes (32.4, 43.2).
		var pos = new Vector3(touchPos.x, touchPos.y, 0.0f) - _center;
		if (pos.magnitude > 54.0f)
		{
			pos = pos.normalized*54.0f;
		}
		var screenPos = pos + _center;
		dpad2.transform.position = Camera.main.ScreenToViewportPoint(screenPos);
		
		// Equal to the clamped offset divided by 54, so its magnitude is at most 1. Continuing the
		// example, this gives (0.6, 0.8).
		Vector3 ret = new Vector3((screenPos.x - _center.x)/54.0f, (screenPos.y - _center.y)/54.0f, 0.0f);
		// Tiny offsets keep the previous direction.
		if (ret.magnitude > 0.1f)
		{
			_direction = ret;
		}
		
	}
	
	
	private void OnEnteredEvent(TouchTI touch)
	{
		pressed = true;
		
		var pos = Camera.main.ScreenToViewportPoint(touch.position);
		dpad2.transform.position = pos;
		dpad1.transform.position = pos;
		
		// Recomputed from dpad1 so later moves measure from the new touch point.
		_center = Camera.main.ViewportToScreenPoint(dpad1.transform.position);
		
		CalculateMoveDirection(touch);
	}
	
	
	private void OnMovedEvent(TouchTI touch)
	{
		CalculateMoveDirection(touch);
	}
	
	
	private void OnEndedEvent(TouchAbstractActionTI action)
	{
		pressed = false;
		// Direction is left unchanged after release.
		dpad2.transform.position = dpad1.transform.position;
	}
	
	public void SetText(string valStr) {
		bool show = valStr != null && valStr != string.Empty;
		dpad1_text.gameObject.SetActive (show);
		// The string is assigned even when it is hidden.
		dpad1_text.text = valStr;
		if (show) {
			SetTextAlpha (1);
		}
	}
	
	public void SetTextAlpha(float val) {
		Color dpadCol = dpad1.color;
		dpadCol.a = val;
		// The text takes dpad1's full colour, including RGB, with only alpha replaced.
		dpad1_text.color = dpadCol;
	}
	
	public void SetTextSize(float val) {
		// Rounds, so 17.5 becomes 18.
		dpad1_text.fontSize = Mathf.RoundToInt(val);
	}
}
