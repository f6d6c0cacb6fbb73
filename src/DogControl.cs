/*
 * Makes a follower chase the object tagged Player with a two-state machine that a coroutine ticks
 * once per frame. Its speed is scaled to the distance, and it stands still once the player is far
 * away. The chosen speed is fed to the Animator each physics step.
 */
using UnityEngine;
using System.Collections;

public class DogControl : MonoBehaviour {

	enum State{Idle, Follow};
	State state;

	CharacterController charContrl;
	protected Animator animator;

	private GameObject Player;

	public float gravity = 10f;
	private bool alive = true;
	public float speed = 6f;
	Vector3 target;
	Vector3 moveDirection;
	Vector3 lookDirection;

	public bool idling = false;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		charContrl = GetComponent<CharacterController>();
		Player = GameObject.FindGameObjectWithTag("Player");
		state = State.Follow;
		StartCoroutine("FSMach");
	}

	IEnumerator FSMach()
	{
		while (alive)
		{
			switch(state)
			{
			case State.Idle: Idle(); break;
			case State.Follow: Follow();break;
			}
			yield return null;
		}

	}

	void Update () 
	{

	}

	void Idle () 
	{
		// The dog stands while the player is over 30 units away, and follows again once he is back.
		speed = 0;
		idling = (Player.transform.position - transform.position).magnitude > 30;
		if(idling == false)
		{
			state = State.Follow;
		}
	}

	void Follow () 
	{
		target = (Player.transform.position);
		// Moves with the speed set on the previous frame, since speed is only updated below.
		Moving();
		
		if((Player.transform.position - transform.position).magnitude < 5)
		{
			speed = 0.0f;
		}
		else
		{
			speed = 3;
		}
		// The checks run in order, so later ones win: at 12 units speed is first set to 3, then to
		// 6; under 5 units it is 0.
		if((Player.transform.position - transform.position).magnitude > 10)
		{
			speed = 6;
		}
		if((Player.transform.position - transform.position).magnitude > 30)
		{
			state = State.Idle;
		}
	}

	void Moving()
	{
		if(idling == false) 
		{
			// Move
			moveDirection = transform.TransformDirection(Vector3.forward);
			// Adds a downward pull, which is scaled by speed along with the forward part.
			moveDirection.y -= gravity * Time.deltaTime * 10.0f;
			charContrl.Move(moveDirection * speed * Time.deltaTime);
			
			// Rotate
			lookDirection = target - transform.position;
			lookDirection.y = 0;
			Quaternion rotation = Quaternion.LookRotation( lookDirection );
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3);
		}
	}

	void FixedUpdate(){
		animator.SetFloat ("Speed",speed);
	}
}
