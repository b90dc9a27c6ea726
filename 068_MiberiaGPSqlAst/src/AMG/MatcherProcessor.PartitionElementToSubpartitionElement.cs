/*
 * Builds tree-pattern matchers for partition and subpartition nodes of the syntax tree, mostly one
 * nested matcher class per node type, each holding one sub-matcher per node property passed in
 * through its constructor. Match checks the node's runtime type, then tests the properties in a
 * fixed order, stops at the first property that fails, and otherwise folds every property result
 * into one by Combine. MultiMatchCompound runs the same checks as a lazy backtracking search: each
 * property's matcher is seeded with the bindings produced by the property before it, so the
 * results are every consistent combination of alternatives. Optional properties go through an
 * OptionMatcher, which passes only when the node's value and the matcher's Specified flag agree.
 * GenerateMatchinePattern writes a matcher back out as pattern text by nesting each property
 * matcher's own output.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.GP.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor {
        #region partition clauses
        #region GPPartitionElement
        public partial class GPPartitionElementMatcher: BaseTypeMatcher {
            
            /// <summary>
            /// Appends the type name bound to `_`, then one bracketed clause per property joined by
            /// `&amp;`, each clause naming the property path and followed directly by that property
            /// matcher's own text. With sub-patterns A and B the output is (GPPartitionElement _:
            /// ((@`_.PartitionElement` :A)&amp;(@`_.AfterPartitionElement` :B))). The brackets
            /// balance only because every Append("(") has a matching Append(")") in the same order,
            /// so new properties must be added as whole bracketed groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPPartitionElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionElement` :");
                PartitionElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AfterPartitionElement` :");
                AfterPartitionElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region GPPartitionElementWithSubpartitionSpec
        /// <summary>
        /// Matches a partition element that may carry a chained subpartition spec: a required
        /// PartitionElement, then an optional ChainedSubpartitionSpec.
        /// </summary>
        public class GPPartitionElementWithSubpartitionSpecMatcher: BaseTypeMatcher {
            
            /// <summary>
            /// Required property matcher, applied to the PartitionElement node in both matching
            /// modes before the optional property is looked at.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher PartitionElementPropMatcher;
            
            /// <summary>
            /// Optional property matcher; its Specified flag must agree with whether the node's
            /// ChainedSubpartitionSpec has a value, otherwise matching fails without consulting the
            /// inner Matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ChainedSubpartitionSpecPropMatcher;
            
            /// <summary>
            /// Stores the two property matchers as given, with no argument checks.
            /// </summary>
            public GPPartitionElementWithSubpartitionSpecMatcher(Zenletia.Common.Tools.Matching.IMatcher PartitionElementPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ChainedSubpartitionSpecPropMatcher) {
                this.PartitionElementPropMatcher = PartitionElementPropMatcher;
                this.ChainedSubpartitionSpecPropMatcher = ChainedSubpartitionSpecPropMatcher;
            }
            
            /// <summary>
            /// Single-result match. It returns Fail for a node of another type, returns the first
            /// failing property result as is, and otherwise returns the starting success combined
            /// with the PartitionElement result and then the ChainedSubpartitionSpec result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt;
                if ((compound is GPPartitionElementWithSubpartitionSpec)) {
                    Zenletia.Common.Tools.Matching.IMatchResult matchRslt;
                    GPPartitionElementWithSubpartitionSpec c = ((GPPartitionElementWithSubpartitionSpec)(compound));
                    // Starts from success so that Combine only adds property results to it; the
                    // final value is this seed folded with each property result in order.
                    rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    matchRslt = this.PartitionElementPropMatcher.MatchCompound(c.PartitionElement);
                    // The failing sub-result is returned instead of rslt, so nothing already
                    // combined is returned with it.
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // Presence rules for the optional property: a value plus a specified matcher
                    // means the inner matcher decides; no value and no specified matcher means
                    // success; any other mix fails. For example, a node without a subpartition
                    // spec fails against a matcher that requires one.
                    if ((c.ChainedSubpartitionSpec.HasValue && this.ChainedSubpartitionSpecPropMatcher.Specified)) {
                        matchRslt = this.ChainedSubpartitionSpecPropMatcher.Matcher.MatchCompound(c.ChainedSubpartitionSpec.Value);
                    }
                    else {
                        if ((c.ChainedSubpartitionSpec.HasValue == false) 
                                    && (this.ChainedSubpartitionSpecPropMatcher.Specified == false)) {
                            matchRslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            // Reached when only one side is present, such as a spec on the node
                            // while the matcher leaves it unspecified.
                            matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                }
                else {
                    // A compound of any other type fails outright, without its properties being
                    // examined.
                    rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Lazily yields every result in which both properties match, each one extending the
            /// bindings in currBs. A node of another type yields an empty sequence rather than a
            /// Fail result, so callers have to check for no elements.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                // rslt carries the bindings handed down from the caller into the first property
                // search.
                Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
                if ((compound is GPPartitionElementWithSubpartitionSpec)) {
                    GPPartitionElementWithSubpartitionSpec c = ((GPPartitionElementWithSubpartitionSpec)(compound));
                    // Enumerates every way the PartitionElement matches, and each alternative
                    // seeds the optional property's search. If it yields two results and the spec
                    // matcher yields three for each, six results come out.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult matchRslt in this.PartitionElementPropMatcher.MultiMatchCompound(c.PartitionElement, rslt, ctxt)) {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> children;
                        rslt = matchRslt;
                        // The same presence rules as in Match, expressed as sequences: a real
                        // search when both sides are present, or a one-element sequence that
                        // passes rslt on unchanged when both are absent.
                        if ((c.ChainedSubpartitionSpec.HasValue && this.ChainedSubpartitionSpecPropMatcher.Specified)) {
                            children = this.ChainedSubpartitionSpecPropMatcher.Matcher.MultiMatchCompound(c.ChainedSubpartitionSpec.Value, rslt, ctxt);
                        }
                        else {
                            if ((c.ChainedSubpartitionSpec.HasValue == false) 
                                        && (this.ChainedSubpartitionSpecPropMatcher.Specified == false)) {
                                children = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                            }
                            else {
                                // A mismatch leaves the loop. It depends only on the node and the
                                // matcher, not on the current alternative, so every alternative
                                // would fail the same way and the method yields nothing at all.
                                break;
                            }
                        }
                        // Each child already holds the PartitionElement bindings it was seeded
                        // with, so it is yielded as is.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r in children) {
                            rslt = r;
                            yield return rslt;
                        }
                    }
                }
            }
            
            /// <summary>
            /// The text follows the match order: (GPPartitionElementWithSubpartitionSpec _:
            /// ((@`_.PartitionElement` :A)&amp;(@`_.ChainedSubpartitionSpec` :B))). The
            /// OptionMatcher is asked for its text B whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPPartitionElementWithSubpartitionSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionElement` :");
                PartitionElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ChainedSubpartitionSpec` :");
                ChainedSubpartitionSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region GPPartitionName
        /// <summary>
        /// Matches a partition name node from an atom-level PartitionOrSubpartition property and a
        /// compound Name, both required.
        /// </summary>
        public class GPPartitionNameMatcher: BaseTypeMatcher {
            
            /// <summary>
            /// Used through MatchAtom and MultiMatchAtom, because this property is matched as an
            /// atom rather than as a compound node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher PartitionOrSubpartitionPropMatcher;
            
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            
            public GPPartitionNameMatcher(Zenletia.Common.Tools.Matching.IMatcher PartitionOrSubpartitionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher) {
                this.PartitionOrSubpartitionPropMatcher = PartitionOrSubpartitionPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// PartitionOrSubpartition is checked before Name, so a mismatch on the atom means Name
            /// is never examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt;
                if ((compound is GPPartitionName)) {
                    Zenletia.Common.Tools.Matching.IMatchResult matchRslt;
                    GPPartitionName c = ((GPPartitionName)(compound));
                    rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    matchRslt = this.PartitionOrSubpartitionPropMatcher.MatchAtom(c.PartitionOrSubpartition);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // Name is matched only after the atom succeeded, and its result is folded into
                    // the same running result.
                    matchRslt = this.NamePropMatcher.MatchCompound(c.Name);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                }
                else {
                    rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rslt;
            }

            /// <summary>
            /// Nested loops give the cross product of alternatives: every Name match is searched
            /// under the bindings of one PartitionOrSubpartition match. There are no optional
            /// properties here, so the sequence is empty only when the type check fails or a
            /// sub-matcher yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
                if ((compound is GPPartitionName)) {
                    GPPartitionName c = ((GPPartitionName)(compound));
                    // Each atom alternative restarts from its own bindings, because rslt is
                    // reassigned from this loop variable at the top of every pass.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult partitionOrSubpartitionRslt in this.PartitionOrSubpartitionPropMatcher.MultiMatchAtom(c.PartitionOrSubpartition, rslt, ctxt)) {
                        rslt = partitionOrSubpartitionRslt;
                        // Because of that reassignment, bindings picked up from one Name
                        // alternative do not leak into the next atom alternative.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult nameRslt in this.NamePropMatcher.MultiMatchCompound(c.Name, rslt, ctxt)) {
                            rslt = nameRslt;
                            yield return rslt;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns P and N this writes (GPPartitionName _:
            /// ((@`_.PartitionOrSubpartition` :P)&amp;(@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPPartitionName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionOrSubpartition` :");
                PartitionOrSubpartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region GPPartitionOrSubpartitionSpec
        /// <summary>
        /// Matches a node whose only property, PartitionSpec, is a sequence of GPPartitionElement
        /// items, and hands the whole decision to a sequence matcher.
        /// </summary>
        public class GPPartitionOrSubpartitionSpecMatcher: BaseTypeMatcher {
            
            /// <summary>
            /// Sequence matcher over the element list. As the only property matcher, its result is
            /// the result of the whole match.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<GPPartitionElement> PartitionSpecPropMatcher;
            
            public GPPartitionOrSubpartitionSpecMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<GPPartitionElement> PartitionSpecPropMatcher) {
                this.PartitionSpecPropMatcher = PartitionSpecPropMatcher;
            }
            
            /// <summary>
            /// Apart from the type check, the outcome is exactly the sequence matcher's outcome,
            /// combined into a starting success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt;
                if ((compound is GPPartitionOrSubpartitionSpec)) {
                    Zenletia.Common.Tools.Matching.IMatchResult matchRslt;
                    GPPartitionOrSubpartitionSpec c = ((GPPartitionOrSubpartitionSpec)(compound));
                    rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Matching starts at index 0 of PartitionSpec, so the sequence matcher works
                    // from the first element onward.
                    matchRslt = this.PartitionSpecPropMatcher.Match(0, c.PartitionSpec);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                }
                else {
                    rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Yields every result of the sequence matcher, each seeded with currBs. A node of
            /// another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                var rslt = currBs;
                if ((compound is GPPartitionOrSubpartitionSpec)) {
                    GPPartitionOrSubpartitionSpec c = ((GPPartitionOrSubpartitionSpec)(compound));

                    // Each alternative is passed straight through, starting at index 0 as in
                    // Match.
                    foreach (var element in this.PartitionSpecPropMatcher.MultiMatch(0, c.PartitionSpec, rslt, ctxt)) {
                        rslt = element;
                        yield return rslt;
                    }
                }
            }
            
            /// <summary>
            /// With a single property there is no `&amp;` separator: (GPPartitionOrSubpartitionSpec
            /// _: ((@`_.PartitionSpec` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPPartitionOrSubpartitionSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionSpec` :");
                PartitionSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region GPStartOrEndPartitionElement
        /// <summary>
        /// Matches a start or end bound across four properties in a fixed order: atom StartOrEnd,
        /// optional compound DataType, required compound Value, and optional atom
        /// ExclusiveOrInclusive.
        /// </summary>
        public class GPStartOrEndPartitionElementMatcher: BaseTypeMatcher {
            
            private Zenletia.Common.Tools.Matching.IMatcher StartOrEndPropMatcher;
            
            /// <summary>
            /// Optional matcher whose inner Matcher is called at compound level on the DataType
            /// value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher;
            
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
            
            /// <summary>
            /// Optional matcher whose inner Matcher is called at atom level, unlike DataType.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ExclusiveOrInclusivePropMatcher;
            
            public GPStartOrEndPartitionElementMatcher(Zenletia.Common.Tools.Matching.IMatcher StartOrEndPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExclusiveOrInclusivePropMatcher) {
                this.StartOrEndPropMatcher = StartOrEndPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.ExclusiveOrInclusivePropMatcher = ExclusiveOrInclusivePropMatcher;
            }

            /// <summary>
            /// The four checks run in order, and each returns its own failure at once. For example,
            /// a node lacking ExclusiveOrInclusive, matched against a matcher that specifies it,
            /// fails only after StartOrEnd, DataType and Value have all matched.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt;
                if ((compound is GPStartOrEndPartitionElement)) {
                    Zenletia.Common.Tools.Matching.IMatchResult matchRslt;
                    GPStartOrEndPartitionElement c = ((GPStartOrEndPartitionElement)(compound));
                    rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The atom is checked first, so a mismatch here skips the other three
                    // properties.
                    matchRslt = this.StartOrEndPropMatcher.MatchAtom(c.StartOrEnd);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // DataType needs agreement between the node's value and the matcher's
                    // Specified flag, as with every optional property here.
                    if ((c.DataType.HasValue && this.DataTypePropMatcher.Specified)) {
                        matchRslt = this.DataTypePropMatcher.Matcher.MatchCompound(c.DataType.Value);
                    }
                    else {
                        if ((c.DataType.HasValue == false) 
                                    && (this.DataTypePropMatcher.Specified == false)) {
                            matchRslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // Value is required and is checked between the two optional properties.
                    matchRslt = this.ValuePropMatcher.MatchCompound(c.Value);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // Both present means the inner MatchAtom decides, both absent means success,
                    // and one without the other means Fail.
                    if ((c.ExclusiveOrInclusive.HasValue && this.ExclusiveOrInclusivePropMatcher.Specified)) {
                        matchRslt = this.ExclusiveOrInclusivePropMatcher.Matcher.MatchAtom(c.ExclusiveOrInclusive.Value);
                    }
                    else {
                        if ((c.ExclusiveOrInclusive.HasValue == false) 
                                    && (this.ExclusiveOrInclusivePropMatcher.Specified == false)) {
                            matchRslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                }
                else {
                    rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Four nested levels, each seeded with the bindings of the level above, produce every
            /// consistent combination of StartOrEnd, DataType, Value and ExclusiveOrInclusive
            /// matches. A node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
                if ((compound is GPStartOrEndPartitionElement)) {
                    GPStartOrEndPartitionElement c = ((GPStartOrEndPartitionElement)(compound));
                    // Each StartOrEnd alternative begins a fresh search of the remaining three
                    // properties from its own bindings.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult startOrEndRslt in this.StartOrEndPropMatcher.MultiMatchAtom(c.StartOrEnd, rslt, ctxt)) {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> children;
                        rslt = startOrEndRslt;
                        // Picks the DataType sequence: a real search, or rslt passed on alone when
                        // both sides are absent.
                        if ((c.DataType.HasValue && this.DataTypePropMatcher.Specified)) {
                            children = this.DataTypePropMatcher.Matcher.MultiMatchCompound(c.DataType.Value, rslt, ctxt);
                        }
                        else {
                            if ((c.DataType.HasValue == false) 
                                        && (this.DataTypePropMatcher.Specified == false)) {
                                children = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                            }
                            else {
                                // A DataType mismatch leaves the outer loop. It does not depend on
                                // the current alternative, so no result is yielded at all.
                                break;
                            }
                        }
                        // foreach took this sequence's enumerator when the loop began, so
                        // assigning children again below, for ExclusiveOrInclusive, does not
                        // change what this loop walks.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult r in children) {
                            rslt = r;
                            // Value alternatives are searched once for each DataType result, under
                            // that result's bindings.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult valueRslt in this.ValuePropMatcher.MultiMatchCompound(c.Value, rslt, ctxt)) {
                                rslt = valueRslt;
                                // children is reused here for the ExclusiveOrInclusive sequence.
                                if ((c.ExclusiveOrInclusive.HasValue && this.ExclusiveOrInclusivePropMatcher.Specified)) {
                                    children = this.ExclusiveOrInclusivePropMatcher.Matcher.MultiMatchAtom(c.ExclusiveOrInclusive.Value, rslt, ctxt);
                                }
                                else {
                                    if ((c.ExclusiveOrInclusive.HasValue == false) 
                                                && (this.ExclusiveOrInclusivePropMatcher.Specified == false)) {
                                        children = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                                    }
                                    else {
                                        // This mismatch does not depend on the alternatives
                                        // either. It is met on the first Value result, before
                                        // anything has been yielded, so ending the whole
                                        // enumeration yields nothing.
                                        yield break;
                                    }
                                }
                                // Innermost results carry bindings for all four properties, and
                                // their count is the product of the alternatives found at each
                                // level.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult r0 in children) {
                                    rslt = r0;
                                    yield return rslt;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes all four property groups joined by `&amp;`, in match order; both optional
            /// matchers contribute their text as well.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPStartOrEndPartitionElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartOrEnd` :");
                StartOrEndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExclusiveOrInclusive` :");
                ExclusiveOrInclusivePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region GPStartPartitionElement
        /// <summary>
        /// Matches a START partition element: optional PartitionName, required StartBody, then
        /// optional EndBody and EveryBody, checked in that order.
        /// </summary>
        public class GPStartPartitionElementMatcher: BaseTypeMatcher {
            
            /// <summary>
            /// Optional and checked first, so a PartitionName disagreement fails before StartBody
            /// is looked at.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher;
            
            private Zenletia.Common.Tools.Matching.IMatcher StartBodyPropMatcher;
            
            private Zenletia.Common.Tools.Matching.OptionMatcher EndBodyPropMatcher;
            
            /// <summary>
            /// Optional and checked last, in both matching modes.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher EveryBodyPropMatcher;
            
            public GPStartPartitionElementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher StartBodyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndBodyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EveryBodyPropMatcher) {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.StartBodyPropMatcher = StartBodyPropMatcher;
                this.EndBodyPropMatcher = EndBodyPropMatcher;
                this.EveryBodyPropMatcher = EveryBodyPropMatcher;
            }
            
            /// <summary>
            /// Each optional property follows the same agreement rule. A matcher that specifies
            /// EveryBody rejects a node without one even when the other three properties match.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt;
                if ((compound is GPStartPartitionElement)) {
                    Zenletia.Common.Tools.Matching.IMatchResult matchRslt;
                    GPStartPartitionElement c = ((GPStartPartitionElement)(compound));
                    rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Both present means the inner matcher decides, both absent means success, and
                    // any mix fails.
                    if ((c.PartitionName.HasValue && this.PartitionNamePropMatcher.Specified)) {
                        matchRslt = this.PartitionNamePropMatcher.Matcher.MatchCompound(c.PartitionName.Value);
                    }
                    else {
                        if ((c.PartitionName.HasValue == false) 
                                    && (this.PartitionNamePropMatcher.Specified == false)) {
                            matchRslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // StartBody is the one required property and is matched unconditionally.
                    matchRslt = this.StartBodyPropMatcher.MatchCompound(c.StartBody);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // EndBody follows the optional-property rule, after StartBody succeeded.
                    if ((c.EndBody.HasValue && this.EndBodyPropMatcher.Specified)) {
                        matchRslt = this.EndBodyPropMatcher.Matcher.MatchCompound(c.EndBody.Value);
                    }
                    else {
                        if ((c.EndBody.HasValue == false) 
                                    && (this.EndBodyPropMatcher.Specified == false)) {
                            matchRslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // EveryBody is last, so success here means all four properties agreed.
                    if ((c.EveryBody.HasValue && this.EveryBodyPropMatcher.Specified)) {
                        matchRslt = this.EveryBodyPropMatcher.Matcher.MatchCompound(c.EveryBody.Value);
                    }
                    else {
                        if ((c.EveryBody.HasValue == false) 
                                    && (this.EveryBodyPropMatcher.Specified == false)) {
                            matchRslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else {
                            matchRslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                }
                else {
                    rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rslt;
            }
            
            /// <summary>
            /// Here the first property is optional, so its sequence is chosen before any loop
            /// begins, and a PartitionName disagreement ends the enumeration with no results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
                if ((compound is GPStartPartitionElement)) {
                    GPStartPartitionElement c = ((GPStartPartitionElement)(compound));
                    // Declared once and reused at every optional level. Each enclosing foreach has
                    // already taken its enumerator, so later assignments do not disturb the loops
                    // around them.
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> children;
                    // A real search when both sides are present; a single element carrying currBs
                    // when both are absent.
                    if ((c.PartitionName.HasValue && this.PartitionNamePropMatcher.Specified)) {
                        children = this.PartitionNamePropMatcher.Matcher.MultiMatchCompound(c.PartitionName.Value, rslt, ctxt);
                    }
                    else {
                        if ((c.PartitionName.HasValue == false) 
                                    && (this.PartitionNamePropMatcher.Specified == false)) {
                            children = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                        }
                        else {
                            // The node and the matcher disagree about PartitionName, so there is
                            // nothing to enumerate.
                            yield break;
                        }
                    }
                    // Each PartitionName result seeds the StartBody search.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult partitionNameRslt in children) {
                        rslt = partitionNameRslt;
                        // StartBody alternatives are searched under the bindings of the current
                        // PartitionName result.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult startBodyRslt in this.StartBodyPropMatcher.MultiMatchCompound(c.StartBody, rslt, ctxt)) {
                            rslt = startBodyRslt;
                            // The EndBody sequence is computed per StartBody result, because it
                            // has to be seeded with that result's bindings.
                            if ((c.EndBody.HasValue && this.EndBodyPropMatcher.Specified)) {
                                children = this.EndBodyPropMatcher.Matcher.MultiMatchCompound(c.EndBody.Value, rslt, ctxt);
                            }
                            else {
                                if ((c.EndBody.HasValue == false) 
                                            && (this.EndBodyPropMatcher.Specified == false)) {
                                    children = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                                }
                                else {
                                    // The disagreement is constant across alternatives and is met
                                    // before any yield, so stopping here yields nothing.
                                    yield break;
                                }
                            }
                            // Each EndBody result seeds the EveryBody search.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult endBodyRslt in children) {
                                rslt = endBodyRslt;
                                // children is reassigned for EveryBody while the EndBody loop
                                // keeps walking the enumerator it already holds.
                                if ((c.EveryBody.HasValue && this.EveryBodyPropMatcher.Specified)) {
                                    children = this.EveryBodyPropMatcher.Matcher.MultiMatchCompound(c.EveryBody.Value, rslt, ctxt);
                                }
                                else {
                                    if ((c.EveryBody.HasValue == false) 
                                                && (this.EveryBodyPropMatcher.Specified == false)) {
                                        children = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(rslt);
                                    }
                                    else {
                                        // As with EndBody, this is reached before any result has
                                        // been yielded.
                                        yield break;
                                    }
                                }
                                // Yields results holding bindings for all four properties; their
                                // count is the product of the alternatives at each level.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult everyBodyRslt in children) {
                                    rslt = everyBodyRslt;
                                    yield return rslt;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes four property groups joined by `&amp;`, optional ones included, in the same
            /// order the matching uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPStartPartitionElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartBody` :");
                StartBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndBody` :");
                EndBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EveryBody` :");
                EveryBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region GPSubpartitionBy
        /// <summary>
        /// Matches a subpartition-by clause from an atom-level RangeOrListOrHash property and a
        /// compound Column, both required.
        /// </summary>
        public class GPSubpartitionByMatcher: BaseTypeMatcher {
            
            // Property matchers
            
            private Zenletia.Common.Tools.Matching.IMatcher RangeOrListOrHashPropMatcher;
            
            /// <summary>
            /// Used at compound level on the Column node, after the atom matched.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher;
                        
            public GPSubpartitionByMatcher(Zenletia.Common.Tools.Matching.IMatcher RangeOrListOrHashPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher) {
                this.RangeOrListOrHashPropMatcher = RangeOrListOrHashPropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
            }
            
            /// <summary>
            /// The atom is checked before Column; the first failure is returned as is, and a node
            /// of another type gets Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt;
                if ((compound is GPSubpartitionBy)) {
                    Zenletia.Common.Tools.Matching.IMatchResult matchRslt;
                    GPSubpartitionBy c = ((GPSubpartitionBy)(compound));
                    rslt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A mismatch here means Column is never matched.
                    matchRslt = this.RangeOrListOrHashPropMatcher.MatchAtom(c.RangeOrListOrHash);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                    // Column is folded into the running result only if it matches as well.
                    matchRslt = this.ColumnPropMatcher.MatchCompound(c.Column);
                    if ((matchRslt.Success == false)) {
                        return matchRslt;
                    }
                    rslt = rslt.Combine(matchRslt);
                }
                else {
                    rslt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return rslt;
            }

            /// <summary>
            /// The cross product of atom alternatives and Column alternatives, each Column search
            /// seeded with one atom result. If the atom yields one result and Column yields four,
            /// four results come out.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt) {
                Zenletia.Common.Tools.Matching.IMatchResult rslt = currBs;
                if ((compound is GPSubpartitionBy)) {
                    GPSubpartitionBy c = ((GPSubpartitionBy)(compound));
                    // rslt is reset from this loop variable on every pass, so each atom
                    // alternative starts clean.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rangeOrListOrHashRslt in this.RangeOrListOrHashPropMatcher.MultiMatchAtom(c.RangeOrListOrHash, rslt, ctxt)) {
                        rslt = rangeOrListOrHashRslt;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult columnRslt in this.ColumnPropMatcher.MultiMatchCompound(c.Column, rslt, ctxt)) {
                            rslt = columnRslt;
                            yield return rslt;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns R and C this writes (GPSubpartitionBy _: ((@`_.RangeOrListOrHash`
            /// :R)&amp;(@`_.Column` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPSubpartitionBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RangeOrListOrHash` :");
                RangeOrListOrHashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Column` :");
                ColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion
        
        #region GPSubpartitionElement
        public partial class GPSubpartitionElementMatcher: BaseTypeMatcher {
            
            /// <summary>
            /// Required matcher for the SubpartitionElement property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SubpartitionElementPropMatcher;
            
            /// <summary>
            /// Optional matcher for SubElement, held as an OptionMatcher like the optional property
            /// matchers above.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher SubElementPropMatcher;
            
            /// <summary>
            /// Stores both property matchers as given, with no argument checks.
            /// </summary>
            public GPSubpartitionElementMatcher(Zenletia.Common.Tools.Matching.IMatcher SubpartitionElementPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SubElementPropMatcher) {
                this.SubpartitionElementPropMatcher = SubpartitionElementPropMatcher;
                this.SubElementPropMatcher = SubElementPropMatcher;
            }
        }
        #endregion
        #endregion
    }
}
