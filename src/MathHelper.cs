using UnityEngine;

public class MathHelper
{
	/** <summary>The direction of the vector in degrees, from Atan2(y, x).</summary> */
	public static float getAngle(Vector2 vector)
	{
		return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
	}

	/** <summary>The point at that angle (degrees) and distance from the origin.</summary> */
	public static Vector2 getVector2FromAngle(float angle, float radius)
	{
		return new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * radius;
	}

	/** <summary>a modulo b, never negative for b > 0: -90 mod 360 gives 270.</summary> */
	public static float trueMod(float a, float b)
	{
		return (a % b + b) % b;
	}

	public static bool Approximately(float a, float b, float tolerance)
	{
		return Mathf.Abs(a - b) <= tolerance;
	}

	/** <summary>The signed shortest turn from a to b, in -180..180: 350 to 10 gives 20.</summary> */
	public static float getAngleDifference(float a, float b)
	{
		return trueMod(b - a + 180, 360) - 180;
	}
}
