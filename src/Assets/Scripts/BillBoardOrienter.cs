using UnityEngine;

// It makes sure that the assigned node is always faced towards the camera.
public class BillBoardOrienter : MonoBehaviour
{
	private Camera m_Camera;

	public GameObject m_BillboardNode; // Assign the container whose child objects will always face the camera.


	void Awake()
	{
		m_Camera = Camera.main;
	}

	void Update()
	{
		// Aligns to the camera's rotation rather than its position, so the node stays parallel to
		// the view plane.
		m_BillboardNode.transform.LookAt(m_BillboardNode.transform.position + m_Camera.transform.rotation * -Vector3.forward,
            m_Camera.transform.rotation * Vector3.up);
	}
}
