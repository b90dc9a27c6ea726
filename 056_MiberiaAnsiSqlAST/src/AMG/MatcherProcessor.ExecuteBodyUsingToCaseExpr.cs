/*
 * Pattern matchers for several SQL syntax tree node types: EXECUTE forms, row value constructor
 * lists and their elements, array expressions, AS options and literals, and CASE expressions, each
 * nested in MatcherProcessor. Each matcher gets one sub-matcher per node property through its
 * constructor, and its three operations visit those properties in the same fixed order. Match
 * tests the node's runtime type, then checks each property, merges the results with Combine and
 * stops at the first failure. MultiMatchCompound is a lazy iterator that passes a bindings result
 * through the property matchers, so each alternative from one property becomes the starting point
 * for the next. GenerateMatchinePattern writes pattern text that names the node type and each
 * property path, joining property sub-patterns with '&'.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlExecuteBodyUsingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores the matcher that Match, MultiMatchCompound and GenerateMatchinePattern below
            /// all apply to the node's UsingClause property.
            /// </summary>
            public SqlExecuteBodyUsingMatcher(IMatcher UsingClausePropMatcher)
            {
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }

            /// <summary>
            /// Returns one combined result. It succeeds only when the node is a SqlExecuteBodyUsing
            /// and its UsingClause, passed to the compound overload, satisfies the stored matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                // A node of any other type, including null (the is-test is false for null), falls
                // through to MatchResult.Fail instead of raising a cast error.
                if (compound is SqlExecuteBodyUsing)
                {
                    var c = (SqlExecuteBodyUsing)compound;
                    // Starts from a plain success so Combine has something to merge into. With no
                    // failing property, the final result is this success merged with each
                    // property's result in order.
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    tmr2 = UsingClausePropMatcher
                      .MatchCompound(
                            c.UsingClause);
                    // A failing property result is returned as it is, not replaced by
                    // MatchResult.Fail, so whatever the sub-matcher put into its failure reaches
                    // the caller unchanged.
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Enumerates every way the node can match, starting from the bindings in currBs. As an
            /// iterator it does no work until the caller enumerates it, and each yielded value is a
            /// bindings result produced by the UsingClause matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                // For a node of another type the body is skipped and the sequence is empty. Unlike
                // Match, no failure value is produced here; an empty sequence is the failure.
                if (compound is SqlExecuteBodyUsing)
                {
                    var c = (SqlExecuteBodyUsing)compound;
                    var propMatchSeq = UsingClausePropMatcher
                          .MultiMatchCompound(
                            c.UsingClause, currBSu, ctxt);
                    // With a single property, the output is exactly the property matcher's
                    // sequence. If that matcher finds three alternatives, this yields three
                    // results in the same order.
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Writes the node's pattern. With P as the UsingClause sub-pattern, the text is
            /// (SqlExecuteBodyUsing _: ((@`_.UsingClause` :P))), and the three closing parentheses
            /// balance the three opened before P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExecuteBodyUsing _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UsingClause` :");
                UsingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlExecuteImmediate node by its single Execute property.
        /// </summary>
        public class SqlExecuteImmediateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Execute property, always called through its atom overloads rather
            /// than the compound ones.
            /// </summary>
            private IMatcher ExecutePropMatcher;

            public SqlExecuteImmediateMatcher(IMatcher ExecutePropMatcher)
            {
                this.ExecutePropMatcher = ExecutePropMatcher;
            }

            /// <summary>
            /// Has the same shape as the other single-property Match methods, but Execute is tested
            /// with MatchAtom, so the stored matcher receives an atom value rather than a child
            /// compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlExecuteImmediate)
                {
                    var c = (SqlExecuteImmediate)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    tmr2 = ExecutePropMatcher
                      .MatchAtom(
                            c.Execute);
                    // A failing Execute result is returned directly, ending the method before any
                    // Combine takes place.
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Calls MultiMatchAtom on Execute, seeded with currBs, and yields each bindings result
            /// it produces unchanged. A node of another type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlExecuteImmediate)
                {
                    var c = (SqlExecuteImmediate)compound;
                    var propMatchSeq = ExecutePropMatcher
                          .MultiMatchAtom(
                            c.Execute, currBSu, ctxt);
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Produces (SqlExecuteImmediate _: ((@`_.Execute` :P))), where P is the Execute
            /// matcher's own pattern text, appended in place to the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExecuteImmediate _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Execute` :");
                ExecutePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlExecuteStart node by its Execute property. It follows the same steps as
        /// SqlExecuteImmediateMatcher and differs only in the node type it tests and the type name
        /// it writes into the pattern.
        /// </summary>
        public class SqlExecuteStartMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Execute atom of a SqlExecuteStart node.
            /// </summary>
            private IMatcher ExecutePropMatcher;

            public SqlExecuteStartMatcher(IMatcher ExecutePropMatcher)
            {
                this.ExecutePropMatcher = ExecutePropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlExecuteStart whose Execute atom satisfies the stored matcher.
            /// Any other node type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlExecuteStart)
                {
                    var c = (SqlExecuteStart)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    tmr2 = ExecutePropMatcher
                      .MatchAtom(
                            c.Execute);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Yields, in order, every bindings result MultiMatchAtom finds for Execute, each one
            /// built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlExecuteStart)
                {
                    var c = (SqlExecuteStart)compound;
                    var propMatchSeq = ExecutePropMatcher
                          .MultiMatchAtom(
                            c.Execute, currBSu, ctxt);
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Produces (SqlExecuteStart _: ((@`_.Execute` :P))), with P written by the Execute
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExecuteStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Execute` :");
                ExecutePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlExplicitRowValueConstructorList by its list of elements, using a sequence
        /// matcher instead of a single-node matcher.
        /// </summary>
        public class SqlExplicitRowValueConstructorListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over SqlRowValueConstructorElement items; it is handed the whole
            /// element list in one call.
            /// </summary>
            private ISeqMatcher<SqlRowValueConstructorElement> RowValueConstructorElementListPropMatcher;

            public SqlExplicitRowValueConstructorListMatcher(ISeqMatcher<SqlRowValueConstructorElement> RowValueConstructorElementListPropMatcher)
            {
                this.RowValueConstructorElementListPropMatcher = RowValueConstructorElementListPropMatcher;
            }

            /// <summary>
            /// Succeeds only when the node is a SqlExplicitRowValueConstructorList and the sequence
            /// matcher accepts its element list.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlExplicitRowValueConstructorList)
                {
                    var c = (SqlExplicitRowValueConstructorList)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    // Passes 0 as the first argument, the same value MultiMatch receives below, so
                    // both operations start the sequence matcher from the same point in the list.
                    tmr2 = RowValueConstructorElementListPropMatcher
                      .Match(0,
                            c.RowValueConstructorElementList);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Each result of the sequence matcher's MultiMatch from 0 is yielded, so a sequence
            /// matcher that finds several matches of the list produces several bindings results
            /// here.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlExplicitRowValueConstructorList)
                {
                    var c = (SqlExplicitRowValueConstructorList)compound;
                    var propMatchSeq = RowValueConstructorElementListPropMatcher
                          .MultiMatch(
                            0, c.RowValueConstructorElementList, currBSu, ctxt);
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Produces (SqlExplicitRowValueConstructorList _:
            /// ((@`_.RowValueConstructorElementList` :P))), with P written by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlExplicitRowValueConstructorList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowValueConstructorElementList` :");
                RowValueConstructorElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlRowValueConstructorElement through its ValueExpression child, which is
        /// tested as a compound node.
        /// </summary>
        public class SqlRowValueConstructorElementMatcher : BaseTypeMatcher
        {
            private IMatcher ValueExpressionPropMatcher;

            public SqlRowValueConstructorElementMatcher(IMatcher ValueExpressionPropMatcher)
            {
                this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlRowValueConstructorElement whose ValueExpression satisfies
            /// the stored matcher; other types give MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlRowValueConstructorElement)
                {
                    var c = (SqlRowValueConstructorElement)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    tmr2 = ValueExpressionPropMatcher
                      .MatchCompound(
                            c.ValueExpression);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Yields each bindings result the ValueExpression matcher produces from currBs; a node
            /// of another type gives nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlRowValueConstructorElement)
                {
                    var c = (SqlRowValueConstructorElement)compound;
                    var propMatchSeq = ValueExpressionPropMatcher
                          .MultiMatchCompound(
                            c.ValueExpression, currBSu, ctxt);
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Produces (SqlRowValueConstructorElement _: ((@`_.ValueExpression` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlRowValueConstructorElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpression` :");
                ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlArrayExpression over four properties in a fixed order: the optional Array
        /// atom, the left punctuator, the element list and the right punctuator.
        /// </summary>
        public class SqlArrayExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher for the optional Array property. Specified says whether the pattern
            /// expects a value, and Matcher is read only when both the pattern and the node have
            /// one.
            /// </summary>
            private OptionMatcher ArrayPropMatcher;

            private IMatcher LeftPunctuatorPropMatcher;

            private ISeqMatcher<SqlExpr> ArrayElementsPropMatcher;

            private IMatcher RightPunctuatorPropMatcher;

            public SqlArrayExpressionMatcher(OptionMatcher ArrayPropMatcher, IMatcher LeftPunctuatorPropMatcher, ISeqMatcher<SqlExpr> ArrayElementsPropMatcher, IMatcher RightPunctuatorPropMatcher)
            {
                this.ArrayPropMatcher = ArrayPropMatcher;
                this.LeftPunctuatorPropMatcher = LeftPunctuatorPropMatcher;
                this.ArrayElementsPropMatcher = ArrayElementsPropMatcher;
                this.RightPunctuatorPropMatcher = RightPunctuatorPropMatcher;
            }

            /// <summary>
            /// Checks the four properties one after another and returns at the first that fails. A
            /// result that reaches the end is the initial success combined with all four property
            /// results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlArrayExpression)
                {
                    var c = (SqlArrayExpression)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    // Rule for the optional property: a present Array value is matched only when
                    // the pattern specifies one, both absent counts as success, and a value on
                    // only one side fails.
                    if (c.Array.HasValue && ArrayPropMatcher.Specified)
                    {
                        tmr2 = ArrayPropMatcher.Matcher
                        .MatchAtom(
                            c.Array.Value);
                    }
                    else if (!c.Array.HasValue && !ArrayPropMatcher.Specified)
                    {
                        // Both sides absent: there is nothing to compare, so a fresh success is
                        // combined and matching continues.
                        tmr2 = new MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side present: for example, c.Array holds a value but
                        // ArrayPropMatcher.Specified is false, so the whole match fails at this
                        // first property.
                        tmr2 = MatchResult.Fail;
                    }
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );
                    // Runs only after Array has passed; LeftPunctuator is a required compound
                    // child.
                    tmr2 = LeftPunctuatorPropMatcher
                      .MatchCompound(
                            c.LeftPunctuator);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );
                    // The element list is matched with 0 as the first argument, as in MultiMatch,
                    // and only after Array and LeftPunctuator have both succeeded.
                    tmr2 = ArrayElementsPropMatcher
                      .Match(0,
                            c.ArrayElements);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );
                    // RightPunctuator is checked last, so a mismatch here still costs the three
                    // earlier property checks.
                    tmr2 = RightPunctuatorPropMatcher
                      .MatchCompound(
                            c.RightPunctuator);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Backtracking enumeration. The four property matchers are nested so that each result
            /// for one property becomes the starting bindings for the next, and only combinations
            /// that pass all four are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlArrayExpression)
                {
                    var c = (SqlArrayExpression)compound;
                    IEnumerable<IMatchResult> propMatchSeq;
                    if (c.Array.HasValue && ArrayPropMatcher.Specified)
                    {
                        propMatchSeq = ArrayPropMatcher.Matcher
                        .MultiMatchAtom(
                            c.Array.Value, currBSu, ctxt);
                    }
                    else
                    {
                        // Exactly one side present means no match at all, so the iterator ends
                        // empty before the other three properties are looked at.
                        if (c.Array.HasValue || ArrayPropMatcher.Specified)
                            yield break;
                        // Both absent: the current bindings are wrapped in a one-element sequence,
                        // so the loops below run once with them unchanged.
                        propMatchSeq = MatchResult
                            .SingleElementSequence(currBSu);
                    }
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        var propMatchSeq2 = LeftPunctuatorPropMatcher
                          .MultiMatchCompound(
                            c.LeftPunctuator, currBSu, ctxt);
                        foreach (var bs2 in propMatchSeq2)
                        {
                            currBSu = bs2;
                            // Created inside the loop so that each LeftPunctuator alternative in
                            // bs2 starts its own element-list matching.
                            var propMatchSeq3 = ArrayElementsPropMatcher
                              .MultiMatch(
                                0, c.ArrayElements, currBSu, ctxt);
                            foreach (var bs3 in propMatchSeq3)
                            {
                                currBSu = bs3;
                                // Seeded from bs3, so the right punctuator is matched against
                                // bindings that already include the chosen Array, LeftPunctuator
                                // and element-list results.
                                var propMatchSeq4 = RightPunctuatorPropMatcher
                                  .MultiMatchCompound(
                                    c.RightPunctuator, currBSu, ctxt);
                                // Suppose Array gives 1 result, LeftPunctuator gives 2 for it, the
                                // element list gives 3 for each of those, and RightPunctuator
                                // gives 1 for each of those. This loop then yields 1×2×3×1 = 6
                                // results.
                                foreach (var bs4 in propMatchSeq4)
                                {
                                    currBSu = bs4;
                                    yield return currBSu;
                                }
                            }
                        }
                    }
                };
            }
            /// <summary>
            /// Each property sub-pattern is wrapped as (@`_.Prop` :P) and joined with '&amp;',
            /// giving (SqlArrayExpression _: ((@`_.Array` :A)&amp;(@`_.LeftPunctuator`
            /// :L)&amp;(@`_.ArrayElements` :E)&amp;(@`_.RightPunctuator` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlArrayExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Array` :");
                // Called unconditionally, so the Array slot always appears in the output and its
                // content is left entirely to the OptionMatcher.
                ArrayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LeftPunctuator` :");
                LeftPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArrayElements` :");
                ArrayElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightPunctuator` :");
                RightPunctuatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlAsExpressionColumnOption by its Value child, which is tested as a compound
        /// node.
        /// </summary>
        public class SqlAsExpressionColumnOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;

            public SqlAsExpressionColumnOptionMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlAsExpressionColumnOption whose Value satisfies the stored
            /// matcher; a failing Value result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlAsExpressionColumnOption)
                {
                    var c = (SqlAsExpressionColumnOption)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    tmr2 = ValuePropMatcher
                      .MatchCompound(
                            c.Value);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Yields every bindings result the Value matcher finds from currBs; a node of another
            /// type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlAsExpressionColumnOption)
                {
                    var c = (SqlAsExpressionColumnOption)compound;
                    var propMatchSeq = ValuePropMatcher
                          .MultiMatchCompound(
                            c.Value, currBSu, ctxt);
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Produces (SqlAsExpressionColumnOption _: ((@`_.Value` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsExpressionColumnOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlAsLiteral by an optional Aas atom and a required LiteralValue atom, using
        /// the same optional-property rule as SqlArrayExpressionMatcher.
        /// </summary>
        public class SqlAsLiteralMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher for Aas. Its Matcher is read only when the node has an Aas value and
            /// Specified is true.
            /// </summary>
            private OptionMatcher AasPropMatcher;

            private IMatcher LiteralValuePropMatcher;

            public SqlAsLiteralMatcher(OptionMatcher AasPropMatcher, IMatcher LiteralValuePropMatcher)
            {
                this.AasPropMatcher = AasPropMatcher;
                this.LiteralValuePropMatcher = LiteralValuePropMatcher;
            }

            /// <summary>
            /// Checks Aas and then LiteralValue, returning at the first failure; both are passed to
            /// atom overloads.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlAsLiteral)
                {
                    var c = (SqlAsLiteral)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    // Four cases. If the value and the pattern are both present, the atom is
                    // matched. If both are absent, the check succeeds. If only one side is
                    // present, the method fails before LiteralValue is looked at.
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        tmr2 = AasPropMatcher.Matcher
                        .MatchAtom(
                            c.Aas.Value);
                    }
                    else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                    {
                        tmr2 = new MatchResult(true);
                    }
                    else
                    {
                        tmr2 = MatchResult.Fail;
                    }
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );
                    // LiteralValue is required, so it is matched every time Aas has passed, with
                    // no option check.
                    tmr2 = LiteralValuePropMatcher
                      .MatchAtom(
                            c.LiteralValue);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Enumerates Aas alternatives and, for each one, all LiteralValue alternatives built
            /// on it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlAsLiteral)
                {
                    var c = (SqlAsLiteral)compound;
                    IEnumerable<IMatchResult> propMatchSeq;
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        propMatchSeq = AasPropMatcher.Matcher
                        .MultiMatchAtom(
                            c.Aas.Value, currBSu, ctxt);
                    }
                    else
                    {
                        // When Aas is present on only one side, the iterator ends with no results.
                        if (c.Aas.HasValue || AasPropMatcher.Specified)
                            yield break;
                        propMatchSeq = MatchResult
                            .SingleElementSequence(currBSu);
                    }
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        // Each Aas alternative starts its own LiteralValue enumeration from that
                        // alternative's bindings.
                        var propMatchSeq2 = LiteralValuePropMatcher
                          .MultiMatchAtom(
                            c.LiteralValue, currBSu, ctxt);
                        foreach (var bs2 in propMatchSeq2)
                        {
                            currBSu = bs2;
                            yield return currBSu;
                        }
                    }
                };
            }
            /// <summary>
            /// Produces (SqlAsLiteral _: ((@`_.Aas` :A)&amp;(@`_.LiteralValue` :L))), with the
            /// option slot written by the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LiteralValue` :");
                LiteralValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlCaseElse through its Expr child, which is tested as a compound node.
        /// </summary>
        public class SqlCaseElseMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public SqlCaseElseMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlCaseElse whose Expr satisfies the stored matcher; other node
            /// types give MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlCaseElse)
                {
                    var c = (SqlCaseElse)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    tmr2 = ExprPropMatcher
                      .MatchCompound(
                            c.Expr);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Yields each bindings result the Expr matcher produces from currBs, in its order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlCaseElse)
                {
                    var c = (SqlCaseElse)compound;
                    var propMatchSeq = ExprPropMatcher
                          .MultiMatchCompound(
                            c.Expr, currBSu, ctxt);
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        yield return currBSu;
                    }
                };
            }
            /// <summary>
            /// Produces (SqlCaseElse _: ((@`_.Expr` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCaseElse _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlCaseExpr by an optional Expr operand and a sequence of SqlCaseOption items.
        /// </summary>
        public class SqlCaseExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Unlike the Array and Aas option matchers, this one's Matcher is called through the
            /// compound overloads, so the optional Expr value is passed as a child node rather than
            /// an atom.
            /// </summary>
            private OptionMatcher ExprPropMatcher;

            /// <summary>
            /// Sequence matcher over the SqlCaseOption items, handed the whole CaseOption list in
            /// one call.
            /// </summary>
            private ISeqMatcher<SqlCaseOption> CaseOptionPropMatcher;

            public SqlCaseExprMatcher(OptionMatcher ExprPropMatcher, ISeqMatcher<SqlCaseOption> CaseOptionPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.CaseOptionPropMatcher = CaseOptionPropMatcher;
            }

            /// <summary>
            /// Checks the optional Expr first and then the CaseOption list, returning at the first
            /// failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is SqlCaseExpr)
                {
                    var c = (SqlCaseExpr)compound;
                    mr = new MatchResult(true);
                    IMatchResult tmr2;
                    // Expr is matched only when both the node and the pattern have it. If both
                    // lack it, the check succeeds; if only one side has it, the match fails.
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                    {
                        tmr2 = ExprPropMatcher.Matcher
                        .MatchCompound(
                            c.Expr.Value);
                    }
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                    {
                        tmr2 = new MatchResult(true);
                    }
                    else
                    {
                        // Reached when exactly one side has Expr. For example, a node with Expr
                        // checked against a pattern whose ExprPropMatcher is unspecified fails
                        // here.
                        tmr2 = MatchResult.Fail;
                    }
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );
                    // The CaseOption list is matched with 0 as the first argument, the same value
                    // MultiMatch uses, and only after the Expr check has passed.
                    tmr2 = CaseOptionPropMatcher
                      .Match(0,
                            c.CaseOption);
                    if (!tmr2.Success)
                        return tmr2;
                    else
                        mr =
                            mr.Combine(tmr2
                            );

                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }
            /// <summary>
            /// Enumerates Expr alternatives, or the unchanged bindings when both sides lack Expr,
            /// and for each one all CaseOption sequence matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBSu = currBs;
                if (compound is SqlCaseExpr)
                {
                    var c = (SqlCaseExpr)compound;
                    IEnumerable<IMatchResult> propMatchSeq;
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                    {
                        propMatchSeq = ExprPropMatcher.Matcher
                        .MultiMatchCompound(
                            c.Expr.Value, currBSu, ctxt);
                    }
                    else
                    {
                        // When Expr is present on only one side, the iterator ends empty and the
                        // CaseOption list is never visited.
                        if (c.Expr.HasValue || ExprPropMatcher.Specified)
                            yield break;
                        // Both absent: currBs is passed on as a single alternative, so the
                        // CaseOption loop runs exactly once.
                        propMatchSeq = MatchResult
                            .SingleElementSequence(currBSu);
                    }
                    foreach (var bs in propMatchSeq)
                    {
                        currBSu = bs;
                        // Created for each Expr alternative so that the CaseOption matching sees
                        // the bindings from that alternative.
                        var propMatchSeq2 = CaseOptionPropMatcher
                          .MultiMatch(
                            0, c.CaseOption, currBSu, ctxt);
                        foreach (var bs2 in propMatchSeq2)
                        {
                            currBSu = bs2;
                            yield return currBSu;
                        }
                    }
                };
            }
            /// <summary>
            /// Produces (SqlCaseExpr _: ((@`_.Expr` :X)&amp;(@`_.CaseOption` :O))), with X written
            /// by the OptionMatcher and O by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCaseExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CaseOption` :");
                CaseOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
