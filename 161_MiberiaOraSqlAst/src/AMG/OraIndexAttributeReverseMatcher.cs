/*
 * Matches OraIndexAttributeReverse nodes on type alone, because the node has no properties to
 * compare. A successful match adds no bindings, and the pattern text holds only the type name.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public class OraIndexAttributeReverseMatcher
			: BaseTypeMatcher
		{

			/// <summary>
			/// Takes no arguments, because there is no property matcher to store.
			/// </summary>
			public OraIndexAttributeReverseMatcher(
				
			)
			{
				
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndexAttributeReverse typed)
				{
					// Type success gives a plain successful result with nothing combined into it.
					var result = new MatchResult(true);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields currBs once, unchanged, for the matching type. Any other type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraIndexAttributeReverse typed)
				{
					yield return bs;
				}
			}

			/// <summary>
			/// Writes "(OraIndexAttributeReverse _)" with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraIndexAttributeReverse)} _");
				builder.Append(")");
			}
		}
	}
}
