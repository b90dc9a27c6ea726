/*
 * Defines matchers that check whether a syntax-tree node has a given node type and whether its
 * properties satisfy child matchers. Each type matcher first tests the runtime type of the
 * compound. It then visits the properties in a fixed order and folds each child's result into one
 * result with Combine. Match gives a single result and stops at the first failing property.
 * MultiMatchCompound lazily yields every combination of child results, passing the result built so
 * far into each later child so that earlier bindings are visible to later ones. An optional
 * property matches only when its presence in the node agrees with whether the option matcher is
 * Specified, and GenerateMatchinePattern writes the same structure as nested pattern text joined
 * by "&".
 */
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdUDFMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes "(TdUDF _: ((@`_.Function` :…)&amp;(@`_.Returns` :…)))", where each "…" is
            /// whatever the child matcher appends to the same builder, so the text nests the same
            /// way the matchers do.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Each "(" here is closed by a matching ")" further down, so when adding a
                // property, keep the opening and closing appends paired or the pattern text
                // becomes unbalanced.
                builder.Append("(");
                builder.Append("TdUDF _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Returns` :");
                ReturnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdUnnestFunction with two optional properties, SysfnlibDot and WithOrdinality,
        /// around the required ArgList; the three child matchers are set once in the constructor
        /// and never reassigned.
        /// </summary>
        public class TdUnnestFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For an OptionMatcher, Specified says whether the pattern expects the property to be
            /// present, and its inner Matcher is consulted only when Specified is true.
            /// </summary>
            private OptionMatcher SysfnlibDotPropMatcher;
            private IMatcher ArgListPropMatcher;
            private OptionMatcher WithOrdinalityPropMatcher;

            public TdUnnestFunctionMatcher(OptionMatcher SysfnlibDotPropMatcher, IMatcher ArgListPropMatcher, OptionMatcher WithOrdinalityPropMatcher)
            {
                this.SysfnlibDotPropMatcher = SysfnlibDotPropMatcher;
                this.ArgListPropMatcher = ArgListPropMatcher;
                this.WithOrdinalityPropMatcher = WithOrdinalityPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise checks SysfnlibDot,
            /// ArgList and WithOrdinality in that order and returns the first failing child result
            /// as is, so later properties are never examined after a failure.
            /// </summary>
            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdUnnestFunction)
                {
                    // match compounds for each of the children
                    var compound = (TdUnnestFunction)_compound;
                    // Starts from an empty successful result so that a node whose children all
                    // succeed returns the combination of exactly their results.
                    var bs = new MatchResult(true);
                    IMatchResult tmp;
                    // Presence rule: value present and option specified runs the inner matcher;
                    // value absent and option unspecified succeeds without adding anything;
                    // present but unspecified, or absent but specified, fails.
                    if (compound.SysfnlibDot.HasValue && SysfnlibDotPropMatcher.Specified)
                    {
                        tmp = SysfnlibDotPropMatcher.Matcher.MatchCompound(compound.SysfnlibDot.Value);
                    }
                    else if (!compound.SysfnlibDot.HasValue && !SysfnlibDotPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }

                    // Returns the child's own result rather than a fresh Fail, so the caller sees
                    // exactly what the child reported.
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    // ArgList is always matched, with no presence test.
                    tmp = ArgListPropMatcher.MatchCompound(compound.ArgList);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    if (compound.WithOrdinality.HasValue && WithOrdinalityPropMatcher.Specified)
                    {
                        tmp = WithOrdinalityPropMatcher.Matcher.MatchCompound(compound.WithOrdinality.Value);
                    }
                    else if (!compound.WithOrdinality.HasValue && !WithOrdinalityPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }

                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Yields nothing for other node types. Otherwise each SysfnlibDot result seeds an
            /// ArgList search, and each ArgList result seeds a WithOrdinality search. For example,
            /// 1 SysfnlibDot result, 2 ArgList results and 1 WithOrdinality result per ArgList
            /// yield 2 results, in ArgList order. An empty sequence means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs is overwritten at every loop level, and each child receives the current bs,
                // so a later property is matched against the result that already holds the earlier
                // properties' contribution.
                var bs = currBs;
                if (_compound is TdUnnestFunction)
                {
                    // match compounds for each of the children
                    var compound = (TdUnnestFunction)_compound;
                    IEnumerable<IMatchResult> results;
                    if (compound.SysfnlibDot.HasValue && SysfnlibDotPropMatcher.Specified)
                    {
                        results = SysfnlibDotPropMatcher.Matcher.MultiMatchCompound(compound.SysfnlibDot.Value, bs, ctxt);
                    }
                    else if (!compound.SysfnlibDot.HasValue && !SysfnlibDotPropMatcher.Specified)
                    {
                        // Passes the incoming result through unchanged, so an absent, unspecified
                        // option neither adds to nor blocks the match.
                        results = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // Ends the whole enumeration before anything is yielded, which makes the
                        // sequence empty when the option presence disagrees.
                        yield break;
                    }

                    foreach (var tmpBs in results)
                    {
                        bs = tmpBs;
                        foreach (var tmpBs1 in ArgListPropMatcher.MultiMatchCompound(compound.ArgList, bs, ctxt))
                        {
                            bs = tmpBs1;
                            IEnumerable<IMatchResult> results1;
                            // This test depends only on the node and the matcher, not on bs. A
                            // disagreement is therefore found on the first ArgList result, before
                            // any yield, and the sequence comes out empty.
                            if (compound.WithOrdinality.HasValue && WithOrdinalityPropMatcher.Specified)
                            {
                                results1 = WithOrdinalityPropMatcher.Matcher.MultiMatchCompound(compound.WithOrdinality.Value, bs, ctxt);
                            }
                            else if (!compound.WithOrdinality.HasValue && !WithOrdinalityPropMatcher.Specified)
                            {
                                results1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Stops the entire iterator, not just this ArgList branch.
                                yield break;
                            }

                            foreach (var tmpBs2 in results1)
                            {
                                bs = tmpBs2;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three properties joined by "&amp;" in the same order Match visits them;
            /// each option matcher writes its own text for the Specified or unspecified case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUnnestFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SysfnlibDot` :");
                SysfnlibDotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgList` :");
                ArgListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithOrdinality` :");
                WithOrdinalityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdUsingPhase by its single QuotedString property, which is handled as an atom
        /// through MatchAtom and MultiMatchAtom rather than the compound methods.
        /// </summary>
        public class TdUsingPhaseMatcher : BaseTypeMatcher
        {
            private IMatcher QuotedStringPropMatcher;

            public TdUsingPhaseMatcher(IMatcher QuotedStringPropMatcher)
            {
                this.QuotedStringPropMatcher = QuotedStringPropMatcher;
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdUsingPhase)
                {
                    // match compounds for each of the children
                    var compound = (TdUsingPhase)_compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;

                    // A failing atom match is returned directly; on success, bs ends up as the
                    // empty result combined with the atom's result.
                    tmp = QuotedStringPropMatcher.MatchAtom(compound.QuotedString);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdUsingPhase)
                {
                    // match compounds for each of the children
                    var compound = (TdUsingPhase)_compound;
                    // Yields one result per result of the atom matcher, each built on currBs, so
                    // zero atom matches means the node does not match.
                    foreach (var tmpBs in QuotedStringPropMatcher.MultiMatchAtom(compound.QuotedString, bs, ctxt))
                    {
                        bs = tmpBs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUsingPhase _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QuotedString` :");
                QuotedStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same shape as the previous matcher but for TdNameOnOption, whose Name property is a
        /// compound and goes through MatchCompound.
        /// </summary>
        public class TdNameOnOptionMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public TdNameOnOptionMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdNameOnOption)
                {
                    // match compounds for each of the children
                    var compound = (TdNameOnOption)_compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;

                    tmp = NamePropMatcher.MatchCompound(compound.Name);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdNameOnOption)
                {
                    // match compounds for each of the children
                    var compound = (TdNameOnOption)_compound;
                    // The number and order of yielded results are exactly those of NamePropMatcher
                    // for this Name.
                    foreach (var tmpBs in NamePropMatcher.MultiMatchCompound(compound.Name, bs, ctxt))
                    {
                        bs = tmpBs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdNameOnOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdQueryOnOption by its Query compound, with the same one-child structure as
        /// TdNameOnOptionMatcher.
        /// </summary>
        public class TdQueryOnOptionMatcher : BaseTypeMatcher
        {
            private IMatcher QueryPropMatcher;

            public TdQueryOnOptionMatcher(IMatcher QueryPropMatcher)
            {
                this.QueryPropMatcher = QueryPropMatcher;
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdQueryOnOption)
                {
                    // match compounds for each of the children
                    var compound = (TdQueryOnOption)_compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;

                    tmp = QueryPropMatcher.MatchCompound(compound.Query);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdQueryOnOption)
                {
                    // match compounds for each of the children
                    var compound = (TdQueryOnOption)_compound;
                    // Every result the Query matcher yields is passed straight through; nothing is
                    // added at this level.
                    foreach (var tmpBs in QueryPropMatcher.MultiMatchCompound(compound.Query, bs, ctxt))
                    {
                        bs = tmpBs;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdQueryOnOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdWindowUDF with two required compound properties, Function then
        /// NameOrSpecification, and no optional ones.
        /// </summary>
        public class TdWindowUDFMatcher : BaseTypeMatcher
        {
            private IMatcher FunctionPropMatcher;
            private IMatcher NameOrSpecificationPropMatcher;

            public TdWindowUDFMatcher(IMatcher FunctionPropMatcher, IMatcher NameOrSpecificationPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.NameOrSpecificationPropMatcher = NameOrSpecificationPropMatcher;
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdWindowUDF)
                {
                    // match compounds for each of the children
                    var compound = (TdWindowUDF)_compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;

                    // Function is checked first; if it fails, NameOrSpecification is not matched
                    // at all.
                    tmp = FunctionPropMatcher.MatchCompound(compound.Function);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    tmp = NameOrSpecificationPropMatcher.MatchCompound(compound.NameOrSpecification);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdWindowUDF)
                {
                    // match compounds for each of the children
                    var compound = (TdWindowUDF)_compound;
                    // Produces the cross product: for each Function result, every
                    // NameOrSpecification result seeded with it. For example, 2 Function results
                    // with 3 results each yield up to 6 results, grouped by Function result.
                    foreach (var tmpBs in FunctionPropMatcher.MultiMatchCompound(compound.Function, bs, ctxt))
                    {
                        bs = tmpBs;
                        // Passing bs here is what lets NameOrSpecification see what Function
                        // already matched.
                        foreach (var tmpBs1 in NameOrSpecificationPropMatcher.MultiMatchCompound(compound.NameOrSpecification, bs, ctxt))
                        {
                            bs = tmpBs1;
                            yield return bs;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdWindowUDF _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NameOrSpecification` :");
                NameOrSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdStripKeyword on node type alone, since the node has no properties to
        /// compare.
        /// </summary>
        public class TdStripKeywordMatcher : BaseTypeMatcher
        {
            public TdStripKeywordMatcher()
            {
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdStripKeyword)
                {
                    var compound = (TdStripKeyword)_compound;
                    // The result carries nothing beyond success, because there are no children to
                    // combine.
                    var bs = new MatchResult(true);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// For a matching node, yields currBs unchanged exactly once; for any other node,
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdStripKeyword)
                {
                    var compound = (TdStripKeyword)_compound;
                    yield return bs;
                }
                else
                {
                    // Ends the sequence empty; this is the same outcome as reaching the end of the
                    // method.
                    yield break;
                }
            }

            /// <summary>
            /// With no properties, the pattern has no ": (…)" part, only the type name and the "_"
            /// binder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdStripKeyword _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdPreserveKeyword on node type alone, just as TdStripKeywordMatcher does for
        /// its node type.
        /// </summary>
        public class TdPreserveKeywordMatcher : BaseTypeMatcher
        {
            public TdPreserveKeywordMatcher()
            {
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdPreserveKeyword)
                {
                    var compound = (TdPreserveKeyword)_compound;
                    var bs = new MatchResult(true);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdPreserveKeyword)
                {
                    var compound = (TdPreserveKeyword)_compound;
                    // Yields the incoming result once, unchanged, so this node adds no bindings to
                    // the search.
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdPreserveKeyword _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TdXmlAgg: XmlValueExpr is required, while OrderBy and Returning are optional
        /// and follow the presence rule.
        /// </summary>
        public class TdXmlAggMatcher : BaseTypeMatcher
        {
            private IMatcher XmlValueExprPropMatcher;
            private OptionMatcher OrderByPropMatcher;
            private OptionMatcher ReturningPropMatcher;

            public TdXmlAggMatcher(IMatcher XmlValueExprPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ReturningPropMatcher)
            {
                this.XmlValueExprPropMatcher = XmlValueExprPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.ReturningPropMatcher = ReturningPropMatcher;
            }

            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdXmlAgg)
                {
                    // match compounds for each of the children
                    var compound = (TdXmlAgg)_compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;

                    // The required expression is checked first, so a mismatch here returns before
                    // either option is looked at.
                    tmp = XmlValueExprPropMatcher.MatchCompound(compound.XmlValueExpr);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    // For example, a node with an OrderBy value fails against an unspecified
                    // OrderBy option even if all other properties would match.
                    if (compound.OrderBy.HasValue && OrderByPropMatcher.Specified)
                    {
                        tmp = OrderByPropMatcher.Matcher.MatchCompound(compound.OrderBy.Value);
                    }
                    else if (!compound.OrderBy.HasValue && !OrderByPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }

                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    // Returning is checked only after OrderBy has succeeded and its result has
                    // been combined into bs.
                    if (compound.Returning.HasValue && ReturningPropMatcher.Specified)
                    {
                        tmp = ReturningPropMatcher.Matcher.MatchCompound(compound.Returning.Value);
                    }
                    else if (!compound.Returning.HasValue && !ReturningPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }

                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    return bs;
                }
                else return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound _compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (_compound is TdXmlAgg)
                {
                    // match compounds for each of the children
                    var compound = (TdXmlAgg)_compound;
                    // Nesting order is XmlValueExpr, then OrderBy, then Returning, matching the
                    // order of Match and of the generated pattern.
                    foreach (var tmpBs in XmlValueExprPropMatcher.MultiMatchCompound(compound.XmlValueExpr, bs, ctxt))
                    {
                        bs = tmpBs;
                        IEnumerable<IMatchResult> results;
                        // The presence test sits inside the XmlValueExpr loop, but its outcome is
                        // the same on every pass, so a mismatch ends the sequence on the first
                        // pass before anything is yielded.
                        if (compound.OrderBy.HasValue && OrderByPropMatcher.Specified)
                        {
                            results = OrderByPropMatcher.Matcher.MultiMatchCompound(compound.OrderBy.Value, bs, ctxt);
                        }
                        else if (!compound.OrderBy.HasValue && !OrderByPropMatcher.Specified)
                        {
                            // An absent, unspecified OrderBy contributes exactly one pass with bs
                            // unchanged, so the Returning stage still runs once for each
                            // XmlValueExpr result.
                            results = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }

                        foreach (var tmpBs1 in results)
                        {
                            bs = tmpBs1;
                            IEnumerable<IMatchResult> results1;
                            // As with OrderBy, a Returning presence mismatch is found on the first
                            // pass and leaves the sequence empty.
                            if (compound.Returning.HasValue && ReturningPropMatcher.Specified)
                            {
                                results1 = ReturningPropMatcher.Matcher.MultiMatchCompound(compound.Returning.Value, bs, ctxt);
                            }
                            else if (!compound.Returning.HasValue && !ReturningPropMatcher.Specified)
                            {
                                results1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                yield break;
                            }

                            // Each Returning result is a complete match for the node and is
                            // yielded as soon as it is found, keeping the enumeration lazy.
                            foreach (var tmpBs2 in results1)
                            {
                                bs = tmpBs2;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdXmlAgg _: ((@`_.XmlValueExpr` :…)&amp;(@`_.OrderBy`
            /// :…)&amp;(@`_.Returning` :…)))" by appending each child's pattern in turn.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdXmlAgg _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.XmlValueExpr` :");
                XmlValueExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Returning` :");
                ReturningPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TdXmlCommonFunctionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// FunctionName and an optional Name are matched as atoms, Expr as a sequence of
            /// SqlExpr, and Returning as an optional compound.
            /// </summary>
            private IMatcher FunctionNamePropMatcher;
            private OptionMatcher NamePropMatcher;
            private ISeqMatcher<SqlExpr> ExprPropMatcher;
            private OptionMatcher ReturningPropMatcher;

            public TdXmlCommonFunctionsMatcher(IMatcher FunctionNamePropMatcher, OptionMatcher NamePropMatcher, ISeqMatcher<SqlExpr> ExprPropMatcher, OptionMatcher ReturningPropMatcher)
            {
                this.FunctionNamePropMatcher = FunctionNamePropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.ReturningPropMatcher = ReturningPropMatcher;
            }

            /// <summary>
            /// Returns Fail for other node types. Otherwise it checks FunctionName, Name, Expr and
            /// Returning in that order and returns the first failing child result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound _compound)
            {
                if (_compound is TdXmlCommonFunctions)
                {
                    // match compounds for each of the children
                    var compound = (TdXmlCommonFunctions)_compound;
                    var bs = new MatchResult(true);
                    IMatchResult tmp;

                    // FunctionName is an atom and is always matched, so it goes through MatchAtom
                    // with no presence test.
                    tmp = FunctionNamePropMatcher.MatchAtom(compound.FunctionName);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    if (compound.Name.HasValue && NamePropMatcher.Specified)
                    {
                        // Unlike the other optional properties in this file, Name's value is
                        // matched as an atom rather than a compound.
                        tmp = NamePropMatcher.Matcher.MatchAtom(compound.Name.Value);
                    }
                    else if (!compound.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        // Fails when Name is present but the option is unspecified, or absent but
                        // specified.
                        tmp = MatchResult.Fail;
                    }

                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    // The whole Expr collection goes to the sequence matcher in one call, and its
                    // single result is combined like any other child result.
                    tmp = ExprPropMatcher.Match(0, compound.Expr);
                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    // Returning follows the same presence rule as Name but matches its value as a
                    // compound.
                    if (compound.Returning.HasValue && ReturningPropMatcher.Specified)
                    {
                        tmp = ReturningPropMatcher.Matcher.MatchCompound(compound.Returning.Value);
                    }
                    else if (!compound.Returning.HasValue && !ReturningPropMatcher.Specified)
                    {
                        tmp = new MatchResult(true);
                    }
                    else
                    {
                        tmp = MatchResult.Fail;
                    }

                    if (!tmp.Success) return tmp;
                    else bs = bs.Combine(tmp);

                    // When reached, bs is the empty success combined with all four child results,
                    // in property order.
                    return bs;
                }
                else return MatchResult.Fail;
            }
        }
    }
}
