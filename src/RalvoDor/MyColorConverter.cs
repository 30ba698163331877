/*
 * Converts between a comma-separated string of integers and a List<int> for the component-model
 * type-conversion system. ConvertFrom splits a string on commas and parses each piece, and
 * ConvertTo joins a list back with commas. Other source and destination types go to the base
 * TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace RalvoDor;

public partial class MyColorConverter : TypeConverter
{
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		string text;
		List<int> list;
		if (value == null)
		{
			// A null value gives an empty list rather than an error.
			return new List<int>();
		}
		if ((text = value as string) != null)
		{
			list = new List<int>();
			// An empty string gives an empty list, because splitting it would yield one empty
			// piece that int.Parse rejects.
			string[] array = text.Length == 0 ? new string[0] : text.Split(new char[1] { ',' });
			foreach (string text2 in array)
			{
				// A piece that is not an integer, such as the empty middle of "1,,2", makes
				// int.Parse throw; "3,15,7" gives [3, 15, 7].
				list.Add(int.Parse(text2));
			}
			return list;
		}
		return base.ConvertFrom(context, culture, value);
	}

	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		if (sourceType == typeof(string))
		{
			return true;
		}
		return base.CanConvertFrom(context, sourceType);
	}

	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			return true;
		}
		return base.CanConvertTo(context, destinationType);
	}

	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		StringBuilder stringBuilder;
		object result;
		// The double negation means this branch runs only when converting to string.
		if (!(destinationType != typeof(string)))
		{
			List<int> list = value as List<int>;
			if (list != null && GetListCountOf(list) > 0)
			{
				stringBuilder = new StringBuilder();
				foreach (int num in list)
				{
					stringBuilder.AppendFormat("{0},", num);
				}
				// Each number is written with a trailing comma, so the last comma is cut: [3, 15]
				// builds "3,15," and returns "3,15".
				RemoveFromBuilderAt(stringBuilder, GetBuilderLength(stringBuilder) - 1, 1);
				return stringBuilder.ToString();
			}
			// A null value, a non-list value or an empty list all become an empty string.
			result = "";
		}
		else
		{
			result = base.ConvertTo(context, culture, value, destinationType);
		}
		return result;
	}

	public MyColorConverter()
	{
	}

	internal static int GetListCountOf(object list)
	{
		return ((List<int>)list).Count;
	}

	internal static int GetBuilderLength(object builder)
	{
		return ((StringBuilder)builder).Length;
	}

	internal static object RemoveFromBuilderAt(object builder, int startIndex, int length)
	{
		return ((StringBuilder)builder).Remove(startIndex, length);
	}
}
