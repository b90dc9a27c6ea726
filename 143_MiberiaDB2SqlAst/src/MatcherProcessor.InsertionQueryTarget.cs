/*
 * Matches Db2InsertionQueryTarget nodes by handing their Query member to one inner matcher. Match
 * gives a single result, MultiMatchCompound gives every result, and GenerateMatchinePattern gives
 * the pattern text.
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
            public class Db2InsertionQueryTargetMatcher : BaseTypeMatcher
            {
                private IMatcher QueryPropMatcher;
                public Db2InsertionQueryTargetMatcher(
                    IMatcher QueryPropMatcher)
                {
                    this.QueryPropMatcher = QueryPropMatcher;
                }
                /// <summary>
                /// Other node types fail. For this type, a failing Query result is returned
                /// unchanged; a success is combined into an initial success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2InsertionQueryTarget)
                    {
                        Db2InsertionQueryTarget subject = (Db2InsertionQueryTarget)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        subResult = this.QueryPropMatcher.MatchCompound(subject.Query);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
                /// <summary>
                /// Yields each Query result, starting from the incoming state; for other node types
                /// the sequence is empty.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var _ = currBs;
                    if (compound is Db2InsertionQueryTarget)
                    {
                        Db2InsertionQueryTarget c = (Db2InsertionQueryTarget)compound;
                        foreach (var _Query in this.QueryPropMatcher.MultiMatchCompound(c.Query, _, ctxt))
                        {
                            _ = _Query;
                            yield return _;
                        }
                    }
                }
                /// <summary>
                /// Writes (Db2InsertionQueryTarget _: ((@`_.Query` :Q))), where Q is written by the
                /// Query matcher.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2InsertionQueryTarget");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Query` :");
                    QueryPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
