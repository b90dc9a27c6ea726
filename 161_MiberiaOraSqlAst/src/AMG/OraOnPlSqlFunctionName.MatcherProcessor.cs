/*
 * Matches a node that holds one PlSqlFunctionName property against a pattern, and prints that
 * pattern. Match does this once, and MultiMatchCompound does it lazily. Both paths hand the
 * property to the single property matcher given at construction. A node of any other type gets
 * MatchResult.Fail from Match and an empty sequence from MultiMatchCompound.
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
        public class OraOnPlSqlFunctionNameMatcher : BaseTypeMatcher
        {
            IMatcher PlSqlFunctionNamePropMatcher { get; }
            public OraOnPlSqlFunctionNameMatcher(
                IMatcher PlSqlFunctionNamePropMatcher
            )
            {
                this.PlSqlFunctionNamePropMatcher = PlSqlFunctionNamePropMatcher;
            }
            //Single Match for OraOnPlSqlFunctionName.
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraOnPlSqlFunctionName c2)
                {
                    // Starts from an empty success and combines the property's result into it.
                    // When the property fails, its own failing result is returned rather than
                    // MatchResult.Fail, so any detail that result carries reaches the caller.
                    var en1 = new MatchResult(true);
                    var r_1 = PlSqlFunctionNamePropMatcher.MatchCompound(c2.PlSqlFunctionName);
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
                if (compound is OraOnPlSqlFunctionName c3)
                {
                    // Each result from the property matcher is built on the incoming currBs and is
                    // yielded in turn. Zero property results means zero outputs.
                    foreach (var subRs_1 in PlSqlFunctionNamePropMatcher.MultiMatchCompound(c3.PlSqlFunctionName, acc, ctxt))
                    {
                        acc = subRs_1;
                        yield return acc;
                    }
                }
            }

            /// <summary>
            /// With a property pattern P, the output is (OraOnPlSqlFunctionName _:
            /// ((@`_.PlSqlFunctionName` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraOnPlSqlFunctionName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PlSqlFunctionName` :");
                PlSqlFunctionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
