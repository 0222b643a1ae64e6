/*
 * Turns a five-chamber cylinder. G and F call rotate and rotateBack, which move targetPosition by
 * 1.25 radians (Quaternion.EulerAngles takes radians) and keep chamber between 1 and 5. Update
 * eases position toward the target at speed per second and clamps it so it never overshoots.
 */
using UnityEngine;

public class cylinder : MonoBehaviour {

	public float position;
	public float targetPosition;
	public int chamber = 1;
	public float speed = 1f;


	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.G)) 
		{
			rotate(5f);
		} 
		else if (Input.GetKeyDown(KeyCode.F)) 
		{
			rotateBack(5f);
		}

		if (position < targetPosition) 
		{
			position += Time.deltaTime * speed;
			if (position > targetPosition) 
			{
				position = targetPosition;
			}
			transform.localRotation = Quaternion.EulerAngles(position,0,0);
		} 
		else if (position > targetPosition) 
		{
			position -= Time.deltaTime * speed;
			if (position < targetPosition) 
			{
				position = targetPosition;
			}
			transform.localRotation = Quaternion.EulerAngles(position,0,0);

		}
	}

	public void rotate (float newSpeed) 
	{

		// Wraps after a full turn: from 5, position and target jump to -1.25, the += below sets
		// target to 0, and the next turn animates from -1.25 to 0.
		if (position >= 5f) 
		{
			position = -1.25f;
			targetPosition = -1.25f;

		}

		speed = newSpeed;
		chamber++;
		if (chamber >= 6) 
		{
			chamber = 1;
		}

		targetPosition += 1.25f;

	}

	public void rotateBack (float newSpeed) 
	{
		if (position <= 0f) {
			position = 6.25f;
			targetPosition = 6.25f;
		}

		speed = newSpeed;
		chamber--;
		if (chamber <= 0) 
		{
			chamber = 5;
		}

		targetPosition -= 1.25f;

	}
}
