/*
 * Matches DB2 SQL syntax-tree nodes against patterns, one nested matcher class per node type, each
 * holding sub-matchers for that node's properties. Every matcher works the same three ways. Match
 * first checks the node's runtime type, then runs each property matcher in order, stopping at the
 * first failure and otherwise combining the results. MultiMatchCompound enumerates every way the
 * properties can match, passing each partial result into the next property's matcher.
 * GenerateMatchinePattern writes a parenthesised text form of the pattern by asking each
 * sub-matcher to append its own part.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor:BaseMatcherProcessor
    {
        public partial class Db2UpdateNoWaitOptionMatcher : BaseTypeMatcher {
        
            /// <summary>
            /// Returns MatchResult.Fail without touching NoWaitPropMatcher when the compound is not
            /// a Db2UpdateNoWaitOption. Otherwise it returns the combination of the type success
            /// and the NoWait property's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Starts from a bare success for the right type so that Combine has a base to
                // merge the property result into.
                var resultTry = compound is Db2UpdateNoWaitOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateNoWaitOption node) {
                    IMatchResult resultCurrB;
                    resultCurrB = NoWaitPropMatcher.MatchCompound(node.NoWait);
                    // Returns the property matcher's own failed result rather than
                    // MatchResult.Fail, so the caller gets whatever the sub-matcher reported.
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// Produces nothing for any other node type. For a matching node it yields exactly the
            /// results NoWaitPropMatcher yields when started from currBs, in the same order and
            /// lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateNoWaitOption node) {
                    // Each alternative from the sub-matcher is built on top of currBs, so earlier
                    // bindings carried in currBs flow into every yielded result.
                    foreach(var matchResult0_ in NoWaitPropMatcher.MultiMatchCompound(node.NoWait, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Writes "(Db2UpdateNoWaitOption _: ((@`_.NoWait` :" plus the sub-pattern plus ")))".
            /// The three closing parentheses balance the three opened before the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateNoWaitOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NoWait` :");
                this.NoWaitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2UpdateOffsetOption node by delegating its single OffsetClause property to
        /// the matcher given at construction.
        /// </summary>
        public class Db2UpdateOffsetOptionMatcher : BaseTypeMatcher {
        
            /// <summary>
            /// Set once by the constructor and used by all three operations, so Match,
            /// MultiMatchCompound and the generated pattern always describe the same property
            /// pattern.
            /// </summary>
            private IMatcher OffsetClausePropMatcher;
        
            public Db2UpdateOffsetOptionMatcher(IMatcher OffsetClausePropMatcher)  {
                this.OffsetClausePropMatcher = OffsetClausePropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2UpdateOffsetOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateOffsetOption node) {
                    IMatchResult resultCurrB;
                    // OffsetClause is matched as a compound node through MatchCompound, not as an
                    // atom.
                    resultCurrB = OffsetClausePropMatcher.MatchCompound(node.OffsetClause);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// Lazy iterator: nothing runs until the caller enumerates. An unmatched node type
            /// gives an empty sequence, not a failed result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateOffsetOption node) {
                    foreach(var matchResult0_ in OffsetClausePropMatcher.MultiMatchCompound(node.OffsetClause, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Example: if the sub-matcher appends X, the builder receives "(Db2UpdateOffsetOption
            /// _: ((@`_.OffsetClause` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateOffsetOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OffsetClause` :");
                this.OffsetClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2UpdateOrderByOption node through its OrderByClause property only. It has
        /// the same shape as the other single-property option matchers here.
        /// </summary>
        public class Db2UpdateOrderByOptionMatcher : BaseTypeMatcher {
        
            private IMatcher OrderByClausePropMatcher;
        
            public Db2UpdateOrderByOptionMatcher(IMatcher OrderByClausePropMatcher)  {
                this.OrderByClausePropMatcher = OrderByClausePropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2UpdateOrderByOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateOrderByOption node) {
                    IMatchResult resultCurrB;
                    // A node of the right type still fails overall if OrderByClause does not
                    // match, because this failure is returned immediately.
                    resultCurrB = OrderByClausePropMatcher.MatchCompound(node.OrderByClause);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateOrderByOption node) {
                    // If the sub-matcher yields three alternatives, this method yields those
                    // three, each already extended from currBs.
                    foreach(var matchResult0_ in OrderByClausePropMatcher.MultiMatchCompound(node.OrderByClause, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// The "_" after the type name is the placeholder that the "@`_.OrderByClause`"
            /// property path refers back to.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateOrderByOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrderByClause` :");
                this.OrderByClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2UpdateSkipLockedOption node by its SkipLocked property, handled as a
        /// compound value.
        /// </summary>
        public class Db2UpdateSkipLockedOptionMatcher : BaseTypeMatcher {
        
            private IMatcher SkipLockedPropMatcher;
        
            public Db2UpdateSkipLockedOptionMatcher(IMatcher SkipLockedPropMatcher)  {
                this.SkipLockedPropMatcher = SkipLockedPropMatcher;
            }
        
            /// <summary>
            /// Type test comes first: a non-SkipLocked node yields Fail even if
            /// SkipLockedPropMatcher would accept anything.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2UpdateSkipLockedOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateSkipLockedOption node) {
                    IMatchResult resultCurrB;
                    resultCurrB = SkipLockedPropMatcher.MatchCompound(node.SkipLocked);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// Passes currBs, not a fresh result, into the sub-matcher, so this node's match
            /// extends whatever was matched before it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateSkipLockedOption node) {
                    foreach(var matchResult0_ in SkipLockedPropMatcher.MultiMatchCompound(node.SkipLocked, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Appends the pattern in place into the shared builder; the sub-matcher writes
            /// directly between the property label and the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateSkipLockedOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SkipLocked` :");
                this.SkipLockedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2UpdateWaitForOption node through its WaitForOutcome property.
        /// </summary>
        public class Db2UpdateWaitForOptionMatcher : BaseTypeMatcher {
        
            private IMatcher WaitForOutcomePropMatcher;
        
            public Db2UpdateWaitForOptionMatcher(IMatcher WaitForOutcomePropMatcher)  {
                this.WaitForOutcomePropMatcher = WaitForOutcomePropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2UpdateWaitForOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateWaitForOption node) {
                    IMatchResult resultCurrB;
                    // Only reached when the type test passed; the combined result then holds both
                    // the type success and the WaitForOutcome result.
                    resultCurrB = WaitForOutcomePropMatcher.MatchCompound(node.WaitForOutcome);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// Yields nothing if WaitForOutcomePropMatcher yields nothing, which is how a failed
            /// property shows up in multi-match mode.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateWaitForOption node) {
                    foreach(var matchResult0_ in WaitForOutcomePropMatcher.MultiMatchCompound(node.WaitForOutcome, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Produces "(Db2UpdateWaitForOption _: ((@`_.WaitForOutcome` :" then the sub-pattern
            /// then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateWaitForOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WaitForOutcome` :");
                this.WaitForOutcomePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2UpdateWaitTimeSecOption node by delegating its WaitTimeSec property to one
        /// sub-matcher.
        /// </summary>
        public class Db2UpdateWaitTimeSecOptionMatcher : BaseTypeMatcher {
        
            private IMatcher WaitTimeSecPropMatcher;
        
            public Db2UpdateWaitTimeSecOptionMatcher(IMatcher WaitTimeSecPropMatcher)  {
                this.WaitTimeSecPropMatcher = WaitTimeSecPropMatcher;
            }
        
            /// <summary>
            /// Two outcomes for a node of this type: the sub-matcher's failure as is, or type
            /// success combined with the WaitTimeSec result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2UpdateWaitTimeSecOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateWaitTimeSecOption node) {
                    IMatchResult resultCurrB;
                    resultCurrB = WaitTimeSecPropMatcher.MatchCompound(node.WaitTimeSec);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// The result variable is overwritten on each alternative before being yielded, so
            /// every yielded value is one sub-matcher alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateWaitTimeSecOption node) {
                    foreach(var matchResult0_ in WaitTimeSecPropMatcher.MultiMatchCompound(node.WaitTimeSec, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateWaitTimeSecOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WaitTimeSec` :");
                this.WaitTimeSecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2UpdateWithOption node through its WithValue property.
        /// </summary>
        public class Db2UpdateWithOptionMatcher : BaseTypeMatcher {
        
            private IMatcher WithValuePropMatcher;
        
            public Db2UpdateWithOptionMatcher(IMatcher WithValuePropMatcher)  {
                this.WithValuePropMatcher = WithValuePropMatcher;
            }
        
            /// <summary>
            /// Wrong node type short-circuits to MatchResult.Fail. Right type defers the outcome to
            /// WithValuePropMatcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2UpdateWithOption
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2UpdateWithOption node) {
                    IMatchResult resultCurrB;
                    resultCurrB = WithValuePropMatcher.MatchCompound(node.WithValue);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// Enumeration is driven by the caller; stopping early also stops
            /// WithValuePropMatcher's enumeration.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2UpdateWithOption node) {
                    foreach(var matchResult0_ in WithValuePropMatcher.MultiMatchCompound(node.WithValue, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Property label "@`_.WithValue` :" is followed directly by the sub-pattern, with no
            /// separator added here.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2UpdateWithOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.WithValue` :");
                this.WithValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a Db2AssignConstant node whose only property, Keyword, is a leaf value rather
        /// than a child node.
        /// </summary>
        public class Db2AssignConstantMatcher : BaseTypeMatcher {
        
            private IMatcher KeywordPropMatcher;
        
            public Db2AssignConstantMatcher(IMatcher KeywordPropMatcher)  {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2AssignConstant
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2AssignConstant node) {
                    IMatchResult resultCurrB;
                    // Uses MatchAtom because Keyword is matched as an atom; calling MatchCompound
                    // here would treat it as a node.
                    resultCurrB = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2AssignConstant node) {
                    // Multi-match counterpart of the atom match: alternatives come from
                    // MultiMatchAtom, each extended from currBs.
                    foreach(var matchResult0_ in KeywordPropMatcher.MultiMatchAtom(node.Keyword, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Output example with sub-pattern K: "(Db2AssignConstant _: ((@`_.Keyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2AssignConstant _");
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
        /// Matches a Db2ConditionDeclaration node with one required property, ConditionName, and
        /// two optional ones, For and StateBody. Presence in the node must agree with whether each
        /// OptionMatcher is Specified.
        /// </summary>
        public class Db2ConditionDeclarationMatcher : BaseTypeMatcher {
        
                private IMatcher ConditionNamePropMatcher;
        
                /// <summary>
                /// OptionMatcher pairs a Specified flag with an inner Matcher. Only Matcher is used
                /// when Specified is true.
                /// </summary>
                private OptionMatcher ForPropMatcher;
        
                private OptionMatcher StateBodyPropMatcher;
        
                public Db2ConditionDeclarationMatcher(IMatcher ConditionNamePropMatcher, OptionMatcher ForPropMatcher, OptionMatcher StateBodyPropMatcher)  {
                    this.ConditionNamePropMatcher = ConditionNamePropMatcher;
                    this.ForPropMatcher = ForPropMatcher;
                    this.StateBodyPropMatcher = StateBodyPropMatcher;
                }
            
                /// <summary>
                /// Checks ConditionName, then For, then StateBody, returning the first failure.
                /// Properties after a failed one are never examined.
                /// </summary>
                public override IMatchResult Match(ICompound compound) {
                    var resultTry = compound is Db2ConditionDeclaration
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                    if (compound is Db2ConditionDeclaration node) {
                        IMatchResult resultCurrB;
                        resultCurrB = ConditionNamePropMatcher.MatchCompound(node.ConditionName);
                        if (!resultCurrB.Success) return resultCurrB;
                        resultTry = resultTry.Combine(resultCurrB);
                        // Three cases for the optional For atom. Present with a specified matcher
                        // runs the inner matcher. Absent with an unspecified matcher is a success.
                        // A present value with no matcher, or a matcher with no value, fails.
                        if (node.For.HasValue && ForPropMatcher.Specified)
                            resultCurrB = ForPropMatcher.Matcher.MatchAtom(node.For.Value);
                        else if (!node.For.HasValue && !ForPropMatcher.Specified)
                            resultCurrB = new MatchResult(true);
                            else
                                resultCurrB = MatchResult.Fail;
                        // A presence mismatch on For ends the match here, so StateBody is not
                        // consulted.
                        if (!resultCurrB.Success) return resultCurrB;
                        resultTry = resultTry.Combine(resultCurrB);
                        // StateBody follows the same present/specified rule as For, but is matched
                        // as a compound node rather than an atom.
                        if (node.StateBody.HasValue && StateBodyPropMatcher.Specified)
                            resultCurrB = StateBodyPropMatcher.Matcher.MatchCompound(node.StateBody.Value);
                        else if (!node.StateBody.HasValue && !StateBodyPropMatcher.Specified)
                            resultCurrB = new MatchResult(true);
                            else
                                resultCurrB = MatchResult.Fail;
                        if (!resultCurrB.Success) return resultCurrB;
                        resultTry = resultTry.Combine(resultCurrB);
                    }
                    return resultTry;
                }
            
                /// <summary>
                /// Nested enumeration over ConditionName, then For, then StateBody alternatives.
                /// Every yielded result is one combination, built by passing each level's result
                /// into the next level.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult result = currBs;
                    if (compound is Db2ConditionDeclaration node) {
                        foreach(var matchResult0_ in ConditionNamePropMatcher.MultiMatchCompound(node.ConditionName, result, ctxt)) {
                            result = matchResult0_;
                            IEnumerable<IMatchResult> forResults;
                            // When For's presence disagrees with ForPropMatcher.Specified, break
                            // leaves the ConditionName loop. The method then ends with no results,
                            // since nothing follows that loop.
                            if (node.For.HasValue && ForPropMatcher.Specified)
                                forResults = ForPropMatcher.Matcher.MultiMatchAtom(node.For.Value, result, ctxt);
                            else if (!node.For.HasValue && !ForPropMatcher.Specified)
                                forResults = MatchResult.SingleElementSequence(result);
                            else
                                break;
                            foreach(var matchResult1_ in forResults) {
                                result = matchResult1_;
                                IEnumerable<IMatchResult> stateBodyResults;
                                // A StateBody presence mismatch ends the whole enumeration with
                                // yield break. It depends only on the node and the matcher, so it
                                // would fail the same way for every alternative.
                                if (node.StateBody.HasValue && StateBodyPropMatcher.Specified)
                                    stateBodyResults = StateBodyPropMatcher.Matcher.MultiMatchCompound(node.StateBody.Value, result, ctxt);
                                else if (!node.StateBody.HasValue && !StateBodyPropMatcher.Specified)
                                    stateBodyResults = MatchResult.SingleElementSequence(result);
                                else
                                    yield break;
                                // Example: two ConditionName alternatives, each with one For and
                                // one StateBody alternative, give two yielded results.
                                foreach(var matchResult2_ in stateBodyResults) {
                                    result = matchResult2_;
                                    yield return result;
                                }
                            }
                        }
                    }
                }
            
                /// <summary>
                /// Example with sub-patterns A, B and C: "(Db2ConditionDeclaration _:
                /// ((@`_.ConditionName` :A)&amp;(@`_.For` :B)&amp;(@`_.StateBody` :C)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    builder.Append("Db2ConditionDeclaration _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ConditionName` :");
                    this.ConditionNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // "&" joins the property clauses, so all three must hold together.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.For` :");
                    this.ForPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.StateBody` :");
                    this.StateBodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        
        /// <summary>
        /// Matches a Db2CursorParameterContainer by running a sequence matcher over its Parameters
        /// collection.
        /// </summary>
        public class Db2CursorParameterContainerMatcher : BaseTypeMatcher {
        
            /// <summary>
            /// Typed as a sequence matcher over Db2CursorParameterDeclaration elements, so it
            /// compares the whole list rather than a single child.
            /// </summary>
            private ISeqMatcher<Db2CursorParameterDeclaration> ParametersPropMatcher;
        
            public Db2CursorParameterContainerMatcher(ISeqMatcher<Db2CursorParameterDeclaration> ParametersPropMatcher)  {
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
        
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2CursorParameterContainer
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2CursorParameterContainer node) {
                    IMatchResult resultCurrB;
                    // Passes 0 as the first argument along with the whole Parameters collection.
                    // Its success or failure decides the container's match.
                    resultCurrB = ParametersPropMatcher.Match(0, node.Parameters);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2CursorParameterContainer node) {
                    // Yields each alternative the sequence matcher finds for the parameter list,
                    // each extended from currBs.
                    foreach(var matchResult0_ in ParametersPropMatcher.MultiMatch(0, node.Parameters, result, ctxt)) {
                        result = matchResult0_;
                        yield return result;
                    }
                }
            }
        
            /// <summary>
            /// Writes the container pattern with the sequence matcher's text as the single
            /// "@`_.Parameters`" clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("Db2CursorParameterContainer _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                this.ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class Db2CursorParameterDeclarationMatcher : BaseTypeMatcher {
        
            /// <summary>
            /// Two property matchers, one for ParameterName and one for Type. Both must succeed for
            /// a declaration to match.
            /// </summary>
            private IMatcher ParameterNamePropMatcher;
        
            private IMatcher TypePropMatcher;
        
            /// <summary>
            /// Both matchers are stored once here and read by Match and MultiMatchCompound.
            /// </summary>
            public Db2CursorParameterDeclarationMatcher(IMatcher ParameterNamePropMatcher, IMatcher TypePropMatcher)  {
                this.ParameterNamePropMatcher = ParameterNamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
            }
        
            /// <summary>
            /// Tries ParameterName first and returns its failure at once. Type is matched only
            /// after the name has succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                var resultTry = compound is Db2CursorParameterDeclaration
                         ? new MatchResult(true) as IMatchResult : MatchResult.Fail;
                if (compound is Db2CursorParameterDeclaration node) {
                    IMatchResult resultCurrB;
                    resultCurrB = ParameterNamePropMatcher.MatchCompound(node.ParameterName);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                    // The same resultCurrB variable is reused for Type. Its result is combined
                    // onto the already combined type-and-name result.
                    resultCurrB = TypePropMatcher.MatchCompound(node.Type);
                    if (!resultCurrB.Success) return resultCurrB;
                    resultTry = resultTry.Combine(resultCurrB);
                }
                return resultTry;
            }
        
            /// <summary>
            /// Two nested loops give the cross product of name and type alternatives. Each type
            /// alternative starts from the name result chosen in the outer loop.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult result = currBs;
                if (compound is Db2CursorParameterDeclaration node) {
                    foreach(var matchResult0_ in ParameterNamePropMatcher.MultiMatchCompound(node.ParameterName, result, ctxt)) {
                        result = matchResult0_;
                        // Example: two name alternatives and, for each, two type alternatives give
                        // four yielded results, in name-major order.
                        foreach(var matchResult1_ in TypePropMatcher.MultiMatchCompound(node.Type, result, ctxt)) {
                            result = matchResult1_;
                            yield return result;
                        }
                    }
                }
            }
        
        }


    }
}
