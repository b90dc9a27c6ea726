/*
 * Matchers that test Oracle SQL syntax-tree nodes against patterns built from sub-matchers, nested
 * inside MatcherProcessor. Each Match override first checks the node's runtime type, then matches
 * the node's properties in a fixed order with the sub-matchers given to its constructor. It starts
 * from a success result, combines each property's result into it, and returns the first failing
 * result as soon as one appears. Each MultiMatchCompound override is a lazy backtracking
 * enumerator. It nests one foreach per property, passes the binding state from each alternative
 * into the next property, and yields every complete combination. Each GenerateMatchinePattern
 * override writes a textual pattern: the type name bound to "_", then one "@`_.Prop` :" section
 * per property, joined by "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    using global::Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class OraParallelOptionItemMatcher : BaseTypeMatcher {
            /// <summary>
            /// Keeps the atom matcher for DegreeOrInstance and the two-way choice matcher for
            /// IntegerOrDefault. The choice matcher's Kind fixes which alternative the pattern
            /// demands, and its Matcher checks that alternative's value.
            /// </summary>
            public OraParallelOptionItemMatcher(IMatcher DegreeOrInstancePropMatcher, ChoiceMatcher IntegerOrDefaultPropMatcher) {
                this.DegreeOrInstancePropMatcher = DegreeOrInstancePropMatcher;
                this.IntegerOrDefaultPropMatcher = IntegerOrDefaultPropMatcher;
            }
            /// <summary>
            /// Matches DegreeOrInstance, then IntegerOrDefault, and stops at the first failure. Any
            /// compound that is not an OraParallelOptionItem fails at once without touching the
            /// sub-matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraParallelOptionItem) {
                    OraParallelOptionItem _ = ((OraParallelOptionItem)(compound));
                    // Starting from a success result gives Combine a neutral base, so a node whose
                    // properties all match returns exactly the combined property results.
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // DegreeOrInstance is a plain atom. If it fails, that failing result is
                    // returned as it is, not replaced by the generic MatchResult.Fail.
                    bs2 = DegreeOrInstancePropMatcher.MatchAtom(_.DegreeOrInstance);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    // Both sides must pick the same alternative before any value is compared. For
                    // example, a node holding alternative 2 against a pattern expecting Kind 1
                    // fails without calling the sub-matcher.
                    if ((_.IntegerOrDefault.Kind == IntegerOrDefaultPropMatcher.Kind)) {
                        // Kind 1 reads Value1 and Kind 2 reads Value2. Any other kind number fails
                        // even when node and pattern agree, because only these two alternatives
                        // are handled.
                        if ((_.IntegerOrDefault.Kind == 1)) {
                            bs2 = IntegerOrDefaultPropMatcher.Matcher.MatchAtom(_.IntegerOrDefault.Value1);
                        }
                        else {
                            if ((_.IntegerOrDefault.Kind == 2)) {
                                bs2 = IntegerOrDefaultPropMatcher.Matcher.MatchAtom(_.IntegerOrDefault.Value2);
                            }
                            else {
                                bs2 = MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        bs2 = MatchResult.Fail;
                    }
                    // Covers both a kind mismatch and a value that did not match, so a failure at
                    // this step ends Match before anything is combined.
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields every way the node can match, each one extending currBs. A wrong node type
            /// yields nothing, which is the enumerating form of failure.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraParallelOptionItem) {
                    OraParallelOptionItem _ = ((OraParallelOptionItem)(compound));
                    // Alternatives for DegreeOrInstance are produced lazily. IntegerOrDefault is
                    // then tried starting from the binding state each alternative leaves behind.
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = DegreeOrInstancePropMatcher.MultiMatchAtom(_.DegreeOrInstance, bs, ctxt);
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        // The kind test does not depend on the binding state. So if it fails on
                        // the first alternative, the yield break below ends the whole enumeration
                        // rather than skipping one alternative.
                        if ((_.IntegerOrDefault.Kind == IntegerOrDefaultPropMatcher.Kind)) {
                            global::System.Collections.Generic.IEnumerable<IMatchResult> E2_ = default(global::System.Collections.Generic.IEnumerable<IMatchResult>);
                            if ((_.IntegerOrDefault.Kind == 1)) {
                                E2_ = IntegerOrDefaultPropMatcher.Matcher.MultiMatchAtom(_.IntegerOrDefault.Value1, bs, ctxt);
                            }
                            else {
                                if ((_.IntegerOrDefault.Kind == 2)) {
                                    E2_ = IntegerOrDefaultPropMatcher.Matcher.MultiMatchAtom(_.IntegerOrDefault.Value2, bs, ctxt);
                                }
                                else {
                                    // yield break stops the entire iterator, including any
                                    // DegreeOrInstance alternatives not yet tried.
                                    yield break;
                                }
                            }
                            // The nested loops form a product: 2 results for DegreeOrInstance and
                            // 3 for IntegerOrDefault give up to 6 yields, each carrying bindings
                            // from both properties.
                            foreach (IMatchResult bs2_2 in E2_) {
                                bs = bs2_2;
                                yield return bs;
                            }
                        }
                        else {
                            yield break;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes, for sub-patterns X and Y, the text "(OraParallelOptionItem _:
            /// ((@`_.DegreeOrInstance` :X)&amp;(@`_.IntegerOrDefault` :Y)))". The parentheses
            /// appended here must stay balanced with the closing ones at the end.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraParallelOptionItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DegreeOrInstance` :");
                this.DegreeOrInstancePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntegerOrDefault` :");
                this.IntegerOrDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group of property sections; the next append closes the outer type
                // group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraParallelOptions node through its single sequence property. The sequence
        /// matcher decides how the items are matched.
        /// </summary>
        public class OraParallelOptionsMatcher : BaseTypeMatcher {
            private ISeqMatcher<OraParallelOptionItem> ParallelOptionsSequencePropMatcher;
            public OraParallelOptionsMatcher(ISeqMatcher<OraParallelOptionItem> ParallelOptionsSequencePropMatcher) {
                this.ParallelOptionsSequencePropMatcher = ParallelOptionsSequencePropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraParallelOptions) {
                    OraParallelOptions _ = ((OraParallelOptions)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // The sequence is matched from index 0, so the sequence matcher sees the list
                    // from its first item on.
                    bs2 = ParallelOptionsSequencePropMatcher.Match(0, _.ParallelOptionsSequence);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                // When the compound is not OraParallelOptions, nothing runs and the iterator ends
                // empty.
                if (compound is OraParallelOptions) {
                    OraParallelOptions _ = ((OraParallelOptions)(compound));
                    // Each alternative the sequence matcher finds, starting from the current
                    // bindings, is passed straight through. This node adds no constraint of its
                    // own beyond its type.
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = ParallelOptionsSequencePropMatcher.MultiMatch(0, _.ParallelOptionsSequence, bs, ctxt);
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraParallelOptions _: ((@`_.ParallelOptionsSequence` :S)))" around the
            /// sequence matcher's own pattern S.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraParallelOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParallelOptionsSequence` :");
                this.ParallelOptionsSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraOnDelete node whose one property is a two-way choice. Alternative 1 holds
        /// an atom and alternative 2 holds a compound, so each needs a different sub-matcher call.
        /// </summary>
        public class OraOnDeleteMatcher : BaseTypeMatcher {
            private ChoiceMatcher CascadeOrSetNullPropMatcher;
            public OraOnDeleteMatcher(ChoiceMatcher CascadeOrSetNullPropMatcher) {
                this.CascadeOrSetNullPropMatcher = CascadeOrSetNullPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraOnDelete) {
                    OraOnDelete _ = ((OraOnDelete)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // As with the other choices, the node's kind must equal the pattern's Kind
                    // before any value is compared. Otherwise the result is Fail.
                    if ((_.CascadeOrSetNull.Kind == CascadeOrSetNullPropMatcher.Kind)) {
                        if ((_.CascadeOrSetNull.Kind == 1)) {
                            bs2 = CascadeOrSetNullPropMatcher.Matcher.MatchAtom(_.CascadeOrSetNull.Value1);
                        }
                        else {
                            if ((_.CascadeOrSetNull.Kind == 2)) {
                                // Value2 is a compound, so it goes through MatchCompound rather
                                // than MatchAtom.
                                bs2 = CascadeOrSetNullPropMatcher.Matcher.MatchCompound(_.CascadeOrSetNull.Value2);
                            }
                            else {
                                bs2 = MatchResult.Fail;
                            }
                        }
                    }
                    else {
                        bs2 = MatchResult.Fail;
                    }
                    // This choice is the node's only property, so a failure here is returned as
                    // the node's result.
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraOnDelete) {
                    OraOnDelete _ = ((OraOnDelete)(compound));
                    // There is no else branch here, so a kind mismatch simply leaves the iterator
                    // with nothing to yield.
                    if ((_.CascadeOrSetNull.Kind == CascadeOrSetNullPropMatcher.Kind)) {
                        global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = default(global::System.Collections.Generic.IEnumerable<IMatchResult>);
                        if ((_.CascadeOrSetNull.Kind == 1)) {
                            E1 = CascadeOrSetNullPropMatcher.Matcher.MultiMatchAtom(_.CascadeOrSetNull.Value1, bs, ctxt);
                        }
                        else {
                            if ((_.CascadeOrSetNull.Kind == 2)) {
                                E1 = CascadeOrSetNullPropMatcher.Matcher.MultiMatchCompound(_.CascadeOrSetNull.Value2, bs, ctxt);
                            }
                            else {
                                // A kind number other than 1 or 2 ends the enumeration with no
                                // results.
                                yield break;
                            }
                        }
                        // Every alternative from the chosen sub-matcher is yielded with its
                        // bindings, so one OnDelete node can match in several ways.
                        foreach (IMatchResult bs2_ in E1) {
                            bs = bs2_;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraOnDelete _: ((@`_.CascadeOrSetNull` :C)))", with C written by the
            /// choice matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraOnDelete _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CascadeOrSetNull` :");
                this.CascadeOrSetNullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraReferencesClause in this order: the referenced table and columns (a
        /// compound), then the Options sequence, then the optional OnDelete.
        /// </summary>
        public class OraReferencesClauseMatcher : BaseTypeMatcher {
            private IMatcher ReferencedTableAndColumnsPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> OptionsPropMatcher;
            /// <summary>
            /// An OptionMatcher whose Specified flag says whether the pattern expects OnDelete to
            /// be present. Its Matcher is used only when both sides have a value.
            /// </summary>
            private OptionMatcher OnDeletePropMatcher;
            public OraReferencesClauseMatcher(IMatcher ReferencedTableAndColumnsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> OptionsPropMatcher, OptionMatcher OnDeletePropMatcher) {
                this.ReferencedTableAndColumnsPropMatcher = ReferencedTableAndColumnsPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
                this.OnDeletePropMatcher = OnDeletePropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraReferencesClause) {
                    OraReferencesClause _ = ((OraReferencesClause)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // ReferencedTableAndColumns is a compound, so MatchCompound is used, and a
                    // failure here skips the remaining two properties.
                    bs2 = ReferencedTableAndColumnsPropMatcher.MatchCompound(_.ReferencedTableAndColumns);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    // Options is matched as a sequence from index 0. Its result is combined only
                    // if it succeeds.
                    bs2 = OptionsPropMatcher.Match(0, _.Options);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    // Optional-property rule: both present means compare the values; both absent
                    // means success; one present and one absent means failure. For example, a
                    // clause with an OnDelete against a pattern whose Specified is false fails.
                    if (((_.OnDelete.HasValue == true) 
                                && (OnDeletePropMatcher.Specified == true))) {
                        bs2 = OnDeletePropMatcher.Matcher.MatchCompound(_.OnDelete.Value);
                    }
                    else {
                        if (((_.OnDelete.HasValue == false) 
                                    && (OnDeletePropMatcher.Specified == false))) {
                            // A fresh success adds no bindings when combined, so an absent
                            // OnDelete on both sides leaves bs unchanged.
                            bs2 = new MatchResult(true);
                        }
                        else {
                            bs2 = MatchResult.Fail;
                        }
                    }
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates the product of the alternatives of all three properties, threading
            /// bindings from the table part through Options into OnDelete.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraReferencesClause) {
                    OraReferencesClause _ = ((OraReferencesClause)(compound));
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = ReferencedTableAndColumnsPropMatcher.MultiMatchCompound(_.ReferencedTableAndColumns, bs, ctxt);
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        // The Options sequence is re-matched for each table alternative, because
                        // the bindings it starts from can differ each time.
                        global::System.Collections.Generic.IEnumerable<IMatchResult> E2_ = OptionsPropMatcher.MultiMatch(0, _.Options, bs, ctxt);
                        foreach (IMatchResult bs2_2 in E2_) {
                            bs = bs2_2;
                            global::System.Collections.Generic.IEnumerable<IMatchResult> E3_ = default(global::System.Collections.Generic.IEnumerable<IMatchResult>);
                            if (((_.OnDelete.HasValue == true) 
                                        && (OnDeletePropMatcher.Specified == true))) {
                                E3_ = OnDeletePropMatcher.Matcher.MultiMatchCompound(_.OnDelete.Value, bs, ctxt);
                            }
                            else {
                                if (((_.OnDelete.HasValue == false) 
                                            && (OnDeletePropMatcher.Specified == false))) {
                                    // SingleElementSequence wraps the current bindings, so the
                                    // loop below yields them exactly once when OnDelete is absent
                                    // on both sides.
                                    E3_ = MatchResult.SingleElementSequence(bs);
                                }
                                else {
                                    // A presence mismatch ends the whole iterator. Since that
                                    // mismatch does not depend on bindings, no other alternative
                                    // could succeed either.
                                    yield break;
                                }
                            }
                            // Each OnDelete alternative completes one full combination, and that
                            // combination is yielded.
                            foreach (IMatchResult bs2_3 in E3_) {
                                bs = bs2_3;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes three property sections joined by "&amp;": ReferencedTableAndColumns, Options
            /// and OnDelete, in the same order that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraReferencesClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReferencedTableAndColumns` :");
                this.ReferencedTableAndColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnDelete` :");
                this.OnDeletePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraSetNull nodes, which carry no properties; the type test alone decides the
        /// result.
        /// </summary>
        public class OraSetNullMatcher : BaseTypeMatcher {
            public OraSetNullMatcher() {
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraSetNull) {
                    OraSetNull _ = ((OraSetNull)(compound));
                    // With no properties to combine, a bare success is the whole result.
                    IMatchResult bs = new MatchResult(true);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraSetNull) {
                    OraSetNull _ = ((OraSetNull)(compound));
                    // Yields the incoming bindings unchanged exactly once, so this node neither
                    // adds nor removes alternatives.
                    yield return bs;
                }
                else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes "(OraSetNull _)" with no property section, because there is nothing further
            /// to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraSetNull _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches OraPhysicalAttributeWithType by its two atom properties, Type first and then
        /// Number.
        /// </summary>
        public class OraPhysicalAttributeWithTypeMatcher : BaseTypeMatcher {
            private IMatcher TypePropMatcher;
            private IMatcher NumberPropMatcher;
            public OraPhysicalAttributeWithTypeMatcher(IMatcher TypePropMatcher, IMatcher NumberPropMatcher) {
                this.TypePropMatcher = TypePropMatcher;
                this.NumberPropMatcher = NumberPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraPhysicalAttributeWithType) {
                    OraPhysicalAttributeWithType _ = ((OraPhysicalAttributeWithType)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    bs2 = TypePropMatcher.MatchAtom(_.Type);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    // Number is checked only after Type has succeeded, and each failing result is
                    // returned as it is.
                    bs2 = NumberPropMatcher.MatchAtom(_.Number);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraPhysicalAttributeWithType) {
                    OraPhysicalAttributeWithType _ = ((OraPhysicalAttributeWithType)(compound));
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = TypePropMatcher.MultiMatchAtom(_.Type, bs, ctxt);
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        // Number alternatives are tried from each Type alternative's bindings. For
                        // example, 1 Type result and 2 Number results yield 2 combinations.
                        global::System.Collections.Generic.IEnumerable<IMatchResult> E2_ = NumberPropMatcher.MultiMatchAtom(_.Number, bs, ctxt);
                        foreach (IMatchResult bs2_2 in E2_) {
                            bs = bs2_2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraPhysicalAttributeWithType _: ((@`_.Type` :T)&amp;(@`_.Number` :N)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraPhysicalAttributeWithType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                this.NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraSegmentAttributesClause through its Items sequence of SQL clauses.
        /// </summary>
        public class OraSegmentAttributesClauseMatcher : BaseTypeMatcher {
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> ItemsPropMatcher;
            public OraSegmentAttributesClauseMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> ItemsPropMatcher) {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraSegmentAttributesClause) {
                    OraSegmentAttributesClause _ = ((OraSegmentAttributesClause)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // The whole Items list is handed to the sequence matcher from index 0, and its
                    // failure becomes this node's failure.
                    bs2 = ItemsPropMatcher.Match(0, _.Items);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraSegmentAttributesClause) {
                    OraSegmentAttributesClause _ = ((OraSegmentAttributesClause)(compound));
                    // Every sequence alternative found from the current bindings is yielded
                    // unchanged.
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = ItemsPropMatcher.MultiMatch(0, _.Items, bs, ctxt);
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraSegmentAttributesClause _: ((@`_.Items` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraSegmentAttributesClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraTablespaceClause: first the optional Set atom, then the TablespaceName
        /// compound, which is always checked.
        /// </summary>
        public class OraTablespaceClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Specified records whether the pattern expects Set to be present, and its Matcher
            /// compares Set's value when both sides have one.
            /// </summary>
            private OptionMatcher SetPropMatcher;
            private IMatcher TablespaceNamePropMatcher;
            public OraTablespaceClauseMatcher(OptionMatcher SetPropMatcher, IMatcher TablespaceNamePropMatcher) {
                this.SetPropMatcher = SetPropMatcher;
                this.TablespaceNamePropMatcher = TablespaceNamePropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraTablespaceClause) {
                    OraTablespaceClause _ = ((OraTablespaceClause)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // Same presence rule as OnDelete: both present means compare; both absent
                    // means success; a mismatch means fail before TablespaceName is looked at.
                    if (((_.Set.HasValue == true) 
                                && (SetPropMatcher.Specified == true))) {
                        bs2 = SetPropMatcher.Matcher.MatchAtom(_.Set.Value);
                    }
                    else {
                        if (((_.Set.HasValue == false) 
                                    && (SetPropMatcher.Specified == false))) {
                            bs2 = new MatchResult(true);
                        }
                        else {
                            bs2 = MatchResult.Fail;
                        }
                    }
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    // TablespaceName is a compound with no optional wrapper, so it is matched in
                    // every case that gets this far.
                    bs2 = TablespaceNamePropMatcher.MatchCompound(_.TablespaceName);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraTablespaceClause) {
                    OraTablespaceClause _ = ((OraTablespaceClause)(compound));
                    // E1 holds either Set's alternatives or a single pass-through of bs. Both feed
                    // the same TablespaceName loop below.
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = default(global::System.Collections.Generic.IEnumerable<IMatchResult>);
                    if (((_.Set.HasValue == true) 
                                && (SetPropMatcher.Specified == true))) {
                        E1 = SetPropMatcher.Matcher.MultiMatchAtom(_.Set.Value, bs, ctxt);
                    }
                    else {
                        if (((_.Set.HasValue == false) 
                                    && (SetPropMatcher.Specified == false))) {
                            E1 = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            // A presence mismatch for Set ends the iterator before TablespaceName
                            // is enumerated.
                            yield break;
                        }
                    }
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        // TablespaceName is matched from the bindings each Set alternative
                        // produced, and every resulting combination is yielded.
                        global::System.Collections.Generic.IEnumerable<IMatchResult> E2_ = TablespaceNamePropMatcher.MultiMatchCompound(_.TablespaceName, bs, ctxt);
                        foreach (IMatchResult bs2_2 in E2_) {
                            bs = bs2_2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(OraTablespaceClause _: ((@`_.Set` :O)&amp;(@`_.TablespaceName` :N)))",
            /// with O written by the option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraTablespaceClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TablespaceName` :");
                this.TablespaceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an OraBufferPool node by its single Keyword atom.
        /// </summary>
        public class OraBufferPoolMatcher : BaseTypeMatcher {
            private IMatcher KeywordPropMatcher;
            public OraBufferPoolMatcher(IMatcher KeywordPropMatcher) {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraBufferPool) {
                    OraBufferPool _ = ((OraBufferPool)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    // Keyword is the only check after the type test, so its result decides the
                    // match.
                    bs2 = KeywordPropMatcher.MatchAtom(_.Keyword);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
            public override global::System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if (compound is OraBufferPool) {
                    OraBufferPool _ = ((OraBufferPool)(compound));
                    // Keyword alternatives pass straight through, each extending the current
                    // bindings.
                    global::System.Collections.Generic.IEnumerable<IMatchResult> E1 = KeywordPropMatcher.MultiMatchAtom(_.Keyword, bs, ctxt);
                    foreach (IMatchResult bs2_ in E1) {
                        bs = bs2_;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraBufferPool _: ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraBufferPool _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class OraCellFlashCacheMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher applied to the Default atom of an OraCellFlashCache node.
            /// </summary>
            private IMatcher DefaultPropMatcher;
            public OraCellFlashCacheMatcher(IMatcher DefaultPropMatcher) {
                this.DefaultPropMatcher = DefaultPropMatcher;
            }
            /// <summary>
            /// A node of any other type fails. Otherwise the Default atom's result, combined onto a
            /// success, is the answer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is OraCellFlashCache) {
                    OraCellFlashCache _ = ((OraCellFlashCache)(compound));
                    IMatchResult bs = new MatchResult(true);
                    IMatchResult bs2;
                    bs2 = DefaultPropMatcher.MatchAtom(_.Default);
                    if ((bs2.Success == false)) {
                        return bs2;
                    }
                    bs = bs.Combine(bs2);
                    return bs;
                }
                else {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
