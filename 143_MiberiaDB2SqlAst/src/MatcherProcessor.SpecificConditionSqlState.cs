/*
 * Matches Db2SpecificConditionSqlState nodes by handing their SqlStateBody, a sequence of
 * SqlErrorStateCondition items, whole to a sequence matcher. Match returns that matcher's result,
 * MultiMatchCompound yields each of its results, and GenerateMatchinePattern writes the text form.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	namespace AMG
	{
	    public abstract partial class MatcherProcessor
        {
            public class Db2SpecificConditionSqlStateMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// A sequence matcher over SqlErrorStateCondition items, where the other matchers
                /// take single nodes.
                /// </summary>
                private ISeqMatcher<SqlErrorStateCondition> SqlStateBodyPropMatcher;
                public Db2SpecificConditionSqlStateMatcher(
                    ISeqMatcher<SqlErrorStateCondition> SqlStateBodyPropMatcher)
                {
                    this.SqlStateBodyPropMatcher = SqlStateBodyPropMatcher;
                }
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2SpecificConditionSqlState)
                    {
                        Db2SpecificConditionSqlState subject = (Db2SpecificConditionSqlState)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        // The body goes to the sequence matcher with 0 as its first argument. A
                        // failure is returned unchanged; a success is combined into the initial
                        // one.
                        subResult = this.SqlStateBodyPropMatcher.Match(0, subject.SqlStateBody);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var _ = currBs;
                    if (compound is Db2SpecificConditionSqlState)
                    {
                        Db2SpecificConditionSqlState c = (Db2SpecificConditionSqlState)compound;
                        // Same call as in Match, again with 0, yielding each result from the
                        // incoming state.
                        foreach (var _SqlStateBody in this.SqlStateBodyPropMatcher.MultiMatch(0, c.SqlStateBody, _, ctxt))
                        {
                            _ = _SqlStateBody;
                            yield return _;
                        }
                    }
                }
                /// <summary>
                /// Writes (Db2SpecificConditionSqlState _: ((@`_.SqlStateBody` :S))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2SpecificConditionSqlState");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.SqlStateBody` :");
                    SqlStateBodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
