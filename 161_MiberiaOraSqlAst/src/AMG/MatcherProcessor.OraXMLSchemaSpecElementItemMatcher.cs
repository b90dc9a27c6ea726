/*
 * Matches OraXMLSchemaSpecElementItem nodes, whose ElementItem holds one of two alternatives
 * marked by a ChoiceKind. The ChoiceMatcher names the kind it expects and carries one matcher for
 * it. A node matches only when its kind equals that expected kind and the carried matcher accepts
 * the value stored for that kind. Match returns one combined result, while MultiMatchCompound
 * yields every binding the inner matcher finds from the caller's bindings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraXMLSchemaSpecElementItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Supplies the expected ChoiceKind and the matcher used on whichever value that kind
            /// selects.
            /// </summary>
            private ChoiceMatcher ElementItemPropMatcher;

            public OraXMLSchemaSpecElementItemMatcher(
                ChoiceMatcher ElementItemPropMatcher
            )
            {
                this.ElementItemPropMatcher = ElementItemPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var r = MatchResult.Fail;
                if (compound is OraXMLSchemaSpecElementItem a)
                {
                    r = new MatchResult(true);
                    IMatchResult r1;
                    // Kinds are compared first. For example, a node of Kind2 checked against a
                    // Kind1 matcher fails here without any value matching. When the kinds agree,
                    // Kind1 reads Value1 and Kind2 reads Value2; any other kind fails.
                    if (a.ElementItem.Kind == ElementItemPropMatcher.Kind)
                        if (a.ElementItem.Kind == ChoiceKind.Kind1)
                            r1 = ElementItemPropMatcher.Matcher.MatchCompound(a.ElementItem.Value1);
                        else if (a.ElementItem.Kind == ChoiceKind.Kind2)
                            r1 = ElementItemPropMatcher.Matcher.MatchCompound(a.ElementItem.Value2);
                        else
                            r1 = MatchResult.Fail;
                    else
                        r1 = MatchResult.Fail;
                    // The inner failure is returned as it is, skipping the combine.
                    if (!r1.Success)
                        return r1;
                    r = r.Combine(r1);
                }
                else
                {
                    // Sets the same Fail value already held, so a type miss returns Fail.
                    r = MatchResult.Fail;
                }

                return r;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var r = currBs;
                if (compound is OraXMLSchemaSpecElementItem a)
                {
                    // A kind mismatch skips the whole block, so the sequence ends empty.
                    if (a.ElementItem.Kind == ElementItemPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> e1;
                        // Selects the stored value by kind, as Match does; an unlisted kind ends
                        // the sequence at once.
                        if (a.ElementItem.Kind == ChoiceKind.Kind1)
                            e1 = ElementItemPropMatcher.Matcher.MultiMatchCompound(a.ElementItem.Value1, r, ctxt);
                        else if (a.ElementItem.Kind == ChoiceKind.Kind2)
                            e1 = ElementItemPropMatcher.Matcher.MultiMatchCompound(a.ElementItem.Value2, r, ctxt);
                        else
                            yield break;
                        // Each binding produced for the chosen value is a separate match and is
                        // yielded in turn.
                        foreach (var r1 in e1)
                        {
                            r = r1;
                            yield return r;
                        }
                    }

                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Builds "(OraXMLSchemaSpecElementItem _: ((@`_.ElementItem` :…)))", with the
                // choice matcher writing its own pattern in place of the dots.
                builder.Append("(");
                builder.Append("OraXMLSchemaSpecElementItem _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ElementItem` :");
                ElementItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
