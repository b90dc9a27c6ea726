/*
 * Matches an OraPlCDeclarationSelfClause node against its optional Argument. The OptionMatcher
 * supplied at construction tells through Specified whether an Argument is expected. The node's
 * HasValue must agree with Specified, and when both are true, the Argument is matched as a
 * compound by the inner matcher. MultiMatchCompound applies the same rule over a stream of
 * results, and GenerateMatchinePattern writes the pattern text.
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
        public partial class OraPlCDeclarationSelfClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher whose Specified flag says whether an Argument must be present and
            /// whose Matcher checks it.
            /// </summary>
            private OptionMatcher ArgumentPropMatcher;
            public OraPlCDeclarationSelfClauseMatcher(OptionMatcher ArgumentPropMatcher)
            {
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlCDeclarationSelfClause)
                {
                    var c = (OraPlCDeclarationSelfClause)compound;
                    var r = new MatchResult(true);
                    {
                        IMatchResult r1;
                        // Present and specified: the compound is matched. Both absent: a plain
                        // success. Present without Specified, or Specified without a value: the
                        // match fails.
                        if (c.Argument.HasValue && ArgumentPropMatcher.Specified)
                            r1 = this.ArgumentPropMatcher.Matcher.MatchCompound(c.Argument.Value);
                        else
                            if (!c.Argument.HasValue && !ArgumentPropMatcher.Specified)
                            r1 = new MatchResult(true);
                        else
                            r1 = MatchResult.Fail;
                        // A failing sub-result is returned as it is.
                        if (!r1.Success)
                            return r1;
                        r = r.Combine(r1);
                    }
                    return r;
                }
                else
                    return MatchResult.Fail;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationSelfClause)
                {
                    var c = (OraPlCDeclarationSelfClause)compound;
                    IEnumerable<IMatchResult> papk1;
                    // Same cases as Match. In the both-absent case, acc is wrapped as a
                    // one-element sequence so the incoming result passes through, and a mismatch
                    // yields nothing.
                    if (c.Argument.HasValue && ArgumentPropMatcher.Specified)
                        papk1 = this.ArgumentPropMatcher.Matcher.MultiMatchCompound(c.Argument.Value, acc, ctxt);
                    else
                        if (!c.Argument.HasValue && !ArgumentPropMatcher.Specified)
                        papk1 = MatchResult.SingleElementSequence(acc);
                    else
                        yield break;
                    // Each result replaces acc and is yielded at once. The enumeration above
                    // already holds the acc it was created with.
                    foreach (var r1 in papk1)
                    {
                        acc = r1;
                        yield return acc;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With option pattern P, the output is (OraPlCDeclarationSelfClause _:
                // ((@`_.Argument` :P))).
                builder.Append("(");
                builder.Append("OraPlCDeclarationSelfClause ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
