/*
 * Matches script syntax-tree nodes against patterns, with one matcher class per node type. Each
 * class receives sub-matchers for its node's properties. Match checks the node's runtime type,
 * applies each property matcher in a fixed order, stops at the first failure and combines the
 * successful results. MultiMatchCompound does the same lazily, passing an incoming result through
 * each property matcher in turn so that every combination of alternatives is yielded.
 * GenerateMatchinePattern writes a textual pattern for the type by wrapping each property's own
 * pattern. Optional properties use OptionMatcher, and the node's value must be present exactly
 * when the matcher is Specified.
 */
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsIgnoreMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Thru is a two-way choice whose Kind selects Value1 (Kind 1) or Value2 (Kind 2). The
            /// node matches only when its Kind equals ThruPropMatcher.Kind and the selected value
            /// satisfies ThruPropMatcher.Matcher. Any other node type, a Kind mismatch, or a Kind
            /// other than 1 or 2 gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsIgnore)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsIgnore)compound;
                    // Starts from an empty successful result, so later Combine calls add only what
                    // the property matchers contribute.
                    currBs = new MatchResult(true);
                    // For example, a node with Kind 2 checked against a matcher with Kind 1 fails
                    // here without either value being inspected.
                    if (expr.Thru.Kind == ThruPropMatcher.Kind)
                    {
                        if (expr.Thru.Kind == 1)
                        {
                            tmpBs = ThruPropMatcher.Matcher.MatchCompound(expr.Thru.Value1);
                            // The failing sub-result is returned as it is, not replaced by
                            // MatchResult.Fail.
                            if (!tmpBs.Success) return tmpBs;
                        }
                        else if (expr.Thru.Kind == 2)
                        {
                            tmpBs = ThruPropMatcher.Matcher.MatchCompound(expr.Thru.Value2);
                            if (!tmpBs.Success) return tmpBs;
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // tmpBs is definitely assigned here, because every branch that does not set it
                    // returns first.
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            /// <summary>
            /// Lazy counterpart of Match. It yields one result for each way the selected Thru value
            /// can match, and each result builds on currBs. A node of another type, or a Kind
            /// mismatch, produces an empty sequence rather than a Fail result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsIgnore)
                {
                    var val = (TdsIgnore)compound;
                    if (val.Thru.Kind == ThruPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matches;
                        if (val.Thru.Kind == 1)
                        {
                            matches = ThruPropMatcher.Matcher.MultiMatchCompound(val.Thru.Value1, tmpBs, ctxt);
                        }
                        else if (val.Thru.Kind == 2)
                        {
                            matches = ThruPropMatcher.Matcher.MultiMatchCompound(val.Thru.Value2, tmpBs, ctxt);
                        }
                        else
                        {
                            yield break;
                        }
                        // currBs was passed into the sub-matcher, so each result it yields already
                        // extends currBs and is passed on unchanged.
                        foreach (var m in matches)
                        {
                            tmpBs = m;
                            yield return tmpBs;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsIgnore _: ((@`_.Thru` :" followed by ThruPropMatcher's pattern and
            /// then ")))". The three closing parentheses balance the three opened before the
            /// property pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsIgnore _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Thru` :");
                ThruPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsLiteralHeadingArgument whose Literal satisfies the atom matcher given to
        /// the constructor.
        /// </summary>
        public class TdsLiteralHeadingArgumentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Atom-level matcher for the Literal property. It is set once in the constructor and
            /// only read afterwards.
            /// </summary>
            private IMatcher LiteralPropMatcher;

            public TdsLiteralHeadingArgumentMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsLiteralHeadingArgument)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsLiteralHeadingArgument)compound;
                    currBs = new MatchResult(true);
                    // Literal is matched as an atom through MatchAtom, not as a compound node.
                    tmpBs = LiteralPropMatcher.MatchAtom(expr.Literal);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            /// <summary>
            /// Yields one result per way the Literal atom matches, each extending currBs. A node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsLiteralHeadingArgument)
                {
                    var val = (TdsLiteralHeadingArgument)compound;
                    foreach (var m in LiteralPropMatcher.MultiMatchAtom(val.Literal, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsLiteralHeadingArgument _: ((@`_.Literal` :" followed by the literal's
            /// pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsLiteralHeadingArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsNameSequence by applying a sequence matcher to its TdsSingleAccess
        /// elements.
        /// </summary>
        public class TdsNameSequenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the node's NameSequence elements. It is consulted in both the
            /// single-match path and the lazy path.
            /// </summary>
            private ISeqMatcher<TdsSingleAccess> NameSequencePropMatcher;

            public TdsNameSequenceMatcher(ISeqMatcher<TdsSingleAccess> NameSequencePropMatcher)
            {
                this.NameSequencePropMatcher = NameSequencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsNameSequence)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsNameSequence)compound;
                    currBs = new MatchResult(true);
                    // Matching starts at index 0, so the sequence pattern is applied from the
                    // first element of NameSequence.
                    tmpBs = NameSequencePropMatcher.Match(0, expr.NameSequence);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsNameSequence)
                {
                    var val = (TdsNameSequence)compound;
                    // Same start index, 0. Each yielded result is one way the sequence pattern can
                    // cover the elements, built on currBs.
                    foreach (var m in NameSequencePropMatcher.MultiMatch(0, val.NameSequence, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsNameSequence _: ((@`_.NameSequence` :" followed by the sequence
            /// matcher's pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsNameSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameSequence` :");
                NameSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsOnOffArgument whose OnOff value satisfies the given atom matcher.
        /// </summary>
        public class TdsOnOffArgumentMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;

            public TdsOnOffArgumentMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsOnOffArgument)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsOnOffArgument)compound;
                    currBs = new MatchResult(true);
                    // OnOff is treated as an atom. A failing result here ends Match before
                    // anything is combined.
                    tmpBs = OnOffPropMatcher.MatchAtom(expr.OnOff);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsOnOffArgument)
                {
                    var val = (TdsOnOffArgument)compound;
                    // Each atom match of OnOff, seeded with currBs, is yielded directly. A node of
                    // another type yields an empty sequence.
                    foreach (var m in OnOffPropMatcher.MultiMatchAtom(val.OnOff, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsOnOffArgument _: ((@`_.OnOff` :" followed by the atom pattern and
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsOnOffArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsParenthesizedNameSequence by applying a sequence matcher to its Names
        /// elements. This mirrors TdsNameSequenceMatcher, but reads the Names property.
        /// </summary>
        public class TdsParenthesizedNameSequenceMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<TdsSingleAccess> NamesPropMatcher;

            public TdsParenthesizedNameSequenceMatcher(ISeqMatcher<TdsSingleAccess> NamesPropMatcher)
            {
                this.NamesPropMatcher = NamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsParenthesizedNameSequence)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsParenthesizedNameSequence)compound;
                    currBs = new MatchResult(true);
                    // The sequence match is anchored at index 0 of Names.
                    tmpBs = NamesPropMatcher.Match(0, expr.Names);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsParenthesizedNameSequence)
                {
                    var val = (TdsParenthesizedNameSequence)compound;
                    // Lazily enumerates every way the sequence pattern fits Names from index 0
                    // onward, with each result extending currBs.
                    foreach (var m in NamesPropMatcher.MultiMatch(0, val.Names, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsParenthesizedNameSequence _: ((@`_.Names` :" followed by the sequence
            /// pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsParenthesizedNameSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Names` :");
                NamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsPath by running a sequence matcher over its TdsLiteral parts.
        /// </summary>
        public class TdsPathMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<TdsLiteral> PartsPropMatcher;

            public TdsPathMatcher(ISeqMatcher<TdsLiteral> PartsPropMatcher)
            {
                this.PartsPropMatcher = PartsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsPath)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsPath)compound;
                    currBs = new MatchResult(true);
                    // Parts are matched from the first element (index 0). The first failing result
                    // is returned unchanged.
                    tmpBs = PartsPropMatcher.Match(0, expr.Parts);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsPath)
                {
                    var val = (TdsPath)compound;
                    // Yields each way the parts sequence can match from index 0, with currBs
                    // passed through as the starting state.
                    foreach (var m in PartsPropMatcher.MultiMatch(0, val.Parts, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsPath _: ((@`_.Parts` :" followed by the sequence pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsPath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parts` :");
                PartsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsRunWithIgnore against three property matchers in order: an optional Point
        /// atom, a required FileId compound and an optional Ignore compound.
        /// </summary>
        public class TdsRunWithIgnoreMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional-property matcher. Specified says whether the pattern expects a Point at
            /// all, and Matcher tests the value when one is present.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private IMatcher FileIdPropMatcher;
            private OptionMatcher IgnorePropMatcher;

            public TdsRunWithIgnoreMatcher(OptionMatcher PointPropMatcher, IMatcher FileIdPropMatcher, OptionMatcher IgnorePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.FileIdPropMatcher = FileIdPropMatcher;
                this.IgnorePropMatcher = IgnorePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsRunWithIgnore)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsRunWithIgnore)compound;
                    currBs = new MatchResult(true);
                    // Presence rule: if Point is present and the matcher is specified, the value
                    // is matched. If both are absent, the property counts as a trivial success. A
                    // present Point with an unspecified matcher, or an absent Point with a
                    // specified one, fails.
                    if (expr.Point.HasValue && PointPropMatcher.Specified)
                    {
                        tmpBs = PointPropMatcher.Matcher.MatchAtom(expr.Point.Value);
                    }
                    else if (!expr.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        tmpBs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    // This check also covers the trivial success from the absent/unspecified
                    // branch, which always passes.
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                    // FileId is required, so it is always matched, as a compound, once Point has
                    // passed.
                    tmpBs = FileIdPropMatcher.MatchCompound(expr.FileId);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                    // Ignore follows the same presence rule as Point, but its value is matched as
                    // a compound rather than an atom.
                    if (expr.Ignore.HasValue && IgnorePropMatcher.Specified)
                    {
                        tmpBs = IgnorePropMatcher.Matcher.MatchCompound(expr.Ignore.Value);
                    }
                    else if (!expr.Ignore.HasValue && !IgnorePropMatcher.Specified)
                    {
                        tmpBs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            /// <summary>
            /// Nested enumeration. For each Point result, every FileId result built on it is tried,
            /// and then every Ignore result built on that. For example, 2 Point alternatives, 3
            /// FileId alternatives and 1 Ignore alternative yield up to 6 results, each carrying
            /// all three properties' contributions.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsRunWithIgnore)
                {
                    var val = (TdsRunWithIgnore)compound;
                    IEnumerable<IMatchResult> matches;
                    if (val.Point.HasValue && PointPropMatcher.Specified)
                    {
                        matches = PointPropMatcher.Matcher.MultiMatchAtom(val.Point.Value, tmpBs, ctxt);
                    }
                    else if (!val.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        // SingleElementSequence passes currBs through unchanged, so the nested
                        // loops still run once when Point is legitimately absent.
                        matches = MatchResult.SingleElementSequence(tmpBs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var m0 in matches)
                    {
                        tmpBs = m0;
                        // Declared outside the inner loop but reassigned for every FileId result
                        // before it is enumerated.
                        IEnumerable<IMatchResult> matches0;
                        foreach (var m1 in FileIdPropMatcher.MultiMatchCompound(val.FileId, tmpBs, ctxt))
                        {
                            tmpBs = m1;
                            if (val.Ignore.HasValue && IgnorePropMatcher.Specified)
                            {
                                matches0 = IgnorePropMatcher.Matcher.MultiMatchCompound(val.Ignore.Value, tmpBs, ctxt);
                            }
                            else if (!val.Ignore.HasValue && !IgnorePropMatcher.Specified)
                            {
                                matches0 = MatchResult.SingleElementSequence(tmpBs);
                            }
                            else
                            {
                                // This yield break ends the whole iterator, not just the inner
                                // loop. Ignore's presence and Specified do not change between
                                // iterations, so it fires on the first FileId result, before
                                // anything has been yielded.
                                yield break;
                            }
                            foreach (var m2 in matches0)
                            {
                                tmpBs = m2;
                                yield return tmpBs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsRunWithIgnore _: ((@`_.Point` :&lt;p&gt;)&amp;(@`_.FileId`
            /// :&lt;f&gt;)&amp;(@`_.Ignore` :&lt;i&gt;)))". The properties are joined with &amp; in
            /// the same order in which Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsRunWithIgnore _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileId` :");
                FileIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ignore` :");
                IgnorePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTableName against an optional DBName compound followed by a required
        /// TableName atom.
        /// </summary>
        public class TdsTableNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional matcher for DBName. Whether DBName is present on the node must agree with
            /// Specified.
            /// </summary>
            private OptionMatcher DBNamePropMatcher;
            private IMatcher TableNamePropMatcher;

            public TdsTableNameMatcher(OptionMatcher DBNamePropMatcher, IMatcher TableNamePropMatcher)
            {
                this.DBNamePropMatcher = DBNamePropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsTableName)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsTableName)compound;
                    currBs = new MatchResult(true);
                    // Same presence rule as TdsRunWithIgnoreMatcher. For example, a node with no
                    // DBName succeeds at this step only if DBNamePropMatcher is not Specified.
                    if (expr.DBName.HasValue && DBNamePropMatcher.Specified)
                    {
                        tmpBs = DBNamePropMatcher.Matcher.MatchCompound(expr.DBName.Value);
                    }
                    else if (!expr.DBName.HasValue && !DBNamePropMatcher.Specified)
                    {
                        tmpBs = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                    // TableName is required and matched as an atom, after DBName has passed.
                    tmpBs = TableNamePropMatcher.MatchAtom(expr.TableName);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            /// <summary>
            /// For each DBName result (or the pass-through of currBs when DBName is absent and
            /// unspecified), every TableName atom match built on it is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsTableName)
                {
                    var val = (TdsTableName)compound;
                    IEnumerable<IMatchResult> matches;
                    if (val.DBName.HasValue && DBNamePropMatcher.Specified)
                    {
                        matches = DBNamePropMatcher.Matcher.MultiMatchCompound(val.DBName.Value, tmpBs, ctxt);
                    }
                    else if (!val.DBName.HasValue && !DBNamePropMatcher.Specified)
                    {
                        // A single-element sequence keeps the outer loop running exactly once, so
                        // TableName is still matched when DBName is absent.
                        matches = MatchResult.SingleElementSequence(tmpBs);
                    }
                    else
                    {
                        // A presence mismatch ends enumeration before any result is produced.
                        yield break;
                    }
                    foreach (var m0 in matches)
                    {
                        tmpBs = m0;
                        foreach (var m1 in TableNamePropMatcher.MultiMatchAtom(val.TableName, tmpBs, ctxt))
                        {
                            tmpBs = m1;
                            yield return tmpBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsTableName _: ((@`_.DBName` :&lt;d&gt;)&amp;(@`_.TableName`
            /// :&lt;t&gt;)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTableName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DBName` :");
                DBNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTdpid by applying a sequence matcher to its TdsTdpidValue elements.
        /// </summary>
        public class TdsTdpidMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<TdsTdpidValue> TdPidValuePropMatcher;

            public TdsTdpidMatcher(ISeqMatcher<TdsTdpidValue> TdPidValuePropMatcher)
            {
                this.TdPidValuePropMatcher = TdPidValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsTdpid)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsTdpid)compound;
                    currBs = new MatchResult(true);
                    // The sequence match over TdPidValue starts at index 0. A failure is returned
                    // unchanged.
                    tmpBs = TdPidValuePropMatcher.Match(0, expr.TdPidValue);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsTdpid)
                {
                    var val = (TdsTdpid)compound;
                    // Yields every way the TdPidValue sequence matches from index 0, each building
                    // on currBs.
                    foreach (var m in TdPidValuePropMatcher.MultiMatch(0, val.TdPidValue, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsTdpid _: ((@`_.TdPidValue` :" followed by the sequence pattern and
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTdpid _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TdPidValue` :");
                TdPidValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsTdpidPort whose Port atom satisfies the given matcher.
        /// </summary>
        public class TdsTdpidPortMatcher : BaseTypeMatcher
        {
            private IMatcher PortPropMatcher;

            public TdsTdpidPortMatcher(IMatcher PortPropMatcher)
            {
                this.PortPropMatcher = PortPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is TdsTdpidPort)
                {
                    IMatchResult tmpBs;
                    var expr = (TdsTdpidPort)compound;
                    currBs = new MatchResult(true);
                    // Port is matched as an atom. A non-TdsTdpidPort node never reaches this line
                    // and gets MatchResult.Fail instead.
                    tmpBs = PortPropMatcher.MatchAtom(expr.Port);
                    if (!tmpBs.Success) return tmpBs;
                    currBs = currBs.Combine(tmpBs);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var tmpBs = currBs;
                if (compound is TdsTdpidPort)
                {
                    var val = (TdsTdpidPort)compound;
                    // Each atom match of Port, seeded with currBs, is yielded. A node of another
                    // type yields nothing.
                    foreach (var m in PortPropMatcher.MultiMatchAtom(val.Port, tmpBs, ctxt))
                    {
                        tmpBs = m;
                        yield return tmpBs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TdsTdpidPort _: ((@`_.Port` :" followed by the atom pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsTdpidPort _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Port` :");
                PortPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsTdpidValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required TdPid matcher. Point and Port below are optional-property matchers, whose
            /// Specified flag says whether the pattern expects the property.
            /// </summary>
            private IMatcher TdPidPropMatcher;
            private OptionMatcher PointPropMatcher;
            private OptionMatcher PortPropMatcher;

            /// <summary>
            /// Stores the three property matchers as given. They are only assigned here, and
            /// nothing in this class changes them afterwards.
            /// </summary>
            public TdsTdpidValueMatcher(IMatcher TdPidPropMatcher, OptionMatcher PointPropMatcher, OptionMatcher PortPropMatcher)
            {
                this.TdPidPropMatcher = TdPidPropMatcher;
                this.PointPropMatcher = PointPropMatcher;
                this.PortPropMatcher = PortPropMatcher;
            }
        }
    }
}
