/*
 * Matches an OraTableLock node by its type alone and checks no child fields. Match succeeds for
 * that type and fails for any other. MultiMatchCompound yields the caller's current result
 * unchanged exactly once, and GenerateMatchinePattern writes only the type name.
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
		public class OraTableLockMatcher : BaseTypeMatcher
		{
			public OraTableLockMatcher()
			{
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraTableLock)
				{
					OraTableLock node = (OraTableLock)compound;
					result = new MatchResult(true);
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
				if (compound is OraTableLock)
				{
					OraTableLock node = (OraTableLock)compound;
					// The result passes through unchanged because nothing beyond the node type is
					// matched.
					yield return currPath;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTableLock _");
				builder.Append(")");
			}
		}
	}
}
