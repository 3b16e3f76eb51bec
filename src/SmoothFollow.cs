/*
 * Moves a camera to trail a target named EmptyBody, easing its rotation toward the target's and
 * keeping it a set distance behind. Start sets a default height and distance, publishes them to
 * Variables and finds the target. Update adjusts the static height, localHeight and distance
 * according to GameManager's state, and FixedUpdate places and aims the camera from distance and
 * the damped angles. SetCameraAngle turns the target to one of nine preset yaws, and the follow
 * code swings the camera after it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	
	/// <summary>
	/// Rotating this object is how the preset views move the camera, since FixedUpdate follows its
	/// Euler angles.
	/// </summary>
	public Transform target;
	/// <summary>
	/// These are static, so all instances and any other class share one distance and one height;
	/// Update writes them and FixedUpdate reads distance.
	/// </summary>
	public static float distance;
	public static float height;
    /// <summary>
    /// Upper bound for height; that value divided by minFactor, one tenth of it by default, is the
    /// lower bound.
    /// </summary>
    public static float localHeight;

	public float heightDamping = 2.0f;

    public float rotationDamping = 3.0f;


    private bool setting;
    private bool stopLookAt;

    [HideInInspector]
    public float myDistance = 5.1f;


    int lerpSpeed = 8;

    private float myHeight = 8.7f;
    public static int minFactor = 10;

    void Start () {

        myHeight = 8.7f;
        myDistance = 5.1f;

        // Seeds the shared height and its bound from the default of 8.7 and records both defaults
        // in Variables. During gameplay, Update copies Variables.cameraDistance back into
        // myDistance.
        height = myHeight;
        localHeight = height;

        stopLookAt = false;

		UserPrefs.currentCameraControl = 0;

		Variables.cameraDistance = myDistance;
		Variables.cameraHeight = myHeight;

		// GameObject.Find returns null when no active object is named EmptyBody, and reading
		// transform from it then throws.
		target = GameObject.Find("EmptyBody").transform;
    }


    void Update()
    {
		//persistent target bug fix
		if (!target){
			// Finds the target again after the previous one is destroyed, because Unity's bool
			// conversion treats a destroyed object as false.
			target = GameObject.Find("EmptyBody").transform;
		}

        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.GAMEPLAY)
        {
            // Keeps the requested height off the floor: with localHeight 8.7 and minFactor 10, any
            // CameraRotation.y at or below 0.87 is raised to 8.7 / 9, about 0.97.
            if (CameraRotation.y <= (localHeight / minFactor))
            {
                CameraRotation.y = (localHeight / (minFactor - 1));
            }

            // Eases height toward the request, then clamps it between localHeight / minFactor and
            // localHeight.
            height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);


            if (height < (localHeight / minFactor))
            {
                height = (localHeight / minFactor);
            }

            if (height > localHeight)
            {
                height = localHeight;
            }

            // Takes the distance from the shared Variables value, so other code can change it
            // during gameplay.
            myDistance = Variables.cameraDistance;

			
		}
		else if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TUTORIAL)
		{

			// The tutorial applies the same floor and clamp but leaves myDistance unchanged.
			if (CameraRotation.y <= (localHeight / minFactor))
			{
				CameraRotation.y = (localHeight / (minFactor - 1));
			}

			height = Mathf.Lerp(height, CameraRotation.y, Time.deltaTime * lerpSpeed);
			
			
			if (height < (localHeight / minFactor))
			{
				height = (localHeight / minFactor);
			}
			
			if (height > localHeight)
			{
				height = localHeight;
			}
			

		}


        //Height for other screens
        if (SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CAMERAROTATION || 
            SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.LEVELCOMPLETE ||
            SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.RATEUS ||
            SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.CRASHED ||
            SingeltonBase<GameManager>.Instance.GetCurrentGameState() == GameManager.GameState.TIMEOVER)
        {
        }
        else
        {
            // Runs in every state not listed above, GAMEPLAY and TUTORIAL included. In each such
            // frame, height and localHeight return to myHeight and distance takes myDistance at
            // the end of Update; in the listed states the last values are kept.
            height = myHeight;

            localHeight = height;

            distance = myDistance;
        }
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed timestep, so the damping rate does not
    /// depend on frame rate.
    /// </summary>
    void FixedUpdate () {
	
		if (!target)
			return;		
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float wantedRotationAngleX = target.eulerAngles.x;
		float wantedRotationAngleZ = target.eulerAngles.z;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		float currentRotationAngleX = transform.eulerAngles.x;
		float currentRotationAngleZ = transform.eulerAngles.z;
		
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// LerpAngle takes the shorter way round, so going from 350 to 10 degrees passes through 0
		// rather than back through 180. Each axis closes rotationDamping times the timestep of its
		// remaining gap per step.
		currentRotationAngleX = Mathf.LerpAngle (currentRotationAngleX, wantedRotationAngleX, rotationDamping * Time.deltaTime);
		currentRotationAngleZ = Mathf.LerpAngle (currentRotationAngleZ, wantedRotationAngleZ, rotationDamping * Time.deltaTime);
		
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (currentRotationAngleX, currentRotationAngle, currentRotationAngleZ);
		

		// Place the camera distance meters behind the target and look at it
		transform.position = target.position;
		// Steps back from the target along the damped forward direction by distance, 5.1 units
		// when distance holds the default.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		
		transform.LookAt (target);
    }



	/**** UI Camera Angle Methods */
	public void SetCameraAngle()
	{
		// Maps currentCameraControl values 0 to 8 to a preset view; any other value only resets it
		// to 1, leaving the view unchanged until the next call.
		if (UserPrefs.currentCameraControl == 0)
		{
			SetInitialCameraView();	
		}
		
		else if (UserPrefs.currentCameraControl == 1)
		{
			SetMainCameraView();
		}
		
		else if (UserPrefs.currentCameraControl == 6)
		{
			SetBottomLeftCameraView();
		}
		
		else if (UserPrefs.currentCameraControl == 4)
		{
			SetTopLeftCameraView();  //Horse Left
		}
		
		else if (UserPrefs.currentCameraControl == 3)
		{
			SetTopCameraView();
		}
		
		else if (UserPrefs.currentCameraControl == 2) 
		{
			SetTopRightCameraView();  //Horse Right
		}
		
		else if (UserPrefs.currentCameraControl == 8)
		{
			SetBottomRightCameraView();
		}
		
		else if (UserPrefs.currentCameraControl == 5)
		{
			SetTopFrontCameraView();
		}
		
		else if (UserPrefs.currentCameraControl == 7)
		{
			SetBottomCameraView();
		}
		else
		{
			UserPrefs.currentCameraControl = 1;
		}
	}
	
	
	void SetTopCameraView()
	{
		SetDefaultsPosition();
		// Every preset tilts the target by the same 14.58727 degree pitch and differs only in yaw,
		// then sets CameraRotation.x to a base angle plus CameraRotation.rotationFactor.
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 270, 0));
		CameraRotation.x = (270 + CameraRotation.rotationFactor);
	}


	void SetBottomCameraView()
	{
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 90f, 0));
		CameraRotation.x = (90f + CameraRotation.rotationFactor);
	}


	void SetTopLeftCameraView()
	{
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 226f, 0));
		CameraRotation.x = (227 + CameraRotation.rotationFactor);
	}

	
	void SetTopRightCameraView()
	{
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 317f, 0));
		CameraRotation.x = (330 + CameraRotation.rotationFactor);
	}


	void SetBottomLeftCameraView()
	{
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 137, 0f));
		CameraRotation.x = (136 + CameraRotation.rotationFactor);

	}


	void SetBottomRightCameraView()
	{
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 42f, 0f));
		CameraRotation.x = (47 + CameraRotation.rotationFactor);
    }


	void SetTopFrontCameraView()
	{
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 180, 0));
		CameraRotation.x = (180 + CameraRotation.rotationFactor);
	}
	
	void SetMainCameraView()
	{
		SetDefaultsPosition();
		target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 0, 0f));
		CameraRotation.x = ( CameraRotation.rotationFactor);
	}
	

	void SetInitialCameraView()
	{
        SetDefaultsPosition();
        target.transform.localRotation = Quaternion.Euler(new Vector3(14.58727f, 180, 0));
		CameraRotation.x =  (CameraRotation.rotationFactor);

	}

    void SetDefaultsPosition()
    {
    }

}
