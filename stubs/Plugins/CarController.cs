// Stand-in for the vehicle physics package (CarController and its Drivetrain): a small arcade
// model that drives the rigidbody along its forward axis from what the subclass's GetInput gives.
using UnityEngine;

public class Drivetrain
{
	// 1 going forward, -1 in reverse, 0 standing.
	public int gear;
}

public abstract class CarController : MonoBehaviour
{
	public Drivetrain drivetrain = new Drivetrain();
	public float maxSpeed = 20f;
	public float maxReverseSpeed = 5f;
	public float acceleration = 5f;
	public float braking = 10f;
	public float rolling = 1f;
	public float turnSpeed = 60f;//degrees per second at full lock and full speed

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

	// Clutch, engine start and target gear are read but not used.
	protected void FixedUpdate()
	{
		float throttle, brake, steer, handbrake, clutch;
		bool startEngine;
		int targetGear;
		GetInput(out throttle, out brake, out steer, out handbrake, out clutch, out startEngine, out targetGear);

		float dt = Time.fixedDeltaTime;
		Vector3 velocity = rigidbody.velocity;
		float speed = Vector3.Dot(velocity, transform.forward);
		// Braking slows the car down and then backs it up.
		if (handbrake > 0f)
		{
			speed = 0f;
		}
		else if (throttle > 0f || brake > 0f)
		{
			speed += (Mathf.Clamp01(throttle) * acceleration - Mathf.Clamp01(brake) * braking) * dt;
			speed = Mathf.Clamp(speed, -maxReverseSpeed, maxSpeed);
		}
		else
		{
			speed = Mathf.MoveTowards(speed, 0f, rolling * dt);
		}

		transform.Rotate(0f, Mathf.Clamp(steer, -1f, 1f) * turnSpeed * speed / maxSpeed * dt, 0f);
		rigidbody.velocity = transform.forward * speed + Vector3.up * velocity.y;

		if (speed > 0.01f)
		{
			drivetrain.gear = 1;
		}
		else if (speed < -0.01f)
		{
			drivetrain.gear = -1;
		}
		else
		{
			drivetrain.gear = 0;
		}
	}
}
