/*
 * Matches OraLateralSubquery nodes property by property, in a fixed order: Lateral, DerivedTable,
 * RestrictionClause, then Options. Match gives one combined result and stops at the first property
 * that fails. MultiMatchCompound threads the bindings through nested loops and yields every
 * combination the property matchers allow, so alternatives in one property multiply with those of
 * the next. Lateral and RestrictionClause are optional on the node and are held by OptionMatcher.
 * DerivedTable is always matched, and Options is matched as a sequence from its first element.
 * GenerateMatchinePattern writes the same four properties as a conjunction in that order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// The four property matchers are injected through the constructor and only read
        /// afterwards, so one instance can be reused across many nodes.
        /// </summary>
        public class OraLateralSubqueryMatcher : BaseTypeMatcher
        {
            // str: Constructors
            public OraLateralSubqueryMatcher(OptionMatcher LateralPropMatcher, IMatcher DerivedTablePropMatcher, OptionMatcher RestrictionClausePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.LateralPropMatcher = LateralPropMatcher;
                this.DerivedTablePropMatcher = DerivedTablePropMatcher;
                this.RestrictionClausePropMatcher = RestrictionClausePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with the Matcher used when the pattern
            /// names that property.
            /// </summary>
            private OptionMatcher LateralPropMatcher;
            private IMatcher DerivedTablePropMatcher;
            private OptionMatcher RestrictionClausePropMatcher;
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            // str: Methods

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                // Any other compound type fails at once, without touching the property matchers.
                if (compound is OraLateralSubquery)
                {
                    IMatchResult res;
                    OraLateralSubquery temp = (OraLateralSubquery)compound;
                    // Starts from a successful result so that each property's bindings can be
                    // folded in with Combine, one after another.
                    currBs = new MatchResult(true);
                    // An optional property passes only when the node and the pattern agree: both
                    // present runs the inner matcher, both absent succeeds without bindings, and
                    // any other mix returns Fail.
                    if (temp.Lateral.HasValue && LateralPropMatcher.Specified)
                    {
                        res = LateralPropMatcher.Matcher.MatchAtom(temp.Lateral.Value);
                    }
                    else if (!temp.Lateral.HasValue && !LateralPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    // The failing result itself is returned rather than Fail, so the caller sees
                    // what the failing property matcher reported.
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    // DerivedTable is not optional, so it is always matched as a compound.
                    res = (DerivedTablePropMatcher.MatchCompound(temp.DerivedTable));
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    if (temp.RestrictionClause.HasValue && RestrictionClausePropMatcher.Specified)
                    {
                        res = RestrictionClausePropMatcher.Matcher.MatchCompound(temp.RestrictionClause.Value);
                    }
                    else if (!temp.RestrictionClause.HasValue && !RestrictionClausePropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    // Options is matched as a sequence starting at index 0 of the node's option
                    // list.
                    res = OptionsPropMatcher.Match(0, temp.Options);
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }

            // str: Methods
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Every yielded result extends the caller's bindings through all four properties
                // in order. For example, if Lateral gives 1 result, DerivedTable gives 2,
                // RestrictionClause passes 1 through and Options gives 3 for each, the sequence
                // holds 1×2×1×3 = 6 results.
                IMatchResult newBindings = currBs;
                if (compound is OraLateralSubquery)
                {
                    OraLateralSubquery temp = (OraLateralSubquery)compound;

                    IEnumerable<IMatchResult> res0;
                    if (temp.Lateral.HasValue && LateralPropMatcher.Specified)
                    {
                        res0 = LateralPropMatcher.Matcher.MultiMatchAtom(temp.Lateral.Value, newBindings, ctxt);
                    }
                    else if (!temp.Lateral.HasValue && !LateralPropMatcher.Specified)
                    {
                        res0 = MatchResult.SingleElementSequence(newBindings);
                    }
                    else
                    {
                        // An optional mismatch on Lateral means no combination can succeed, so the
                        // sequence ends empty.
                        yield break;
                    }

                    foreach (IMatchResult res0_item in res0)
                    {
                        IEnumerable<IMatchResult> res2;
                        newBindings = res0_item;
                        foreach (IMatchResult res1_item in DerivedTablePropMatcher.MultiMatchCompound(temp.DerivedTable, newBindings, ctxt))
                        {
                            newBindings = res1_item;
                            if (temp.RestrictionClause.HasValue && RestrictionClausePropMatcher.Specified)
                            {
                                res2 = RestrictionClausePropMatcher.Matcher.MultiMatchCompound(temp.RestrictionClause.Value, newBindings, ctxt);
                            }
                            else if (!temp.RestrictionClause.HasValue && !RestrictionClausePropMatcher.Specified)
                            {
                                res2 = MatchResult.SingleElementSequence(newBindings);
                            }
                            else
                            {
                                // The RestrictionClause check does not depend on the current
                                // bindings, so a mismatch is already met on the first pass, before
                                // anything is yielded, and the whole enumeration ends empty.
                                yield break;
                            }

                            foreach (IMatchResult res2_item in res2)
                            {
                                newBindings = res2_item;
                                foreach (IMatchResult res3_item in OptionsPropMatcher.MultiMatch(0, temp.Options, newBindings, ctxt))
                                {
                                    newBindings = res3_item;
                                    yield return newBindings;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The pattern lists Lateral, DerivedTable, RestrictionClause and Options joined by
            /// "&amp;", in the same order the match methods check them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLateralSubquery");
                builder.Append(" _");
                builder.Append(": (");

                {
                    builder.Append("(");
                    builder.Append("@`_.Lateral` :");
                    LateralPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.DerivedTable` :");
                    DerivedTablePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.RestrictionClause` :");
                    RestrictionClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    OptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
