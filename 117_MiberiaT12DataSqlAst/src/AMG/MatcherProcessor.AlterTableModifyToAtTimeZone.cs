/*
 * Defines pattern matchers for several syntax-tree node types. Each matcher checks that a compound
 * node has the expected runtime type, then tests its properties in a fixed order using
 * sub-matchers supplied to its constructor. Match returns one result: it starts from success,
 * combines each property's result into it, and returns the first failing property result
 * immediately. MultiMatchCompound is the enumerating form: it threads a state through the
 * properties as nested loops and yields one result per complete combination, or nothing when the
 * type is wrong. GenerateMatchinePattern writes a textual pattern that names the type and joins
 * each property's sub-pattern with &.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Linq;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdAlterTableModifyMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for a TdAlterTableModify node. Each property matcher's own
            /// pattern is nested under an @`_.Name` label, in the order No, Not, Unique, Primary,
            /// AMP, Index, IndexOrNotNamed, Lpar, SequenceIdents, Rpar, AlterPartitioning. The text
            /// is appended to the caller's builder, so it lands wherever the caller is currently
            /// writing.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The outer parenthesis opened here and the ": (" group opened two lines below are
                // closed by the two final appends. Any property group added in between therefore
                // stays inside both.
                builder.Append("(");
                builder.Append("TdAlterTableModify _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                this.NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & separates consecutive property groups, and none follows the last group.
                // Inserting a property means adding both a separator and a parenthesised group, or
                // the written pattern loses its structure.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Unique` :");
                this.UniquePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Primary` :");
                this.PrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AMP` :");
                this.AMPPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                this.IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexOrNotNamed` :");
                this.IndexOrNotNamedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceIdents` :");
                this.SequenceIdentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterPartitioning` :");
                this.AlterPartitioningPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the ": (" group first and then the outermost parenthesis, in the reverse
                // order they were opened.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdAlterTableReleaseRows node whose five properties are all optional. Each
        /// property is compared through its own OptionMatcher.
        /// </summary>
        public class TdAlterTableReleaseRowsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher pairs a Specified flag with an inner Matcher. The inner Matcher is
            /// consulted only when Specified is true and the node's property has a value.
            /// </summary>
            private OptionMatcher DeletedPropMatcher;
            private OptionMatcher AndPropMatcher;
            private OptionMatcher ResetPropMatcher;
            private OptionMatcher LoadPropMatcher;
            private OptionMatcher IdentityPropMatcher;
            /// <summary>
            /// Stores the five option matchers by reference. Match, MultiMatchCompound and the
            /// pattern all visit them in the same order: Deleted, And, Reset, Load, Identity.
            /// </summary>
            public TdAlterTableReleaseRowsMatcher(OptionMatcher DeletedPropMatcher, OptionMatcher AndPropMatcher, OptionMatcher ResetPropMatcher, OptionMatcher LoadPropMatcher, OptionMatcher IdentityPropMatcher):base()
            {
                this.DeletedPropMatcher = DeletedPropMatcher;
                this.AndPropMatcher = AndPropMatcher;
                this.ResetPropMatcher = ResetPropMatcher;
                this.LoadPropMatcher = LoadPropMatcher;
                this.IdentityPropMatcher = IdentityPropMatcher;
            }
            /// <summary>
            /// Runs the five property checks in order and returns the first failing result as is,
            /// so later properties are not examined after a failure. For example, a node with
            /// Deleted set, checked by a matcher whose Deleted option is unspecified, fails at once
            /// with MatchResult.Fail, even if every other property would match.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult baseResult;
                // A compound of any other type, or a null compound, makes the is-test false and
                // yields MatchResult.Fail rather than an exception.
                if (compound is TdAlterTableReleaseRows)
                {
                    TdAlterTableReleaseRows typedCompound = ((TdAlterTableReleaseRows)(compound));
                    // Starting from a successful result means a node whose properties are all
                    // absent and unspecified still returns success after the five combines.
                    baseResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult PropMatchResult;
                    // A present value with a specified option is decided by the inner matcher.
                    // Here the value is cast to Atom before it is passed to MatchAtom.
                    if ((typedCompound.Deleted.HasValue && this.DeletedPropMatcher.Specified))
                    {
                        PropMatchResult = this.DeletedPropMatcher.Matcher.MatchAtom(((global::Zenletia.Common.AST.Atom)(typedCompound.Deleted.Value)));
                    }
                    else if (((typedCompound.Deleted.HasValue == false) 
                                && (this.DeletedPropMatcher.Specified == false)))
                    {
                        // An absent value and an unspecified option agree, which counts as a match
                        // without consulting any matcher.
                        PropMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // A present value with no option, or an option with no value, is a
                        // mismatch.
                        PropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returning here skips the remaining properties and discards the combined
                    // result built so far.
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    // Combine merges this property's result into the running result. After all
                    // five pass, the merged value is what the caller receives.
                    baseResult = baseResult.Combine(PropMatchResult);
                    // And, Reset, Load and Identity repeat the same three-way rule as Deleted.
                    // They differ only in passing the value to MatchAtom without a cast.
                    if ((typedCompound.And.HasValue && this.AndPropMatcher.Specified))
                    {
                        PropMatchResult = this.AndPropMatcher.Matcher.MatchAtom(typedCompound.And.Value);
                    }
                    else if (((typedCompound.And.HasValue == false) 
                                && (this.AndPropMatcher.Specified == false)))
                    {
                        PropMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        PropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                    if ((typedCompound.Reset.HasValue && this.ResetPropMatcher.Specified))
                    {
                        PropMatchResult = this.ResetPropMatcher.Matcher.MatchAtom(typedCompound.Reset.Value);
                    }
                    else if (((typedCompound.Reset.HasValue == false) 
                                && (this.ResetPropMatcher.Specified == false)))
                    {
                        PropMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        PropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                    if ((typedCompound.Load.HasValue && this.LoadPropMatcher.Specified))
                    {
                        PropMatchResult = this.LoadPropMatcher.Matcher.MatchAtom(typedCompound.Load.Value);
                    }
                    else if (((typedCompound.Load.HasValue == false) 
                                && (this.LoadPropMatcher.Specified == false)))
                    {
                        PropMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        PropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                    // Identity is the last check; once it passes, baseResult holds all five
                    // combined results.
                    if ((typedCompound.Identity.HasValue && this.IdentityPropMatcher.Specified))
                    {
                        PropMatchResult = this.IdentityPropMatcher.Matcher.MatchAtom(typedCompound.Identity.Value);
                    }
                    else if (((typedCompound.Identity.HasValue == false) 
                                && (this.IdentityPropMatcher.Specified == false)))
                    {
                        PropMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        PropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                }
                else
                {
                    baseResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return baseResult;
            }
            /// <summary>
            /// Enumerates every way the five properties can match. It starts from currBs and feeds
            /// each property's outcome into the next property's matcher as its starting state. The
            /// method is an iterator, so no matcher runs until the caller iterates, and a wrong
            /// node type yields an empty sequence. Example: if Deleted yields two results, And
            /// yields three for each, and Reset, Load and Identity are absent and unspecified, six
            /// results are yielded, grouped by Deleted outcome.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // bs is the running state. Each loop overwrites it with its current outcome before
                // calling the next property's matcher, and each outer pass resets it to that
                // level's next outcome.
                global::Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdAlterTableReleaseRows)
                {
                    TdAlterTableReleaseRows typedCompound = ((TdAlterTableReleaseRows)(compound));
                    System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults;
                    if ((typedCompound.Deleted.HasValue && this.DeletedPropMatcher.Specified))
                    {
                        // The Deleted value goes to MultiMatchAtom together with the incoming
                        // state, so any bindings already in currBs constrain this property.
                        PropMatchResults = this.DeletedPropMatcher.Matcher.MultiMatchAtom(typedCompound.Deleted.Value, bs, ctxt);
                    }
                    else if (((typedCompound.Deleted.HasValue == false) 
                                && (this.DeletedPropMatcher.Specified == false)))
                    {
                        // SingleElementSequence passes the incoming state through unchanged, so an
                        // absent, unspecified property adds no branching.
                        PropMatchResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A mismatch ends the whole enumeration. The check depends only on the
                        // node and the option, never on bs, so it would fail the same way for
                        // every state.
                        yield break;
                    }
                    foreach (IMatchResult deletedResult in PropMatchResults)
                    {
                        System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> andResults;
                        // Each Deleted outcome becomes the state from which And is matched.
                        bs = deletedResult;
                        if ((typedCompound.And.HasValue && this.AndPropMatcher.Specified))
                        {
                            andResults = this.AndPropMatcher.Matcher.MultiMatchAtom(typedCompound.And.Value, bs, ctxt);
                        }
                        else if (((typedCompound.And.HasValue == false) 
                                    && (this.AndPropMatcher.Specified == false)))
                        {
                            andResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // break leaves the Deleted loop, and because nothing follows that
                            // loop, the enumeration ends just as it would with yield break.
                            break;
                        }
                        foreach (IMatchResult andResult in andResults)
                        {
                            System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> resetResults;
                            bs = andResult;
                            if ((typedCompound.Reset.HasValue && this.ResetPropMatcher.Specified))
                            {
                                resetResults = this.ResetPropMatcher.Matcher.MultiMatchAtom(typedCompound.Reset.Value, bs, ctxt);
                            }
                            else if (((typedCompound.Reset.HasValue == false) 
                                        && (this.ResetPropMatcher.Specified == false)))
                            {
                                resetResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult resetResult in resetResults)
                            {
                                System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> loadResults;
                                // identityResults is declared at this level but reassigned inside
                                // the Load loop for each Load outcome.
                                System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> identityResults;
                                bs = resetResult;
                                if ((typedCompound.Load.HasValue && this.LoadPropMatcher.Specified))
                                {
                                    loadResults = this.LoadPropMatcher.Matcher.MultiMatchAtom(typedCompound.Load.Value, bs, ctxt);
                                }
                                else if (((typedCompound.Load.HasValue == false) 
                                            && (this.LoadPropMatcher.Specified == false)))
                                {
                                    loadResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult loadResult in loadResults)
                                {
                                    // Each Load outcome becomes the starting state for Identity.
                                    bs = loadResult;
                                    if ((typedCompound.Identity.HasValue && this.IdentityPropMatcher.Specified))
                                    {
                                        identityResults = this.IdentityPropMatcher.Matcher.MultiMatchAtom(typedCompound.Identity.Value, bs, ctxt);
                                    }
                                    else if (((typedCompound.Identity.HasValue == false) 
                                                && (this.IdentityPropMatcher.Specified == false)))
                                    {
                                        identityResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    // Only this innermost loop yields. Every value returned has
                                    // therefore passed through all five properties in order.
                                    foreach (IMatchResult identityResult in identityResults)
                                    {
                                        bs = identityResult;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (TdAlterTableReleaseRows _: ((@`_.Deleted` :P1)&amp;(@`_.And`
            /// :P2)&amp;(@`_.Reset` :P3)&amp;(@`_.Load` :P4)&amp;(@`_.Identity` :P5))), where each
            /// Pn is written by the corresponding OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterTableReleaseRows _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Deleted` :");
                this.DeletedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.And` :");
                this.AndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Reset` :");
                this.ResetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Load` :");
                this.LoadPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Identity` :");
                this.IdentityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdAlterTableSequenceAlterOptions node by passing its AlterOptions sequence to
        /// a sequence matcher.
        /// </summary>
        public class TdAlterTableSequenceAlterOptionsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// This matcher works on a whole sequence of TdAlterTableAlterOptions elements rather
            /// than on a single atom or compound.
            /// </summary>
            private ISeqMatcher<TdAlterTableAlterOptions> AlterOptionsPropMatcher;
            public TdAlterTableSequenceAlterOptionsMatcher(ISeqMatcher<TdAlterTableAlterOptions> AlterOptionsPropMatcher):base()
            {
                this.AlterOptionsPropMatcher = AlterOptionsPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult baseResult;
                if (compound is TdAlterTableSequenceAlterOptions)
                {
                    TdAlterTableSequenceAlterOptions typedCompound = ((TdAlterTableSequenceAlterOptions)(compound));
                    // Success is the base into which the single property result is combined.
                    baseResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult PropMatchResult;
                    // Matching starts at index 0, the first element of AlterOptions. The sequence
                    // matcher's result is the only property result.
                    PropMatchResult = this.AlterOptionsPropMatcher.Match(0, typedCompound.AlterOptions);
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                }
                else
                {
                    // A node of any other type, or null, fails without touching the sequence
                    // matcher.
                    baseResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return baseResult;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdAlterTableSequenceAlterOptions)
                {
                    TdAlterTableSequenceAlterOptions typedCompound = ((TdAlterTableSequenceAlterOptions)(compound));
                    System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults;
                    // MultiMatch also starts at index 0 and receives the incoming state. Every
                    // alternative the sequence matcher produces is yielded unchanged, and an empty
                    // result means no match.
                    PropMatchResults = this.AlterOptionsPropMatcher.MultiMatch(0, typedCompound.AlterOptions, bs, ctxt);
                    foreach (IMatchResult alterOptionsResult in PropMatchResults)
                    {
                        bs = alterOptionsResult;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes (TdAlterTableSequenceAlterOptions _: ((@`_.AlterOptions` :S))), where S is
            /// the sequence matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterTableSequenceAlterOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AlterOptions` :");
                this.AlterOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdAlterTableSetResetDown node by comparing its single Keyword atom.
        /// </summary>
        public class TdAlterTableSetResetDownMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Keyword is a required property, so no option pairing applies; this matcher is always
            /// applied to it.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            public TdAlterTableSetResetDownMatcher(IMatcher KeywordPropMatcher):base()
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult baseResult;
                if (compound is TdAlterTableSetResetDown)
                {
                    TdAlterTableSetResetDown typedCompound = ((TdAlterTableSetResetDown)(compound));
                    // The combined result ends up as success merged with the keyword's result.
                    baseResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult PropMatchResult;
                    // MatchAtom is used because Keyword is an atom rather than a compound.
                    PropMatchResult = this.KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                }
                else
                {
                    baseResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return baseResult;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdAlterTableSetResetDown)
                {
                    TdAlterTableSetResetDown typedCompound = ((TdAlterTableSetResetDown)(compound));
                    System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults;
                    // Each result of matching the keyword from the incoming state is yielded
                    // directly. An empty sequence from the keyword matcher means the node does not
                    // match.
                    PropMatchResults = this.KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, bs, ctxt);
                    foreach (IMatchResult keywordResult in PropMatchResults)
                    {
                        bs = keywordResult;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes (TdAlterTableSetResetDown _: ((@`_.Keyword` :K))), where K is the keyword
            /// matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterTableSetResetDown _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdAlterTableTableAlterOptions node that has a required TableOptions compound
        /// followed by an optional AlterOptions compound.
        /// </summary>
        public class TdAlterTableTableAlterOptionsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher TableOptionsPropMatcher;
            /// <summary>
            /// Unlike the release-rows options, this optional property holds a compound, so its
            /// inner matcher is called through MatchCompound and MultiMatchCompound.
            /// </summary>
            private OptionMatcher AlterOptionsPropMatcher;
            public TdAlterTableTableAlterOptionsMatcher(IMatcher TableOptionsPropMatcher, OptionMatcher AlterOptionsPropMatcher):base()
            {
                this.TableOptionsPropMatcher = TableOptionsPropMatcher;
                this.AlterOptionsPropMatcher = AlterOptionsPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult baseResult;
                if (compound is TdAlterTableTableAlterOptions)
                {
                    TdAlterTableTableAlterOptions typedCompound = ((TdAlterTableTableAlterOptions)(compound));
                    // Success is the base for combining the two property results.
                    baseResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult PropMatchResult;
                    // TableOptions is checked first; if it fails, its own result is returned and
                    // AlterOptions is never examined.
                    PropMatchResult = this.TableOptionsPropMatcher.MatchCompound(typedCompound.TableOptions);
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                    // AlterOptions follows the same pairing rule: value and specified option both
                    // present defers to the inner matcher, both absent succeeds, and anything else
                    // fails.
                    if ((typedCompound.AlterOptions.HasValue && this.AlterOptionsPropMatcher.Specified))
                    {
                        PropMatchResult = this.AlterOptionsPropMatcher.Matcher.MatchCompound(typedCompound.AlterOptions.Value);
                    }
                    else if (((typedCompound.AlterOptions.HasValue == false) 
                                && (this.AlterOptionsPropMatcher.Specified == false)))
                    {
                        // With AlterOptions absent and unspecified, the final result depends on
                        // TableOptions alone.
                        PropMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        PropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                }
                else
                {
                    baseResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return baseResult;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdAlterTableTableAlterOptions)
                {
                    TdAlterTableTableAlterOptions typedCompound = ((TdAlterTableTableAlterOptions)(compound));
                    System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults;
                    // TableOptions outcomes drive the outer loop, and each one becomes the
                    // starting state for AlterOptions.
                    PropMatchResults = this.TableOptionsPropMatcher.MultiMatchCompound(typedCompound.TableOptions, bs, ctxt);
                    foreach (IMatchResult tableOptionsResult in PropMatchResults)
                    {
                        // bs0 is declared inside the loop, so each TableOptions outcome starts its
                        // own chain, and bs keeps the caller's state.
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs0;
                        System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults0;
                        bs0 = tableOptionsResult;
                        if ((typedCompound.AlterOptions.HasValue && this.AlterOptionsPropMatcher.Specified))
                        {
                            PropMatchResults0 = this.AlterOptionsPropMatcher.Matcher.MultiMatchCompound(typedCompound.AlterOptions.Value, bs0, ctxt);
                        }
                        else if (((typedCompound.AlterOptions.HasValue == false) 
                                    && (this.AlterOptionsPropMatcher.Specified == false)))
                        {
                            // An absent, unspecified AlterOptions passes each TableOptions outcome
                            // straight through as a final result.
                            PropMatchResults0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs0);
                        }
                        else
                        {
                            // This mismatch is reached on the first TableOptions outcome, before
                            // anything is yielded. The enumeration is then empty, matching Match
                            // returning Fail.
                            yield break;
                        }
                        foreach (IMatchResult alterOptionsResult in PropMatchResults0)
                        {
                            bs0 = alterOptionsResult;
                            yield return bs0;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (TdAlterTableTableAlterOptions _: ((@`_.TableOptions`
            /// :T)&amp;(@`_.AlterOptions` :A))), where T comes from the compound matcher and A from
            /// the option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAlterTableTableAlterOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOptions` :");
                this.TableOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AlterOptions` :");
                this.AlterOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdAmbiguousCastOrFunction node by checking its Name compound and then its
        /// ArgumentList compound; both are required.
        /// </summary>
        public class TdAmbiguousCastOrFunctionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher ArgumentListPropMatcher;
            public TdAmbiguousCastOrFunctionMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher):base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult baseResult;
                if (compound is TdAmbiguousCastOrFunction)
                {
                    TdAmbiguousCastOrFunction typedCompound = ((TdAmbiguousCastOrFunction)(compound));
                    baseResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    global::Zenletia.Common.Tools.Matching.IMatchResult PropMatchResult;
                    // Name is matched before ArgumentList. A failing Name returns its own result
                    // and ArgumentList is skipped.
                    PropMatchResult = this.NamePropMatcher.MatchCompound(typedCompound.Name);
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                    PropMatchResult = this.ArgumentListPropMatcher.MatchCompound(typedCompound.ArgumentList);
                    if (PropMatchResult.Success == false)
                    {
                        return PropMatchResult;
                    }
                    baseResult = baseResult.Combine(PropMatchResult);
                }
                else
                {
                    // Any other node type, or null, fails before either sub-matcher runs.
                    baseResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return baseResult;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdAmbiguousCastOrFunction)
                {
                    TdAmbiguousCastOrFunction typedCompound = ((TdAmbiguousCastOrFunction)(compound));
                    System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults;
                    // Nested enumeration: for each Name outcome, ArgumentList is matched starting
                    // from that outcome. With two Name results and one ArgumentList result for
                    // each, two results are yielded.
                    PropMatchResults = this.NamePropMatcher.MultiMatchCompound(typedCompound.Name, bs, ctxt);
                    foreach (IMatchResult nameResult in PropMatchResults)
                    {
                        global::Zenletia.Common.Tools.Matching.IMatchResult bs0;
                        System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> PropMatchResults0;
                        bs0 = nameResult;
                        // ArgumentList sees the state produced by Name, so anything Name bound
                        // also constrains the argument match.
                        PropMatchResults0 = this.ArgumentListPropMatcher.MultiMatchCompound(typedCompound.ArgumentList, bs0, ctxt);
                        foreach (IMatchResult argumentListResult in PropMatchResults0)
                        {
                            bs0 = argumentListResult;
                            yield return bs0;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (TdAmbiguousCastOrFunction _: ((@`_.Name` :N)&amp;(@`_.ArgumentList` :L))),
            /// with N and L from the two compound matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdAmbiguousCastOrFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                this.ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdAtTimeZoneMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Holds the matcher for the AtTimeZoneValue property; it is set by the constructor
            /// below.
            /// </summary>
            private IMatcher AtTimeZoneValuePropMatcher;
            /// <summary>
            /// Takes a single matcher and stores it; no option pairing is set up, so
            /// AtTimeZoneValue has no optional form here.
            /// </summary>
            public TdAtTimeZoneMatcher(IMatcher AtTimeZoneValuePropMatcher):base()
            {
                this.AtTimeZoneValuePropMatcher = AtTimeZoneValuePropMatcher;
            }
        }
    }
}
