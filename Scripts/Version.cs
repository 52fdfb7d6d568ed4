using System;
using System.Globalization;

[Serializable]
public class Version
{
	public readonly int num1;

	public readonly int num2;

	public readonly int num3;

	public readonly int num4;

	public Version(int num1, int num2 = 0, int num3 = 0, int num4 = 0)
	{
		this.num1 = num1;
		this.num2 = num2;
		this.num3 = num3;
		this.num4 = num4;
	}

	public static Version CreateFromFullNumber(string text)
	{
		string[] parts = text.Trim().TrimEnd('.').Split('.');
		int[] nums = new int[4];
		if (parts.Length > nums.Length)
		{
			return new Version(0);
		}
		for (int i = 0; i < parts.Length; i++)
		{
			if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out nums[i]))
			{
				return new Version(0);
			}
		}
		return new Version(nums[0], nums[1], nums[2], nums[3]);
	}

	public string fullNumber
	{
		get
		{
			return num1 + "." + num2 + "." + num3 + "." + num4;
		}
	}

	public string Number
	{
		get
		{
			return niceNumber();
		}
	}

	public string niceNumber()
	{
		return num1 + "." + num2 + "." + num3 + (num4 != 0 ? "." + num4 : "");
	}

	public static bool IsUnavailable(Version version)
	{
		return version.num1 < 0 || version == new Version(0);
	}

	private static int Compare(Version a, Version b)
	{
		if (a.num1 != b.num1)
		{
			return a.num1.CompareTo(b.num1);
		}
		if (a.num2 != b.num2)
		{
			return a.num2.CompareTo(b.num2);
		}
		if (a.num3 != b.num3)
		{
			return a.num3.CompareTo(b.num3);
		}
		return a.num4.CompareTo(b.num4);
	}

	public override bool Equals(object obj)
	{
		Version other = obj as Version;
		// Two versions are equal when all four parts match; a null or a non-Version is never
		// equal.
		return !(other is null) && Compare(this, other) == 0;
	}

	public override int GetHashCode()
	{
		return HashCode.Combine(num1, num2, num3, num4);
	}

	public static bool operator ==(Version a, Version b)
	{
		// Object.Equals handles null on either side, so == and != with null do not throw; the
		// ordering operators do throw on null.
		return Equals(a, b);
	}

	public static bool operator !=(Version a, Version b)
	{
		return !Equals(a, b);
	}

	public static bool operator <(Version a, Version b)
	{
		return Compare(a, b) < 0;
	}

	public static bool operator >(Version a, Version b)
	{
		return Compare(a, b) > 0;
	}

	public static bool operator <=(Version a, Version b)
	{
		return Compare(a, b) <= 0;
	}

	public static bool operator >=(Version a, Version b)
	{
		return Compare(a, b) >= 0;
	}
}
