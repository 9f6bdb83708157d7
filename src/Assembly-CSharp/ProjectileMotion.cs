/*
 * Launches the rigidbody with a force read from two input fields and split into x and y by an
 * angle in degrees. Reset returns it to the position recorded in Start and clears the inputs.
 */
using UnityEngine;

public class ProjectileMotion : com.quavovel.util.BMonoBehaviour
{
	private void Start()
	{
		this.ballInitpos = this.myRigidbody.transform.position;
	}

	public void applyForce()
	{
		// Both fields must parse, or no force is applied. The constant converts degrees to
		// radians: force 10 at angle 30 gives (8.66, 5, 0).
		if (float.TryParse(this.forceInput.text, out this.initialForce) && float.TryParse(this.angleInput.text, out this.angle))
		{
			float d = this.initialForce * Mathf.Cos(this.angle * 0.0174532924f);
			float d2 = this.initialForce * Mathf.Sin(this.angle * 0.0174532924f);
			this.myRigidbody.AddForce(new Vector3(d, d2, 0f));
		}
	}

	public void Reset()
	{
		this.myRigidbody.transform.position = this.ballInitpos;
		this.myRigidbody.velocity = Vector3.zero;
		this.forceInput.text = string.Empty;
		this.angleInput.text = string.Empty;
		this.initialForce = 0f;
		this.angle = 0f;
	}

	public ProjectileMotion()
	{
	}

	public UnityEngine.UI.InputField forceInput;

	public UnityEngine.UI.InputField angleInput;

	public Rigidbody myRigidbody;

	private float initialForce;

	private float angle;

	private Vector3 ballInitpos;
}
