/*
 * Enumerates the bindings for an OraConstraintStateValidateNoValidate node by handing its
 * ValidateNoValidateKeyword atom to the property matcher, and writes the matching pattern text.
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
		public partial class OraConstraintStateValidateNoValidateMatcher
			: BaseTypeMatcher
		{
			/// <summary>
			/// Yields each binding the keyword matcher builds on top of currBs. Any other node type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;

				if (compound is OraConstraintStateValidateNoValidate typed)
				{
					foreach (var bs0 in this.ValidateNoValidateKeywordPropMatcher.MultiMatchAtom(typed.ValidateNoValidateKeyword, bs, ctxt))
					{
						bs = bs0;
						yield return bs;

					}

				}
				
			}

			/// <summary>
			/// For example, with a keyword pattern K this writes
			/// "(OraConstraintStateValidateNoValidate _: ((@`_.ValidateNoValidateKeyword` :K)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append($"{nameof(OraConstraintStateValidateNoValidate)} _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append($"@`_.ValidateNoValidateKeyword` :");
				this.ValidateNoValidateKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
