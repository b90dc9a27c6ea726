/*
 * Enumerates every way an OraXMLSchemaSpec node can match seven optional properties, checked in a
 * fixed order: XMLSchema, Element, ElementItem, StoreAll, NonSchema, AnySchema, Id. Each property
 * uses an option matcher whose Specified flag must agree with whether the node has a value. Each
 * level's enumeration starts from a result of the level before, so bindings build up from currBs
 * through all seven. The results multiply across levels: if XMLSchema gives two results and
 * Element gives three for each, up to six candidates reach ElementItem. GenerateMatchinePattern
 * joins the seven property patterns with "&" in the same order.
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
        public partial class OraXMLSchemaSpecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazy: no property is checked until the caller starts enumerating, and only as far as
            /// it pulls results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var r = currBs;
                // A compound of any other type skips everything, so the sequence is empty.
                if (compound is OraXMLSchemaSpec a)
                {
                    IEnumerable<IMatchResult> e1;
                    // Three cases: a value with a specified matcher is matched against the
                    // bindings so far; no value and no matcher pass those bindings on once; any
                    // mismatch ends with no results. For example, a node without XMLSchema checked
                    // against a specified XMLSchema matcher yields nothing.
                    if (a.XMLSchema.HasValue && XMLSchemaPropMatcher.Specified)
                        e1 = XMLSchemaPropMatcher.Matcher.MultiMatchCompound(a.XMLSchema.Value, r, ctxt);
                    else if (!a.XMLSchema.HasValue && !XMLSchemaPropMatcher.Specified)
                        e1 = MatchResult.SingleElementSequence(r);
                    else
                        yield break;
                    // r is reassigned before the next level so that Element is matched on top of
                    // this XMLSchema result.
                    foreach (var r1 in e1)
                    {
                        r = r1;
                        IEnumerable<IMatchResult> e2;
                        // Element is matched as an atom, unlike the compound properties around it.
                        if (a.Element.HasValue && ElementPropMatcher.Specified)
                            e2 = ElementPropMatcher.Matcher.MultiMatchAtom(a.Element.Value, r, ctxt);
                        else if (!a.Element.HasValue && !ElementPropMatcher.Specified)
                            e2 = MatchResult.SingleElementSequence(r);
                        else
                            break;
                        // From here each level repeats the same pattern: take one binding from the
                        // level above, check presence against Specified, and enumerate the next
                        // property.
                        foreach (var r2 in e2)
                        {
                            r = r2;
                            IEnumerable<IMatchResult> e3;
                            // A mismatch at this or any deeper level stops the whole sequence, not
                            // just the current branch, so no later alternatives from outer levels
                            // are tried.
                            if (a.ElementItem.HasValue && ElementItemPropMatcher.Specified)
                                e3 = ElementItemPropMatcher.Matcher.MultiMatchCompound(a.ElementItem.Value, r, ctxt);
                            else if (!a.ElementItem.HasValue && !ElementItemPropMatcher.Specified)
                                e3 = MatchResult.SingleElementSequence(r);
                            else
                                yield break;
                            foreach (var r3 in e3)
                            {
                                r = r3;
                                IEnumerable<IMatchResult> e4;
                                if (a.StoreAll.HasValue && StoreAllPropMatcher.Specified)
                                    e4 = StoreAllPropMatcher.Matcher.MultiMatchCompound(a.StoreAll.Value, r, ctxt);
                                else if (!a.StoreAll.HasValue && !StoreAllPropMatcher.Specified)
                                    e4 = MatchResult.SingleElementSequence(r);
                                else
                                    yield break;
                                foreach (var r4 in e4)
                                {
                                    r = r4;
                                    IEnumerable<IMatchResult> e5;
                                    if (a.NonSchema.HasValue && NonSchemaPropMatcher.Specified)
                                        e5 = NonSchemaPropMatcher.Matcher.MultiMatchCompound(a.NonSchema.Value, r, ctxt);
                                    else if (!a.NonSchema.HasValue && !NonSchemaPropMatcher.Specified)
                                        e5 = MatchResult.SingleElementSequence(r);
                                    else
                                        yield break;
                                    foreach (var r5 in e5)
                                    {
                                        r = r5;
                                        IEnumerable<IMatchResult> e6;
                                        if (a.AnySchema.HasValue && AnySchemaPropMatcher.Specified)
                                            e6 = AnySchemaPropMatcher.Matcher.MultiMatchCompound(a.AnySchema.Value, r, ctxt);
                                        else if (!a.AnySchema.HasValue && !AnySchemaPropMatcher.Specified)
                                            e6 = MatchResult.SingleElementSequence(r);
                                        else
                                            yield break;
                                        foreach (var r6 in e6)
                                        {
                                            r = r6;
                                            IEnumerable<IMatchResult> e7;
                                            if (a.Id.HasValue && IdPropMatcher.Specified)
                                                e7 = IdPropMatcher.Matcher.MultiMatchCompound(a.Id.Value, r, ctxt);
                                            else if (!a.Id.HasValue && !IdPropMatcher.Specified)
                                                e7 = MatchResult.SingleElementSequence(r);
                                            else
                                                yield break;
                                            // Only bindings that passed all seven properties reach
                                            // this yield, each as one complete match.
                                            foreach (var r7 in e7)
                                            {
                                                r = r7;
                                                yield return r;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern opens with the type and "_", then a clause holding each property's
                // pattern in parentheses.
                builder.Append("(");
                builder.Append("OraXMLSchemaSpec _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.XMLSchema` :");
                XMLSchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property patterns, so all seven must hold. Adding, removing or
                // reordering a property means keeping the separators and parentheses here in step
                // with MultiMatchCompound.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElementItem` :");
                ElementItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StoreAll` :");
                StoreAllPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NonSchema` :");
                NonSchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AnySchema` :");
                AnySchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes first the property clause, then the type pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
