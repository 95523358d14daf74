using UnityEngine;


/// <summary>
/// Provides roots computation helper functions
/// </summary>
public class Roots
{
	/// <summary>
	/// Coefficients at or below this magnitude count as zero.
	/// </summary>
	public const float ZERO_EPS = 0.000001f;

	/// <summary>
	/// Linear : function finds a root of aline equation
	///         a*x+b = 0
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <returns> single root (float)</returns>
	public static float Linear(float a, float b)
	{
		// A near-zero slope returns 0, which cannot be told apart from a real root at 0.
		if (Mathf.Abs(a) > ZERO_EPS)
		{
			return -b / a;
		}
		else
		{
			//noRoot
			return 0.0f;
		}
	}

	/// <summary>
	/// Quadratic : function finds roots of a quadratic equation:
	///               x^2 + (b/a)*x + (c/a) = 0
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <param name="c"></param>
	/// <param name="x"></param>
	/// <returns>number of roots</returns>
	public static int Quadratic(float a, float b, float c, float[] x)
	{
		if (Mathf.Abs(a) > ZERO_EPS)
		{
			float k = 0.5f / a;
			// E.g. a=1, b=-3, c=2 gives D2=1 and roots 1 and 2.
			float D2 = b * b - 4.0f * a * c;

			if (D2 > 0.0f)
			{
				float D = Mathf.Sqrt(D2);
				x[0] = (-b - D) * k;
				x[1] = (-b + D) * k;
				return 2;
			}
			else if (D2 < 0.0f)
			{
				// noRoot
				return 0;
			}
			else
			{
				// if D == 0
				x[0] = -b * k;
			}
		}
		else
		{
			x[0] = Linear(b, c);
		}
		
		//oneRoot
		return 1;
	}
}
