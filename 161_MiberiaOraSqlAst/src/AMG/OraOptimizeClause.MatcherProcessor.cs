/*
 * Matches an optimize-clause node against a pattern by delegating its ConditionClause property to
 * one property matcher, and prints that pattern. Match gives a single result. MultiMatchCompound
 * lazily yields every result, each built on the result passed in. Nodes that are not
 * OraOptimizeClause fail in Match and yield nothing in MultiMatchCompound.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    abstract partial class MatcherProcessor
    {
        public class OraOptimizeClauseMatcher : BaseTypeMatcher
        {
            IMatcher ConditionClausePropMatcher { get; }
            public OraOptimizeClauseMatcher(
                IMatcher ConditionClausePropMatcher
            )
            {
                this.ConditionClausePropMatcher = ConditionClausePropMatcher;
            }
            //Single Match for OraOptimizeClause.
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOptimizeClause c2)
                {
                    // Success seed combined with the ConditionClause result. A failing
                    // ConditionClause result is handed back directly instead of MatchResult.Fail.
                    var en1 = new MatchResult(true);
                    var r_1 = ConditionClausePropMatcher.MatchCompound(c2.ConditionClause);
                    if (!r_1.Success)
                        return r_1;
                    en1 = en1.Combine(r_1);
                    return en1;
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is OraOptimizeClause c3)
                {
                    // Every ConditionClause match is yielded in order. If the condition matcher
                    // finds none, the sequence ends empty.
                    foreach (var subRs_1 in ConditionClausePropMatcher.MultiMatchCompound(c3.ConditionClause, acc, ctxt))
                    {
                        acc = subRs_1;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// With a condition pattern C, the text is (OraOptimizeClause _: ((@`_.ConditionClause`
            /// :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOptimizeClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionClause` :");
                ConditionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
