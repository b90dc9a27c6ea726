/*
 * Matches several SQL syntax-tree node kinds (else-if branches and their start keywords, IF
 * statements, and the parts of INSERT statements) against patterns built from nested matchers, one
 * matcher class per node type. Each matcher receives sub-matchers for the node's properties
 * through its constructor and offers three operations that visit those properties in the same
 * fixed order. Match gives a single yes/no result and stops at the first failing property.
 * MultiMatchCompound lazily enumerates every way all properties can match, passing each partial
 * result from one property to the next. GenerateMatchinePattern writes the same structure out as
 * pattern text, and optional properties follow one rule: node value and pattern must be both
 * present or both absent.
 */
namespace Miberia.AnsiSql.AST.AMG;

using System.Collections.Generic;
using System.Linq;
using System.Text;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {


        /// <summary>
        /// A matcher for nodes of type SqlElseIf.
        /// </summary>
        public partial class SqlElseIfMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // The C# "is" pattern is false for null and for any other node type, so both give
                // MatchResult.Fail before any property matcher runs; instances of types derived
                // from SqlElseIf still pass.
                if (!(compound is SqlElseIf node))
                {
                    return MatchResult.Fail;
                }
                // The accumulated result starts as a plain success, and each property's result is
                // merged into it with Combine in property order: ElseIfStart,
                // ConditionalExpression, Then, Statements.
                IMatchResult mr = new MatchResult(true);
                IMatchResult submr;
                // Properties are checked in a fixed order and the first failure ends the method,
                // so later property matchers never run on a branch whose ElseIfStart already
                // failed.
                submr = this.ElseIfStartPropMatcher.MatchCompound(node.ElseIfStart);
                if (!submr.Success)
                {
                    // The failing sub-result is returned as it is, not combined into mr, so
                    // whatever the earlier properties contributed is dropped on failure.
                    return submr;
                }
                mr = mr.Combine(submr);
                submr = this.ConditionalExpressionPropMatcher.MatchCompound(node.ConditionalExpression);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Then is optional and holds an atom rather than a compound, so it goes through
                // MatchAtom. Node value present and pattern specified: delegate. Both absent:
                // plain success. One present without the other: fail. A node with Then against a
                // pattern that leaves Then unspecified therefore fails.
                submr = node.Then.HasValue && this.ThenPropMatcher.Specified ? this.ThenPropMatcher.Matcher.MatchAtom(node.Then.Value)
                        : !node.Then.HasValue && !this.ThenPropMatcher.Specified ? new MatchResult(true)
                        : MatchResult.Fail;
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Statements is a sequence, and the sequence matcher is asked to match it starting
                // at index 0, so the pattern must account for the whole list from its first
                // element.
                submr = this.StatementsPropMatcher.Match(0, node.Statements);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Reached only when all four property checks succeeded; mr then holds their
                // combined results.
                return mr;
            }


            /// <summary>
            /// A lazy iterator that yields one result for each distinct way the node matches.
            /// currBs is the result built so far by the caller, and each property level extends it
            /// and passes it inward. Nothing runs until the sequence is enumerated.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                // A null or non-SqlElseIf compound ends the iterator without yielding, which the
                // caller sees as zero matches rather than a failure object.
                if (!(compound is SqlElseIf node))
                {
                    yield break;
                }
                // Each property adds one nested loop, and the inner level receives the result just
                // produced by the outer one. The number of yields is the sum, over all branches,
                // of the products of alternatives: 2 ElseIfStart results times 3 condition
                // results, with one Then and one Statements result each, give 6 yields. The
                // outermost property varies slowest.
                foreach (IMatchResult submr in this.ElseIfStartPropMatcher.MultiMatchCompound(node.ElseIfStart, currmr, ctxt))
                {
                    // currmr is reassigned on every outer iteration, so each new outer alternative
                    // restarts the inner levels from its own result and not from the last inner
                    // one.
                    currmr = submr;
                    foreach (IMatchResult submr1 in this.ConditionalExpressionPropMatcher.MultiMatchCompound(node.ConditionalExpression, currmr, ctxt))
                    {
                        currmr = submr1;
                        // Same presence rule as in Match, expressed as sequences. When both are
                        // absent, a one-element sequence carries currmr through unchanged. On a
                        // mismatch the empty array makes the loop below run zero times, pruning
                        // only this branch.
                        IEnumerable<IMatchResult> submrs2 = node.Then.HasValue && this.ThenPropMatcher.Specified ? this.ThenPropMatcher.Matcher.MultiMatchAtom(node.Then.Value, currmr, ctxt)
                        : !node.Then.HasValue && !this.ThenPropMatcher.Specified ? MatchResult.SingleElementSequence(currmr)
                        : new IMatchResult [0];
                        foreach (IMatchResult submr2 in submrs2)
                        {
                            currmr = submr2;
                            // The statement list is matched from index 0 with the shared context,
                            // and each way it can match is a separate alternative.
                            foreach (IMatchResult submr3 in this.StatementsPropMatcher.MultiMatch(0, node.Statements, currmr, ctxt))
                            {
                                currmr = submr3;
                                // Each yielded value is a complete match covering all four
                                // properties, built on the chain of results from the outer loops.
                                yield return currmr;
                            }
                        }
                    }
                }
            }



            /// <summary>
            /// Writes the pattern as "(SqlElseIf _: (" followed by one "(@`_.Prop` :" clause per
            /// property with the sub-matcher's own text. Clauses are joined by "&amp;" and
            /// everything closes with "))". The property order is the one Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlElseIf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ElseIfStart` :");
                ElseIfStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates property clauses, so the text shows all properties as one
                // conjunction, just as Match requires every property to succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConditionalExpression` :");
                ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Then` :");
                ThenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                // These two parentheses close the ": (" group and the outer "(" that opened the
                // pattern.
                builder.Append(")");
                builder.Append(")");
            }

        }


        /// <summary>
        /// A matcher for nodes of type SqlElseIfStartDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlElseIfStartDefinitionMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// Has no sub-matchers, so only the node's type is checked.
            /// </summary>
            public SqlElseIfStartDefinitionMatcher()
            {
            }
            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Any SqlElseIfStartDefinition (or derived instance) matches; null or another type
                // fails.
                if (!(compound is SqlElseIfStartDefinition node))
                {
                    return MatchResult.Fail;
                }
                // A fresh success with nothing to combine, since there are no properties to match.
                IMatchResult mr = new MatchResult(true);
                return mr;
            }


            /// <summary>
            /// Yields currBs unchanged exactly once for a matching type and nothing otherwise, so
            /// it adds no alternatives and no bindings of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlElseIfStartDefinition node))
                {
                    yield break;
                }
                yield return currmr;
            }



            /// <summary>
            /// Leaf pattern text with no property group: the full output is
            /// "(SqlElseIfStartDefinition _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlElseIfStartDefinition _");
                builder.Append(")");
            }
        }


        /// <summary>
        /// A matcher for nodes of type SqlElsIfStartDefinition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlElsIfStartDefinitionMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// Has no sub-matchers, so only the node's type is checked.
            /// </summary>
            public SqlElsIfStartDefinitionMatcher()
            {
            }
            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Tests for SqlElsIfStartDefinition with "is", so only instances of that type or
                // derived types succeed; the type test in the matcher above accepts its own type
                // the same way.
                if (!(compound is SqlElsIfStartDefinition node))
                {
                    return MatchResult.Fail;
                }
                IMatchResult mr = new MatchResult(true);
                return mr;
            }


            /// <summary>
            /// On a type match, passes currBs through once, giving exactly one alternative. A null
            /// or other node yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlElsIfStartDefinition node))
                {
                    yield break;
                }
                yield return currmr;
            }



            /// <summary>
            /// Writes the leaf form "(SqlElsIfStartDefinition _)" with no property clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlElsIfStartDefinition _");
                builder.Append(")");
            }
        }


        /// <summary>
        /// A matcher for nodes of type SqlIfStatement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        public class SqlIfStatementMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// One matcher per IF statement property: a plain matcher for the condition, sequence
            /// matchers for the statement list and the else-if branches, and an option matcher for
            /// the optional Else part.
            /// </summary>
            IMatcher ConditionalExpressionPropMatcher;
            ISeqMatcher<ISqlStatement> StatementsPropMatcher;
            ISeqMatcher<SqlElseIf> ElseIfPropMatcher;
            OptionMatcher ElsePropMatcher;

            /// <summary>
            /// Stores the given matchers, which all three operations then read in the same property
            /// order.
            /// </summary>
            public SqlIfStatementMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, ISeqMatcher<SqlElseIf> ElseIfPropMatcher, OptionMatcher ElsePropMatcher)
            {
                this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
                this.StatementsPropMatcher = StatementsPropMatcher;
                this.ElseIfPropMatcher = ElseIfPropMatcher;
                this.ElsePropMatcher = ElsePropMatcher;
            }

            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Null or a non-SqlIfStatement node fails immediately, before any sub-matcher is
                // consulted.
                if (!(compound is SqlIfStatement node))
                {
                    return MatchResult.Fail;
                }
                IMatchResult mr = new MatchResult(true);
                IMatchResult submr;
                // Order is ConditionalExpression, Statements, ElseIf, Else. A failing condition
                // returns before the statement and branch sequences are examined.
                submr = this.ConditionalExpressionPropMatcher.MatchCompound(node.ConditionalExpression);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                submr = this.StatementsPropMatcher.Match(0, node.Statements);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // The else-if branches form a sequence matched from index 0. Each element is a
                // SqlElseIf, which a SqlElseIfMatcher inside the sequence matcher can check.
                submr = this.ElseIfPropMatcher.Match(0, node.ElseIf);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Else holds a compound, so it uses MatchCompound (unlike the atom-valued Then
                // above). The same rule applies: both present, delegate; both absent, success;
                // otherwise fail.
                submr = node.Else.HasValue && this.ElsePropMatcher.Specified ? this.ElsePropMatcher.Matcher.MatchCompound(node.Else.Value)
                        : !node.Else.HasValue && !this.ElsePropMatcher.Specified ? new MatchResult(true)
                        : MatchResult.Fail;
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Success only after all four properties passed, carrying their combined results.
                return mr;
            }


            /// <summary>
            /// Enumerates all full matches lazily, four loops deep, each level starting from the
            /// result of the level outside it and beginning from the caller's currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlIfStatement node))
                {
                    yield break;
                }
                foreach (IMatchResult submr in this.ConditionalExpressionPropMatcher.MultiMatchCompound(node.ConditionalExpression, currmr, ctxt))
                {
                    currmr = submr;
                    foreach (IMatchResult submr1 in this.StatementsPropMatcher.MultiMatch(0, node.Statements, currmr, ctxt))
                    {
                        currmr = submr1;
                        // The else-if sequence is matched from index 0 for each pair of condition
                        // and statement results, so its alternatives multiply those found earlier.
                        foreach (IMatchResult submr2 in this.ElseIfPropMatcher.MultiMatch(0, node.ElseIf, currmr, ctxt))
                        {
                            currmr = submr2;
                            // A mismatch on the optional Else gives an empty array and prunes only
                            // this branch. Two absent values pass currmr through once.
                            IEnumerable<IMatchResult> submrs3 = node.Else.HasValue && this.ElsePropMatcher.Specified ? this.ElsePropMatcher.Matcher.MultiMatchCompound(node.Else.Value, currmr, ctxt)
                        : !node.Else.HasValue && !this.ElsePropMatcher.Specified ? MatchResult.SingleElementSequence(currmr)
                        : new IMatchResult [0];
                            foreach (IMatchResult submr3 in submrs3)
                            {
                                currmr = submr3;
                                // Each yield has passed all four property levels. If every level
                                // gives exactly one result, the iterator yields once.
                                yield return currmr;
                            }
                        }
                    }
                }
            }



            /// <summary>
            /// Same layout as the other compound matchers: "(SqlIfStatement _: (" followed by four
            /// "&amp;"-joined clauses for ConditionalExpression, Statements, ElseIf and Else, then
            /// "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIfStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConditionalExpression` :");
                ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Statements` :");
                StatementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElseIf` :");
                ElseIfPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The Else clause is written from the option matcher itself, so its text shows
                // both the specified and the unspecified case.
                builder.Append("@`_.Else` :");
                ElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }

        }


        /// <summary>
        /// A matcher for nodes of type SqlInsertColumnList.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlInsertColumnListMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matches the node's ColumnList, a sequence of SqlExpr, as a whole.
            /// </summary>
            ISeqMatcher<SqlExpr> ColumnListPropMatcher;

            /// <summary>
            /// Stores the single sequence matcher that all three operations use.
            /// </summary>
            public SqlInsertColumnListMatcher(ISeqMatcher<SqlExpr> ColumnListPropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
            }

            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Null or a different node type fails immediately.
                if (!(compound is SqlInsertColumnList node))
                {
                    return MatchResult.Fail;
                }
                IMatchResult mr = new MatchResult(true);
                IMatchResult submr;
                // The column list is matched from index 0; this is the only property, so the
                // result is this sub-result combined onto a plain success.
                submr = this.ColumnListPropMatcher.Match(0, node.ColumnList);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                return mr;
            }


            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlInsertColumnList node))
                {
                    yield break;
                }
                // Each way the sequence matcher can match the column list becomes one yielded
                // result. Zero alternatives mean zero yields.
                foreach (IMatchResult submr in this.ColumnListPropMatcher.MultiMatch(0, node.ColumnList, currmr, ctxt))
                {
                    currmr = submr;
                    yield return currmr;
                }
            }



            /// <summary>
            /// With one sub-matcher built from SqlExprMatcher-style leaves, the text is
            /// "(SqlInsertColumnList _: ((@`_.ColumnList` :" followed by the sequence text and
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertColumnList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnList` :");
                ColumnListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }

        }


        /// <summary>
        /// A matcher for nodes of type SqlInsertIntoBody.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlInsertIntoBodyMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Into and InsertBody are optional and go through option matchers; InsertionTarget is
            /// required and uses a plain matcher.
            /// </summary>
            OptionMatcher IntoPropMatcher;
            IMatcher InsertionTargetPropMatcher;
            OptionMatcher InsertBodyPropMatcher;

            /// <summary>
            /// Stores the three property matchers, consulted in the order Into, InsertionTarget,
            /// InsertBody.
            /// </summary>
            public SqlInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher InsertBodyPropMatcher)
            {
                this.IntoPropMatcher = IntoPropMatcher;
                this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
                this.InsertBodyPropMatcher = InsertBodyPropMatcher;
            }

            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Null or a different node type fails immediately.
                if (!(compound is SqlInsertIntoBody node))
                {
                    return MatchResult.Fail;
                }
                IMatchResult mr = new MatchResult(true);
                IMatchResult submr;
                // Into holds an atom, so it uses MatchAtom. It must be present in both node and
                // pattern or absent in both; a node with Into against a pattern without it fails
                // here, before the target is examined.
                submr = node.Into.HasValue && this.IntoPropMatcher.Specified ? this.IntoPropMatcher.Matcher.MatchAtom(node.Into.Value)
                        : !node.Into.HasValue && !this.IntoPropMatcher.Specified ? new MatchResult(true)
                        : MatchResult.Fail;
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // InsertionTarget is always matched as a compound.
                submr = this.InsertionTargetPropMatcher.MatchCompound(node.InsertionTarget);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // InsertBody holds a compound and follows the same presence rule. For example, a
                // node without a body fails against a pattern that specifies one.
                submr = node.InsertBody.HasValue && this.InsertBodyPropMatcher.Specified ? this.InsertBodyPropMatcher.Matcher.MatchCompound(node.InsertBody.Value)
                        : !node.InsertBody.HasValue && !this.InsertBodyPropMatcher.Specified ? new MatchResult(true)
                        : MatchResult.Fail;
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Reached only when all three properties passed.
                return mr;
            }


            /// <summary>
            /// Three nested levels, Into, InsertionTarget, InsertBody, each starting from the
            /// result of the level before it and seeded with the caller's currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlInsertIntoBody node))
                {
                    yield break;
                }
                // This optional property is the outermost level, so a presence mismatch on Into
                // leaves the whole iterator with nothing to yield.
                IEnumerable<IMatchResult> submrs0 = node.Into.HasValue && this.IntoPropMatcher.Specified ? this.IntoPropMatcher.Matcher.MultiMatchAtom(node.Into.Value, currmr, ctxt)
                        : !node.Into.HasValue && !this.IntoPropMatcher.Specified ? MatchResult.SingleElementSequence(currmr)
                        : new IMatchResult [0];
                foreach (IMatchResult submr0 in submrs0)
                {
                    currmr = submr0;
                    // For each Into alternative, every target alternative is tried in turn, giving
                    // the product of the two counts before InsertBody is checked.
                    foreach (IMatchResult submr1 in this.InsertionTargetPropMatcher.MultiMatchCompound(node.InsertionTarget, currmr, ctxt))
                    {
                        currmr = submr1;
                        // An empty array when node and pattern disagree on InsertBody. A single
                        // pass-through of currmr when both lack it.
                        IEnumerable<IMatchResult> submrs2 = node.InsertBody.HasValue && this.InsertBodyPropMatcher.Specified ? this.InsertBodyPropMatcher.Matcher.MultiMatchCompound(node.InsertBody.Value, currmr, ctxt)
                        : !node.InsertBody.HasValue && !this.InsertBodyPropMatcher.Specified ? MatchResult.SingleElementSequence(currmr)
                        : new IMatchResult [0];
                        foreach (IMatchResult submr2 in submrs2)
                        {
                            currmr = submr2;
                            // Each yield is a match that has passed all three properties.
                            yield return currmr;
                        }
                    }
                }
            }



            /// <summary>
            /// Writes three "&amp;"-joined clauses for Into, InsertionTarget and InsertBody inside
            /// "(SqlInsertIntoBody _: (" … "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertIntoBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Into` :");
                IntoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertionTarget` :");
                InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InsertBody` :");
                InsertBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }

        }


        /// <summary>
        /// A matcher for nodes of type SqlInsertionTargetName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlInsertionTargetNameMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Sub-matcher for the node's single InsertionTarget property.
            /// </summary>
            IMatcher InsertionTargetPropMatcher;

            /// <summary>
            /// Stores the target matcher used by all three operations.
            /// </summary>
            public SqlInsertionTargetNameMatcher(IMatcher InsertionTargetPropMatcher)
            {
                this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
            }

            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Null or a different node type fails before the target matcher runs.
                if (!(compound is SqlInsertionTargetName node))
                {
                    return MatchResult.Fail;
                }
                IMatchResult mr = new MatchResult(true);
                IMatchResult submr;
                // The node matches exactly when its InsertionTarget matches, and a failing
                // sub-result is returned as it is.
                submr = this.InsertionTargetPropMatcher.MatchCompound(node.InsertionTarget);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                return mr;
            }


            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlInsertionTargetName node))
                {
                    yield break;
                }
                // Yields one result per target alternative, each extending currBs; this matcher
                // adds no alternatives of its own.
                foreach (IMatchResult submr in this.InsertionTargetPropMatcher.MultiMatchCompound(node.InsertionTarget, currmr, ctxt))
                {
                    currmr = submr;
                    yield return currmr;
                }
            }



            /// <summary>
            /// With a leaf sub-matcher such as SqlInsertStartKeywordMatcher the text is
            /// "(SqlInsertionTargetName _: ((@`_.InsertionTarget` :(SqlInsertStartKeyword _))))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertionTargetName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.InsertionTarget` :");
                InsertionTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }

        }


        /// <summary>
        /// A matcher for nodes of type SqlInsertStartKeyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlInsertStartKeywordMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// Has no sub-matchers, so only the node's type is checked.
            /// </summary>
            public SqlInsertStartKeywordMatcher()
            {
            }
            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Null or any other type fails; every SqlInsertStartKeyword instance succeeds.
                if (!(compound is SqlInsertStartKeyword node))
                {
                    return MatchResult.Fail;
                }
                // A fresh success, since there are no properties to combine.
                IMatchResult mr = new MatchResult(true);
                return mr;
            }


            /// <summary>
            /// Yields currBs once on a type match and nothing otherwise, so it never multiplies
            /// alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlInsertStartKeyword node))
                {
                    yield break;
                }
                yield return currmr;
            }



            /// <summary>
            /// Writes the leaf form "(SqlInsertStartKeyword _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertStartKeyword _");
                builder.Append(")");
            }
        }


        /// <summary>
        /// A matcher for nodes of type SqlInsertStatement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public class SqlInsertStatementMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matchers for the two required compound properties, the INSERT start and the body,
            /// matched in that order.
            /// </summary>
            IMatcher InsertStartPropMatcher;
            IMatcher BodyPropMatcher;

            /// <summary>
            /// Stores the two property matchers.
            /// </summary>
            public SqlInsertStatementMatcher(IMatcher InsertStartPropMatcher, IMatcher BodyPropMatcher)
            {
                this.InsertStartPropMatcher = InsertStartPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Matches the element with the pattern.
            /// </summary>
            /// <param name="compound">IMultinode to match with the pattern.</param>
            /// <returns>The result of the match.</returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Null or a different node type fails immediately.
                if (!(compound is SqlInsertStatement node))
                {
                    return MatchResult.Fail;
                }
                IMatchResult mr = new MatchResult(true);
                IMatchResult submr;
                // InsertStart is checked first; if it fails, its result is returned at once and
                // Body is never matched.
                submr = this.InsertStartPropMatcher.MatchCompound(node.InsertStart);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                // Body is checked only after InsertStart succeeded, and its result is combined
                // onto that success.
                submr = this.BodyPropMatcher.MatchCompound(node.Body);
                if (!submr.Success)
                {
                    return submr;
                }
                mr = mr.Combine(submr);
                return mr;
            }


            /// <summary>
            /// Two nested levels: every body alternative is tried for each start alternative, so 1
            /// start result and 2 body results give 2 yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currmr = currBs;
                if (!(compound is SqlInsertStatement node))
                {
                    yield break;
                }
                foreach (IMatchResult submr in this.InsertStartPropMatcher.MultiMatchCompound(node.InsertStart, currmr, ctxt))
                {
                    currmr = submr;
                    // The body matcher receives the result from the start level, so the body match
                    // builds on whatever the start match produced.
                    foreach (IMatchResult submr1 in this.BodyPropMatcher.MultiMatchCompound(node.Body, currmr, ctxt))
                    {
                        currmr = submr1;
                        // Each yield covers both properties.
                        yield return currmr;
                    }
                }
            }



            /// <summary>
            /// With SqlInsertStartKeywordMatcher for the start, the text begins
            /// "(SqlInsertStatement _: ((@`_.InsertStart` :(SqlInsertStartKeyword
            /// _))&amp;(@`_.Body` :" and ends with the body text and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInsertStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.InsertStart` :");
                InsertStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");


                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// A matcher for nodes of type SqlInsertValuesConstructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "This type is a substitute of a type, and for that usage is covenient to have that syntax, also do not generate conflict with any consumer library.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:Elements should be ordered by access", Justification = "This file represents class Matchers that allows to compare the nodes of an AST with the desired pattern based on based on the information containned in the original AST.")]
        public partial class SqlInsertValuesConstructorMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Five of the six property matchers are option matchers, so those properties follow
            /// the both-present-or-both-absent rule. The table value constructor is the one
            /// required property.
            /// </summary>
            OptionMatcher ColumnListPropMatcher;
            OptionMatcher OverrideClausePropMatcher;
            OptionMatcher LparPropMatcher;
            /// <summary>
            /// The table value constructor is a sequence of SqlExpr and uses a sequence matcher,
            /// like ColumnList in SqlInsertColumnListMatcher.
            /// </summary>
            ISeqMatcher<SqlExpr> TableValueConstructorPropMatcher;
            OptionMatcher RparPropMatcher;
            OptionMatcher UsingClausePropMatcher;

            /// <summary>
            /// Stores the matchers in the order ColumnList, OverrideClause, Lpar,
            /// TableValueConstructor, Rpar, UsingClause.
            /// </summary>
            public SqlInsertValuesConstructorMatcher(OptionMatcher ColumnListPropMatcher, OptionMatcher OverrideClausePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlExpr> TableValueConstructorPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher UsingClausePropMatcher)
            {
                this.ColumnListPropMatcher = ColumnListPropMatcher;
                this.OverrideClausePropMatcher = OverrideClausePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.TableValueConstructorPropMatcher = TableValueConstructorPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }
        }
    }
