/*
 * Array helpers that grow an array on write and return the default value for an index past its
 * end. Transform helpers that reset local position, rotation and scale, or place a transform
 * between two others by a fraction.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ArrayEx
{
	public static void Set<T>(ref T[] array, int index, T value)
	{
		Set(ref array, index, value, false);
	}

	public static void Set<T>(ref T[] array, int index, T value, bool keepExisting)
	{
		// A null array is created just long enough for index; index 3 gives length 4. A short
		// array is resized to index + 1, keeping its contents, even when keepExisting then leaves
		// the slot alone.
		if(array == null) array = new T[index + 1];
		else if(array.Length <= index) System.Array.Resize(ref array, index + 1);
		if(keepExisting && !EqualityComparer<T>.Default.Equals(array[index], default(T))) return;
		array[index] = value;
	}

	public static T Get<T>(this T[] array, int index)
	{
		if(array == null || index >= array.Length) return default(T);
		return array[index];
	}
}

public static class TransformEx
{
	public static void Reset(this Transform t)
	{
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	public static void LerpBetween(this Transform t, Transform a, Transform b, float f)
	{
		t.position = Vector3.Lerp(a.position, b.position, f);
		t.rotation = Quaternion.Slerp(a.rotation, b.rotation, f);
	}
}
