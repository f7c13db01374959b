/*
 * Converts Unity input axes and on-screen controls into the driving inputs that the CarController
 * base requests. Throttle and brake start from raw axis values, then tagged scene objects override
 * them: a pressed collider or button forces full throttle or brake, and a tagged knob's angle sets
 * the steering. The handbrake follows a public flag set from outside.
 */
using UnityEngine;

public class AxisCarController : CarController {
	
	/// <summary>
	/// Read on every GetInput call: true holds the handbrake fully on (1), false releases it (0).
	/// </summary>
	public bool handbrakestatus;
	public string throttleAxis = "Throttle";
	public string brakeAxis = "Brake";
	
	protected override void GetInput (out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear) {
		// Clutch, start engine aren't used.
		clutchInput = 0f;
		startEngineInput = false;
		
		// Initialize controls.
		throttleInput = 0f;
		brakeInput = 0f;
		steerInput = 0f;
		handbrakeInput = 0f;
		// Gear shifting flags.
		bool shiftgearUp = false;
		bool shiftgearDown = false;
		
		// Determine what the throttle, brake, steer and handbrake should now be.
		throttleInput = Input.GetAxisRaw(throttleAxis);
		brakeInput = Input.GetAxisRaw(brakeAxis);

        // Each override can only raise a value to 1, so when a control is released the axis
        // reading stays, and keyboard or joystick input still works alongside it.
        if (GameObject.FindWithTag("gaz") != null) {
            ZALREVIA_Collider ecgaz = GameObject.FindWithTag("gaz").GetComponent<ZALREVIA_Collider>();
            if (ecgaz.Presses.Count > 0) {
                throttleInput = 1;
            }
        }

        if (GameObject.FindWithTag("fren") != null) {
            ZALREVIA_Collider efren = GameObject.FindWithTag("fren").GetComponent<ZALREVIA_Collider>();
            if (efren.Presses.Count > 0) {
                brakeInput = 1;
            }
        }

        if (GameObject.FindWithTag("gazpedalnew") != null) {
            if (GameObject.FindWithTag("gazpedalnew").GetComponent<ButtonPressed>().PressedButton) {
                throttleInput = 1;
            }
        }

		  if (GameObject.FindWithTag("frenpedalnew") != null) {
            if (GameObject.FindWithTag("frenpedalnew").GetComponent<ButtonPressed>().PressedButton) {
                brakeInput = 1;
            }
        }

        if (GameObject.FindWithTag("direksiyon") != null) {
            ZALREVIA_Knob ewheel = GameObject.FindWithTag("direksiyon").GetComponent<ZALREVIA_Knob>();
            // The knob angle is passed on as-is, with no scaling or clamping here.
            steerInput = ewheel.CurrentAngle;
        }

		if (handbrakestatus) {
                handbrakeInput = 1;
            }
			else{
            handbrakeInput = 0;
        }
		
		// Determine target gear based on the shifting flags.
		targetGear = drivetrain.gear;
		if (shiftgearUp && !shiftgearDown)
			targetGear++;
		else if (shiftgearDown && !shiftgearUp)
			targetGear--;
	}
}
