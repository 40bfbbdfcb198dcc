using UnityEngine;

public class PlayerCamera : MonoBehaviour {

	public GameObject target;
	private float relativeHeight = 1f;	// Y direction camera distance from player.
	private float zDistance = 3f;		// backwards camera distance from player.
	
	private float dampSpeed = 3.0f;
	private Vector3 filterVelocity = new Vector3();
	public Vector3 spyVectorPos;
	public Vector3 spyVectorVel;
	public Vector3 spyTargetPos;
	
	void Update ()
	{
		// Filter the target velocity:
		filterVelocity = Vector3.Lerp(filterVelocity, target.rigidbody.velocity, Time.deltaTime * dampSpeed);
		// Applied after the lerp, so the damped vertical speed also feeds the next frame's filter.
		filterVelocity.y = 0.2f * filterVelocity.y;			// mitigate vertical bumps
		// Compute relative camera position and make it world
		Vector3 relativeVector = new Vector3(0f, relativeHeight, -zDistance);
		
		// Squared length above 0.1, about 0.32 units/s; below that the camera keeps its last
		// heading instead of aiming along a near-zero vector.
		if(Vector3.Dot(filterVelocity, filterVelocity) > 0.1f)
		{
			// Lerp the camera orientation and velocity
			// make the camera front direction always parallel to the velocity
			transform.LookAt(transform.position + filterVelocity, Vector3.up);
		}
	
		// put the world position to make the cam pointing always towards the player
		Vector4 result = this.transform.localToWorldMatrix * new Vector4(relativeVector.x, relativeVector.y, relativeVector.z);
		// The Vector4 constructor leaves w at 0, so only rotation and scale apply, not the
		// camera's own position.
		Vector3 relativeVectorWorld = new Vector3(result.x, result.y, result.z);

		/* 
		In Unity world: 
			(Z forward, 		X right , 		Y up)
		Which maps to
		In our model world:	// X forward , 	Y up, 		Z right
			(forward vector = direction), 	(right_on_screen = -withdrawn) 	(back arrow)
		Camera offset hangs behind of the player by -withdrawn and up relative to the target
		(We want to be always hitched)
		*/
	
		// Make the camera position dependent of the player position, a distance of withdrawn + height
		Vector3 newCameraPosition = target.transform.position + relativeVectorWorld;
		// Set after LookAt, so the offset follows this frame's heading.
		transform.position = spyVectorPos = newCameraPosition;
		// Spy fields are only written here, for inspection.
		spyVectorVel = target.rigidbody.velocity;
		spyTargetPos = target.transform.position;	
	}
}
