/*
 * Escapes quote characters inside string literals for embedded statements. IsApplicable checks the
 * literal's inner text with a regular expression that matches any quote, and NewNode rebuilds that
 * text character by character. The rebuild puts a backslash before each backtick, single or double
 * quote unless a run of backslashes before it already escapes it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
	/// <summary>
	/// Replaces the quotes used in literal expressions with their equivalents for SnowFlake.
	/// </summary>
	[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
	[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
	public class TSqlQuoteReplacer : TSqlSingleReplaceAstDelegate<SqlLiteralExpr, SqlLiteralExpr, TSqlEmbeddedStatementContext>
	{
		/// <summary>
		/// A quote matches whether or not backslashes precede it, so any quote in the body makes
		/// the node applicable.
		/// </summary>
		private const string QuotesPattern = @"[\\]*[\']|[\\]*[\`]|[\\]*[\""]";

		private static Dictionary<char, string> QuotesEquivalences { get; } = new Dictionary<char, string>()
		{
			{'`', @"\`" },
			{'\'', @"\'" },
			{'"', @"\""" },
		};

		protected override bool IsApplicable(SqlLiteralExpr node, TSqlEmbeddedStatementContext context)
		{
			var text = node.Literal?.Text;
			return text != null
				&& text.Length > 1
				&& System.Text.RegularExpressions.Regex.IsMatch(text.Substring(1, node.GetEnd().Text.Length - 2), QuotesPattern);
		}

		protected override SqlLiteralExpr NewNode(SqlLiteralExpr node, TSqlEmbeddedStatementContext ctx)
		{
			var literalValue = node.Literal.Text
				.Substring(1, node.GetEnd().Text.Length - 2);

			var textResult = new System.Text.StringBuilder();
			// Counts consecutive backslashes just before the current character; any other
			// character resets it to zero.
			int backslashes = 0;
			foreach (char c in literalValue)
			{
				// Every quote gets one backslash added, unless it is already escaped by an odd run
				// of backslashes before it.
				if (QuotesEquivalences.ContainsKey(c) && backslashes % 2 == 0)
				{
					textResult.Append(QuotesEquivalences[c]);
				}
				else
				{
					textResult.Append(c);
				}
				// For \" the count is 1 (odd), so the quote stays as is; for \\" it is 2 (even),
				// so the output becomes \\\".
				backslashes = c == '\\' ? backslashes + 1 : 0;
			}
			// The result is an unquoted string built from the rebuilt text.
			return Sql.LiteralExpr(Sql.NlString(textResult.ToString()));
		}
	}
}
