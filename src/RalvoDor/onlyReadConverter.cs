/*
 * Converts comma-separated integer text to a List<int> and back for component-model type
 * conversion. ConvertFrom splits and parses the text, while ConvertTo joins the list with commas
 * using the two static helpers. Both CanConvert methods return false, so callers that check them
 * first will not invoke these conversions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace RalvoDor;

public class onlyReadConverter : TypeConverter
{
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		string text;
		List<int> list;
		if (value == null)
		{
			return new List<int>();
		}
		// Each comma-separated piece must parse as an int, so "3,5" gives [3,5], while "" or
		// "1,,2" throws.
		if ((text = value as string) != null)
		{
			list = new List<int>();
			string[] array = text.Split(',');
			foreach (string text2 in array)
			{
				list.Add(int.Parse(text2));
			}
			return list;
		}
		return base.ConvertFrom(context, culture, value);
	}

	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		StringBuilder stringBuilder;
		object result;
		if (!(destinationType != typeof(string)))
		{
			List<int> list = value as List<int>;
			if (list != null && GetListCount(list) > 0)
			{
				stringBuilder = new StringBuilder();
				foreach (int num in list)
				{
					stringBuilder.AppendFormat("{0},", num);
				}
				// Drops the trailing comma: [3,5] builds "3,5," and then becomes "3,5".
				RemoveFromBuilder(stringBuilder, stringBuilder.Length - 1, 1);
				return stringBuilder.ToString();
			}
			// Null, non-list and empty-list values all become an empty string.
			result = "";
		}
		else
		{
			result = base.ConvertTo(context, culture, value, destinationType);
		}
		return result;
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		return false;
	}

	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	{
		return false;
	}

	internal static int GetListCount(object list)
	{
		return ((List<int>)list).Count;
	}

	internal static object RemoveFromBuilder(object builder, int startIndex, int length)
	{
		return ((StringBuilder)builder).Remove(startIndex, length);
	}
}
