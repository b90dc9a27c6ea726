/*
 * Matches an OraPlCDeclarationSelfClauseArgument node whose ArgumentOption holds one of two
 * alternatives. The ChoiceMatcher given to the constructor fixes the expected Kind, and only a
 * node with that same Kind can match. The value then goes to the inner matcher as an atom for Kind
 * 1 or as a compound for Kind 2. MultiMatchCompound follows the same dispatch while streaming
 * results from a starting result, and GenerateMatchinePattern renders the pattern text.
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
        public partial class OraPlCDeclarationSelfClauseArgumentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher for ArgumentOption. Its Kind selects the alternative, and its Matcher
            /// checks the value.
            /// </summary>
            private ChoiceMatcher ArgumentOptionPropMatcher;
            public OraPlCDeclarationSelfClauseArgumentMatcher(ChoiceMatcher ArgumentOptionPropMatcher)
            {
                this.ArgumentOptionPropMatcher = ArgumentOptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlCDeclarationSelfClauseArgument)
                {
                    var c = (OraPlCDeclarationSelfClauseArgument)compound;
                    var r = new MatchResult(true);
                    // Comparing kinds first keeps a node with the other alternative from reaching
                    // the inner matcher, which then returns Fail.
                    if (c.ArgumentOption.Kind == ArgumentOptionPropMatcher.Kind)
                    {
                        {
                            IMatchResult r1;
                            // Example: both kinds equal 1, so Value1 is matched by MatchAtom. Any
                            // agreed Kind other than 1 or 2 gives Fail.
                            if (c.ArgumentOption.Kind == 1)
                                r1 = this.ArgumentOptionPropMatcher.Matcher.MatchAtom(c.ArgumentOption.Value1);
                            else
                                if (c.ArgumentOption.Kind == 2)
                                r1 = this.ArgumentOptionPropMatcher.Matcher.MatchCompound(c.ArgumentOption.Value2);
                            else
                                r1 = MatchResult.Fail;
                            // A failing sub-result is handed back itself instead of
                            // MatchResult.Fail.
                            if (!r1.Success)
                                return r1;
                            r = r.Combine(r1);
                        }
                    }
                    else
                        return MatchResult.Fail;
                    return r;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Streams the inner matcher's results seeded with currBs. A wrong node type, an
            /// unequal Kind or an unknown Kind gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationSelfClauseArgument)
                {
                    var c = (OraPlCDeclarationSelfClauseArgument)compound;
                    if (c.ArgumentOption.Kind == ArgumentOptionPropMatcher.Kind)
                    {
                        // Chosen by Kind and created with the current acc. Later changes to acc in
                        // the loop do not reach it.
                        IEnumerable<IMatchResult> papk1;
                        if (c.ArgumentOption.Kind == 1)
                            papk1 = this.ArgumentOptionPropMatcher.Matcher.MultiMatchAtom(c.ArgumentOption.Value1, acc, ctxt);
                        else if (c.ArgumentOption.Kind == 2)
                            papk1 = this.ArgumentOptionPropMatcher.Matcher.MultiMatchCompound(c.ArgumentOption.Value2, acc, ctxt);
                        else
                            yield break;
                        // Each inner result replaces acc and is yielded straight away, in the
                        // order the inner matcher produces it.
                        foreach (var r1 in papk1)
                        {
                            acc = r1;
                            yield return acc;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With choice pattern P, the output is (OraPlCDeclarationSelfClauseArgument _:
                // ((@`_.ArgumentOption` :P))).
                builder.Append("(");
                builder.Append("OraPlCDeclarationSelfClauseArgument ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArgumentOption` :");
                this.ArgumentOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
