/*
 * Lets the player jump with the up arrow while a short downward raycast finds ground, and sends
 * Lost to mainCamSuper once airborne longer than maxOutTime.
 */
using UnityEngine;

public class JumpPlayer : MonoBehaviour 
{
	public bool 	isGrounded;
	public float 	notGroundedTime;
	public GameObject mainCamSuper;
	public float 	maxOutTime = 4f;
	// Use this for initialization
	public void Start () 
	{
		isGrounded = false;
		notGroundedTime = 0f;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(isGrounded && Input.GetKey(KeyCode.UpArrow))
		{
			Jump();
		}
	}
	
	public void Jump()
	{
		isGrounded = false;
		rigidbody.AddForce(new Vector3(0f, 20000f, 0f), ForceMode.Force);
	}
	
	public void FixedUpdate()
	{
		isGrounded = Physics.Raycast(transform.position, -Vector3.up, 0.9f);
		if(!isGrounded)
		{
			notGroundedTime += Time.deltaTime;
		}
		else
		{
			notGroundedTime = 0f;
		}
		
		// Lost is sent on every physics step past the limit, not only once.
		if(notGroundedTime > maxOutTime)
		{
			mainCamSuper.SendMessage("Lost");
		}
	}
}
