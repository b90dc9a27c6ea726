/*
 * Matches an OraAlterTablePropertiesSequence node by passing its Properties list of SqlClause
 * items to an injected sequence matcher. Match returns that matcher's result combined onto a fresh
 * success, or returns its failure unchanged. MultiMatchCompound yields each alternative result of
 * the sequence matcher, continuing from the caller's current result. GenerateMatchinePattern wraps
 * the sequence pattern in the node's pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public class OraAlterTablePropertiesSequenceMatcher : BaseTypeMatcher
		{
			ISeqMatcher<SqlClause> PropertiesPropMatcher;
			
			public OraAlterTablePropertiesSequenceMatcher(ISeqMatcher<SqlClause> PropertiesPropMatcher)
			{
				this.PropertiesPropMatcher = PropertiesPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraAlterTablePropertiesSequence)
				{
					OraAlterTablePropertiesSequence node = (OraAlterTablePropertiesSequence)compound;
					result = new MatchResult(true);
					IMatchResult 
					partialMatch = PropertiesPropMatcher.Match(
					0,
					node.Properties
					);
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound
			(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt
			)
			{
				IMatchResult currPath = currBs;
				// A node of any other type makes the enumeration empty, which the caller sees as
				// no match.
				if (compound is OraAlterTablePropertiesSequence)
				{
					OraAlterTablePropertiesSequence node = (OraAlterTablePropertiesSequence)compound;
					foreach (IMatchResult xresult in PropertiesPropMatcher.MultiMatch
					(
					0,
					node.Properties,
					currPath,
					ctxt
					))
					{
						currPath = xresult;
						yield return currPath;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAlterTablePropertiesSequence _");
				builder.Append(": (");
				builder.Append("(");
				// The field path `_.Properties` comes right before the sequence matcher's own
				// pattern, so the text shows which field the sequence applies to.
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
