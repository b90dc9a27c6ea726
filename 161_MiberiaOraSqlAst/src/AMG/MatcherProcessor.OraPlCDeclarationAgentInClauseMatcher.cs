/*
 * Matches an OraPlCDeclarationAgentInClause node by handing its Arguments property to one
 * sub-matcher supplied at construction. Match gives a single pass-or-fail result.
 * MultiMatchCompound streams every result the sub-matcher produces from a starting result.
 * GenerateMatchinePattern writes the same shape as pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlCDeclarationAgentInClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Arguments. It is set once by the constructor and read by all three
            /// methods.
            /// </summary>
            private IMatcher ArgumentsPropMatcher;
            public OraPlCDeclarationAgentInClauseMatcher(IMatcher ArgumentsPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails at once, and so does null, because an is test on null
                // is false.
                if (compound is OraPlCDeclarationAgentInClause)
                {
                    var c = (OraPlCDeclarationAgentInClause)compound;
                    var r = new MatchResult(true);
                    {
                        var r1 = ArgumentsPropMatcher.MatchCompound(c.Arguments);
                        // A failing sub-result is returned as it is rather than replaced by
                        // MatchResult.Fail, so whatever it carries reaches the caller.
                        if (!r1.Success)
                            return r1;
                        r = r.Combine(r1);
                    }
                    return r;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Yields one result for each way the sub-matcher can match Arguments starting from
            /// currBs. A node of another type gives an empty sequence, not a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationAgentInClause)
                {
                    var c = (OraPlCDeclarationAgentInClause)compound;
                    foreach (var r1 in ArgumentsPropMatcher.MultiMatchCompound(c.Arguments, acc, ctxt))
                    {
                        acc = r1;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With a sub-pattern P, the text written is (OraPlCDeclarationAgentInClause _:
                // ((@`_.Arguments` :P))).
                builder.Append("(");
                builder.Append("OraPlCDeclarationAgentInClause ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
