/*
 * Matches Db2InsertStatement nodes through InsertStart and Body, both required, and the optional
 * IsolationClause, which is checked last. Match stops at the first member that fails, or combines
 * all three results. MultiMatchCompound nests loops in the same order, so every yielded result
 * carries bindings from all three members. GenerateMatchinePattern writes the three checks as a
 * conjunction.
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
            public class Db2InsertStatementMatcher : BaseTypeMatcher
            {
                private IMatcher InsertStartPropMatcher;
                private IMatcher BodyPropMatcher;
                private OptionMatcher IsolationClausePropMatcher;
                public Db2InsertStatementMatcher(
                    IMatcher InsertStartPropMatcher,
                    IMatcher BodyPropMatcher,
                    OptionMatcher IsolationClausePropMatcher)
                {
                    this.InsertStartPropMatcher = InsertStartPropMatcher;
                    this.BodyPropMatcher = BodyPropMatcher;
                    this.IsolationClausePropMatcher = IsolationClausePropMatcher;
                }
                /// <summary>
                /// Nodes of other types fail at once.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2InsertStatement)
                    {
                        Db2InsertStatement subject = (Db2InsertStatement)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        subResult = this.InsertStartPropMatcher.MatchCompound(subject.InsertStart);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        subResult = this.BodyPropMatcher.MatchCompound(subject.Body);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        // IsolationClause pairing: present with a specified matcher is matched,
                        // absent with an unspecified matcher succeeds, and any other pairing
                        // fails.
                        if (subject.IsolationClause.HasValue && this.IsolationClausePropMatcher.Specified)
                            subResult = this.IsolationClausePropMatcher.Matcher.MatchCompound(subject.IsolationClause.Value);
                        else if (!subject.IsolationClause.HasValue && !this.IsolationClausePropMatcher.Specified)
                            subResult = new MatchResult(true);
                        else subResult = MatchResult.Fail;
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
                /// <summary>
                /// For other node types nothing is yielded.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var _ = currBs;
                    if (compound is Db2InsertStatement)
                    {
                        Db2InsertStatement c = (Db2InsertStatement)compound;
                        foreach (var _InsertStart in this.InsertStartPropMatcher.MultiMatchCompound(c.InsertStart, _, ctxt))
                        {
                            _ = _InsertStart;
                            foreach (var _Body in this.BodyPropMatcher.MultiMatchCompound(c.Body, _, ctxt))
                            {
                                _ = _Body;
                                IEnumerable<IMatchResult> bisIsolationClause;
                                // The pairing test sits inside the Body loop but depends only on
                                // the node and the matcher. A mismatch therefore shows on its
                                // first run, and yield break ends the whole sequence before any
                                // result.
                                if (c.IsolationClause.HasValue && this.IsolationClausePropMatcher.Specified)
                                    bisIsolationClause = this.IsolationClausePropMatcher.Matcher.MultiMatchCompound(c.IsolationClause.Value, _, ctxt);
                                else if (!c.IsolationClause.HasValue && !this.IsolationClausePropMatcher.Specified)
                                    bisIsolationClause = MatchResult.SingleElementSequence(_);
                                else yield break;
                                // When IsolationClause is absent on both sides, this sequence
                                // holds only the Body result, so one result comes out per
                                // InsertStart and Body pair.
                                foreach (var _IsolationClause in bisIsolationClause)
                                {
                                    _ = _IsolationClause;
                                    yield return _;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Writes (Db2InsertStatement _: ((@`_.InsertStart` :A)&amp;(@`_.Body`
                /// :B)&amp;(@`_.IsolationClause` :C))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2InsertStatement");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.InsertStart` :");
                    InsertStartPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Body` :");
                    BodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.IsolationClause` :");
                    IsolationClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
