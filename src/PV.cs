/*
 * Holds shared scale vectors and wait objects so that scaling code and coroutines can reuse them
 * instead of allocating each time. Vect and Wait look a value up in a small cache and build a new
 * object when the value is not found.
 */
using System.Collections.Generic;
using UnityEngine;

public class PV
{
	public static readonly Color RGBA_255_112 = Colors.RGBA(255,255,255,112);
	public static readonly Color RGBA_255_0 = Colors.RGBA(255,255,255,0);
	public static readonly Vector3 VECTOR_0 = new Vector3(0, 0, 1);
	public static readonly Vector3 VECTOR_1 = new Vector3(1, 1, 1);
	public static readonly Vector3 VECTOR_2 = new Vector3(2, 2, 1);
	public static readonly Vector3 VECTOR_3 = new Vector3(3, 3, 1);
	public static readonly Vector3 VECTOR_4 = new Vector3(4, 4, 1);
	public static readonly Vector3 VECTOR_5 = new Vector3(5, 5, 1);
	public static readonly Vector3 VECTOR_6_P5 = new Vector3(6.5f, 6.5f, 1);
	public static readonly Vector3 VECTOR_4_P5 = new Vector3(4.5f, 4.5f, 1);
	public static readonly Vector3 VECTOR_P4 = new Vector3(0.4f, 0.4f, 1);
	public static readonly Vector3 VECTOR_P8 = new Vector3(0.8f, 0.8f, 1);
	public static readonly Vector3 VECTOR_P9 = new Vector3(0.9f, 0.9f, 1);
	public static readonly Vector3 VECTOR_1_P5 = new Vector3(1.5f, 1.5f, 1);
	public static readonly Vector3 VECTOR_1_P3 = new Vector3(1.3f, 1.3f, 1);
	public static readonly Vector3 VECTOR_0_430_0 = new Vector3(0, 430, 1);
	public static readonly Vector3 VECTOR_0_M137_0 = new Vector3(0, -137, 1);
	public static readonly Vector3 VECTOR_0_480_0 = new Vector3(0, 480, 1);
	public static readonly Vector3 VECTOR_0_900_0 = new Vector3(0, 900, 1);
	public static readonly Vector3 VECTOR_20 = new Vector3(20, 20, 1);
	public static readonly WaitForSeconds WAIT_FOR_0 = new WaitForSeconds(0);
	public static readonly WaitForSeconds WAIT_FOR_P1 = new WaitForSeconds(0.1f);
	public static readonly WaitForSeconds WAIT_FOR_P2 = new WaitForSeconds(0.2f);
	public static readonly WaitForSeconds WAIT_FOR_P5 = new WaitForSeconds(0.5f);
	public static readonly WaitForSeconds WAIT_FOR_1 = new WaitForSeconds(1f);
	public static readonly WaitForSeconds WAIT_FOR_4 = new WaitForSeconds(4f);

	/// <summary>
	/// Keys must match exactly as floats, so Vect(1.5f) hits the cache, but a computed value that
	/// differs in its last bit misses and gets a new vector.
	/// </summary>
	private static readonly Dictionary<float, Vector3> Vects = new Dictionary<float, Vector3>()
	{
		{0.4f, VECTOR_P4},
		{1.5f, VECTOR_1_P5},
		{1.3f, VECTOR_1_P3},
		{1f, VECTOR_1},
		{2f, VECTOR_2},
		{3f, VECTOR_3},
		{4f, VECTOR_4},
		{5f, VECTOR_5}
	};

	private static readonly Dictionary<float, WaitForSeconds> Waits = new Dictionary<float, WaitForSeconds>()
	{
		{0.1f, WAIT_FOR_P1},
		{0.2f, WAIT_FOR_P2}
	};

	/// <summary>
	/// Returns a Vector2 while the table holds Vector3 values whose z is 1, so z is dropped; for
	/// example, Vect(2.5f) is not cached and yields (2.5, 2.5).
	/// </summary>
	public static Vector2 Vect(float value) {
		return Vects.ContainsKey(value) ? Vects[value] : new Vector3(value, value, 1);
	}

	/// <summary>
	/// Only 0.1 and 0.2 seconds are cached; any other value, such as 0.5f, creates a new
	/// WaitForSeconds on each call.
	/// </summary>
	public static WaitForSeconds Wait(float value) {
		return Waits.ContainsKey(value) ? Waits[value] : new WaitForSeconds(value);
	}
}
