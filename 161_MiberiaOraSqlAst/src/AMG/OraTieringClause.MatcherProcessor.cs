/*
 * Matches a tiering-clause node by its type alone, because the matcher has no property matchers,
 * and prints the pattern for it. Match returns success for the right type, and MultiMatchCompound
 * passes the incoming result through once. Any other node fails or yields nothing.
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
        public class OraTieringClauseMatcher : BaseTypeMatcher
        {
            public OraTieringClauseMatcher()
            {
            }
            //Single Match for OraTieringClause.
            public override IMatchResult Match(ICompound compound)
            {
                // Any OraTieringClause succeeds with a fresh success result, since no property is
                // inspected. Any other node gets MatchResult.Fail.
                if (compound is OraTieringClause c1)
                {
                    return new MatchResult(true);
                }
                else
                    return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var acc = currBs;
                if (compound is OraTieringClause c2)
                {
                    // Yields the incoming result once, unchanged, because there is nothing to add
                    // to it.
                    yield return acc;
                }
            }

            /// <summary>
            /// The output is always the fixed text (OraTieringClause _), with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraTieringClause _");
                builder.Append(")");
            }
        }
    }
}
