using UnityEngine;
using SIS;
using PathologicalGames;
using UnitySampleAssets.CrossPlatformInput;

public class PlayerMovement : MonoBehaviour {

	public float speed = 6f;            // The speed that the player will move at.
	
	Vector3 movement;                   // The vector to store the direction of the player's movement.
	Animator anim;                      // Reference to the animator component.
	Rigidbody playerRigidbody;          // Reference to the player's rigidbody.
	int floorMask;
	float camRayLength = 100f;
	public GameObject bombPrefab;
	public GameObject bombAnimObj;
	public GameObject weaponObj;
	public PlayerInventory playerInventory;
	public GameObject buttonBombs;
	Vector3 currSpeed;
	PlayerShooting autoAim;
	float strength;
	bool tntVeloBool;

	void Awake()
	{
		floorMask = LayerMask.GetMask("Floor");
		anim = GetComponent<Animator>();
		playerRigidbody = GetComponent<Rigidbody>();
		autoAim = GetComponentInChildren <PlayerShooting>();
		playerInventory = GetComponent<PlayerInventory>();
	}

	void HandleBombs()
	{
		// With no bombs the button hides and throw input is ignored.
		if(playerInventory.amtBombs < 1)
		{
			buttonBombs.SetActive(false);
			return;
		}
		else
		{
			buttonBombs.SetActive(true);
		}

		if(CrossPlatformInputManager.GetButtonUp("TNT"))
		{
			// Only starts the animation; the actual throw happens when TNT is called.
			anim.SetTrigger("Bomb");
		}
	}

	void FixedUpdate()
	{
		// Store the input axes.
		float h = CrossPlatformInputManager.GetAxisRaw("Horizontal");
		float v = CrossPlatformInputManager.GetAxisRaw("Vertical");

		// Move the player around the scene.
		Move(h, v);
		
		// Animate the player.
		Animating(h, v);

	}

	void Update()
	{
		HandleBombs();
	}

	public void TNT()
	{

		PoolManager.Pools["explosive"].Spawn (bombPrefab.transform, transform.position, transform.rotation);
		// Each throw spawns from the pool at the player and costs one bomb.
		strength = 0f;
		playerInventory.ChangeBombAmt();
	}
	
	public void FocusTarget () 
	{
		if (autoAim.selectedTarget == null) 
		{
			return;
		}
		
		Vector3 targetPosition = autoAim.selectedTarget.position - transform.position;
		// Flattens the aim so the player only turns around the vertical axis.
		targetPosition.y = 0f;
		Quaternion newRotation = Quaternion.LookRotation(targetPosition);
		playerRigidbody.MoveRotation(newRotation);
	}



	void Move (float h, float v)
	{
		// Set the movement vector based on the axis input.
		movement.Set (h, 0f, v);
		
		// Normalise the movement vector and make it proportional to the speed per second.
		movement = movement.normalized * speed * Time.deltaTime;
		
		// Move the player to it's current position plus the movement.
		playerRigidbody.MovePosition (transform.position + movement);
		

		
		// A selected target overrides input direction for facing.
		if(autoAim.selectedTarget != null)
		{
			FocusTarget ();
		}
		else
		{
			// Faces the stick direction; with no input Atan2(0,0) gives 0, turning the player to
			// face forward.
			Quaternion newRotation = Quaternion.Euler(new Vector3(0f, Mathf.Atan2(h,v) * 180 / Mathf.PI, 0f));
			playerRigidbody.MoveRotation (newRotation);
		}
	}

	public void changeObjBombAnim(string _direction)
	{
		// Called with "start" or "end" to swap the held weapon for the bomb model during the
		// throw.
		if(_direction == "start")
		{
			bombAnimObj.SetActive(true);
			weaponObj.SetActive(false);
		}
		if(_direction == "end")
		{
			bombAnimObj.SetActive(false);
			weaponObj.SetActive(true);
		}
	}

	void Animating (float h, float v)
	{
		// Create a boolean that is true if either of the input axes is non-zero.
		bool walking = h >= 0.1f || v >= 0.1f || h <= -0.1f || v <= -0.1f;
		
		// Tell the animator whether or not the player is walking.
		anim.SetBool ("IsWalking", walking);
	}
}
