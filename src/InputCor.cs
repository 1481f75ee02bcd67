/*
 * Folds gas and brake into one vertical axis: any positive brake sends -1, otherwise the gas value
 * passes straight through.
 */
using UnityEngine;

public class InputCor : MonoBehaviour
{
	public float gas;
	public float brake;

	public void SetGas(float var)
	{
		gas = var;
		SendVertical ();
	}

	public void SetBrake(float var)
	{
		brake = var;
		SendVertical ();
	}

	void SendVertical()
	{
		if(brake>0)
		{
			MnInput.ins.SetVertical(-1f);
		}
		else
		{
			MnInput.ins.SetVertical(gas);
		}
	}
}
