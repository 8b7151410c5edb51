/*
 * Turns touches into camera look and a floating left joystick. Update watches raw touches in the
 * bottom-left zone, centres the joystick textures where a touch begins and hides and resets them
 * when it ends. FingerGestures drag events in the band between xLeftJoyStick and xBJ pitch
 * GameSniper.playerController and yaw GameSniper.player, scaled by field of view and
 * GameData.sensitivityValue. Zone thresholds are authored for an 800x480 screen and scaled in
 * Start.
 */
using UnityEngine;

public class FingerEvent : MonoBehaviour
{
    private Vector2 beginFingerPos;

    public static float xRotateValue = 0;

    public static float yRotateValue;

    Quaternion lowerBodyDeltaRotation;

    Quaternion lowerBodyDeltaRotation2;

    private Vector3 rotateVec3;

    //屏幕试图灵敏度（相对于相机fov的值，缩小有效）
    private float xS;

    private float xSS;

    private int beginFingerIndex = -1;



    void Start()
    {
        // xSS is the base rotation per pixel; on a 1600-wide screen it is 0.5, so a full-width
        // swipe turns the same angle as on an 800-wide one.
        xSS = xS = 800f / Screen.width;
		
		// Field initializers run before Start, so these scale the 800x480 values: at width 1600,
		// xBJ becomes 1460 and xLeftJoyStick 600.
		xBJ*=Screen.width/800f;
	
		yBtn*=Screen.height/480f;
		
		xLeftJoyStick*=Screen.width/800f;
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++) {
            Touch t = Input.GetTouch(i);

            if (t.position.x <= xLeftJoyStick) {
                if (t.position.y <= yBtn) {

                    if (t.phase == TouchPhase.Began) {

                        Rect r = joyStickBg.pixelInset;

                        Vector2 pos = Input.GetTouch(i).position;

                        // Centres both textures on the touch point by offsetting half their size.
                        r.x = pos.x - r.width * 0.5f;
                        r.y = pos.y - r.height * 0.5f;

                        joyStickBg.pixelInset = r;

                        r = joyStick.pixelInset;

                        r.x = pos.x - r.width * 0.5f;
                        r.y = pos.y - r.height * 0.5f;

                        joyStick.pixelInset = r;

                        leftJoystick.JoystickAdjust();

                        joyStickBg.gameObject.SetActive(true);
                        joyStick.gameObject.SetActive(true);

                    } else if (t.phase == TouchPhase.Ended) {
                        joyStickBg.gameObject.SetActive(false);
                        joyStick.gameObject.SetActive(false);

                        leftJoystick.ResetJoystick();
                    }
                }
            }
        }
    }

    private bool bFingerMoveEnable = true;
	
	private float xBJ=730f;
	
	private float yBtn=425f;
	
	private float xLeftJoyStick=300f;

    public GUITexture joyStickBg;

    public GUITexture joyStick;

    public Joystick leftJoystick;

    float joyStickPressFingerIndex = -1;

    public void FingerMoveEnable() {
        bFingerMoveEnable = true;
    }

    public void FingerMoveDisable() {
        bFingerMoveEnable = false;
    }

    void OnEnable()
    {
        Debug.Log("Registering finger gesture events from C# script");
        FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
    }

    void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
        // Only the first finger to start a drag is tracked; a drag that begins beyond xBJ or
        // inside the joystick zone turns look rotation off until a move ends while no finger is
        // tracked.
        if (beginFingerIndex == -1) {
			if(fingerPos.x > xBJ||fingerPos.x<=xLeftJoyStick){
				bFingerMoveEnable=false;
				return;
			}

            beginFingerPos = fingerPos;

            beginFingerIndex = fingerIndex;
        }
    }

    void PlayerControllerRotate(Vector2 fingerPos)
    {          
        // fov * 0.0167 is about fov/60, so at fov 60 and sensitivity 1 the factor equals xSS, and
        // zooming to fov 30 halves turning speed.
        xS = xSS * Camera.mainCamera.fov * 0.0167f * GameData.sensitivityValue;

        // Vertical drag pitches the controller, negated so dragging up looks up; horizontal drag
        // yaws the player.
        float hValue = -fingerPos.y * xS;

        float yValue = fingerPos.x * xS;

        GameSniper.playerController.Rotate(hValue, 0, 0);

        Transform pCT = GameSniper.playerController.transform;

        // Clears any roll left on the controller so only pitch and yaw remain.
        rotateVec3 = pCT.eulerAngles;

        rotateVec3.z = 0;

        pCT.eulerAngles = rotateVec3;

        GameSniper.player.Rotate(0, yValue, 0);

        beginFingerPos = fingerPos;
    }

    void FingerGestures_OnFingerMove(DragGesture gesture)
    {
		// The band check is repeated on each move because a finger can slide into a control zone
		// after the drag began.
		if (!bFingerMoveEnable || !GameSniper.playerController|| GameData.gameState != GameState.GAMEPLAY) {
			return;
		}
		
		if(gesture.Position.x > xBJ||gesture.Position.x<=xLeftJoyStick){
			return;
		}
		
        // DeltaMove is the movement since the last event, so rotation is applied in small steps.
        PlayerControllerRotate(gesture.DeltaMove);
    }

    void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
    {
        // Clearing the index first lets the end of the tracked finger, or of any finger while none
        // is tracked, clear roll and re-enable look rotation.
        if (beginFingerIndex == fingerIndex) {
            beginFingerIndex = -1;
        }

        if (!GameSniper.playerController) {
            return;
        }
		
        if (beginFingerIndex == -1) {
            Transform pCT = GameSniper.playerController.transform;

            rotateVec3 = pCT.eulerAngles;

            rotateVec3.z = 0;

            pCT.eulerAngles = rotateVec3;
						
			bFingerMoveEnable=true;
        }
    }
}
