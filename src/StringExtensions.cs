/*
 * Adds an array extension that joins element strings with a delimiter; for example, {1,2,3} with
 * ", " gives "1, 2, 3".
 */
using System.Text;

public static class StringExtensions
{
	public static string ToFormattedString<T>(this T[] arr, string delimiter)
	{
		if (arr.Length == 0)
			return string.Empty;
		
		StringBuilder sb = new StringBuilder();
		
		for (int i = 0; i < arr.Length - 1; i++)
		{
			sb.Append(arr[i].ToString() + delimiter);
		}
		
		sb.Append(arr[arr.Length - 1]);
	
		return sb.ToString();
	}
}
