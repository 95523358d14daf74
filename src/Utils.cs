using System;
using System.Globalization;
using System.Text.RegularExpressions;

public static class Utils
{
	/// <summary>
	/// The first number in the text, thousand separators allowed: "1,200 Diamonds" gives 1200.
	/// Text without a number gives 0.
	/// </summary>
	public static int GetNumbricInString(string text)
	{
		Match match = Regex.Match(text ?? string.Empty, @"\d+(,\d{3})*");
		return match.Success ? int.Parse(match.Value.Replace(",", string.Empty), CultureInfo.InvariantCulture) : 0;
	}

	public static int ToInt32(this string text)
	{
		return int.Parse(text.Trim(), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// hh:mm:ss, e.g. 5 hours 30 minutes gives "05:30:00".
	/// </summary>
	public static string ToHoursMinutesSeconds(this TimeSpan span)
	{
		return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
	}
}
