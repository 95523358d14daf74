using UnityEngine;

/// <summary>
/// Ballistic flight under gravity: launch speed, launch velocity, flight time and position.
/// </summary>
public class Throw
{
	public static readonly Vector3 Gravity = new Vector3(0f, -9.81f, 0f);

	/// <summary>
	/// The smallest launch speed that reaches end from start: v^2 = g * (h + sqrt(h^2 + d^2)),
	/// h the height to climb and d the horizontal distance.
	/// </summary>
	public static float ComputeMinSpeed(Vector3 start, Vector3 end)
	{
		Vector3 diff = end - start;
		float g = Gravity.magnitude;
		float h = diff.y;
		return Mathf.Sqrt(g * (h + diff.magnitude));
	}

	/// <summary>
	/// The launch velocity of the given speed that reaches end, on the flatter of the two arcs.
	/// With u the squared flight time, |D - G*u/2|^2 = speed^2 * u is a quadratic in u. False when
	/// the speed is too low.
	/// </summary>
	public static bool ComputeVelocity(Vector3 start, Vector3 end, float speed, ref Vector3 velocity)
	{
		Vector3 diff = end - start;
		float[] roots = new float[2];
		float a = 0.25f * Gravity.sqrMagnitude;
		float b = -(Vector3.Dot(diff, Gravity) + speed * speed);
		float c = diff.sqrMagnitude;
		int count = Roots.Quadratic(a, b, c, roots);
		if (count == 0)
		{
			// At the minimum speed the two arcs meet; rounding may lose that single root.
			if (speed > ComputeMinSpeed(start, end) * 0.999f && a > Roots.ZERO_EPS)
			{
				roots[0] = -b / (2f * a);
				count = 1;
			}
			else
			{
				return false;
			}
		}
		float u = roots[0] > 0f ? roots[0] : (count > 1 ? roots[1] : 0f);
		if (u <= 0f)
		{
			return false;
		}
		float t = Mathf.Sqrt(u);
		velocity = diff / t - Gravity * (0.5f * t);
		return true;
	}

	/// <summary>
	/// Time to reach end: from the horizontal speed, or for a vertical flight from the later root
	/// of the height equation.
	/// </summary>
	public static float ComputeDuration(Vector3 start, Vector3 end, Vector3 velocity)
	{
		Vector3 diff = end - start;
		Vector2 flat = new Vector2(diff.x, diff.z);
		Vector2 flatVelocity = new Vector2(velocity.x, velocity.z);
		if (flatVelocity.magnitude > Roots.ZERO_EPS)
		{
			return flat.magnitude / flatVelocity.magnitude;
		}
		float[] roots = new float[2];
		int count = Roots.Quadratic(0.5f * Gravity.y, velocity.y, -diff.y, roots);
		if (count == 0)
		{
			return 0f;
		}
		return count > 1 ? Mathf.Max(roots[0], roots[1]) : roots[0];
	}

	public static Vector3 ComputePosition(Vector3 start, Vector3 velocity, float time)
	{
		return start + velocity * time + Gravity * (0.5f * time * time);
	}
}
