/*
 * Drifts a cloud shadow each frame at a random speed between the minimum and maximum. It does
 * nothing while no parent is set.
 */
using UnityEngine;

public class CloudShadowController : MonoBehaviour {
	public GameObject parent;
	public Vector3 direction =new Vector3(1,1,0);
	public Vector3 startPosition =new Vector3(-2000, 3000, -2000);
    public float resetDistance = 4000f;
	private float _speed;
    public float speedMin = 150;
    public float speedMax = 300;
	// Use this for initialization
	void Start () {
		_speed = Random.Range (speedMin, speedMax);
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (parent == null)
	    {
	        return;
	    }
		Vector3 steps = direction * _speed * Time.deltaTime;
		transform.Translate (steps);
		// Distance is measured on x and z only. Once it reaches resetDistance, the shadow jumps
		// back to the parent plus startPosition and draws a new speed. For example, with no
		// rotation and a still parent, it starts 2000 back on x and z and resets near x = 3464.
		if (Vector2.Distance(new Vector2(parent.transform.position.x, parent.transform.position.z), new Vector2(transform.position.x, transform.position.z)) >= resetDistance)
		{
		    transform.position = parent.transform.position + startPosition;
		    _speed = Random.Range(speedMin, speedMax);
		}
	}
}
