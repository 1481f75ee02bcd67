/*
 * In-race HUD updated every frame. It drives a speed meter and label and a signed distance meter
 * whose color follows the sign. It also drives a slow-motion gauge that drains while active,
 * refills otherwise, and ends slow motion when empty.
 */
using UnityEngine;
using System.Collections;

public class UIGame : Singleton<UIGame> 
{	
	public UILabel timerLabel;
	public FillMeter speed;
	public FillMeter distance;
	public Color[] distanceColor;
	public FillMeter slowMo;
	
	float spd;
	float dist;
	bool isSlowMo;
	bool isGreen = true;
	
	bool spdShown = true;
	
	float slowMoCash = 1.0f;
	
	public GameObject speed100;
	
	void Update()
	{
		Speed();
		Distance();
		
		SlowMo();
	}
	
	public void Horn()
	{
		Singleton<PlayerDriver>.ins.Horn();
	}
	
	void SlowMo()
	{
		if (!isSlowMo)
		{
			if (slowMoCash < 1.0f)
			{
				// The gauge moves 0.2 per unscaled second, so it fills from empty in five seconds
				// and drains at the same rate.
				slowMoCash += Time.unscaledDeltaTime * 0.2f;
			}
			else if (slowMoCash != 1.0f)
			{
				slowMoCash = 1.0f;
			}
		}
		else
		{
			if (slowMoCash > 0.0f)
			{
				slowMoCash -= Time.unscaledDeltaTime * 0.2f;
			}
			else if (slowMoCash != 0.0f)
			{
				// ToggleSlowMo flips isSlowMo, so this call ends slow motion and restores
				// timeScale 1.
				slowMoCash = 0.0f;
				
				isSlowMo = true;
				ToggleSlowMo();
			}	
		}
		slowMo.fill.fillAmount = slowMoCash;
	}
	
	public void ToggleSlowMo()
	{
		isSlowMo = !isSlowMo;
		
		if (!isSlowMo)
		{
			Time.timeScale = 1.0f;
		}
		else
		{
			Time.timeScale = 0.4f;
		}
	}
	
	void Distance()
	{
		dist = Singleton<MnRace>.ins.distance;
		
		DistanceColor(dist);
		
		// Color is chosen from the sign first, then the meter shows the magnitude. For example,
		// -2500 shows 2.5 in the second color.
		dist = Mathf.Abs(dist);
		
		distance.label.text = (dist/1000.0f).ToString("F1");
		distance.fill.fillAmount = dist/Singleton<MnRace>.ins.targetDistance;
	}
	
	void DistanceColor(float value)
	{
		if (!isGreen && value > 0.0f)
		{
			distance.label.color = distanceColor[0];
			distance.fill.color = distanceColor[0];
			isGreen = true;
		}
		else if (isGreen && value < 0.0f)
		{
			distance.label.color = distanceColor[1];
			distance.fill.color = distanceColor[1];
			isGreen = false;
		}
	}
	
	void Speed()
	{
		spd = Singleton<MnRace>.ins.player.velocity.z;
		
		speed.fill.fillAmount = spd/Singleton<MnRace>.ins.player.maxSpeed;
		
		// The label shows velocity.z doubled, while the fill uses the raw value against maxSpeed.
		spd *= 2.0f;
		
		speed.label.text = spd.ToString("F0");
		
		// spdShown starts true, so speed must first be at or below 100 before the marker can
		// appear. It then shows once per crossing and hides after two seconds or when speed drops
		// back.
		if (spd > 100.0f)
		{
			if (!spdShown)
			{
				spdShown = true;
				
				speed100.SetActive(true);
				
				StartCoroutine(SpeedLabel());
			}
		}
		else
		{
			if (spdShown)
			{
				spdShown = false;
				speed100.SetActive(false);
			}
		}
	}
	
	IEnumerator SpeedLabel()
	{
		yield return new WaitForSeconds(2.0f);
		speed100.SetActive(false);
		
		yield return null;
	}
}
