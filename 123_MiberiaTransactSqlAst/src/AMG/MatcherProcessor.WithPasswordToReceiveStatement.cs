/*
 * Implements structural matchers for several T-SQL syntax tree node types, each nested in
 * MatcherProcessor and built from one sub-matcher per node property. Match tests one node: it
 * checks the runtime type, runs each property's sub-matcher in a fixed order, and returns the
 * first failing sub-result as soon as one appears; otherwise it folds every sub-result into a
 * running result that starts as a success. MultiMatchCompound instead lazily enumerates every way
 * the node can match. It threads the current result through nested loops, so each property matcher
 * extends the results produced by the one before it. Optional properties go through an
 * OptionMatcher, whose Specified flag must agree with whether the node's nullable value is
 * present. GenerateMatchinePattern writes a textual pattern naming the node type and each
 * property's sub-pattern, joined by '&'.
 */
using System.Collections.Generic;
using System.Text;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    { 
        public partial class TSqlWithPasswordMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns Fail for any node that is not a TSqlWithPassword. Otherwise the outcome is
            /// decided by the PasswordValue sub-match alone: a failing sub-result is returned as it
            /// is, so the caller sees that property's own failure value rather than a generic Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // The type test comes before the cast below, so the cast cannot throw for other
                // compound types; they take the else branch instead.
                if (compound is TSqlWithPassword)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlWithPassword)compound;
                    // Seeds the running result with a bare success so that Combine has a value to
                    // fold each property's sub-result into.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subResult = PasswordValuePropMatcher.MatchCompound(typedValue.PasswordValue);
                    // Early return: once a property fails, no later property is examined, and the
                    // failing sub-result itself is handed back in place of the partially combined
                    // one.
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily yields every result under which the node matches, each extending currBs; a
            /// node of another type yields an empty sequence rather than a failure value. ctxt is
            /// passed through unchanged to the sub-matcher.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlWithPassword)
                {
                    var typedValue = (TSqlWithPassword)compound;

                    foreach (var subResult in PasswordValuePropMatcher.MultiMatchCompound(typedValue.PasswordValue, result, ctxt)) 
                    {
                        // result is reassigned before yielding, so the value handed out is the
                        // sub-matcher's extended result. With a single property this is the only
                        // stage of the chain, so one yield happens per PasswordValue alternative.
                        result = subResult;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Appends this node's pattern. For a sub-pattern P the builder receives
            /// '(TSqlWithPassword _: ((@`_.PasswordValue` :P)))'. The three parentheses opened
            /// before the sub-pattern are closed by the three appends after it, so the two counts
            /// must stay balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlWithPassword _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PasswordValue` :");
                // Delegates to the property matcher so that its sub-pattern is nested inside this
                // property's clause.
                PasswordValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlRaiserrorStatement by its Arguments, which are always matched, and its
        /// optional WithRaiserrorOption, which goes to a sub-matcher only when the node has a value
        /// and the option matcher is specified.
        /// </summary>
        public class TSqlRaiserrorStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Arguments property; both Match and MultiMatchCompound apply it
            /// to each node that passes the type check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher;
            /// <summary>
            /// Its Specified flag says whether the pattern expects WithRaiserrorOption to be
            /// present, and its Matcher is consulted only in that case.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher WithRaiserrorOptionPropMatcher;
            /// <summary>
            /// Stores both sub-matchers as given, with no checks; Match, MultiMatchCompound and
            /// GenerateMatchinePattern read them.
            /// </summary>
            public TSqlRaiserrorStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithRaiserrorOptionPropMatcher)
            {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
                this.WithRaiserrorOptionPropMatcher = WithRaiserrorOptionPropMatcher;
            }
            /// <summary>
            /// Checks Arguments first and then the optional WithRaiserrorOption. The first failure
            /// is returned as it is; if both pass, the combined result is returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlRaiserrorStatement)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlRaiserrorStatement)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subResult = ArgumentsPropMatcher.MatchCompound(typedValue.Arguments);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // The optional property passes in exactly two cases. Either the node has a
                    // value and the pattern specifies a matcher, which then decides, or the node
                    // has no value and the pattern specifies none, which counts as a plain
                    // success. For example, a node that has the option, tested against an
                    // unspecified matcher, falls to the else branch and fails.
                    if (typedValue.WithRaiserrorOption.HasValue && WithRaiserrorOptionPropMatcher.Specified) {
                        subResult = WithRaiserrorOptionPropMatcher.Matcher.MatchCompound(typedValue.WithRaiserrorOption.Value);
                    } else if (!typedValue.WithRaiserrorOption.HasValue && !WithRaiserrorOptionPropMatcher.Specified){
                        subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    } else {
                        subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // The optional check is treated like a required one from here on: a failure
                    // from any of the three branches ends the match.
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates matches as a nested join. For each result from Arguments, the option
            /// branch either extends that result, passes it through unchanged, or ends the whole
            /// enumeration.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlRaiserrorStatement)
                {
                    var typedValue = (TSqlRaiserrorStatement)compound;

                    foreach (var subResult in ArgumentsPropMatcher.MultiMatchCompound(typedValue.Arguments, result, ctxt)) 
                    {
                        result = subResult;
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subResults;
                        if (typedValue.WithRaiserrorOption.HasValue && WithRaiserrorOptionPropMatcher.Specified){
                            subResults = WithRaiserrorOptionPropMatcher.Matcher.MultiMatchCompound(typedValue.WithRaiserrorOption.Value, result, ctxt);
                        } else if (!typedValue.WithRaiserrorOption.HasValue && !WithRaiserrorOptionPropMatcher.Specified){
                            // Wraps the current result in a one-element sequence so the
                            // absent-and-unspecified case flows through the same inner loop as a
                            // real sub-match, yielding exactly one result per Arguments result.
                            subResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        } else {
                            // The mismatch depends only on the node and the option matcher, not on
                            // the loop's current result. It is therefore found on the first
                            // Arguments result, and ending the sequence there means nothing at all
                            // is yielded.
                            yield break;
                        }
                        foreach (var item_subResults in subResults)
                        {
                            result = item_subResults;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Joins the two property clauses with '&amp;'. For sub-patterns A and O the output is
            /// '(TSqlRaiserrorStatement _: ((@`_.Arguments` :A)&amp;(@`_.WithRaiserrorOption`
            /// :O)))'. The option clause is written even when the option matcher is unspecified,
            /// and its text is left to OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRaiserrorStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithRaiserrorOption` :");
                WithRaiserrorOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlWithRaiserrorOption node by its RaiseErrorOptions list, using a sequence
        /// matcher over TSqlRaiserrorOptionKeyword items rather than a single-value matcher.
        /// </summary>
        public class TSqlWithRaiserrorOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole options list, starting at position 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlRaiserrorOptionKeyword> RaiseErrorOptionsPropMatcher;
            public TSqlWithRaiserrorOptionMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<TSqlRaiserrorOptionKeyword> RaiseErrorOptionsPropMatcher)
            {
                this.RaiseErrorOptionsPropMatcher = RaiseErrorOptionsPropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. Otherwise the outcome is the sequence match of
            /// RaiseErrorOptions: it is returned as it is on failure and combined into the seed on
            /// success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlWithRaiserrorOption)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlWithRaiserrorOption)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Starts matching at index 0 of RaiseErrorOptions, so the sequence pattern is
                    // aligned from the first keyword. How an empty list or leftover items are
                    // treated is decided by the sequence matcher.
                    subResult = RaiseErrorOptionsPropMatcher.Match(0,typedValue.RaiseErrorOptions);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlWithRaiserrorOption)
                {
                    var typedValue = (TSqlWithRaiserrorOption)compound;

                    // Each way the sequence matcher can align with the options list from index 0
                    // becomes one yielded result, and each extends the incoming currBs.
                    foreach (var subResult in RaiseErrorOptionsPropMatcher.MultiMatch(0,typedValue.RaiseErrorOptions, result, ctxt)) 
                    {
                        result = subResult;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Emits a single property clause for RaiseErrorOptions; the sequence matcher writes
            /// its own sub-pattern between '@`_.RaiseErrorOptions` :' and the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlWithRaiserrorOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RaiseErrorOptions` :");
                RaiseErrorOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlRevokeClassType node with two optional atom-valued properties, Class and
        /// ScopeResolution, followed by the required Securable compound.
        /// </summary>
        public class TSqlRevokeClassTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Class and ScopeResolution values are matched with MatchAtom and MultiMatchAtom, not
            /// with the compound variants used for Securable.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ClassPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher ScopeResolutionPropMatcher;
            /// <summary>
            /// Sub-matcher for the required Securable compound; it runs only after both optional
            /// properties have passed.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher SecurablePropMatcher;
            public TSqlRevokeClassTypeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ClassPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScopeResolutionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SecurablePropMatcher)
            {
                this.ClassPropMatcher = ClassPropMatcher;
                this.ScopeResolutionPropMatcher = ScopeResolutionPropMatcher;
                this.SecurablePropMatcher = SecurablePropMatcher;
            }
            /// <summary>
            /// Checks Class, then ScopeResolution, then Securable. That order decides which failure
            /// is reported when several properties would fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlRevokeClassType)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlRevokeClassType)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Class is compared as an atom. A node with Class present needs a specified
                    // option matcher, and a node without Class needs an unspecified one; either
                    // mismatch gives Fail.
                    if (typedValue.Class.HasValue && ClassPropMatcher.Specified) {
                        subResult = ClassPropMatcher.Matcher.MatchAtom(typedValue.Class.Value);
                    } else if (!typedValue.Class.HasValue && !ClassPropMatcher.Specified){
                        subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    } else {
                        subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // The same presence rule applies to ScopeResolution. It is reached only after
                    // Class has matched.
                    if (typedValue.ScopeResolution.HasValue && ScopeResolutionPropMatcher.Specified) {
                        subResult = ScopeResolutionPropMatcher.Matcher.MatchAtom(typedValue.ScopeResolution.Value);
                    } else if (!typedValue.ScopeResolution.HasValue && !ScopeResolutionPropMatcher.Specified){
                        subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    } else {
                        subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // Securable is required, so it is matched unconditionally once both optional
                    // properties have passed.
                    subResult = SecurablePropMatcher.MatchCompound(typedValue.Securable);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Builds the match sequence in three nested stages: Class, then ScopeResolution, then
            /// Securable. Each yielded result has passed all three. If every stage offers
            /// alternatives, the yields multiply; for example, 2 Class results, each with 1 scope
            /// result that allows 3 Securable results, give 6 yields.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlRevokeClassType)
                {
                    var typedValue = (TSqlRevokeClassType)compound;

                    IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subResults0;
                    if (typedValue.Class.HasValue && ClassPropMatcher.Specified){
                        subResults0 = ClassPropMatcher.Matcher.MultiMatchAtom(typedValue.Class.Value, result, ctxt);
                    } else if (!typedValue.Class.HasValue && !ClassPropMatcher.Specified){
                        subResults0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    } else {
                        // A Class presence mismatch ends the enumeration before any loop runs, so
                        // nothing is yielded.
                        yield break;
                    }
                    foreach (var subResult0 in subResults0)
                    {
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subResults;
                        result = subResult0;
                        if (typedValue.ScopeResolution.HasValue && ScopeResolutionPropMatcher.Specified){
                            subResults = ScopeResolutionPropMatcher.Matcher.MultiMatchAtom(typedValue.ScopeResolution.Value, result, ctxt);
                        } else if (!typedValue.ScopeResolution.HasValue && !ScopeResolutionPropMatcher.Specified){
                            subResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        } else {
                            // Leaves the loop over Class results, which ends the method because
                            // nothing follows that loop. The scope check ignores the loop's
                            // current result, so this happens on the first Class result, before
                            // anything is yielded.
                            break;
                        }
                        foreach (var subResult in subResults) 
                        {
                            // Each scope result seeds a fresh Securable enumeration, so values
                            // gathered in the earlier stages carry into the Securable matcher.
                            result = subResult;
                            foreach (var item_subResults in SecurablePropMatcher.MultiMatchCompound(typedValue.Securable, result, ctxt)) 
                            {
                                result = item_subResults;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three clauses in matching order, '(@`_.Class`
            /// :C)&amp;(@`_.ScopeResolution` :S)&amp;(@`_.Securable` :T)', wrapped in
            /// '(TSqlRevokeClassType _: (' and '))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlRevokeClassType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Class` :");
                ClassPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ScopeResolution` :");
                ScopeResolutionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Securable` :");
                SecurablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlEndConversationStatement by its required ConversationHandle and its
        /// optional EndConversationWith and WithCleanup properties, checked in that order.
        /// </summary>
        public class TSqlEndConversationStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ConversationHandlePropMatcher;
            /// <summary>
            /// Option matchers whose Specified flags must agree with whether EndConversationWith
            /// and WithCleanup are present on the node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher EndConversationWithPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher WithCleanupPropMatcher;
            public TSqlEndConversationStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher ConversationHandlePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndConversationWithPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithCleanupPropMatcher)
            {
                this.ConversationHandlePropMatcher = ConversationHandlePropMatcher;
                this.EndConversationWithPropMatcher = EndConversationWithPropMatcher;
                this.WithCleanupPropMatcher = WithCleanupPropMatcher;
            }
            /// <summary>
            /// A failing ConversationHandle stops the match before either optional property is
            /// looked at. Each optional property then fails on any disagreement between node
            /// presence and the Specified flag.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlEndConversationStatement)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlEndConversationStatement)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subResult = ConversationHandlePropMatcher.MatchCompound(typedValue.ConversationHandle);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // EndConversationWith is a compound, so a present value goes through
                    // MatchCompound. An absent value with an unspecified matcher is a plain
                    // success.
                    if (typedValue.EndConversationWith.HasValue && EndConversationWithPropMatcher.Specified) {
                        subResult = EndConversationWithPropMatcher.Matcher.MatchCompound(typedValue.EndConversationWith.Value);
                    } else if (!typedValue.EndConversationWith.HasValue && !EndConversationWithPropMatcher.Specified){
                        subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    } else {
                        subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // WithCleanup follows the same presence-agreement rule, checked only after
                    // EndConversationWith has passed.
                    if (typedValue.WithCleanup.HasValue && WithCleanupPropMatcher.Specified) {
                        subResult = WithCleanupPropMatcher.Matcher.MatchCompound(typedValue.WithCleanup.Value);
                    } else if (!typedValue.WithCleanup.HasValue && !WithCleanupPropMatcher.Specified){
                        subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    } else {
                        subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Runs a three-level nested enumeration: ConversationHandle results, then
            /// EndConversationWith, then WithCleanup. Each stage starts from the result left by the
            /// stage before it.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlEndConversationStatement)
                {
                    var typedValue = (TSqlEndConversationStatement)compound;

                    foreach (var subResult in ConversationHandlePropMatcher.MultiMatchCompound(typedValue.ConversationHandle, result, ctxt)) 
                    {
                        result = subResult;
                        IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subResults;
                        if (typedValue.EndConversationWith.HasValue && EndConversationWithPropMatcher.Specified){
                            subResults = EndConversationWithPropMatcher.Matcher.MultiMatchCompound(typedValue.EndConversationWith.Value, result, ctxt);
                        } else if (!typedValue.EndConversationWith.HasValue && !EndConversationWithPropMatcher.Specified){
                            subResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        } else {
                            // Exits the ConversationHandle loop, and with it the method. The
                            // condition is fixed for the node, so it triggers on the first handle
                            // result and nothing is yielded.
                            break;
                        }
                        foreach (var subResult0 in subResults)
                        {
                            result = subResult0;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subResults0;
                            if (typedValue.WithCleanup.HasValue && WithCleanupPropMatcher.Specified){
                                subResults0 = WithCleanupPropMatcher.Matcher.MultiMatchCompound(typedValue.WithCleanup.Value, result, ctxt);
                            } else if (!typedValue.WithCleanup.HasValue && !WithCleanupPropMatcher.Specified){
                                subResults0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            } else {
                                // A WithCleanup mismatch ends the whole sequence. The check runs
                                // before the innermost loop on the first pass, so it also fires
                                // before any result has been yielded.
                                yield break;
                            }
                            foreach (var item_subResults0 in subResults0)
                            {
                                result = item_subResults0;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends three '&amp;'-joined clauses for ConversationHandle, EndConversationWith and
            /// WithCleanup, in the same order the matchers check them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlEndConversationStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConversationHandle` :");
                ConversationHandlePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndConversationWith` :");
                EndConversationWithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithCleanup` :");
                WithCleanupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlEndConversationWith node in which Keyword and Value are required compounds
        /// and Description is optional.
        /// </summary>
        public class TSqlEndConversationWithMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;
            public TSqlEndConversationWithMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
            }
            /// <summary>
            /// Keyword is checked first, then Value, then Description. The first failing sub-result
            /// is returned directly.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlEndConversationWith)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlEndConversationWith)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subResult = KeywordPropMatcher.MatchCompound(typedValue.Keyword);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    subResult = ValuePropMatcher.MatchCompound(typedValue.Value);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // Description passes only when its presence on the node agrees with Specified
                    // on the matcher; any disagreement yields Fail.
                    if (typedValue.Description.HasValue && DescriptionPropMatcher.Specified) {
                        subResult = DescriptionPropMatcher.Matcher.MatchCompound(typedValue.Description.Value);
                    } else if (!typedValue.Description.HasValue && !DescriptionPropMatcher.Specified){
                        subResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    } else {
                        subResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Keyword results feed the Value stage, whose results feed the optional Description
            /// stage; only results that pass all three stages are yielded.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlEndConversationWith)
                {
                    var typedValue = (TSqlEndConversationWith)compound;

                    foreach (var subResult in KeywordPropMatcher.MultiMatchCompound(typedValue.Keyword, result, ctxt)) 
                    {
                        result = subResult;
                        foreach (var item_subResult in ValuePropMatcher.MultiMatchCompound(typedValue.Value, result, ctxt)) 
                        {
                            result = item_subResult;
                            IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> subResults;
                            if (typedValue.Description.HasValue && DescriptionPropMatcher.Specified){
                                subResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(typedValue.Description.Value, result, ctxt);
                            } else if (!typedValue.Description.HasValue && !DescriptionPropMatcher.Specified){
                                // When Description is absent and unspecified, each Value result
                                // passes through once, unchanged.
                                subResults = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            } else {
                                // The Description mismatch is fixed for the node, so it stops the
                                // sequence on the first pass, before any result is yielded.
                                yield break;
                            }
                            foreach (var subResult0 in subResults)
                            {
                                result = subResult0;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the Keyword, Value and Description clauses joined by '&amp;'. The Description
            /// clause is present even when no Description is expected.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlEndConversationWith _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlErrorDescription node whose Description and Value are both required, so no
        /// option handling is involved.
        /// </summary>
        public class TSqlErrorDescriptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher DescriptionPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
            public TSqlErrorDescriptionMatcher(Zenletia.Common.Tools.Matching.IMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. Otherwise Description is matched first and Value
            /// second, each failure returned as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlErrorDescription)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlErrorDescription)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subResult = DescriptionPropMatcher.MatchCompound(typedValue.Description);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                    // Value is checked only after Description has succeeded; its failure result is
                    // returned in place of the combined one.
                    subResult = ValuePropMatcher.MatchCompound(typedValue.Value);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Extends every Description result with every Value result. For example, 2 and 3
            /// alternatives give 6 yielded results, and if either stage yields nothing, the whole
            /// sequence is empty.
            /// </summary>
            public override IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var result = currBs;
                if (compound is TSqlErrorDescription)
                {
                    var typedValue = (TSqlErrorDescription)compound;

                    foreach (var subResult in DescriptionPropMatcher.MultiMatchCompound(typedValue.Description, result, ctxt)) 
                    {
                        result = subResult;
                        foreach (var item_subResult in ValuePropMatcher.MultiMatchCompound(typedValue.Value, result, ctxt)) 
                        {
                            result = item_subResult;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes '(TSqlErrorDescription _: ((@`_.Description` :D)&amp;(@`_.Value` :V)))' for
            /// sub-patterns D and V.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlErrorDescription _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlReceiveStatementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the node's ReceiveStatement property, used by Match.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ReceiveStatementPropMatcher;
            public TSqlReceiveStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher ReceiveStatementPropMatcher)
            {
                this.ReceiveStatementPropMatcher = ReceiveStatementPropMatcher;
            }
            /// <summary>
            /// Checks the type and then defers entirely to ReceiveStatementPropMatcher. A failing
            /// sub-result is returned directly; a success is combined into the seed result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlReceiveStatement)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult subResult;
                    var typedValue = (TSqlReceiveStatement)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    subResult = ReceiveStatementPropMatcher.MatchCompound(typedValue.ReceiveStatement);
                    if (!subResult.Success) { return subResult; }
                    result = result.Combine(subResult);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
