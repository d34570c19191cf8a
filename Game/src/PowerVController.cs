/*
 * Bridges an Android gamepad, reached through MOGAController, to Unity-style per-key queries. The
 * PowerVInput component creates and starts the controller in Start, pauses and resumes it with
 * application focus, and shuts it down on destroy. Each PollPowerAInput call copies connection,
 * button and axis values into static fields and feeds each button through ProcessInput, which
 * advances that key's state in the shared inputList. GetKey, GetKeyDown and GetKeyUp only read
 * that array, so their answers change only when a poll runs.
 */
using UnityEngine;

/// <summary>
/// A key moves to DOWN on its first pressed poll, HOLD while still pressed, UP on the poll it is
/// released after HOLD, then UNDEFINE, which also means idle.
/// </summary>
public enum PowerVKeyState {
    POWERV_KEY_UP,
    POWERV_KEY_HOLD,
    POWERV_KEY_DOWN,
    POWERV_KEY_UNDEFINE
}

/// <summary>
/// Each member indexes inputList; qty counts the twelve real keys and sizes the array, so new keys
/// must go before it.
/// </summary>
public enum PowerVKeyCode
{
	KEYCODE_BUTTON_A,     // = 0
	KEYCODE_BUTTON_B,
    KEYCODE_BUTTON_X,
    KEYCODE_BUTTON_Y,
    KEYCODE_BUTTON_START,
    KEYCODE_BUTTON_SELECT,
    KEYCODE_BUTTON_L1,
    KEYCODE_BUTTON_R1,
    KEYCODE_DPAD_UP,
    KEYCODE_DPAD_DOWN,
    KEYCODE_DPAD_LEFT,
    KEYCODE_DPAD_RIGHT,
    qty,


}


public class PowerVInput : MonoBehaviour {
	public  static bool  CONNECTED = false;
    public static bool POWER_A_ACTIVE = false;
    public static bool IS_MOGA_PRO = false;
    public static float AXIS_Y = 0;
    public static float AXIS_X = 0;
    public static float AXIS_Z = 0;
    public static float PRO_AXIS_Y = 0;
    public static float PRO_AXIS_X = 0;
    public static float AXIS_LTRIGGER = 0;
    public static float AXIS_RTRIGGER = 0;
	private static PowerVKeyState[] inputList = new PowerVKeyState[(int)PowerVKeyCode.qty];

    /// <summary>
    /// Stick dead zone for the pro path: an axis of magnitude 0.2 or more becomes a D-pad press.
    /// </summary>
    static float CLAMP_VALUE = .2f;
	
	static AndroidJavaObject mActivity;

	/// <summary>
	/// Keeps focus that arrives before Start so Start can resume the controller it creates.
	/// </summary>
	bool mFocused;

	static MOGAController mController;

    /// <summary>
    /// Key values from MOGAController are compared with ACTION_DOWN 0 and ACTION_UP 1, so any other
    /// value drops the key to UNDEFINE in ProcessInput.
    /// </summary>
    class Controller
    {
        public const int ACTION_FALSE = 0;
        public const int ACTION_TRUE = 1;

        public const int ACTION_DISCONNECTED = 0;
        public const int ACTION_CONNECTED = 1;
        public const int ACTION_CONNECTING = 2;

        public const int ACTION_DOWN = 0;
        public const int ACTION_UP = 1;
    };
	public static bool anykey { get; set; }


