/*
 * Matches Db2ErrorStateWithParenthesizedCondition nodes against four member matchers. SqlState and
 * Value are optional atoms checked with the atom methods, while StateCode and Expr are required
 * compounds. Match checks them in that order, returns the first failing result, and otherwise
 * combines all four. MultiMatchCompound nests one loop per member in the same order, feeding each
 * level's result into the next, and yields one result per full combination.
 * GenerateMatchinePattern writes the four checks as one conjunction.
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
            public class Db2ErrorStateWithParenthesizedConditionMatcher : BaseTypeMatcher
            {
                private OptionMatcher SqlStatePropMatcher;
                private OptionMatcher ValuePropMatcher;
                private IMatcher StateCodePropMatcher;
                private IMatcher ExprPropMatcher;
                public Db2ErrorStateWithParenthesizedConditionMatcher(
                    OptionMatcher SqlStatePropMatcher,
                    OptionMatcher ValuePropMatcher,
                    IMatcher StateCodePropMatcher,
                    IMatcher ExprPropMatcher)
                {
                    this.SqlStatePropMatcher = SqlStatePropMatcher;
                    this.ValuePropMatcher = ValuePropMatcher;
                    this.StateCodePropMatcher = StateCodePropMatcher;
                    this.ExprPropMatcher = ExprPropMatcher;
                }
                /// <summary>
                /// Nodes of other types fail without any member being checked.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2ErrorStateWithParenthesizedCondition)
                    {
                        Db2ErrorStateWithParenthesizedCondition subject = (Db2ErrorStateWithParenthesizedCondition)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        // Optional atom: present with a specified matcher goes to MatchAtom, and
                        // absent with an unspecified matcher succeeds. A mismatch fails, for
                        // example a SqlState on the node with no SqlState matcher.
                        if (subject.SqlState.HasValue && this.SqlStatePropMatcher.Specified)
                            subResult = this.SqlStatePropMatcher.Matcher.MatchAtom(subject.SqlState.Value);
                        else if (!subject.SqlState.HasValue && !this.SqlStatePropMatcher.Specified)
                            subResult = new MatchResult(true);
                        else subResult = MatchResult.Fail;
                        // The early return keeps the first failing result and skips Value,
                        // StateCode and Expr.
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        // Value follows the same pairing rule as SqlState.
                        if (subject.Value.HasValue && this.ValuePropMatcher.Specified)
                            subResult = this.ValuePropMatcher.Matcher.MatchAtom(subject.Value.Value);
                        else if (!subject.Value.HasValue && !this.ValuePropMatcher.Specified)
                            subResult = new MatchResult(true);
                        else subResult = MatchResult.Fail;
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        // StateCode and Expr are required, so both always go to their matchers.
                        subResult = this.StateCodePropMatcher.MatchCompound(subject.StateCode);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        subResult = this.ExprPropMatcher.MatchCompound(subject.Expr);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
                /// <summary>
                /// Each level starts from the result produced by the level above it. For example,
                /// two SqlState results and one result for every other member give two yielded
                /// results.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var _ = currBs;
                    if (compound is Db2ErrorStateWithParenthesizedCondition)
                    {
                        Db2ErrorStateWithParenthesizedCondition c = (Db2ErrorStateWithParenthesizedCondition)compound;
                        IEnumerable<IMatchResult> bisSqlState;
                        if (c.SqlState.HasValue && this.SqlStatePropMatcher.Specified)
                            bisSqlState = this.SqlStatePropMatcher.Matcher.MultiMatchAtom(c.SqlState.Value, _, ctxt);
                        else if (!c.SqlState.HasValue && !this.SqlStatePropMatcher.Specified)
                            bisSqlState = MatchResult.SingleElementSequence(_);
                        else yield break;
                        foreach (var _SqlState in bisSqlState)
                        {
                            _ = _SqlState;
                            IEnumerable<IMatchResult> bisValue;
                            if (c.Value.HasValue && this.ValuePropMatcher.Specified)
                                bisValue = this.ValuePropMatcher.Matcher.MultiMatchAtom(c.Value.Value, _, ctxt);
                            else if (!c.Value.HasValue && !this.ValuePropMatcher.Specified)
                                bisValue = MatchResult.SingleElementSequence(_);
                            else break;
                            foreach (var _Value in bisValue)
                            {
                                _ = _Value;
                                foreach (var _StateCode in this.StateCodePropMatcher.MultiMatchCompound(c.StateCode, _, ctxt))
                                {
                                    _ = _StateCode;
                                    foreach (var _Expr in this.ExprPropMatcher.MultiMatchCompound(c.Expr, _, ctxt))
                                    {
                                        _ = _Expr;
                                        yield return _;
                                    }
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Writes (Db2ErrorStateWithParenthesizedCondition _: ((@`_.SqlState`
                /// :A)&amp;(@`_.Value` :B)&amp;(@`_.StateCode` :C)&amp;(@`_.Expr` :D))), where each
                /// letter is what that member matcher writes.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2ErrorStateWithParenthesizedCondition");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.SqlState` :");
                    SqlStatePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Value` :");
                    ValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.StateCode` :");
                    StateCodePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
