/*
 * Tests whether a syntax node is an HvUniqueConstraintDefinition, checking Unique, Lpar,
 * ColumnList, OverlapsSpecification, Rpar and DisableOption in that order. Lpar,
 * OverlapsSpecification, Rpar and DisableOption are optional on the node, and each is paired with
 * an OptionMatcher. A property matches only if the node's presence agrees with the matcher's
 * Specified flag, and then only if the inner matcher also accepts it. Match stops at the first
 * failing property. MultiMatchCompound nests one loop per property, so every result chains through
 * all six. GenerateMatchinePattern writes the same ordered structure as text.
 */
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast.AMG;

using System.Text;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class HvUniqueConstraintDefinitionMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Stores the six sub-matchers unchanged. Unique is a plain matcher, ColumnList is a
        /// sequence matcher over SqlColumnNameElement items, and the other four are OptionMatchers.
        /// </summary>
        public HvUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DisableOptionPropMatcher)
        {
            this.UniquePropMatcher = UniquePropMatcher;
            this.LparPropMatcher = LparPropMatcher;
            this.ColumnListPropMatcher = ColumnListPropMatcher;
            this.OverlapsSpecificationPropMatcher = OverlapsSpecificationPropMatcher;
            this.RparPropMatcher = RparPropMatcher;
            this.DisableOptionPropMatcher = DisableOptionPropMatcher;
        }

        #region Match structure.
        /// <summary>
        /// Starts from success and combines in each property result in order. The failing
        /// sub-result itself is returned at the first mismatch, so later properties are not
        /// evaluated.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult res;
            if (compound is HvUniqueConstraintDefinition)
            {
                var c = (HvUniqueConstraintDefinition)compound;
                IMatchResult m;
                res = new MatchResult(true);
                m = UniquePropMatcher.MatchCompound(c.Unique);
                if (!m.Success) return m;
                res = res.Combine(m);

                // Present on both sides, the inner matcher decides. Absent on both, the step
                // succeeds. Otherwise it fails: for example, a node without Lpar tested against a
                // Specified LparPropMatcher gives Fail.
                if (c.Lpar.HasValue && LparPropMatcher.Specified)
                {
                    m = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                }
                else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);
                // The column list is matched as one sequence, between the optional Lpar and the
                // optional OverlapsSpecification.
                m = ColumnListPropMatcher.Match(0, c.ColumnList);
                if (!m.Success) return m;
                res = res.Combine(m);
                // OverlapsSpecification is a compound, so its inner matcher uses MatchCompound
                // under the same presence rule.
                if (c.OverlapsSpecification.HasValue && OverlapsSpecificationPropMatcher.Specified)
                {
                    m = OverlapsSpecificationPropMatcher.Matcher.MatchCompound(c.OverlapsSpecification.Value);
                }
                else if (!c.OverlapsSpecification.HasValue && !OverlapsSpecificationPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);

                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                {
                    m = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                }
                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);

                // DisableOption is the last property and follows the same presence rule, using
                // MatchCompound.
                if (c.DisableOption.HasValue && DisableOptionPropMatcher.Specified)
                {
                    m = DisableOptionPropMatcher.Matcher.MatchCompound(c.DisableOption.Value);
                }
                else if (!c.DisableOption.HasValue && !DisableOptionPropMatcher.Specified)
                {
                    m = new MatchResult(true);
                }
                else
                {
                    m = MatchResult.Fail;
                }
                if (!m.Success) return m;
                res = res.Combine(m);

            }
            else
            {
                res = MatchResult.Fail;
            }
            return res;
        }

        #endregion

        #region MultiMatch structure.
        /// <summary>
        /// Lazily yields every result that extends currBs through all six properties, nesting loops
        /// in property order. Each level resets res from its own item, so alternatives at one level
        /// do not see bindings left behind by a deeper level. A node of another type yields
        /// nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var res = currBs;
            if (compound is HvUniqueConstraintDefinition)
            {
                var c = (HvUniqueConstraintDefinition)compound;
                foreach (var item2 in UniquePropMatcher.MultiMatchCompound(c.Unique, res, ctxt))
                {
                    IEnumerable<IMatchResult> m;
                    res = item2;
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        m = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, res, ctxt);
                    }
                    else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // When both sides lack Lpar, the current result passes through as a
                        // single-element sequence.
                        m = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // The presence check ignores bindings, so a mismatch here would fail for
                        // every Unique alternative. Leaving the loop therefore ends the
                        // enumeration with nothing lost.
                        break;
                    }
                    foreach (var item7 in m)
                    {
                        res = item7;
                        foreach (var item5 in ColumnListPropMatcher.MultiMatch(0, c.ColumnList, res, ctxt))
                        {
                            IEnumerable<IMatchResult> m3;
                            res = item5;
                            if (c.OverlapsSpecification.HasValue && OverlapsSpecificationPropMatcher.Specified)
                            {
                                m3 = OverlapsSpecificationPropMatcher.Matcher.MultiMatchCompound(c.OverlapsSpecification.Value, res, ctxt);
                            }
                            else if (!c.OverlapsSpecification.HasValue && !OverlapsSpecificationPropMatcher.Specified)
                            {
                                m3 = MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                // An OverlapsSpecification presence mismatch is equally
                                // independent of the upstream alternatives, so ending the iterator
                                // drops no valid result.
                                yield break;
                            }
                            foreach (var item6 in m3)
                            {
                                IEnumerable<IMatchResult> m2;
                                res = item6;
                                if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                {
                                    m2 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, res, ctxt);
                                }
                                else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    m2 = MatchResult.SingleElementSequence(res);
                                }
                                else
                                {
                                    // The same reasoning applies to an Rpar presence mismatch.
                                    yield break;
                                }
                                foreach (var item3 in m2)
                                {
                                    res = item3;
                                    IEnumerable<IMatchResult> m1;
                                    if (c.DisableOption.HasValue && DisableOptionPropMatcher.Specified)
                                    {
                                        m1 = DisableOptionPropMatcher.Matcher.MultiMatchCompound(c.DisableOption.Value, res, ctxt);
                                    }
                                    else if (!c.DisableOption.HasValue && !DisableOptionPropMatcher.Specified)
                                    {
                                        m1 = MatchResult.SingleElementSequence(res);
                                    }
                                    else
                                    {
                                        // The same reasoning applies to a DisableOption presence
                                        // mismatch.
                                        yield break;
                                    }
                                    foreach (var item4 in m1)
                                    {
                                        res = item4;
                                        // Each DisableOption alternative is a complete match
                                        // across all six properties.
                                        yield return res;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region PatternMatch structure
        /// <summary>
        /// Writes "(HvUniqueConstraintDefinition _: (...))". Inside, each of the six properties
        /// appears as "(@`_.Name` :" plus its sub-matcher's pattern and ")", joined with "&amp;" in
        /// match order.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("HvUniqueConstraintDefinition _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Unique` :");
            UniquePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Lpar` :");
            LparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.ColumnList` :");
            ColumnListPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.OverlapsSpecification` :");
            OverlapsSpecificationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Rpar` :");
            RparPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.DisableOption` :");
            DisableOptionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
        #endregion
    }
}
