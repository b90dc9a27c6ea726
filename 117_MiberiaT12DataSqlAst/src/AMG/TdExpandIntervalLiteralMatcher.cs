/*
 * Matches a TdExpandIntervalLiteral node by delegating its one property, IntervalLiteral, to a
 * required matcher. Match wraps that result. MultiMatchCompound passes on every continuation the
 * property matcher yields. GenerateMatchinePattern nests the property's pattern inside the node's.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public class TdExpandIntervalLiteralMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Always applied, with no optional handling, because IntervalLiteral is matched as a
            /// plain compound.
            /// </summary>
            private IMatcher IntervalLiteralPropMatcher;

            public TdExpandIntervalLiteralMatcher(IMatcher IntervalLiteralPropMatcher)
            {
                this.IntervalLiteralPropMatcher = IntervalLiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdExpandIntervalLiteral)
                {
                    IMatchResult propResult;
                    TdExpandIntervalLiteral node = ((TdExpandIntervalLiteral)(compound));
                    result = new MatchResult(true);
                    // The outcome is decided entirely by this delegated match. A failure is
                    // returned as the property matcher produced it.
                    propResult = this.IntervalLiteralPropMatcher.MatchCompound(node.IntervalLiteral);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields exactly what the IntervalLiteral matcher yields, started from currBs. Zero
            /// inner matches give an empty sequence, and a node of another type also yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdExpandIntervalLiteral)
                {
                    TdExpandIntervalLiteral node = ((TdExpandIntervalLiteral)(compound));
                    foreach (IMatchResult literalMatch in this.IntervalLiteralPropMatcher.MultiMatchCompound(node.IntervalLiteral, current, ctxt))
                    {
                        current = literalMatch;
                        yield return current;
                    }
                }
                yield break;
            }

            /// <summary>
            /// With an inner pattern L, the text is (TdExpandIntervalLiteral _:
            /// ((@`_.IntervalLiteral` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdExpandIntervalLiteral _");

                builder.Append(": (");
                
                builder.Append("(");
                builder.Append(@"@`_.IntervalLiteral` :");
                this.IntervalLiteralPropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
               builder.Append(")");
               builder.Append(")");
            }
        }
    }
}
