using UnityEngine;

/// <summary>
/// Collects button and key presses into steering values. Update pushes those values to AirBusCtrl
/// each frame, after the keyboard is read, so key changes reach the controller in the same frame.
/// </summary>
public class MyAirInput : MonoBehaviour {
	public static MyAirInput Instance;
	public bool IS_DEBUG;

	bool isAccelerate;
	bool isBrake;
	bool isLeft;
	bool isRight;
	bool isUp;
	bool isDown;
	float accelerateVal;
	float leftRightVal;
	float upDownVal;


	/**************************************************************************/
	/*! 
        \fn AcceleratePress
        \brief  アクセルを押した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void AcceleratePress()
	{
		if( IS_DEBUG ) {
			Debug.Log( "AcceleratePress" );
		}

		isAccelerate = true;
	}

	/**************************************************************************/
	/*! 
        \fn AccelerateRelease
        \brief  アクセルを離した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void AccelerateRelease()
	{
		if( IS_DEBUG ) {
			Debug.Log( "AccelerateRelease" );
		}
		
		isAccelerate = false;
	}

	/**************************************************************************/
	/*!
		\fn	SetAccelerateValue
		\brief  アクセルの値を設定する
		
		\param
		persent 0で放置。最大で1.0の値が来る
		\retval	none
	*/
	/**************************************************************************/
	public void SetAccelerateValue( float persent )
	{
		// The value is stored as given, with no clamping. The expected range is 0 (no input) to
		// 1.0.
		accelerateVal = persent;
	}

	/**************************************************************************/
	/*! 
        \fn BrakePress
        \brief  ブレーキを押した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void BrakePress()
	{
		if( IS_DEBUG ) {
			Debug.Log( "BrakePress" );
		}
		
		isBrake = true;
		// A brake press clears the accelerate value. It stays 0 until SetAccelerateValue is called
		// again.
		accelerateVal = 0.0f;
	}

	/**************************************************************************/
	/*! 
        \fn BrakeRelease
        \brief  ブレーキを離した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void BrakeRelease()
	{
		if( IS_DEBUG ) {
			Debug.Log( "BrakeRelease" );
		}
		
		isBrake = false;
	}

	/**************************************************************************/
	/*!
		\fn	SetLeftRight
		\brief  左右入力の値を通知される(未使用)
		
		\param
		value -1 ~ 1
		\retval	none
	*/
	/**************************************************************************/
	public void SetLeftRight( float value )
	{
		// 使用しない
	}

	/**************************************************************************/
	/*! 
        \fn LeftPress
        \brief  左ボタンを押した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void LeftPress()
	{
		if( IS_DEBUG ) {
			Debug.Log( "LeftPress" );
		}
		
		isLeft = true;
		// Left and right share one value, so the most recent press wins. Holding left and then
		// pressing right gives 1.
		leftRightVal = -1.0f;
	}

	/**************************************************************************/
	/*! 
        \fn LeftRelease
        \brief  左ボタンを離した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void LeftRelease()
	{
		if( IS_DEBUG ) {
			Debug.Log( "LeftRelease" );
		}
		
		// Releasing either side sets the shared value to 0, even while the other key is still
		// held. Release left while right is down and the result is 0, not 1.
		isLeft = false;
		leftRightVal = 0.0f;
	}

	/**************************************************************************/
	/*! 
        \fn RightPress
        \brief  右ボタンを押した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void RightPress()
	{
		if( IS_DEBUG ) {
			Debug.Log( "RightPress" );
		}
		
		isRight = true;
		leftRightVal = 1.0f;
	}

	/**************************************************************************/
	/*! 
        \fn RightRelease
        \brief  右ボタンを離した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void RightRelease()
	{
		if( IS_DEBUG ) {
			Debug.Log( "RightRelease" );
		}
		
		isRight = false;
		leftRightVal = 0.0f;
	}

	/**************************************************************************/
	/*! 
        \fn UpPress
        \brief  上ボタンを押した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void UpPress()
	{
		if( IS_DEBUG ) {
			Debug.Log( "UpPress" );
		}

		// Up and down share one value the same way: the last press wins, and either release sets
		// it to 0.
		upDownVal = 1.0f;

		isUp = true;
	}

	/**************************************************************************/
	/*! 
        \fn UpRelease
        \brief  上ボタンを離した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void UpRelease()
	{
		if( IS_DEBUG ) {
			Debug.Log( "UpRelease" );
		}
		isUp = false;
		upDownVal = 0.0f;
	}

	/**************************************************************************/
	/*! 
        \fn DownPress
        \brief  下ボタンを押した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void DownPress()
	{
		if( IS_DEBUG ) {
			Debug.Log( "DownPress" );
		}
		
		isDown = true;
		upDownVal = -1.0f;
	}

	/**************************************************************************/
	/*! 
        \fn DownRelease
        \brief  下ボタンを離した時に呼ばれる
        \param	none
        \retval none
    */
	/**************************************************************************/
	public void DownRelease()
	{
		if( IS_DEBUG ) {
			Debug.Log( "DownRelease" );
		}
		isDown = false;
		upDownVal = 0.0f;
	}

	void KeyBoardUpdate()
	{
		// GetKeyDown and GetKeyUp each fire once per transition. If both happen in one frame,
		// press runs before release, so the key ends up released.
		if( Input.GetKeyDown( KeyCode.LeftArrow ) )	{ LeftPress(); }
		if( Input.GetKeyUp( KeyCode.LeftArrow ) )	{ LeftRelease(); }
		if( Input.GetKeyDown( KeyCode.RightArrow ) ){ RightPress(); }
		if( Input.GetKeyUp( KeyCode.RightArrow ) )	{ RightRelease(); }

		if( Input.GetKeyDown( KeyCode.UpArrow ) )	{ UpPress(); }
		if( Input.GetKeyUp( KeyCode.UpArrow ) )		{ UpRelease(); }
		if( Input.GetKeyDown( KeyCode.DownArrow ) )	{ DownPress(); }
		if( Input.GetKeyUp( KeyCode.DownArrow ) )	{ DownRelease(); }

		if( Input.GetKeyDown( KeyCode.LeftAlt ) )	{ BrakePress(); }
		if( Input.GetKeyUp( KeyCode.LeftAlt ) )		{ BrakeRelease(); }

		if( Input.GetKeyDown( KeyCode.Space ) )		{ AcceleratePress(); }
		if( Input.GetKeyUp( KeyCode.Space ) )		{ AccelerateRelease(); }
	}

	/// <summary>
	/// Only the left/right and up/down values are sent to the controller, each frame while a key is
	/// held, so idle keys leave the joystick and tilt in charge. With no controller, the values are
	/// kept but go nowhere.
	/// </summary>
	void UpdateAirBus() {
		if( AirBusCtrl.Instance && ( isLeft || isRight || isUp || isDown ) ) {
			AirBusCtrl.Instance.LeftRight( leftRightVal );
			AirBusCtrl.Instance.UpDown( upDownVal );
		}

	}


	void Awake()
	{
		// The static Instance points to the last component to run Awake.
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		// This only logs an error. Update still runs, and UpdateAirBus skips the calls while the
		// controller is missing.
		if( AirBusCtrl.Instance == null ) {
			Debug.LogError( "AirBusCtrl.Instance == null" );
		}
	}
	
	// Update is called once per frame
	void Update () {
		// キー入力取得
		KeyBoardUpdate();

		// エアバスへ入力を反映
		UpdateAirBus();
		
		if( IS_DEBUG ) {
			Debug.Log( "Accelearte val = " + accelerateVal );
		}
	}
}
