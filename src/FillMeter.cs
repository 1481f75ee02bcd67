/*
 * Meter view references: a fill sprite and a label, with no logic here.
 */
using UnityEngine;

public class FillMeter : MonoBehaviour 
{
	public UISprite fill;
	public UILabel label;
}
