/*
 * Trigger entry sends HeartHit to the game manager, then destroys parentNode.
 */
using UnityEngine;

public class HeartCapture : MonoBehaviour 
{

	public GameObject gameManager;
	public GameObject parentNode;
	
	void Start ()
	{
	}
	
	
	void Update ()
	{
	}
	
	void OnTriggerEnter()
	{
		gameManager.SendMessage("HeartHit");
		Destroy(parentNode);
	}
}
