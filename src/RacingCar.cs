/*
 * Arcade car movement. Each fixed step while racing, gas and dir set a target velocity that is
 * lerped toward from the rigidbody's current one, and that velocity is then written back. Gears
 * from gearPassSpeeds divide acceleration and briefly cut gas after each upshift. Engine pitch
 * blends throttle with the position inside the current gear. A pause message makes the body
 * kinematic and silences the sounds.
 */
using UnityEngine;

public class RacingCar : MonoBehaviour
{
	Rigidbody rigid;

	[HideInInspector] public EffectsAudio effectsAudio;
	[HideInInspector] public float maxSpeed, minSpeed;
	[HideInInspector] public float acceleration;
	[HideInInspector] public float breakForce;
	[HideInInspector] public float steerSpeed;
	[HideInInspector] public float gearPassTime;
	[HideInInspector] public float[] gearPassSpeeds;

	int curGear = 1;
	float gearTime;

	float pitchGas, pitchGear;

	public float gas;
	public float dir;
	public Vector3 velocity;
	
	void Start()
	{
		curGear = 1;
		rigid = GetComponent<Rigidbody>();

		if (!MnRace.ins) 
		{
			enabled = false;
		}
	}
	
	public void FixedUpdate() 
	{
		pitchGas = Mathf.Clamp01(Mathf.Lerp(pitchGas, gas, 0.1f));

		// Pitch rises across the current gear band. With thresholds 0, 30, 60 in gear 2 at speed
		// 45, (45-30)/(60-30) = 0.5, which maps to 0.625.
		pitchGear = Mathf.Clamp01((velocity.z - gearPassSpeeds[curGear-1])/(gearPassSpeeds[curGear]-gearPassSpeeds[curGear-1]));
		pitchGear = Mathf.Lerp(0.25f, 1.0f, pitchGear);

		if (Singleton<MnRace>.ins.isRacing)
		{
			effectsAudio.EnginePitch(pitchGear*0.6f + pitchGas*0.4f);
			// Dividing by timeScale strengthens steering in slow motion, by 2.5 times at timeScale
			// 0.4.
			dir *= steerSpeed/Time.timeScale;
			Drive();
			Steer();
			rigid.velocity = velocity;
		} 
		else 
		{
			effectsAudio.EnginePitch(pitchGas);
		}
	}

	void Steer()
	{		
		if (Time.timeScale > 0.0f)
		{
			velocity.x = Mathf.Lerp(rigid.velocity.x, dir, Time.fixedDeltaTime*4.0f);
		}

		effectsAudio.SkidSound(velocity.z > 50.0f && Mathf.Abs(velocity.x) > 5.0f);
	}

	void Drive() 
	{
		if (gas > 0.0f) 
		{
			// After an upshift, gearTime counts down and gas is zeroed, so speed is not pushed up
			// during the shift.
			if (gearTime > 0.0f) 
			{
				gearTime -= Time.deltaTime;
				gas = 0.0f;
			}
			else 
			{
				velocity.z = Mathf.Lerp(rigid.velocity.z, maxSpeed, Time.fixedDeltaTime * acceleration / curGear);
			}

			effectsAudio.BrakeSound(false);

		} else if (gas < 0.0f && velocity.z - minSpeed > 2.0f) {
			velocity.z = Mathf.Lerp(rigid.velocity.z, minSpeed, Time.fixedDeltaTime * breakForce);

			effectsAudio.SpeedBreak(velocity.z > 40.0f);
		}  else {
			gas = 0.0f;
			velocity.z = Mathf.Lerp(rigid.velocity.z, minSpeed, Time.fixedDeltaTime * 0.1f);

			effectsAudio.BrakeSound(false);
		}

		GearBox();
	}

	void GearBox()
	{
		// It shifts up on reaching the next threshold and down only below 90% of the current
		// gear's lower threshold, so the gears do not flicker around a single speed.
		if (curGear < gearPassSpeeds.Length - 1 && velocity.z >= gearPassSpeeds[curGear])
		{
			curGear ++;
			gearTime = gearPassTime;

			effectsAudio.GearSound();
		}

		if (curGear > 1 && velocity.z < gearPassSpeeds[curGear-1]*0.9f)
		{
			curGear --;
		}
	}

	void Awake()
	{
		Messenger<string, object>.AddListener("OnGamePause", PauseListener);
	}

	void OnDestroy()
	{
		Messenger<string, object>.RemoveListener("OnGamePause", PauseListener);
	}

	void PauseListener(string key, object value)
	{
		OnGamePause(value);
	}

	public void OnGamePause(object value)
	{
		bool b = (bool)value;

		enabled = !b;
		rigid.isKinematic = b;

		if (b)
		{
			effectsAudio.EnginePitch(0.0f);
			effectsAudio.BrakeSound(false);
			effectsAudio.SkidSound(false);
		}
	}
}
