/*
 * Tests parsed ALTER-statement tree nodes against patterns built from per-property sub-matchers,
 * and turns those patterns back into text. Each matcher first checks the node's runtime type and
 * then visits its properties in a fixed order. Match stops at the first failing property and
 * otherwise folds the successes together with Combine. MultiMatchCompound threads a binding state
 * through nested loops and lazily yields one result for each combination that survives. Optional
 * properties succeed only when presence in the node agrees with whether the OptionMatcher is
 * Specified, and choice properties only when the node's Kind equals the matcher's Kind.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        public partial class GPAlterExternalTableMatcher : BaseTypeMatcher {

            /// <summary>
            /// Yields every way the node can match: each state produced by the table-name matcher
            /// becomes the starting state for the action matcher. If the name matcher yields 2
            /// states and the action matcher yields 3 for each, 6 results come out. A node of
            /// another type yields nothing, and because this is an iterator no sub-matcher runs
            /// until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterExternalTable) {
                    var compound_ = (GPAlterExternalTable)compound;
                    var res_ = this.TableNamePropMatcher.MultiMatchCompound(compound_.TableName, init, ctxt);
                    foreach(var item_ in res_) {
                        // Resetting init at the top of each outer iteration makes the action
                        // matcher start from this name binding, not from the last state the
                        // previous inner loop wrote.
                        init = item_;
                        // AlterTableAction goes through the MultiMatch overload with 0 as its
                        // first argument, unlike TableName, which goes through MultiMatchCompound.
                        var res0_ = this.AlterTableActionPropMatcher.MultiMatch(0, compound_.AlterTableAction, init, ctxt);
                        foreach(var item0_ in res0_) {
                            init = item0_;
                            yield return init;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as text; for sub-patterns N and A the output is
            /// (GPAlterExternalTable _: ((@`_.TableName` :N)&amp;(@`_.AlterTableAction` :A))). Each
            /// opening Append pairs with a closing one below, so a new property needs its own
            /// parenthesised segment and an &amp; before it.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterExternalTable _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & separates the two property segments, mirroring the code, where both
                // properties have to match in turn.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterTableAction` :");
                this.AlterTableActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a GPAlterPartition by handing its whole SeqValue, a sequence of
        /// GPAlterPartitionChoiceValue items, to a sequence matcher typed on that element type.
        /// </summary>
        public class GPAlterPartitionMatcher : BaseTypeMatcher {
            ISeqMatcher<GPAlterPartitionChoiceValue> SeqValuePropMatcher;
            public GPAlterPartitionMatcher(ISeqMatcher<GPAlterPartitionChoiceValue> SeqValuePropMatcher) {
                this.SeqValuePropMatcher = SeqValuePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for a node of another type, the sequence matcher's own
            /// result when SeqValue does not match, and otherwise the success seed combined with
            /// that result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAlterPartition) {
                    var compound_ = (GPAlterPartition)compound;
                    // Seed of the fold: a plain success that each property result is combined
                    // into.
                    res_ = new MatchResult(true);
                    var tmp0_ = this.SeqValuePropMatcher.Match(0, compound_.SeqValue);
                    // A failure is returned as it is rather than replaced by Fail, so whatever the
                    // sub-matcher put into its failed result reaches the caller.
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
            /// <summary>
            /// Single-property case of the same scheme: each state the sequence matcher yields from
            /// currBs is passed straight through. The number of results therefore equals the number
            /// it produces, and is zero when the node has another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterPartition) {
                    var compound_ = (GPAlterPartition)compound;
                    var res0_ = this.SeqValuePropMatcher.MultiMatch(0, compound_.SeqValue, init, ctxt);
                    foreach(var item0_ in res0_) {
                        init = item0_;
                        yield return init;
                    }
                }
            }
            /// <summary>
            /// Produces (GPAlterPartition _: ((@`_.SeqValue` :S))) for a sequence sub-pattern S;
            /// with only one property there is no &amp; separator.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SeqValue` :");
                this.SeqValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node whose Value holds one of two alternatives, told apart by Kind 1 or 2. The
        /// ChoiceMatcher carries the Kind it expects and one Matcher, which is applied to whichever
        /// alternative is present.
        /// </summary>
        public class GPAlterPartitionChoiceValueMatcher : BaseTypeMatcher {
            ChoiceMatcher ValuePropMatcher;
            public GPAlterPartitionChoiceValueMatcher(ChoiceMatcher ValuePropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAlterPartitionChoiceValue) {
                    var compound_ = (GPAlterPartitionChoiceValue)compound;
                    res_ = new MatchResult(true);
                    IMatchResult tmp0_;
                    // The alternative must agree first: a node with Kind 2 never matches a matcher
                    // built for Kind 1, whatever the value holds. When they agree, Kind 1 reads
                    // Value1 and Kind 2 reads Value2. For example, Kind 2 on both sides runs
                    // Matcher.MatchCompound on Value2.
                    if(compound_.Value.Kind == this.ValuePropMatcher.Kind) {
                        if(compound_.Value.Kind == 1) {
                            tmp0_ = this.ValuePropMatcher.Matcher.MatchCompound(compound_.Value.Value1);
                        } else if(compound_.Value.Kind == 2) {
                            tmp0_ = this.ValuePropMatcher.Matcher.MatchCompound(compound_.Value.Value2);
                        } else {
                            tmp0_ = MatchResult.Fail;
                        }
                    } else {
                        tmp0_ = MatchResult.Fail;
                    }
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterPartitionChoiceValue) {
                    var compound_ = (GPAlterPartitionChoiceValue)compound;
                    // Same Kind check as in Match: a mismatch leaves the iterator empty.
                    if(compound_.Value.Kind == this.ValuePropMatcher.Kind) {
                        IEnumerable<IMatchResult> res0_;
                        if(compound_.Value.Kind == 1) {
                            res0_ = this.ValuePropMatcher.Matcher.MultiMatchCompound(compound_.Value.Value1, init, ctxt);
                        } else if(compound_.Value.Kind == 2) {
                            res0_ = this.ValuePropMatcher.Matcher.MultiMatchCompound(compound_.Value.Value2, init, ctxt);
                        } else {
                            // yield break ends the iterator with no results, the counterpart of
                            // the Fail branch in Match.
                            yield break;
                        }
                        foreach(var item0_ in res0_) {
                            init = item0_;
                            yield return init;
                        }
                    }
                }
            }
            /// <summary>
            /// Renders (GPAlterPartitionChoiceValue _: ((@`_.Value` :C))), where C is the
            /// ChoiceMatcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterPartitionChoiceValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a GPAlterProtocol on two required compound properties, Name and then Action.
        /// </summary>
        public class GPAlterProtocolMatcher : BaseTypeMatcher {
            IMatcher NamePropMatcher;
            IMatcher ActionPropMatcher;

            public GPAlterProtocolMatcher(IMatcher NamePropMatcher, IMatcher ActionPropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            /// <summary>
            /// Name is tested before Action, so when both would fail the caller receives Name's
            /// failure and Action is never evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAlterProtocol) {
                    var compound_ = (GPAlterProtocol)compound;
                    res_ = new MatchResult(true);
                    var tmp0_ = this.NamePropMatcher.MatchCompound(compound_.Name);
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                    // Reached only when Name matched; its result is combined after Name's, keeping
                    // the property order.
                    var tmp1_ = this.ActionPropMatcher.MatchCompound(compound_.Action);
                    if(!tmp1_.Success ){
                        return tmp1_;
                    }
                    res_ = res_.Combine(tmp1_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
            /// <summary>
            /// Name states feed Action: each state yielded for Name starts a fresh Action
            /// enumeration, which gives the cross product of both.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterProtocol) {
                    var compound_ = (GPAlterProtocol)compound;
                    var res_ = this.NamePropMatcher.MultiMatchCompound(compound_.Name, init, ctxt);
                    foreach(var item_ in res_) {
                        init = item_;
                        var res0_ = this.ActionPropMatcher.MultiMatchCompound(compound_.Action, init, ctxt);
                        foreach(var item0_ in res0_) {
                            init = item0_;
                            yield return init;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns N and A this writes (GPAlterProtocol _: ((@`_.Name`
            /// :N)&amp;(@`_.Action` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterProtocol _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                this.ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a GPAlterTableAlterPartition whose AlterPartition is optional and whose Action
        /// is required.
        /// </summary>
        public class GPAlterTableAlterPartitionMatcher : BaseTypeMatcher {
            OptionMatcher AlterPartitionPropMatcher;
            IMatcher ActionPropMatcher;

            public GPAlterTableAlterPartitionMatcher(OptionMatcher AlterPartitionPropMatcher, IMatcher ActionPropMatcher) {
                this.AlterPartitionPropMatcher = AlterPartitionPropMatcher;
                this.ActionPropMatcher = ActionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAlterTableAlterPartition) {
                    var compound_ = (GPAlterTableAlterPartition)compound;
                    res_ = new MatchResult(true);
                    IMatchResult tmp0_;
                    // Three cases for the optional property. If the node has a value and the
                    // matcher is Specified, the inner Matcher decides. If both are absent, the
                    // property counts as a success. If presence disagrees, the match fails; for
                    // instance, a pattern without AlterPartition rejects a node that has one.
                    if(compound_.AlterPartition.HasValue && this.AlterPartitionPropMatcher.Specified) {
                        tmp0_ = this.AlterPartitionPropMatcher.Matcher.MatchCompound(compound_.AlterPartition.Value);
                    } else if(!compound_.AlterPartition.HasValue && !this.AlterPartitionPropMatcher.Specified) {
                        tmp0_ = new MatchResult(true);
                    } else {
                        tmp0_ = MatchResult.Fail;
                    }
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                    // Action is checked only after the optional part has succeeded.
                    var tmp1_ = this.ActionPropMatcher.MatchCompound(compound_.Action);
                    if(!tmp1_.Success ){
                        return tmp1_;
                    }
                    res_ = res_.Combine(tmp1_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterTableAlterPartition) {
                    var compound_ = (GPAlterTableAlterPartition)compound;
                    IEnumerable<IMatchResult> res_;
                    // Same three-way rule as in Match. When both are absent, currBs is wrapped as
                    // a one-element sequence, so the loop below runs once with the state
                    // unchanged.
                    if(compound_.AlterPartition.HasValue && this.AlterPartitionPropMatcher.Specified) {
                        res_ = this.AlterPartitionPropMatcher.Matcher.MultiMatchCompound(compound_.AlterPartition.Value, init, ctxt);
                    } else if(!compound_.AlterPartition.HasValue && !this.AlterPartitionPropMatcher.Specified) {
                        res_ = MatchResult.SingleElementSequence(init);
                    } else {
                        // On a presence mismatch the iterator ends without yielding, and Action is
                        // never tried.
                        yield break;
                    }
                    foreach(var item_ in res_) {
                        init = item_;
                        var res0_ = this.ActionPropMatcher.MultiMatchCompound(compound_.Action, init, ctxt);
                        foreach(var item0_ in res0_) {
                            init = item0_;
                            yield return init;
                        }
                    }
                }
            }
            /// <summary>
            /// The OptionMatcher writes its own text for the optional slot, so the outer layout
            /// stays the same whether or not AlterPartition was specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterTableAlterPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AlterPartition` :");
                this.AlterPartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Action` :");
                this.ActionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a GPAlterTableSetEncoding with an optional atom Default and a required compound
        /// Encoding.
        /// </summary>
        public class GPAlterTableSetEncodingMatcher : BaseTypeMatcher {
            OptionMatcher DefaultPropMatcher;
            IMatcher EncodingPropMatcher;

            public GPAlterTableSetEncodingMatcher(OptionMatcher DefaultPropMatcher, IMatcher EncodingPropMatcher) {
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.EncodingPropMatcher = EncodingPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAlterTableSetEncoding) {
                    var compound_ = (GPAlterTableSetEncoding)compound;
                    res_ = new MatchResult(true);
                    IMatchResult tmp0_;
                    if(compound_.Default.HasValue && this.DefaultPropMatcher.Specified) {
                        // Default holds an atom, so the inner matcher is called through MatchAtom
                        // rather than MatchCompound.
                        tmp0_ = this.DefaultPropMatcher.Matcher.MatchAtom(compound_.Default.Value);
                    } else if(!compound_.Default.HasValue && !this.DefaultPropMatcher.Specified) {
                        tmp0_ = new MatchResult(true);
                    } else {
                        tmp0_ = MatchResult.Fail;
                    }
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                    // Encoding is required and is tested only after the Default rule has passed.
                    var tmp1_ = this.EncodingPropMatcher.MatchCompound(compound_.Encoding);
                    if(!tmp1_.Success ){
                        return tmp1_;
                    }
                    res_ = res_.Combine(tmp1_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterTableSetEncoding) {
                    var compound_ = (GPAlterTableSetEncoding)compound;
                    IEnumerable<IMatchResult> res_;
                    if(compound_.Default.HasValue && this.DefaultPropMatcher.Specified) {
                        // Atom counterpart of MultiMatchCompound, seeded with the current state.
                        res_ = this.DefaultPropMatcher.Matcher.MultiMatchAtom(compound_.Default.Value, init, ctxt);
                    } else if(!compound_.Default.HasValue && !this.DefaultPropMatcher.Specified) {
                        // Wrapping init lets an absent Default pass one unchanged state on to the
                        // Encoding loop.
                        res_ = MatchResult.SingleElementSequence(init);
                    } else {
                        yield break;
                    }
                    foreach(var item_ in res_) {
                        init = item_;
                        var res0_ = this.EncodingPropMatcher.MultiMatchCompound(compound_.Encoding, init, ctxt);
                        foreach(var item0_ in res0_) {
                            init = item0_;
                            yield return init;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (GPAlterTableSetEncoding _: ((@`_.Default` :D)&amp;(@`_.Encoding` :E))) for
            /// sub-patterns D and E.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterTableSetEncoding _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Default` :");
                this.DefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Encoding` :");
                this.EncodingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a GPAlterTableSetWith whose two properties, WithClause and Distributed, are both
        /// optional, each judged by the same presence rule.
        /// </summary>
        public class GPAlterTableSetWithMatcher : BaseTypeMatcher {
            OptionMatcher WithClausePropMatcher;
            OptionMatcher DistributedPropMatcher;

            public GPAlterTableSetWithMatcher(OptionMatcher WithClausePropMatcher, OptionMatcher DistributedPropMatcher) {
                this.WithClausePropMatcher = WithClausePropMatcher;
                this.DistributedPropMatcher = DistributedPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAlterTableSetWith) {
                    var compound_ = (GPAlterTableSetWith)compound;
                    res_ = new MatchResult(true);
                    IMatchResult tmp0_;
                    if(compound_.WithClause.HasValue && this.WithClausePropMatcher.Specified) {
                        tmp0_ = this.WithClausePropMatcher.Matcher.MatchCompound(compound_.WithClause.Value);
                    } else if(!compound_.WithClause.HasValue && !this.WithClausePropMatcher.Specified) {
                        tmp0_ = new MatchResult(true);
                    } else {
                        tmp0_ = MatchResult.Fail;
                    }
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                    IMatchResult tmp1_;
                    // Checked only once WithClause has succeeded; a node lacking Distributed
                    // matches only a matcher whose DistributedPropMatcher is not Specified.
                    if(compound_.Distributed.HasValue && this.DistributedPropMatcher.Specified) {
                        tmp1_ = this.DistributedPropMatcher.Matcher.MatchCompound(compound_.Distributed.Value);
                    } else if(!compound_.Distributed.HasValue && !this.DistributedPropMatcher.Specified) {
                        tmp1_ = new MatchResult(true);
                    } else {
                        tmp1_ = MatchResult.Fail;
                    }
                    if(!tmp1_.Success ){
                        return tmp1_;
                    }
                    res_ = res_.Combine(tmp1_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var init = currBs;
                if(compound is GPAlterTableSetWith) {
                    var compound_ = (GPAlterTableSetWith)compound;
                    IEnumerable<IMatchResult> res_;
                    if(compound_.WithClause.HasValue && this.WithClausePropMatcher.Specified) {
                        res_ = this.WithClausePropMatcher.Matcher.MultiMatchCompound(compound_.WithClause.Value, init, ctxt);
                    } else if(!compound_.WithClause.HasValue && !this.WithClausePropMatcher.Specified) {
                        res_ = MatchResult.SingleElementSequence(init);
                    } else {
                        yield break;
                    }
                    foreach(var item_ in res_) {
                        init = item_;
                        IEnumerable<IMatchResult> res0_;
                        // Distributed's presence does not depend on item_, so this test gives the
                        // same answer in every iteration of the outer loop.
                        if(compound_.Distributed.HasValue && this.DistributedPropMatcher.Specified) {
                            res0_ = this.DistributedPropMatcher.Matcher.MultiMatchCompound(compound_.Distributed.Value, init, ctxt);
                        } else if(!compound_.Distributed.HasValue && !this.DistributedPropMatcher.Specified) {
                            res0_ = MatchResult.SingleElementSequence(init);
                        } else {
                            // break leaves the outer loop on its first pass, before anything is
                            // yielded. A presence mismatch on Distributed therefore ends the
                            // enumeration with no results, just as yield break does for
                            // WithClause.
                            break;
                        }
                        foreach(var item0_ in res0_) {
                            init = item0_;
                            yield return init;
                        }
                    }
                }
            }
            /// <summary>
            /// Both slots are OptionMatchers, so each writes its own text, whether or not it is
            /// Specified, between the fixed @`_.WithClause` and @`_.Distributed` labels.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
                builder.Append("(");
                builder.Append("GPAlterTableSetWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithClause` :");
                this.WithClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Distributed` :");
                this.DistributedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class GPAddPartitionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Four optional properties, each wrapped in its own OptionMatcher and checked in this
            /// order: Default, Name, PartitionElement, SubpartitionSpec.
            /// </summary>
            OptionMatcher DefaultPropMatcher;
            OptionMatcher NamePropMatcher;
            OptionMatcher PartitionElementPropMatcher;
            OptionMatcher SubpartitionSpecPropMatcher;

            public GPAddPartitionMatcher(OptionMatcher DefaultPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher PartitionElementPropMatcher, OptionMatcher SubpartitionSpecPropMatcher) {
                this.DefaultPropMatcher = DefaultPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.PartitionElementPropMatcher = PartitionElementPropMatcher;
                this.SubpartitionSpecPropMatcher = SubpartitionSpecPropMatcher;
            }

            /// <summary>
            /// Each optional property must either be present with its matcher Specified and
            /// accepted by the inner matcher, or be absent with the matcher not Specified. The
            /// first property that breaks this rule supplies the failed result. For example, a node
            /// with only Name set matches only when Name alone is Specified and its matcher accepts
            /// the value.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res_;
                if(compound is GPAddPartition) {
                    var compound_ = (GPAddPartition)compound;
                    res_ = new MatchResult(true);
                    IMatchResult tmp0_;
                    if(compound_.Default.HasValue && this.DefaultPropMatcher.Specified) {
                        // Default is matched as an atom; the other three properties go through
                        // MatchCompound.
                        tmp0_ = this.DefaultPropMatcher.Matcher.MatchAtom(compound_.Default.Value);
                    } else if(!compound_.Default.HasValue && !this.DefaultPropMatcher.Specified) {
                        tmp0_ = new MatchResult(true);
                    } else {
                        tmp0_ = MatchResult.Fail;
                    }
                    if(!tmp0_.Success ){
                        return tmp0_;
                    }
                    res_ = res_.Combine(tmp0_);

                    IMatchResult tmp1_;
                    if(compound_.Name.HasValue && this.NamePropMatcher.Specified) {
                        tmp1_ = this.NamePropMatcher.Matcher.MatchCompound(compound_.Name.Value);
                    } else if(!compound_.Name.HasValue && !this.NamePropMatcher.Specified) {
                        tmp1_ = new MatchResult(true);
                    } else {
                        tmp1_ = MatchResult.Fail;
                    }
                    if(!tmp1_.Success ){
                        return tmp1_;
                    }
                    res_ = res_.Combine(tmp1_);

                    // Checked only if Default and Name both passed; an earlier failure has already
                    // returned.
                    IMatchResult tmp2_;
                    if(compound_.PartitionElement.HasValue && this.PartitionElementPropMatcher.Specified) {
                        tmp2_ = this.PartitionElementPropMatcher.Matcher.MatchCompound(compound_.PartitionElement.Value);
                    } else if(!compound_.PartitionElement.HasValue && !this.PartitionElementPropMatcher.Specified) {
                        tmp2_ = new MatchResult(true);
                    } else {
                        tmp2_ = MatchResult.Fail;
                    }
                    if(!tmp2_.Success ){
                        return tmp2_;
                    }
                    res_ = res_.Combine(tmp2_);

                    IMatchResult tmp3_;
                    if(compound_.SubpartitionSpec.HasValue && this.SubpartitionSpecPropMatcher.Specified) {
                        tmp3_ = this.SubpartitionSpecPropMatcher.Matcher.MatchCompound(compound_.SubpartitionSpec.Value);
                    } else if(!compound_.SubpartitionSpec.HasValue && !this.SubpartitionSpecPropMatcher.Specified) {
                        tmp3_ = new MatchResult(true);
                    } else {
                        tmp3_ = MatchResult.Fail;
                    }
                    if(!tmp3_.Success ){
                        return tmp3_;
                    }
                    // All four checks passed, so the seed now carries the combined results of
                    // every property.
                    res_ = res_.Combine(tmp3_);

                } else {
                    res_ = MatchResult.Fail;
                }
                return res_;
            }
        }
    }
}
