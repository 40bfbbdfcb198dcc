using UnityEngine;

public class PlayerControl : MonoBehaviour 
{
	private float 	angSpeed;
	public Vector3 xzVel;
	public Vector3 yVel;
	private float xzspeedMag = 5f;
	// Use this for initialization
	void Awake ()
	{
		// Compute cosine & sin rotation speed from known linear speed & the speed magnitude
		// (known cirumference & linear speed) & the speed magnitude
		angSpeed = 180f
			* xzspeedMag					// Circunference
			/ 2f / Mathf.PI;				// circle raduis (diameter / 2)

		// Set the initial velocity
		rigidbody.velocity = Vector3.forward * xzspeedMag;
		xzVel = new Vector3();
	}
	
	// Update is called once per frame
	void Update ()
	{


		// Degrees for this frame, as AngleAxis expects.
		float mov = Input.GetAxis("Horizontal") * angSpeed * Time.deltaTime;
		Quaternion angleRot = Quaternion.AngleAxis(mov, Vector3.up);

		rigidbody.velocity = angleRot * rigidbody.velocity;
		// Set unit magnitude to the velocity vector
		xzVel.x = rigidbody.velocity.x;
		xzVel.z = rigidbody.velocity.z;
		// Horizontal speed is forced back to xzspeedMag while the vertical part keeps gravity and
		// jumps; zero horizontal velocity normalizes to zero.
		rigidbody.velocity = xzspeedMag * Vector3.Normalize(xzVel) + new Vector3(0, rigidbody.velocity.y, 0);
		// Set orientation always towards the velocity vector
		transform.LookAt(transform.position - Vector3.Cross(rigidbody.velocity, Vector3.up), Vector3.up);	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Pickup"){
		}
	}
}
