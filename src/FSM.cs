/*
 * Wanders a creature around its spawn point with a three-state machine ticked each frame from a
 * coroutine. Search walks toward random nearby points, Idle waits a set time, and BackHome walks
 * back once it strays more than 10 units. Update picks the legacy walk or eat animation from the
 * speed and idling fields.
 */
using UnityEngine;
using System.Collections;

public class FSM : MonoBehaviour {

	enum State{Idle, Search, BackHome};
	State state;

	CharacterController charContrl;


	public float gravity = 10f;
	private float timeCheck;
	private bool idling = false;
	private bool alive = true;
	private float speed = 6f;
	private float timer = 1;

	private float idlingTime = 5;
	public float idleTimeReset = 5;

	public bool iamACow = false;

	Vector3 target;
	Vector3 homePosition;
	Vector3 moveDirection;
	Vector3 lookDirection;

	void Awake()
	{
		homePosition = transform.position;
	}
	// Use this for initialization
	void Start () 
	{
		timeCheck = Time.time;
		charContrl = GetComponent<CharacterController>();
		state = State.Search;
		StartCoroutine("FSMach");
	}

	IEnumerator FSMach()
	{
		while (alive)
		{
			switch(state)
			{
			case State.Search: Search(); break;
			case State.Idle: Idle(); break;
			case State.BackHome: BackHome ();break;
			}
			yield return null;
		}
		
	}
	void Search() 
	{
		speed = 2f;
		Moving();
		
		if((homePosition - transform.position).magnitude > 10)
		{
			idling = false;
			state = State.BackHome;
		}
		
		// Integer Random.Range excludes its top, so a new target is chosen after more than 1 to 4
		// seconds, with the limit redrawn each frame.
		if(Time.time - timeCheck > Random.Range(1,5))
		{
			// Only x and y of the sphere point are kept and used as x and z offsets, giving a
			// target up to 10 units away horizontally.
			Vector2 direction = Random.insideUnitSphere * 10;
			target = new Vector3(direction.x, target.y, direction.y) + transform.position;
			timeCheck = Time.time;
			
			timer++;
			
		}
		// timer counts retargets and is compared with a fresh draw from 1 to 9 each frame.
		if(timer > Random.Range(1,10))
		{
			state = State.Idle;
			timer = 0;
			idling = true;
		}
	}

	void Idle() 
	{
		if(idling == true)
		{
			if(idlingTime > 0) 
			{
				idlingTime -= Time.deltaTime;
			}
			
			// Clamping makes the exact zero test below work: 0.01 left minus a 0.02 frame gives
			// -0.01, clamped to 0, and the walk resumes.
			if(idlingTime < 0) 
			{
				idlingTime = 0;
			}
			
			if(idlingTime == 0) 
			{
				idling = false;
				state = State.Search;
				idlingTime = idleTimeReset;
				speed = 2f;
			}
		}
	}
	void BackHome() 
	{
		speed = 2f;
		target = homePosition;
		Moving();
		
		if((homePosition - transform.position).magnitude <= 1)
		{
			state = State.Idle;
			idling = true;
		}
	}


	void Moving()
	{
		if(idling == false) 
		{
			// Move
			moveDirection = transform.TransformDirection(Vector3.forward);
			moveDirection.y -= gravity * Time.deltaTime * 10.0f;
			charContrl.Move(moveDirection * speed * Time.deltaTime);
	
			// Rotate
			lookDirection = target - transform.position;
			lookDirection.y = 0;
			Quaternion rotation = Quaternion.LookRotation( lookDirection );
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3);
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(animation.enabled)
		{
			if(speed == 2f)
			{
				animation.CrossFade("walk");
				if(iamACow == true)
				{
					animation["walk"].speed = 2;
				}
			}
			if(idling == true)
			{
				animation.CrossFade("eat");
			}
		}
		else
		{
			return;
		}
	}
}
