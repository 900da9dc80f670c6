using UnityEngine;

public class CameraScript : MonoBehaviour 
{
	public Transform target;

	// Use this for initialization
	void Start () 
	{
		// Found by name at start; scenes need an object named exactly "Player".
		target = GameObject.Find ("Player").transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The camera sits half a unit above the player and ten units back on z so the 2D scene
		// stays in view.
		transform.position = new Vector3(target.position.x, target.position.y+.5f, target.position.z - 10);
	}
}
