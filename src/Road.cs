/*
 * Carries the length MnRoad adds to its next spawn z.
 */
using UnityEngine;

public class Road : MonoBehaviour 
{
	public float lenght;
}
