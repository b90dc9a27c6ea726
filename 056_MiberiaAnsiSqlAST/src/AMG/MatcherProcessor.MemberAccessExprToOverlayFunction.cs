/*
 * Matches SQL expression tree nodes against structural patterns by testing a node's runtime type
 * and handing each child property to a sub-matcher supplied at construction. Match walks the
 * properties in declaration order. It returns the first failing sub-result unchanged, and
 * otherwise folds every success into one result with Combine. MultiMatchCompound nests the
 * property matchers as lazy enumerations, feeding the result of each outer step into the next as
 * its starting state, and yields one result per combination that survives. GenerateMatchinePattern
 * writes the matching textual pattern, and the overlay-function matcher also pairs optional
 * clauses with OptionMatcher settings.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Testbed.Contracts;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST.AMG
{
    /// <summary>
    /// Defines the <see cref="MatcherProcessor" />.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Defines the <see cref="SqlMemberAccessExprMatcher" />.
        /// </summary>
        public class SqlMemberAccessExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the OwnerPropMatcher.
            /// </summary>
            private IMatcher OwnerPropMatcher;

            /// <summary>
            /// Defines the MemberPropMatcher.
            /// </summary>
            private IMatcher MemberPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlMemberAccessExprMatcher"/> class.
            /// </summary>
            /// <param name="OwnerPropMatcher">The OwnerPropMatcher<see cref="IMatcher"/>.</param>
            /// <param name="MemberPropMatcher">The MemberPropMatcher<see cref="IMatcher"/>.</param>
            public SqlMemberAccessExprMatcher(IMatcher OwnerPropMatcher, IMatcher MemberPropMatcher)
            {
                // Sub-matchers are stored exactly as given and are not reassigned by any method
                // shown here. The constructor does not check them, so both must be non-null before
                // Match, MultiMatchCompound or GenerateMatchinePattern runs, since each of those
                // calls through these fields.
                this.OwnerPropMatcher = OwnerPropMatcher;
                // Member is handled after Owner in all three methods, so ordering the two
                // constructor arguments differently changes the generated pattern text and the
                // multi-match state flow.
                this.MemberPropMatcher = MemberPropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Ends up holding either the combined success of both properties or the failure
                // from the type test; a property failure bypasses it through an early return.
                IMatchResult ret;
                // The type test comes first, so a node of any other type fails without either
                // sub-matcher being consulted, and the property reads below only ever see a
                // SqlMemberAccessExpr.
                if (compound is SqlMemberAccessExpr)
                {
                    IMatchResult result;
                    // This cast cannot throw because the is-test above has already passed for the
                    // same reference.
                    var t =  (SqlMemberAccessExpr)compound;
                    // Starts from a successful result so the first property outcome has something
                    // to be combined into.
                    ret = new MatchResult(true);
                    // Owner is a compound child, so it goes through MatchCompound rather than
                    // MatchAtom.
                    result = OwnerPropMatcher.MatchCompound(t.Owner);
                    // On failure the sub-matcher's own result is returned, not MatchResult.Fail,
                    // and anything combined so far is discarded; Member is never tried when Owner
                    // fails.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    // Example: if Owner matches and Member does not, the caller receives the
                    // member matcher's failing result and the owner's successful contribution is
                    // lost.
                    result = MemberPropMatcher.MatchCompound(t.Member);
                    if(!result.Success)return result;
                    // Reached only when both properties succeed, so ret now carries the initial
                    // success combined with the owner result and then the member result.
                    ret = ret.Combine(result);
                }
                else
                {
                    // Wrong node types get the Fail result directly instead of a result from a
                    // sub-matcher.
                    ret = MatchResult.Fail;
                }
                // Callers should read Success on the returned value rather than compare it to
                // MatchResult.Fail, because property failures come back as sub-matcher results.
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The iterator body, including this type test, runs only once the caller starts
                // enumerating. A node of another type yields an empty sequence, whereas Match
                // returns a failure result for the same input.
                var newMatchResult = currBs;if (compound is SqlMemberAccessExpr)
                {
                    // The cast is guarded by the is-test on the same reference just above.
                    var t =  (SqlMemberAccessExpr)compound;
                    // Each result the owner matcher yields becomes the starting state for the
                    // member matcher, so anything recorded while matching Owner is present when
                    // Member is matched.
                    foreach (var bs in OwnerPropMatcher.MultiMatchCompound(t.Owner, newMatchResult, ctxt))
                    {
                        // Reset to the current owner result before the member enumeration starts;
                        // without it the member matcher would receive the last member result of
                        // the previous owner branch.
                        newMatchResult = bs;
                        // The member enumeration receives newMatchResult as it stands when the
                        // call is made, so reassigning the variable inside the inner loop does not
                        // alter the state that enumeration works from.
                        foreach (var bs1 in MemberPropMatcher.MultiMatchCompound(t.Member, newMatchResult, ctxt))
                        {
                            // Assigned before yielding so the value handed out is the member
                            // result, which already builds on the owner result it was started
                            // from.
                            newMatchResult = bs1;
                            // Example: if the owner matcher yields two results and the member
                            // matcher yields two for each, four results come out in the order
                            // owner1/member1, owner1/member2, owner2/member1, owner2/member2; an
                            // owner result with no member match contributes nothing.
                            yield return newMatchResult;
                        }
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes a pattern of the form (TypeName _: ((@`_.Prop` :sub)&(...))), with each
                // property's sub-pattern wrapped in its own parentheses and the groups joined by
                // &.
                builder.Append("(");
                // The underscore names the matched node so that the property paths below can refer
                // to it as _.
                builder.Append("SqlMemberAccessExpr _");
                builder.Append(": (");
                builder.Append("(");
                // The backquoted path names the property of the node bound to _ that the following
                // sub-pattern applies to.
                builder.Append("@`_.Owner` :");
                // The sub-matcher appends its own text straight into the same builder, so the
                // nesting of the output follows the nesting of the matcher tree.
                OwnerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // No spaces are written around &, so the owner and member groups sit directly on
                // either side of it.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Member` :");
                MemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list opened by ": (", and the next Append closes the
                // outermost parenthesis.
                builder.Append(")");
                // Example: with sub-patterns O and M the complete output is (SqlMemberAccessExpr
                // _: ((@`_.Owner` :O)&(@`_.Member` :M))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlMultiSetExpressionMatcher" />.
        /// </summary>
        public class SqlMultiSetExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the LeftPunctuatorPropMatcher.
            /// </summary>
            private IMatcher LeftPunctuatorPropMatcher;

            /// <summary>
            /// Defines the ArrayElementsPropMatcher.
            /// </summary>
            private ISeqMatcher<SqlExpr> ArrayElementsPropMatcher;

            /// <summary>
            /// Defines the RightPunctuatorPropMatcher.
            /// </summary>
            private IMatcher RightPunctuatorPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlMultiSetExpressionMatcher"/> class.
            /// </summary>
            /// <param name="LeftPunctuatorPropMatcher">The LeftPunctuatorPropMatcher<see cref="IMatcher"/>.</param>
            /// <param name="ArrayElementsPropMatcher">The ArrayElementsPropMatcher<see cref="ISeqMatcher{SqlExpr}"/>.</param>
            /// <param name="RightPunctuatorPropMatcher">The RightPunctuatorPropMatcher<see cref="IMatcher"/>.</param>
            public SqlMultiSetExpressionMatcher(IMatcher LeftPunctuatorPropMatcher, ISeqMatcher<SqlExpr> ArrayElementsPropMatcher, IMatcher RightPunctuatorPropMatcher)
            {
                // The two punctuators take plain matchers, while the element list takes a sequence
                // matcher over SqlExpr, so ArrayElements is handed over as one list rather than
                // matched item by item here.
                this.LeftPunctuatorPropMatcher = LeftPunctuatorPropMatcher;
                this.ArrayElementsPropMatcher = ArrayElementsPropMatcher;
                this.RightPunctuatorPropMatcher = RightPunctuatorPropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlMultiSetExpression nodes get past this test; everything else fails
                // without touching the three sub-matchers.
                if (compound is SqlMultiSetExpression)
                {
                    IMatchResult result;
                    var t =  (SqlMultiSetExpression)compound;
                    // Starts from a successful result so the three property outcomes can be
                    // combined onto it in turn.
                    ret = new MatchResult(true);
                    // Properties are checked in the order left punctuator, elements, right
                    // punctuator, and a failure at any stage skips the stages after it.
                    result = LeftPunctuatorPropMatcher.MatchCompound(t.LeftPunctuator);
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    // The sequence matcher is started at index 0, so the pattern is applied to
                    // ArrayElements from its first element.
                    result = ArrayElementsPropMatcher.Match(0, t.ArrayElements);
                    // A failing element match returns the sequence matcher's result, so the right
                    // punctuator is not examined.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    result = RightPunctuatorPropMatcher.MatchCompound(t.RightPunctuator);
                    if(!result.Success)return result;
                    // Reached only after all three properties succeed, at which point ret holds
                    // their results combined in order.
                    ret = ret.Combine(result);
                }
                else
                {
                    // A node of another type gets the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Nothing is yielded for a node that is not a SqlMultiSetExpression, and the test
                // only runs when enumeration begins.
                var newMatchResult = currBs;if (compound is SqlMultiSetExpression)
                {
                    var t =  (SqlMultiSetExpression)compound;
                    // Each left-punctuator result is the starting state for matching the element
                    // list.
                    foreach (var bs in LeftPunctuatorPropMatcher.MultiMatchCompound(t.LeftPunctuator, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        // Every result the sequence matcher yields for the list, starting at index
                        // 0, is passed on in turn to the right punctuator matcher.
                        foreach (var bs1 in ArrayElementsPropMatcher.MultiMatch(0, t.ArrayElements, newMatchResult, ctxt))
                        {
                            // Reassigned for each element result so the right punctuator matcher
                            // starts from a state that already includes the left punctuator and
                            // the elements.
                            newMatchResult = bs1;
                            foreach (var bs2 in RightPunctuatorPropMatcher.MultiMatchCompound(t.RightPunctuator, newMatchResult, ctxt))
                            {
                                newMatchResult = bs2;
                                // Results come out depth first: all right-punctuator results for
                                // the first element result are yielded before any for the second,
                                // and the same holds one level up for the left punctuator.
                                yield return newMatchResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Same pattern shape as the other matchers here, with three property groups
                // instead of two.
                builder.Append("(");
                builder.Append("SqlMultiSetExpression _");
                builder.Append(": (");
                builder.Append("(");
                // The groups are written in the order left punctuator, elements, right punctuator,
                // which mirrors the order Match checks them.
                builder.Append("@`_.LeftPunctuator` :");
                LeftPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArrayElements` :");
                // The sequence matcher writes the pattern text for the whole element list inside
                // this single group.
                ArrayElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightPunctuator` :");
                RightPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-patterns L, E and R the output is (SqlMultiSetExpression _:
                // ((@`_.LeftPunctuator` :L)&(@`_.ArrayElements` :E)&(@`_.RightPunctuator` :R))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlNameReplacementExprMatcher" />.
        /// </summary>
        public class SqlNameReplacementExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the NamePropMatcher.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlNameReplacementExprMatcher"/> class.
            /// </summary>
            /// <param name="NamePropMatcher">The NamePropMatcher<see cref="IMatcher"/>.</param>
            public SqlNameReplacementExprMatcher(IMatcher NamePropMatcher)
            {
                // A single sub-matcher covers the only property this matcher inspects.
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Any other node type fails here without the name matcher being called.
                if (compound is SqlNameReplacementExpr)
                {
                    IMatchResult result;
                    var t =  (SqlNameReplacementExpr)compound;
                    ret = new MatchResult(true);
                    // Name is passed to MatchAtom, so it is matched as a leaf value rather than as
                    // a node with properties of its own.
                    result = NamePropMatcher.MatchAtom(t.Name);
                    // With one property, a failure here is returned as is and a success is the
                    // only result combined into the initial one.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // Wrong node types receive the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // A node of another type produces an empty sequence rather than a failure.
                var newMatchResult = currBs;if (compound is SqlNameReplacementExpr)
                {
                    var t =  (SqlNameReplacementExpr)compound;
                    // With one property there is no nesting: each atom result is yielded as soon
                    // as the name matcher produces it, starting from the caller's state.
                    foreach (var bs in NamePropMatcher.MultiMatchAtom(t.Name, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        yield return newMatchResult;
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces a single property group, so no & separator is written.
                builder.Append("(");
                builder.Append("SqlNameReplacementExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-pattern N the output is (SqlNameReplacementExpr _: ((@`_.Name`
                // :N))), ending in three closing parentheses for the group, the property list and
                // the outer wrapper.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlNewExprMatcher" />.
        /// </summary>
        public class SqlNewExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the NamePropMatcher.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Defines the ArgumentListPropMatcher.
            /// </summary>
            private IMatcher ArgumentListPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlNewExprMatcher"/> class.
            /// </summary>
            /// <param name="NamePropMatcher">The NamePropMatcher<see cref="IMatcher"/>.</param>
            /// <param name="ArgumentListPropMatcher">The ArgumentListPropMatcher<see cref="IMatcher"/>.</param>
            public SqlNewExprMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher)
            {
                // Name and ArgumentList are both held as plain matchers; neither is a sequence
                // matcher.
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlNewExpr nodes proceed to property matching.
                if (compound is SqlNewExpr)
                {
                    IMatchResult result;
                    var t =  (SqlNewExpr)compound;
                    // Starts from success so both property outcomes can be combined onto it.
                    ret = new MatchResult(true);
                    // Name here is matched as a compound, unlike the atom-valued Name in the
                    // name-replacement matcher, so the two matchers need different kinds of
                    // sub-matcher for a property with the same name.
                    result = NamePropMatcher.MatchCompound(t.Name);
                    // A failing name returns that result at once, and the argument list is not
                    // examined.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    // The argument list is matched as one compound by a single matcher.
                    result = ArgumentListPropMatcher.MatchCompound(t.ArgumentList);
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // A node of another type gets the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // For a non-SqlNewExpr node the enumeration ends without yielding anything.
                var newMatchResult = currBs;if (compound is SqlNewExpr)
                {
                    var t =  (SqlNewExpr)compound;
                    // Each name result seeds the argument-list match, so anything recorded for
                    // Name is present while the arguments are matched.
                    foreach (var bs in NamePropMatcher.MultiMatchCompound(t.Name, newMatchResult, ctxt))
                    {
                        // Reset for each name result so the argument matcher never starts from a
                        // previous branch's argument result.
                        newMatchResult = bs;
                        foreach (var bs1 in ArgumentListPropMatcher.MultiMatchCompound(t.ArgumentList, newMatchResult, ctxt))
                        {
                            newMatchResult = bs1;
                            // Yields one result for each name-result and argument-result pair that
                            // both succeed, in name-major order.
                            yield return newMatchResult;
                        }
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes two property groups joined by &, Name first, then ArgumentList.
                builder.Append("(");
                builder.Append("SqlNewExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-patterns N and A the output is (SqlNewExpr _: ((@`_.Name`
                // :N)&(@`_.ArgumentList` :A))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlNextValueExprMatcher" />.
        /// </summary>
        public class SqlNextValueExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the QualifiedNamePropMatcher.
            /// </summary>
            private IMatcher QualifiedNamePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlNextValueExprMatcher"/> class.
            /// </summary>
            /// <param name="QualifiedNamePropMatcher">The QualifiedNamePropMatcher<see cref="IMatcher"/>.</param>
            public SqlNextValueExprMatcher(IMatcher QualifiedNamePropMatcher)
            {
                // Holds the only sub-matcher this class uses.
                this.QualifiedNamePropMatcher = QualifiedNamePropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Nodes that are not SqlNextValueExpr fail before QualifiedName is read.
                if (compound is SqlNextValueExpr)
                {
                    IMatchResult result;
                    var t =  (SqlNextValueExpr)compound;
                    ret = new MatchResult(true);
                    // QualifiedName is a compound child and goes through MatchCompound.
                    result = QualifiedNamePropMatcher.MatchCompound(t.QualifiedName);
                    // A failing qualified-name match is returned unchanged instead of
                    // MatchResult.Fail.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // Wrong node types receive the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The type test is deferred until enumeration, and a mismatch yields nothing.
                var newMatchResult = currBs;if (compound is SqlNextValueExpr)
                {
                    var t =  (SqlNextValueExpr)compound;
                    // Each qualified-name result is yielded directly, since there is no second
                    // property to thread it into.
                    foreach (var bs in QualifiedNamePropMatcher.MultiMatchCompound(t.QualifiedName, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        yield return newMatchResult;
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // A single property group, so the output has no & separator.
                builder.Append("(");
                builder.Append("SqlNextValueExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.QualifiedName` :");
                QualifiedNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-pattern Q the output is (SqlNextValueExpr _:
                // ((@`_.QualifiedName` :Q))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlNLiteralExprMatcher" />.
        /// </summary>
        public class SqlNLiteralExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the LiteralValuePropMatcher.
            /// </summary>
            private IMatcher LiteralValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlNLiteralExprMatcher"/> class.
            /// </summary>
            /// <param name="LiteralValuePropMatcher">The LiteralValuePropMatcher<see cref="IMatcher"/>.</param>
            public SqlNLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
            {
                // Holds the matcher applied to the node's literal value.
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlNLiteralExpr nodes reach the literal check.
                if (compound is SqlNLiteralExpr)
                {
                    IMatchResult result;
                    var t =  (SqlNLiteralExpr)compound;
                    ret = new MatchResult(true);
                    // LiteralValue is matched through MatchAtom, as a leaf value rather than a
                    // child node.
                    result = LiteralValuePropMatcher.MatchAtom(t.LiteralValue);
                    // A literal that does not match returns the atom matcher's own failing result.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // Other node types get the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // A node of another type yields an empty sequence.
                var newMatchResult = currBs;if (compound is SqlNLiteralExpr)
                {
                    var t =  (SqlNLiteralExpr)compound;
                    // MultiMatchAtom mirrors the MatchAtom call in Match, so the atom matcher is
                    // used consistently in both modes.
                    foreach (var bs in LiteralValuePropMatcher.MultiMatchAtom(t.LiteralValue, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        // Each atom result is yielded as is, starting from the caller's state.
                        yield return newMatchResult;
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Same single-group shape as the other one-property matchers.
                builder.Append("(");
                builder.Append("SqlNLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-pattern V the output is (SqlNLiteralExpr _:
                // ((@`_.LiteralValue` :V))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlOnOffExprMatcher" />.
        /// </summary>
        public class SqlOnOffExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the KeywordValuePropMatcher.
            /// </summary>
            private IMatcher KeywordValuePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlOnOffExprMatcher"/> class.
            /// </summary>
            /// <param name="KeywordValuePropMatcher">The KeywordValuePropMatcher<see cref="IMatcher"/>.</param>
            public SqlOnOffExprMatcher(IMatcher KeywordValuePropMatcher)
            {
                // Holds the matcher for the node's keyword value.
                this.KeywordValuePropMatcher = KeywordValuePropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlOnOffExpr nodes continue to the keyword check.
                if (compound is SqlOnOffExpr)
                {
                    IMatchResult result;
                    var t =  (SqlOnOffExpr)compound;
                    ret = new MatchResult(true);
                    // KeywordValue is matched as an atom, like the literal value in the matcher
                    // above.
                    result = KeywordValuePropMatcher.MatchAtom(t.KeywordValue);
                    // A failed keyword match returns the sub-matcher's result directly.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // Other node types get the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Nothing is yielded unless the node is a SqlOnOffExpr.
                var newMatchResult = currBs;if (compound is SqlOnOffExpr)
                {
                    var t =  (SqlOnOffExpr)compound;
                    // Each keyword result is yielded directly, starting from the state passed in
                    // by the caller.
                    foreach (var bs in KeywordValuePropMatcher.MultiMatchAtom(t.KeywordValue, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        yield return newMatchResult;
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // A single property group, so no & separator is written.
                builder.Append("(");
                builder.Append("SqlOnOffExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.KeywordValue` :");
                KeywordValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-pattern K the output is (SqlOnOffExpr _: ((@`_.KeywordValue`
                // :K))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlExprOutMatcher" />.
        /// </summary>
        public class SqlExprOutMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the ExprPropMatcher.
            /// </summary>
            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlExprOutMatcher"/> class.
            /// </summary>
            /// <param name="ExprPropMatcher">The ExprPropMatcher<see cref="IMatcher"/>.</param>
            public SqlExprOutMatcher(IMatcher ExprPropMatcher)
            {
                // Holds the matcher for the wrapped Expr property.
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlExprOut nodes reach the inner expression match.
                if (compound is SqlExprOut)
                {
                    IMatchResult result;
                    var t =  (SqlExprOut)compound;
                    ret = new MatchResult(true);
                    // Expr is a compound child matched through MatchCompound.
                    result = ExprPropMatcher.MatchCompound(t.Expr);
                    // A failing inner match is returned unchanged.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // Other node types get the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields nothing for other node types, and the test waits until enumeration
                // starts.
                var newMatchResult = currBs;if (compound is SqlExprOut)
                {
                    var t =  (SqlExprOut)compound;
                    // Each result for the wrapped expression is yielded directly.
                    foreach (var bs in ExprPropMatcher.MultiMatchCompound(t.Expr, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        yield return newMatchResult;
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The text differs from the SqlOverExpression pattern only in the type name
                // written here.
                builder.Append("(");
                builder.Append("SqlExprOut _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-pattern X the output is (SqlExprOut _: ((@`_.Expr` :X))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlOverExpressionMatcher" />.
        /// </summary>
        public class SqlOverExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the ExprPropMatcher.
            /// </summary>
            private IMatcher ExprPropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlOverExpressionMatcher"/> class.
            /// </summary>
            /// <param name="ExprPropMatcher">The ExprPropMatcher<see cref="IMatcher"/>.</param>
            public SqlOverExpressionMatcher(IMatcher ExprPropMatcher)
            {
                // Holds the matcher for the wrapped Expr property.
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlOverExpression nodes continue; the same Expr property on a SqlExprOut
                // node does not match here.
                if (compound is SqlOverExpression)
                {
                    IMatchResult result;
                    var t =  (SqlOverExpression)compound;
                    ret = new MatchResult(true);
                    // Expr is matched as a compound, as in the SqlExprOut matcher.
                    result = ExprPropMatcher.MatchCompound(t.Expr);
                    // A failing inner match is returned unchanged.
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                }
                else
                {
                    // Other node types get the Fail result.
                    ret = MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// The MultiMatchCompound.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <param name="currBs">The currBs<see cref="IMatchResult"/>.</param>
            /// <param name="ctxt">The ctxt<see cref="IMatchContext"/>.</param>
            /// <returns>The <see cref="IEnumerable{IMatchResult}"/>.</returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // An empty sequence comes back for other node types.
                var newMatchResult = currBs;if (compound is SqlOverExpression)
                {
                    var t =  (SqlOverExpression)compound;
                    // Each result for the wrapped expression is yielded directly.
                    foreach (var bs in ExprPropMatcher.MultiMatchCompound(t.Expr, newMatchResult, ctxt))
                    {
                        newMatchResult = bs;
                        yield return newMatchResult;
                    }
                }
            }

            /// <summary>
            /// The GenerateMatchinePattern.
            /// </summary>
            /// <param name="builder">The builder<see cref="StringBuilder"/>.</param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Single-group pattern under the SqlOverExpression type name.
                builder.Append("(");
                builder.Append("SqlOverExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Example: with sub-pattern X the output is (SqlOverExpression _: ((@`_.Expr`
                // :X))).
                builder.Append(")");
            }
        }

        /// <summary>
        /// Defines the <see cref="SqlOverlayFunctionMatcher" />.
        /// </summary>
        public partial class SqlOverlayFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Defines the TextPropMatcher.
            /// </summary>
            private IMatcher TextPropMatcher;

            /// <summary>
            /// Defines the SubStringPropMatcher.
            /// </summary>
            private IMatcher SubStringPropMatcher;

            /// <summary>
            /// Defines the StartPositionPropMatcher.
            /// </summary>
            private IMatcher StartPositionPropMatcher;

            /// <summary>
            /// Defines the ForClausePropMatcher.
            /// </summary>
            private OptionMatcher ForClausePropMatcher;

            /// <summary>
            /// Defines the UsingClausePropMatcher.
            /// </summary>
            private OptionMatcher UsingClausePropMatcher;

            /// <summary>
            /// Initializes a new instance of the <see cref="SqlOverlayFunctionMatcher"/> class.
            /// </summary>
            /// <param name="TextPropMatcher">The TextPropMatcher<see cref="IMatcher"/>.</param>
            /// <param name="SubStringPropMatcher">The SubStringPropMatcher<see cref="IMatcher"/>.</param>
            /// <param name="StartPositionPropMatcher">The StartPositionPropMatcher<see cref="IMatcher"/>.</param>
            /// <param name="ForClausePropMatcher">The ForClausePropMatcher<see cref="OptionMatcher"/>.</param>
            /// <param name="UsingClausePropMatcher">The UsingClausePropMatcher<see cref="OptionMatcher"/>.</param>
            public SqlOverlayFunctionMatcher(IMatcher TextPropMatcher, IMatcher SubStringPropMatcher, IMatcher StartPositionPropMatcher, OptionMatcher ForClausePropMatcher, OptionMatcher UsingClausePropMatcher)
            {
                // The three required operands take plain matchers.
                this.TextPropMatcher = TextPropMatcher;
                this.SubStringPropMatcher = SubStringPropMatcher;
                this.StartPositionPropMatcher = StartPositionPropMatcher;
                // The FOR and USING clause matchers are OptionMatcher values, which carry both
                // whether the pattern specifies the clause and, through Matcher, the matcher to
                // apply when it does.
                this.ForClausePropMatcher = ForClausePropMatcher;
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }

            /// <summary>
            /// The Match.
            /// </summary>
            /// <param name="compound">The compound<see cref="ICompound"/>.</param>
            /// <returns>The <see cref="IMatchResult"/>.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // Only SqlOverlayFunction nodes proceed; any other type fails before any operand
                // is read.
                if (compound is SqlOverlayFunction)
                {
                    IMatchResult result;
                    var t =  (SqlOverlayFunction)compound;
                    // Starts from success so each operand and clause outcome can be combined onto
                    // it.
                    ret = new MatchResult(true);
                    // The required operands are matched first, in the order text, substring, start
                    // position, and the optional clauses are examined only after all three
                    // succeed.
                    result = TextPropMatcher.MatchCompound(t.Text);
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    // Reached only if the text matched; a substring failure returns at once.
                    result = SubStringPropMatcher.MatchCompound(t.SubString);
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    // The start position is the last required operand; failing here leaves both
                    // optional clauses unexamined.
                    result = StartPositionPropMatcher.MatchCompound(t.StartPosition);
                    if(!result.Success)return result;
                    ret = ret.Combine(result);
                    // Optional-clause rule: a present clause needs a specified option and is then
                    // checked by that option's matcher, an absent clause needs an unspecified
                    // option and counts as success, and either mismatched pairing fails.
                    if(t.ForClause.HasValue && ForClausePropMatcher.Specified)
                        result = ForClausePropMatcher.Matcher.MatchCompound(t.ForClause.Value);
                    else if(!t.ForClause.HasValue && !ForClausePropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    // Example: a node with no FOR clause, matched by a pattern whose ForClause
                    // option is specified, takes the final else, gets MatchResult.Fail and returns
                    // before the USING clause is examined.
                    if(!result.Success)return result;
                    // Combines the FOR clause outcome, which is either a fresh success for an
                    // absent, unspecified clause or the option matcher's result.
                    ret = ret.Combine(result);
                    // The same rule applies to the USING clause, decided independently of how the
                    // FOR clause was handled.
                    if(t.UsingClause.HasValue && UsingClausePropMatcher.Specified)
                        result = UsingClausePropMatcher.Matcher.MatchCompound(t.UsingClause.Value);
                    else if(!t.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                        result = new MatchResult(true);
                    else
                        result = MatchResult.Fail;
                    // A USING mismatch returns here, discarding the results combined for the
                    // operands and the FOR clause.
                    if(!result.Success)return result;
                    // After this line ret holds the combined results of all five properties in
                    // order.
                    ret = ret.Combine(result);
                }
                else
                {
                    // Other node types get the Fail result.
                    ret = MatchResult.Fail;
                }
                // A success here means every required operand matched and both optional clauses
                // agreed with their option settings.
                return ret;
            }
        }
    }
}
