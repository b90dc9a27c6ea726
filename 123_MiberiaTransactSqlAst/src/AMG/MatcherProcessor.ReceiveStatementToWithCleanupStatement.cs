/*
 * Matches T-SQL syntax-tree nodes of several WAITFOR and RECEIVE node types against patterns built
 * from one sub-matcher per node property. Each type matcher first checks the node's runtime type,
 * then walks the node's properties in a fixed order. Match returns one combined result and stops
 * at the first failing property. MultiMatchCompound nests one loop per property, passes the
 * binding built so far into the next property's matcher, and yields every complete combination.
 * Optional properties go through an OptionMatcher, which succeeds only when the node's value
 * presence and the matcher's Specified flag agree, and GenerateMatchinePattern writes the same
 * properties in the same order as text.
 */
using System.Linq;
using System.Text;
using System.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlReceiveStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every binding produced by matching the node's ReceiveStatement property,
            /// starting from the caller's binding currBs; a node of any other type yields an empty
            /// sequence rather than a failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;

                if (compound is TSqlReceiveStatement)
                {
                    TSqlReceiveStatement cpound = (TSqlReceiveStatement)compound;
                    // Each candidate from the property matcher is already a complete result,
                    // because this node has only the one property to check.
                    foreach (var matchResult in ReceiveStatementPropMatcher.MultiMatchCompound(cpound.ReceiveStatement, result, ctxt))
                    {
                        // The assignment keeps result on the latest binding, but it does not
                        // affect later iterations, because the inner call was started once with
                        // the original currBs.
                        yield return result = matchResult;
                    }
                }
            }

            /// <summary>
            /// Writes the node's pattern text; with a sub-pattern P for ReceiveStatement the output
            /// is (TSqlReceiveStatement _: ((@`_.ReceiveStatement` :P))), where _ names the node
            /// and the @ path selects its property, so the three opening and three closing
            /// parentheses must stay balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlReceiveStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ReceiveStatement` :");
                ReceiveStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlWaitFor node through four properties in a fixed order: Item is required,
        /// while Comma, Timeout and Expression are optional and each goes through an OptionMatcher.
        /// </summary>
        public class TSqlWaitForMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher applied to Item as a compound; its failure ends the whole
            /// match.
            /// </summary>
            private IMatcher ItemPropMatcher;

            /// <summary>
            /// Optional matchers: Specified says whether the pattern expects the property at all,
            /// and Matcher is consulted only when the node also has a value for it.
            /// </summary>
            private OptionMatcher CommaPropMatcher;

            private OptionMatcher TimeoutPropMatcher;

            private OptionMatcher ExpressionPropMatcher;

            /// <summary>
            /// Stores the sub-matchers as given; no argument is checked, so a null matcher only
            /// fails once Match, MultiMatchCompound or GenerateMatchinePattern dereferences it.
            /// </summary>
            public TSqlWaitForMatcher(IMatcher ItemPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher TimeoutPropMatcher, OptionMatcher ExpressionPropMatcher)
                : base()
            {
                this.ItemPropMatcher = ItemPropMatcher;

                this.CommaPropMatcher = CommaPropMatcher;

                this.TimeoutPropMatcher = TimeoutPropMatcher;

                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Returns one combined result: it starts from a successful MatchResult, folds each
            /// property's result in with Combine, and returns the first failing sub-result itself
            /// so the caller sees that property's failure; a node of another type gets
            /// MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlWaitFor)
                {
                    TSqlWaitFor cpound = (TSqlWaitFor)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult sub;

                    // Seed for the fold; combining this success with each later sub-result
                    // accumulates the outcome of all four properties.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    sub = ItemPropMatcher.MatchCompound(cpound.Item);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    // Three cases for an optional property: the node has a Comma and the pattern
                    // specifies one, so the inner matcher decides; neither has one, so it passes
                    // with a plain success; presence differs (for example the node has a Comma but
                    // the pattern did not ask for one), so it fails.
                    if (cpound.Comma.HasValue && CommaPropMatcher.Specified)
                        sub = CommaPropMatcher.Matcher.MatchAtom(cpound.Comma.Value);
                    else if (!cpound.Comma.HasValue && (!(CommaPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    // Same presence rule for Timeout, which is matched as an atom.
                    if (cpound.Timeout.HasValue && TimeoutPropMatcher.Specified)
                        sub = TimeoutPropMatcher.Matcher.MatchAtom(cpound.Timeout.Value);
                    else if (!cpound.Timeout.HasValue && (!(TimeoutPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    // Expression is optional too but is a compound, so it uses MatchCompound on
                    // the held value instead of MatchAtom.
                    if (cpound.Expression.HasValue && ExpressionPropMatcher.Specified)
                        sub = ExpressionPropMatcher.Matcher.MatchCompound(cpound.Expression.Value);
                    else if (!cpound.Expression.HasValue && (!(ExpressionPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                }
                else
                {
                    // Wrong node type: no property is examined.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates every way the four properties can bind together, one nested loop per
            /// property in the same order as Match; each level feeds its current binding into the
            /// next property's matcher, and only bindings that passed all four are yielded. Results
            /// are produced lazily, so the caller's iteration drives the matching.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;

                if (compound is TSqlWaitFor)
                {
                    TSqlWaitFor cpound = (TSqlWaitFor)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> sub;
                    // Each candidate binding for Item starts a separate branch of the search.
                    foreach (var matchResult in ItemPropMatcher.MultiMatchCompound(cpound.Item, result, ctxt))
                    {
                        result = matchResult;

                        // When the node's Comma presence disagrees with the pattern, leaving this
                        // loop ends the method, since nothing follows it; the check depends only
                        // on the node and the matcher, so every other Item candidate would reach
                        // the same branch.
                        if (cpound.Comma.HasValue && CommaPropMatcher.Specified)
                            sub = CommaPropMatcher.Matcher.MultiMatchAtom(cpound.Comma.Value, result, ctxt);
                        else if (!cpound.Comma.HasValue && (!(CommaPropMatcher.Specified)))
                            sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        else
                            break;

                        // foreach evaluated sub once, so reassigning sub inside this loop does not
                        // disturb its enumeration; the new value only feeds the next inner level.
                        foreach (var matchResult1 in sub)
                        {
                            result = matchResult1;

                            // yield break ends the entire enumeration on a Timeout presence
                            // mismatch; as with Comma the outcome is the same for every binding,
                            // so it is reached on the first pass, before anything has been
                            // yielded.
                            if (cpound.Timeout.HasValue && TimeoutPropMatcher.Specified)
                                sub = TimeoutPropMatcher.Matcher.MultiMatchAtom(cpound.Timeout.Value, result, ctxt);
                            else if (!cpound.Timeout.HasValue && (!(TimeoutPropMatcher.Specified)))
                                sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                            else
                                yield break;

                            foreach (var matchResult2 in sub)
                            {
                                result = matchResult2;

                                // Expression is the innermost level, so its candidates are final
                                // results.
                                if (cpound.Expression.HasValue && ExpressionPropMatcher.Specified)
                                    sub = ExpressionPropMatcher.Matcher.MultiMatchCompound(cpound.Expression.Value, result, ctxt);
                                else if (!cpound.Expression.HasValue && (!(ExpressionPropMatcher.Specified)))
                                    sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                else
                                    yield break;

                                foreach (var matchResult3 in sub)
                                {
                                    // Each full binding is yielded and also stored in result,
                                    // which the enclosing levels overwrite on their next iteration
                                    // anyway.
                                    yield return result = matchResult3;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the four property clauses joined by &amp; in matching order; with
            /// sub-patterns A, B, C and D the text is (TSqlWaitFor _: ((@`_.Item`
            /// :A)&amp;(@`_.Comma` :B)&amp;(@`_.Timeout` :C)&amp;(@`_.Expression` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWaitFor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                // The clause and its @ path are written whether or not the option is Specified;
                // what appears after the colon is left to the OptionMatcher.
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Timeout` :");
                TimeoutPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlWaitForStatementGetConversationGroup node: optional Lpar and Rpar tokens
        /// around the required GroupId and FromClause compounds.
        /// </summary>
        public class TSqlWaitForStatementGetConversationGroupMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lpar and Rpar are atoms under the same presence rule as the other optional matchers,
            /// so a pattern either requires the surrounding parentheses or, when not Specified,
            /// rejects nodes that have them.
            /// </summary>
            private OptionMatcher LparPropMatcher;

            private IMatcher GroupIdPropMatcher;

            private IMatcher FromClausePropMatcher;

            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Keeps each matcher for the property of the same name; no argument is validated.
            /// </summary>
            public TSqlWaitForStatementGetConversationGroupMatcher(OptionMatcher LparPropMatcher, IMatcher GroupIdPropMatcher, IMatcher FromClausePropMatcher, OptionMatcher RparPropMatcher)
                : base()
            {
                this.LparPropMatcher = LparPropMatcher;

                this.GroupIdPropMatcher = GroupIdPropMatcher;

                this.FromClausePropMatcher = FromClausePropMatcher;

                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Checks Lpar, GroupId, FromClause and Rpar in that order and returns at the first
            /// failure, so later properties are not touched once an earlier one fails; on success
            /// the returned result is the Combine of all four.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlWaitForStatementGetConversationGroup)
                {
                    TSqlWaitForStatementGetConversationGroup cpound = (TSqlWaitForStatementGetConversationGroup)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult sub;

                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);


                    // Example: a node with both parentheses, matched against a pattern whose
                    // LparPropMatcher is not Specified, fails here before GroupId is looked at.
                    if (cpound.Lpar.HasValue && LparPropMatcher.Specified)
                        sub = LparPropMatcher.Matcher.MatchAtom(cpound.Lpar.Value);
                    else if (!cpound.Lpar.HasValue && (!(LparPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                    // GroupId and FromClause are required, so their matchers run without a
                    // presence check.
                    sub = GroupIdPropMatcher.MatchCompound(cpound.GroupId);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                    sub = FromClausePropMatcher.MatchCompound(cpound.FromClause);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    if (cpound.Rpar.HasValue && RparPropMatcher.Specified)
                        sub = RparPropMatcher.Matcher.MatchAtom(cpound.Rpar.Value);
                    else if (!cpound.Rpar.HasValue && (!(RparPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// The first property is optional here, so its presence check comes before any loop and
            /// a mismatch yields nothing at all; otherwise the loops nest Lpar, GroupId, FromClause
            /// and Rpar, and each yielded result has passed all four.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;

                if (compound is TSqlWaitForStatementGetConversationGroup)
                {
                    TSqlWaitForStatementGetConversationGroup cpound = (TSqlWaitForStatementGetConversationGroup)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> sub;

                    if (cpound.Lpar.HasValue && LparPropMatcher.Specified)
                        sub = LparPropMatcher.Matcher.MultiMatchAtom(cpound.Lpar.Value, result, ctxt);
                    else if (!cpound.Lpar.HasValue && (!(LparPropMatcher.Specified)))
                        sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    foreach (var matchResult in sub)
                    {
                        result = matchResult;


                        // Each sub-matcher receives the binding produced by the previous property
                        // as its starting state, so GroupId starts from each Lpar result and
                        // FromClause from each GroupId result.
                        foreach (var matchResult1 in GroupIdPropMatcher.MultiMatchCompound(cpound.GroupId, result, ctxt))
                        {
                            result = matchResult1;


                            foreach (var matchResult2 in FromClausePropMatcher.MultiMatchCompound(cpound.FromClause, result, ctxt))
                            {
                                result = matchResult2;


                                // The Rpar presence check sits inside the FromClause loop, so it
                                // runs once per FromClause candidate although its outcome never
                                // changes; a mismatch therefore ends the enumeration at the first
                                // such candidate.
                                if (cpound.Rpar.HasValue && RparPropMatcher.Specified)
                                    sub = RparPropMatcher.Matcher.MultiMatchAtom(cpound.Rpar.Value, result, ctxt);
                                else if (!cpound.Rpar.HasValue && (!(RparPropMatcher.Specified)))
                                    sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                else
                                    yield break;

                                foreach (var matchResult3 in sub)
                                {
                                    yield return result = matchResult3;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns L, G, F and R the text is
            /// (TSqlWaitForStatementGetConversationGroup _: ((@`_.Lpar` :L)&amp;(@`_.GroupId`
            /// :G)&amp;(@`_.FromClause` :F)&amp;(@`_.Rpar` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWaitForStatementGetConversationGroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.GroupId` :");
                GroupIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromClause` :");
                FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlWaitForStatementReceive node over seven properties in a fixed order:
        /// optional Lpar, TopClause, IntoClause, WhereClause and Rpar, a required FromClause, and a
        /// Columns list handled by a sequence matcher.
        /// </summary>
        public class TSqlWaitForStatementReceiveMatcher : BaseTypeMatcher
        {
            private OptionMatcher LparPropMatcher;

            private OptionMatcher TopClausePropMatcher;

            /// <summary>
            /// Columns is a list of SqlExpr, so it takes a sequence matcher called with a start
            /// index and the whole list instead of a single-node matcher.
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher;

            private IMatcher FromClausePropMatcher;

            private OptionMatcher IntoClausePropMatcher;

            private OptionMatcher WhereClausePropMatcher;

            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Keeps the seven matchers exactly as passed; the order of parameters follows the
            /// order in which the properties are matched.
            /// </summary>
            public TSqlWaitForStatementReceiveMatcher(OptionMatcher LparPropMatcher, OptionMatcher TopClausePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher, IMatcher FromClausePropMatcher, OptionMatcher IntoClausePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher RparPropMatcher)
                : base()
            {
                this.LparPropMatcher = LparPropMatcher;

                this.TopClausePropMatcher = TopClausePropMatcher;

                this.ColumnsPropMatcher = ColumnsPropMatcher;

                this.FromClausePropMatcher = FromClausePropMatcher;

                this.IntoClausePropMatcher = IntoClausePropMatcher;

                this.WhereClausePropMatcher = WhereClausePropMatcher;

                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Folds the seven property results with Combine in the order Lpar, TopClause, Columns,
            /// FromClause, IntoClause, WhereClause, Rpar, returning the first failing sub-result
            /// unchanged; a node of another type gets MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlWaitForStatementReceive)
                {
                    TSqlWaitForStatementReceive cpound = (TSqlWaitForStatementReceive)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult sub;

                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);


                    if (cpound.Lpar.HasValue && LparPropMatcher.Specified)
                        sub = LparPropMatcher.Matcher.MatchAtom(cpound.Lpar.Value);
                    else if (!cpound.Lpar.HasValue && (!(LparPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    // TopClause, IntoClause and WhereClause are optional compounds, matched with
                    // MatchCompound on the held value only when the node has one and the pattern
                    // specifies one.
                    if (cpound.TopClause.HasValue && TopClausePropMatcher.Specified)
                        sub = TopClausePropMatcher.Matcher.MatchCompound(cpound.TopClause.Value);
                    else if (!cpound.TopClause.HasValue && (!(TopClausePropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                    // Matching starts at index 0 so the sequence matcher considers the list from
                    // its first element; an empty Columns list is passed on as is, and the
                    // sequence matcher alone decides whether it matches.
                    sub = ColumnsPropMatcher.Match(0, cpound.Columns);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                    // FromClause is required and matched directly, with no presence check.
                    sub = FromClausePropMatcher.MatchCompound(cpound.FromClause);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    if (cpound.IntoClause.HasValue && IntoClausePropMatcher.Specified)
                        sub = IntoClausePropMatcher.Matcher.MatchCompound(cpound.IntoClause.Value);
                    else if (!cpound.IntoClause.HasValue && (!(IntoClausePropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    // A pattern without WhereClause rejects any node that has one, and a pattern
                    // with it rejects nodes that lack it.
                    if (cpound.WhereClause.HasValue && WhereClausePropMatcher.Specified)
                        sub = WhereClausePropMatcher.Matcher.MatchCompound(cpound.WhereClause.Value);
                    else if (!cpound.WhereClause.HasValue && (!(WhereClausePropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);


                    if (cpound.Rpar.HasValue && RparPropMatcher.Specified)
                        sub = RparPropMatcher.Matcher.MatchAtom(cpound.Rpar.Value);
                    else if (!cpound.Rpar.HasValue && (!(RparPropMatcher.Specified)))
                        sub = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    else
                        sub = Zenletia.Common.Tools.Matching.MatchResult.Fail;

                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Seven nested levels, one per property, in the same order as Match; each level
            /// restarts the levels inside it for every candidate it produces, so the number of
            /// results can grow as the product of the candidate counts at each level. Lpar is
            /// checked before any loop, so a mismatch there returns an empty sequence at once.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;

                if (compound is TSqlWaitForStatementReceive)
                {
                    TSqlWaitForStatementReceive cpound = (TSqlWaitForStatementReceive)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> sub;

                    if (cpound.Lpar.HasValue && LparPropMatcher.Specified)
                        sub = LparPropMatcher.Matcher.MultiMatchAtom(cpound.Lpar.Value, result, ctxt);
                    else if (!cpound.Lpar.HasValue && (!(LparPropMatcher.Specified)))
                        sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    foreach (var matchResult in sub)
                    {
                        result = matchResult;

                        // A TopClause mismatch uses break, which leaves the Lpar loop and, with
                        // nothing after it, ends the method the same way yield break would.
                        if (cpound.TopClause.HasValue && TopClausePropMatcher.Specified)
                            sub = TopClausePropMatcher.Matcher.MultiMatchCompound(cpound.TopClause.Value, result, ctxt);
                        else if (!cpound.TopClause.HasValue && (!(TopClausePropMatcher.Specified)))
                            sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                        else
                            break;

                        foreach (var matchResult1 in sub)
                        {
                            result = matchResult1;


                            // The sequence matcher's MultiMatch may offer several ways to match
                            // the Columns list from index 0; each one is carried on against the
                            // remaining properties.
                            foreach (var matchResult2 in ColumnsPropMatcher.MultiMatch(0, cpound.Columns, result, ctxt))
                            {
                                result = matchResult2;


                                foreach (var matchResult3 in FromClausePropMatcher.MultiMatchCompound(cpound.FromClause, result, ctxt))
                                {
                                    result = matchResult3;

                                    // From IntoClause on, a presence mismatch uses yield break,
                                    // ending every level at once.
                                    if (cpound.IntoClause.HasValue && IntoClausePropMatcher.Specified)
                                        sub = IntoClausePropMatcher.Matcher.MultiMatchCompound(cpound.IntoClause.Value, result, ctxt);
                                    else if (!cpound.IntoClause.HasValue && (!(IntoClausePropMatcher.Specified)))
                                        sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                    else
                                        yield break;

                                    foreach (var matchResult4 in sub)
                                    {
                                        result = matchResult4;

                                        if (cpound.WhereClause.HasValue && WhereClausePropMatcher.Specified)
                                            sub = WhereClausePropMatcher.Matcher.MultiMatchCompound(cpound.WhereClause.Value, result, ctxt);
                                        else if (!cpound.WhereClause.HasValue && (!(WhereClausePropMatcher.Specified)))
                                            sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                        else
                                            yield break;

                                        foreach (var matchResult5 in sub)
                                        {
                                            result = matchResult5;

                                            if (cpound.Rpar.HasValue && RparPropMatcher.Specified)
                                                sub = RparPropMatcher.Matcher.MultiMatchAtom(cpound.Rpar.Value, result, ctxt);
                                            else if (!cpound.Rpar.HasValue && (!(RparPropMatcher.Specified)))
                                                sub = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(result);
                                            else
                                                yield break;

                                            foreach (var matchResult6 in sub)
                                            {
                                                // Only bindings that passed all seven properties
                                                // reach this yield.
                                                yield return result = matchResult6;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes seven clauses joined by &amp; in matching order, including Columns, whose
            /// text comes from the sequence matcher; the output starts with
            /// (TSqlWaitForStatementReceive _: ((@`_.Lpar` : and ends with the Rpar clause followed
            /// by two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWaitForStatementReceive _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TopClause` :");
                TopClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromClause` :");
                FromClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntoClause` :");
                IntoClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WhereClause` :");
                WhereClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlWaitForTimeOrDelay node through two required properties: TimeOrDelay as an
        /// atom and Expression as a compound.
        /// </summary>
        public class TSqlWaitForTimeOrDelayMatcher : BaseTypeMatcher
        {
            private IMatcher TimeOrDelayPropMatcher;

            private IMatcher ExpressionPropMatcher;

            public TSqlWaitForTimeOrDelayMatcher(IMatcher TimeOrDelayPropMatcher, IMatcher ExpressionPropMatcher)
                : base()
            {
                this.TimeOrDelayPropMatcher = TimeOrDelayPropMatcher;

                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Both properties are required, so no presence checks are needed; a failed TimeOrDelay
            /// result is returned before Expression is matched.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TSqlWaitForTimeOrDelay)
                {
                    TSqlWaitForTimeOrDelay cpound = (TSqlWaitForTimeOrDelay)compound;
                    Zenletia.Common.Tools.Matching.IMatchResult sub;

                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);

                    sub = TimeOrDelayPropMatcher.MatchAtom(cpound.TimeOrDelay);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                    sub = ExpressionPropMatcher.MatchCompound(cpound.Expression);
                    if (!sub.Success)
                        return sub;

                    result = result.Combine(sub);

                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Two nested loops: every TimeOrDelay binding is extended by every Expression binding
            /// that starts from it, and each resulting pair is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result = currBs;

                if (compound is TSqlWaitForTimeOrDelay)
                {
                    TSqlWaitForTimeOrDelay cpound = (TSqlWaitForTimeOrDelay)compound;
                    foreach (var matchResult in TimeOrDelayPropMatcher.MultiMatchAtom(cpound.TimeOrDelay, result, ctxt))
                    {
                        result = matchResult;

                        foreach (var matchResult1 in ExpressionPropMatcher.MultiMatchCompound(cpound.Expression, result, ctxt))
                        {
                            yield return result = matchResult1;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns T and E the text is (TSqlWaitForTimeOrDelay _: ((@`_.TimeOrDelay`
            /// :T)&amp;(@`_.Expression` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlWaitForTimeOrDelay _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TimeOrDelay` :");
                TimeOrDelayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TSqlWithCleanupStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher kept for the node's Keyword property.
            /// </summary>
            private IMatcher KeywordPropMatcher;
        }
    }
}
