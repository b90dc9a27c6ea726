/*
 * Matches an OraPlCDeclarationProperty node whose PropertyOption is one of two alternatives. The
 * ChoiceMatcher passed in at construction names the expected alternative through Kind. A node with
 * a different Kind fails, and a node with the same Kind has its value checked by the inner
 * matcher: as an atom for Kind 1 and as a compound for Kind 2. MultiMatchCompound streams results
 * under the same rule, and GenerateMatchinePattern writes the pattern text.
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
        public partial class OraPlCDeclarationPropertyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matcher holding the expected Kind and the Matcher for the chosen value.
            /// </summary>
            private ChoiceMatcher PropertyOptionPropMatcher;
            public OraPlCDeclarationPropertyMatcher(ChoiceMatcher PropertyOptionPropMatcher)
            {
                this.PropertyOptionPropMatcher = PropertyOptionPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlCDeclarationProperty)
                {
                    var c = (OraPlCDeclarationProperty)compound;
                    var r = new MatchResult(true);
                    // The Kind test comes first, so an unequal Kind fails before any value is
                    // inspected.
                    if (c.PropertyOption.Kind == PropertyOptionPropMatcher.Kind)
                    {
                        {
                            IMatchResult r1;
                            // Example: a node with Kind 2 and a matcher with Kind 2 sends Value2
                            // to MatchCompound. Equal kinds outside 1 and 2 still end in Fail.
                            if (c.PropertyOption.Kind == 1)
                                r1 = this.PropertyOptionPropMatcher.Matcher.MatchAtom(c.PropertyOption.Value1);
                            else
                                if (c.PropertyOption.Kind == 2)
                                r1 = this.PropertyOptionPropMatcher.Matcher.MatchCompound(c.PropertyOption.Value2);
                            else
                                r1 = MatchResult.Fail;
                            // The sub-result is returned unchanged when it fails, keeping its
                            // content for the caller.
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
            /// Yields nothing for a wrong node type, an unequal Kind or an unknown Kind. Otherwise
            /// it passes on each result of the inner matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult acc = currBs;
                if (compound is OraPlCDeclarationProperty)
                {
                    var c = (OraPlCDeclarationProperty)compound;
                    if (c.PropertyOption.Kind == PropertyOptionPropMatcher.Kind)
                    {
                        // The inner enumeration captures the current acc when it is created, so
                        // reassigning acc in the loop below does not affect it.
                        IEnumerable<IMatchResult> papk1;
                        if (c.PropertyOption.Kind == 1)
                            papk1 = this.PropertyOptionPropMatcher.Matcher.MultiMatchAtom(c.PropertyOption.Value1, acc, ctxt);
                        else if (c.PropertyOption.Kind == 2)
                            papk1 = this.PropertyOptionPropMatcher.Matcher.MultiMatchCompound(c.PropertyOption.Value2, acc, ctxt);
                        else
                            yield break;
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
                // With choice pattern P, the output is (OraPlCDeclarationProperty _:
                // ((@`_.PropertyOption` :P))).
                builder.Append("(");
                builder.Append("OraPlCDeclarationProperty ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PropertyOption` :");
                this.PropertyOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
