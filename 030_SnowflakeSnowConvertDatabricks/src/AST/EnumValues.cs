/*
 * Maps each Punctuator kind to its source text, exposed through the ToText extension method.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/*************************************************************
 * The content of this file has been automatically generated *
 *************************************************************/

namespace Snowflake.SnowConvert.Databricks.AST
{
	internal static class EnumValues
	{
		/// <summary>
		/// Only a wrapper over GetText, so callers can write pt.ToText().
		/// </summary>
		public static string ToText(this Punctuator pt)
		{
			return GetText(pt);
		}
		private static string GetText(Punctuator kind)
		{
			string text;
			switch (kind)
			{
			case Punctuator.Quote:
				text = "\"";
				break;
			case Punctuator.LBracket:
				text = "[";
				break;
			case Punctuator.RBracket:
				text = "]";
				break;
			case Punctuator.Colon:
				text = ":";
				break;
			case Punctuator.Percentage:
				text = "%";
				break;
			// Any Punctuator value without a case here throws InvalidOperationException instead of
			// producing text.
			default:
				throw new InvalidOperationException();
			}
			return text;
		}
	}
}