    public void Awake()
	{	
		// Renames the object after its type and keeps it across scene loads, so one object holds
		// the controller for the whole run.
		gameObject.name = GetType().ToString();
		DontDestroyOnLoad(this);

		// Every key starts idle, the only state from which a press registers as DOWN.
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_A] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_B] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_X] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_Y] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_START] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_SELECT] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_L1] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_BUTTON_R1] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_DPAD_UP] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_DPAD_DOWN] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_DPAD_LEFT] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		inputList[(int)PowerVKeyCode.KEYCODE_DPAD_RIGHT] = PowerVKeyState.POWERV_KEY_UNDEFINE;
    }
	
	
	
    public void Start()
    {
        // Takes the current Android activity from UnityPlayer and hands it to MOGAController to
        // get the context the controller is built with.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = MOGAController.getInstance(currentActivity);
        mController = new MOGAController(context);
        mController.init();
        // Focus may arrive before Start while mController is still null, so the resume missed then
        // happens here.
        if (mFocused)
        {
            resumeController();
        }
    }
	
	private void resumeController()
	{
		if (mController != null)
		{
			mController.onResume();
		}
	}
	
	private void pauseController()
	{
		if (mController != null)
		{
			mController.onPause();
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
		// The null checks in both helpers cover focus changes before Start or after OnDestroy.
		mFocused = focus;
		if (mFocused)
		{
			resumeController();
		}
		else
		{
			pauseController();
		}
	}
	
	void OnDestroy()
	{
		if (mController != null)
		{
			// Clearing the static reference makes later polls do nothing instead of reaching an
			// exited controller.
			mController.exit();
			mController = null;
		}
	}

	public static bool GetKey(PowerVKeyCode keyCode)
	{
		// True only from the second consecutive pressed poll on; the first reports DOWN instead.
		if (inputList[(int)keyCode] == PowerVKeyState.POWERV_KEY_HOLD)
		{
			return true;
		}
		return false;
	}

	public static bool GetKeyUp(PowerVKeyCode keyCode)
	{
		if (inputList[(int)keyCode] == PowerVKeyState.POWERV_KEY_UP)
		{
			return true;
		}
		return false;
	}

	public static bool GetKeyDown(PowerVKeyCode keyCode)
	{
		if (inputList[(int)keyCode] == PowerVKeyState.POWERV_KEY_DOWN)
		{
			return true;
		}
		return false;
	}
	
	
	public static void PollPowerAInput()
	{
		
		if (mController != null)
		{
			int isConnected = mController.getState(1);
			int isPro = mController.getState(4);
			
			if(isConnected == Controller.ACTION_CONNECTED)
				CONNECTED = true;
			else
				CONNECTED = false;

			// Returning here leaves inputList, the axes and anykey at their values from the last
			// connected poll.
			if (!CONNECTED)
				return;

			int ButtonA = mController.getKeyCode(96);
			int ButtonB = mController.getKeyCode(97);
	    	int ButtonY = mController.getKeyCode(100);
	    	int ButtonX = mController.getKeyCode(99);
	    	int ButtonStart = mController.getKeyCode(108);
	       	int ButtonSelect = mController.getKeyCode(109);
          	int ButtonL1 = mController.getKeyCode(102);
	    	int ButtonR1 = mController.getKeyCode(103);

			int DpadUp = mController.getKeyCode(19);
	    	int DpadDown = mController.getKeyCode(20);
       		int DpadLeft = mController.getKeyCode(21);
	    	int DpadRight = mController.getKeyCode(22);

            AXIS_X = mController.getAxisValue(0);
            AXIS_Y = mController.getAxisValue(1);
            AXIS_Z = mController.getAxisValue(11);

            // On a pro controller the stick overrides the D-pad. Example: ProAxisX 0.5 marks both
            // sides pressed, then releases left since 0.5 >= 0.2, leaving right pressed; -0.5
            // leaves left pressed. Within ±0.2 the D-pad's own values stay.
            if (isPro == 1)
            {
                float ProAxisX = mController.getAxisValue(0);
                float ProAxisY = mController.getAxisValue(1);
                AXIS_LTRIGGER = mController.getAxisValue(17);
                AXIS_RTRIGGER = mController.getAxisValue(18);
                PRO_AXIS_X = ProAxisX;
                PRO_AXIS_Y = ProAxisY;
                IS_MOGA_PRO = true;

                if (Mathf.Abs(ProAxisX) >= CLAMP_VALUE)
                {
                    DpadLeft = Controller.ACTION_DOWN;
                    DpadRight = Controller.ACTION_DOWN;
                    if (ProAxisX >= CLAMP_VALUE)
                        DpadLeft = Controller.ACTION_UP;
                    if (ProAxisX <= -CLAMP_VALUE)
                        DpadRight = Controller.ACTION_UP;
                }

                // Same for Y: a positive value of at least 0.2 presses down and a negative one
                // presses up.
                if (Mathf.Abs(ProAxisY) >= CLAMP_VALUE)
                {
                    DpadUp = Controller.ACTION_DOWN;
                    DpadDown = Controller.ACTION_DOWN;
                    if (ProAxisY >= CLAMP_VALUE)
                        DpadUp = Controller.ACTION_UP;
                    if (ProAxisY <= -CLAMP_VALUE)
                        DpadDown = Controller.ACTION_UP;
                }
            }

		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_A,ButtonA);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_B,ButtonB);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_X,ButtonX);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_Y,ButtonY);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_START,ButtonStart);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_SELECT,ButtonSelect);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_L1,ButtonL1);
		    ProcessInput(PowerVKeyCode.KEYCODE_BUTTON_R1,ButtonR1);

		    ProcessInput(PowerVKeyCode.KEYCODE_DPAD_UP,DpadUp);
		    ProcessInput(PowerVKeyCode.KEYCODE_DPAD_DOWN,DpadDown);
		    ProcessInput(PowerVKeyCode.KEYCODE_DPAD_LEFT,DpadLeft);
		    ProcessInput(PowerVKeyCode.KEYCODE_DPAD_RIGHT,DpadRight);

			// Checks the values after the stick override, so tilting the stick on a pro controller
			// also sets anykey.
			if(ButtonA == Controller.ACTION_DOWN || ButtonB == Controller.ACTION_DOWN || ButtonX == Controller.ACTION_DOWN|| ButtonY == Controller.ACTION_DOWN|| ButtonStart == Controller.ACTION_DOWN|| ButtonSelect == Controller.ACTION_DOWN|| ButtonR1 == Controller.ACTION_DOWN|| ButtonL1 == Controller.ACTION_DOWN|| DpadUp == Controller.ACTION_DOWN || DpadDown == Controller.ACTION_DOWN|| DpadLeft == Controller.ACTION_DOWN|| DpadRight == Controller.ACTION_DOWN)
			{
				anykey = true;
			}
			else
			{
				anykey = false;
			}
		}
		
	}


    public static void PollTest()
    {
        // Forces CONNECTED and drives only the four D-pad keys from the arrow keys, so the state
        // machine runs without the device.
        CONNECTED = true;
        int DpadUp = Input.GetKey(KeyCode.UpArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;
        int DpadDown = Input.GetKey(KeyCode.DownArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;
        int DpadLeft = Input.GetKey(KeyCode.LeftArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;
        int DpadRight = Input.GetKey(KeyCode.RightArrow) ? Controller.ACTION_DOWN : Controller.ACTION_UP;

        ProcessInput(PowerVKeyCode.KEYCODE_DPAD_UP, DpadUp);
        ProcessInput(PowerVKeyCode.KEYCODE_DPAD_DOWN, DpadDown);
        ProcessInput(PowerVKeyCode.KEYCODE_DPAD_LEFT, DpadLeft);
        ProcessInput(PowerVKeyCode.KEYCODE_DPAD_RIGHT, DpadRight);
    }

    /// <summary>
    /// Advances a key one step per call. Example, pressed for three polls then released: DOWN,
    /// HOLD, HOLD, UP, then UNDEFINE. A press released after one poll goes DOWN then UNDEFINE with
    /// no UP, and a press right after UP passes through UNDEFINE before DOWN.
    /// </summary>
    public static void ProcessInput(PowerVKeyCode key,int value)
	{
		// up
		if(value == Controller.ACTION_DOWN && inputList[(int)key] == PowerVKeyState.POWERV_KEY_DOWN)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_HOLD;
		}
		else if(value == Controller.ACTION_DOWN && inputList[(int)key] == PowerVKeyState.POWERV_KEY_UNDEFINE)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_DOWN;
		}
		else if(value == Controller.ACTION_UP && inputList[(int)key] == PowerVKeyState.POWERV_KEY_HOLD)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_UP;
		}
		// keep holding
		else if(inputList[(int)key] == PowerVKeyState.POWERV_KEY_HOLD && value == Controller.ACTION_DOWN)
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_HOLD;
		}
		// error or all up
		else
		{
			inputList[(int)key] = PowerVKeyState.POWERV_KEY_UNDEFINE;
		}
	}
}
