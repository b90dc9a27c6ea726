/*
 * Matchers for several Snowflake SQL AST node kinds, each nested class checking one node type and
 * then its properties through sub-matchers passed to its constructor. Match checks the type, runs
 * the property matchers in declaration order, combines their results, and stops at the first
 * property that fails. MultiMatchCompound is a lazy iterator: it threads the incoming result
 * through each property matcher in turn and yields every complete combination.
 * GenerateMatchinePattern writes the same structure as a text pattern. Optional properties go
 * through an OptionMatcher, whose Specified flag must agree with whether the node actually holds
 * the value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfTableContentsSourceOptionMatcher
        : BaseTypeMatcher
        {
        /// <summary>
        ///  SfTableContentsSourceOption _ : (@`_.AsSubqueryClause` : P)
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes a pattern with a single property clause, so no '&' separator appears. If
                // the property matcher writes X, the output is (SfTableContentsSourceOption _:
                // ((@`_.AsSubqueryClause` :X))). Each opening parenthesis here is closed by a
                // later Append, so any edit must keep opens and closes paired or the pattern text
                // becomes unbalanced.
                builder.Append("(");
                builder.Append("SfTableContentsSourceOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsSubqueryClause` :");
                // The property matcher appends its own pattern to the same builder, so its text
                // lands between the property label and the closing parenthesis below.
                AsSubqueryClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // These two appends close the property group opened by ': (' and then the outer
                // type group opened at the start.
                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches SfTimeTravelOption through two required properties: Keyword, tested as an atom,
        /// and Expression, tested as a compound. Neither property is optional, so no OptionMatcher
        /// is involved.
        /// </summary>
        public class SfTimeTravelOptionMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Keyword value. It is set only in the constructor, and matching
            /// never writes to it, so the instance holds no per-match state.
            /// </summary>
            IMatcher KeywordPropMatcher;
            IMatcher ExpressionPropMatcher;

            /// <summary>
            /// The parameter names equal the field names, so the this. qualifier is what makes each
            /// line assign the field; without it the parameter would be assigned to itself and the
            /// field would stay null.
            /// </summary>
            public SfTimeTravelOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it starts from a success
            /// and folds each property result in with Combine, Keyword first and Expression second.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfTimeTravelOption node25992)
                {
                    // The seed is a plain success, so when every property matches the returned
                    // result is that success combined with exactly the property results.
                    var result = new MatchResult(true);
                    {
                        var propResult /* KeywordProp */
                        = KeywordPropMatcher.MatchAtom(node25992.Keyword);
                        // A failing property ends the match at once. The sub-matcher's own failing
                        // result is returned rather than MatchResult.Fail, so the caller sees what
                        // that matcher reported, and Expression is never tested.
                        if (!propResult.Success)
                        {
                            return (propResult);
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        // Expression is a compound child, hence MatchCompound here, where Keyword
                        // used MatchAtom.
                        var propResult /* ExpressionProp */
                        = ExpressionPropMatcher.MatchCompound(node25992.Expression);
                        if (!propResult.Success)
                        {
                            return (propResult);
                        }
                        result = result.Combine(propResult);
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            /// <summary>
            /// Lazily yields every result in which both property matchers succeed, each built on
            /// currBs. Any other node type gives an empty sequence. Trace: Keyword yields k1 and
            /// k2; for k1 Expression yields e1, and for k2 it yields e2 and e3. The caller then
            /// sees e1, e2, e3 in that order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SfTimeTravelOption node39464)
                {
                    foreach (var keywordResult in KeywordPropMatcher.MultiMatchAtom(node39464.Keyword, res, ctxt))
                    {
                        // Each keyword result becomes the starting state handed to the Expression
                        // matcher, so Expression is matched against whatever Keyword produced. res
                        // is reassigned on every outer pass, so the last inner value from the
                        // previous keyword does not carry over.
                        res = keywordResult;
                        foreach (var expressionResult in ExpressionPropMatcher.MultiMatchCompound(node39464.Expression, res, ctxt))
                        {
                            res = expressionResult;
                            // A keyword result under which Expression finds no match yields
                            // nothing; that branch is dropped silently rather than reported as a
                            // failure.
                            yield return res;
                        }
                    }
                }
            }

            /// <summary>
            /// Pattern form: (SfTimeTravelOption _: ((@`_.Keyword` :K)&amp;(@`_.Expression` :E))),
            /// where K and E are the text written by the two property matchers. '&amp;' joins the
            /// property clauses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfTimeTravelOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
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
        /// Matches SfTransientTableScope by type alone. The node has no properties to test, so the
        /// constructor takes no sub-matchers.
        /// </summary>
        public class SfTransientTableScopeMatcher
        : BaseTypeMatcher
        {
            public SfTransientTableScopeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfTransientTableScope node30541)
                {
                    // The empty block stands where property checks would go. With none, the result
                    // is the unmodified success.
                    var result = new MatchResult(true);
                    {
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            /// <summary>
            /// Yields the incoming currBs exactly once on a type match, adding nothing to it. Any
            /// other compound gives an empty sequence, because only yield break is reached.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SfTransientTableScope node56783)
                {
                    yield return res;
                }
                yield break;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With no property clause the whole pattern is (SfTransientTableScope _).
                builder.Append("(");
                builder.Append("SfTransientTableScope _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same shape as the transient-scope matcher, applied to SfVolatileTableScope: a type test
        /// only, with no sub-matchers.
        /// </summary>
        public class SfVolatileTableScopeMatcher
        : BaseTypeMatcher
        {
            public SfVolatileTableScopeMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                // A type match alone is a success, because there is nothing else to check.
                if (compound is SfVolatileTableScope node28103)
                {
                    var result = new MatchResult(true);
                    {
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Passes currBs through unchanged once on a type match; otherwise the sequence is
                // empty.
                var res = currBs;
                if (compound is SfVolatileTableScope node11145)
                {
                    yield return res;
                }
                yield break;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (SfVolatileTableScope _), with no property clause.
                builder.Append("(");
                builder.Append("SfVolatileTableScope _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SfWithPriorNames through an optional With atom and a sequence of SqlName values
        /// in ObjectNames.
        /// </summary>
        public class SfWithPriorNamesMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher pairs a Specified flag with an inner Matcher. The flag states
            /// whether the pattern expects the With value to be present, and Matcher is used only
            /// when both sides have it.
            /// </summary>
            OptionMatcher WithPropMatcher;
            /// <summary>
            /// A sequence matcher works over the whole ObjectNames sequence rather than over a
            /// single child.
            /// </summary>
            ISeqMatcher<SqlName> ObjectNamesPropMatcher;

            public SfWithPriorNamesMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<SqlName> ObjectNamesPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.ObjectNamesPropMatcher = ObjectNamesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfWithPriorNames node32756)
                {
                    var result = new MatchResult(true);
                    {
                        IMatchResult propResult;
                        // Optional-property rule, with three cases. If the value is present and
                        // the option is specified, the inner matcher decides. If both are absent,
                        // the result is a success that adds nothing. Presence on only one side
                        // returns MatchResult.Fail at once. For example, a node without With
                        // checked against a specified option fails here, before ObjectNames is
                        // looked at.
                        if (node32756.With.HasValue && WithPropMatcher.Specified)
                        {
                            propResult = WithPropMatcher.Matcher.MatchAtom(node32756.With.Value);
                        }
                        else if (!node32756.With.HasValue && !WithPropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        // Only the present-and-specified branch can produce a failing result here;
                        // the both-absent branch always succeeds.
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        var propResult /* ObjectNamesProp */
                        = ObjectNamesPropMatcher.Match(0, node32756.ObjectNames);
                        if (!propResult.Success)
                        {
                            return (propResult);
                        }
                        result = result.Combine(propResult);
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            /// <summary>
            /// Applies the same presence rule as Match, expressed as sequences. A mismatch ends the
            /// enumeration with nothing yielded. When both sides are absent, res is wrapped in a
            /// one-element sequence, so the loop below runs exactly once with currBs unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SfWithPriorNames node31716)
                {
                    IEnumerable<IMatchResult> withPropMatchResult;
                    if (node31716.With.HasValue && WithPropMatcher.Specified)
                    {
                        withPropMatchResult = WithPropMatcher.Matcher.MultiMatchAtom(node31716.With.Value, res, ctxt);
                    }
                    else if (!node31716.With.HasValue && !WithPropMatcher.Specified)
                    {
                        // Wrapping res lets both presence cases share one loop shape instead of
                        // duplicating the ObjectNames step.
                        withPropMatchResult = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var withResult in withPropMatchResult)
                    {
                        res = withResult;
                        // Every ObjectNames continuation of every With result is yielded. The
                        // total count is the sum, over the With results, of the ObjectNames
                        // matches each allows; for example, 2 and 3 give 5.
                        foreach (var objectNamesResult in ObjectNamesPropMatcher.MultiMatch(0, node31716.ObjectNames, res, ctxt))
                        {
                            res = objectNamesResult;
                            yield return res;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Pattern form: (SfWithPriorNames _: ((@`_.With` :W)&(@`_.ObjectNames` :N))), with
                // W written by the OptionMatcher and N by the sequence matcher.
                builder.Append("(");
                builder.Append("SfWithPriorNames _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ObjectNames` :");
                ObjectNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches SfColumnNameComment through a required Name compound followed by an optional
        /// CommentClause compound.
        /// </summary>
        public class SfColumnNameCommentMatcher
        : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            OptionMatcher CommentClausePropMatcher;

            public SfColumnNameCommentMatcher(IMatcher NamePropMatcher, OptionMatcher CommentClausePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.CommentClausePropMatcher = CommentClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfColumnNameComment node56951)
                {
                    var result = new MatchResult(true);
                    {
                        // Name is tested first, so a Name failure returns before the CommentClause
                        // presence check runs.
                        var propResult /* NameProp */
                        = NamePropMatcher.MatchCompound(node56951.Name);
                        if (!propResult.Success)
                        {
                            return (propResult);
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        IMatchResult propResult;
                        // Presence must agree. A node with a comment clause matches only a
                        // specified option, and a node without one matches only an unspecified
                        // option; any other pairing returns MatchResult.Fail.
                        if (node56951.CommentClause.HasValue && CommentClausePropMatcher.Specified)
                        {
                            propResult = CommentClausePropMatcher.Matcher.MatchCompound(node56951.CommentClause.Value);
                        }
                        else if (!node56951.CommentClause.HasValue && !CommentClausePropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                // Here the required Name loop comes first and the optional check sits inside it,
                // the reverse of the order in the SfWithPriorNames matcher.
                if (compound is SfColumnNameComment node5237)
                {
                    foreach (var nameResult
                            in NamePropMatcher.MultiMatchCompound(node5237.Name, res, ctxt))
                    {
                        res = nameResult;
                        IEnumerable<IMatchResult> commentClauseResult;
                        if (node5237.CommentClause.HasValue && CommentClausePropMatcher.Specified)
                        {
                            commentClauseResult = CommentClausePropMatcher.Matcher.MultiMatchCompound(node5237.CommentClause.Value, res, ctxt);
                        }
                        else if (!node5237.CommentClause.HasValue && !CommentClausePropMatcher.Specified)
                        {
                            commentClauseResult = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // break leaves the Name loop, which ends the whole sequence. The
                            // presence test does not depend on the Name result, so a mismatch is
                            // already hit on the first Name result, before anything is yielded;
                            // the sequence ends empty, the same outcome as yield break elsewhere.
                            break;
                        }
                        // When both sides are absent the single wrapped element is the Name result
                        // itself, so each Name result is yielded once, unchanged.
                        foreach (var commentClausePropResult in commentClauseResult)
                        {
                            res = commentClausePropResult;
                            yield return res;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Pattern form: (SfColumnNameComment _: ((@`_.Name` :N)&(@`_.CommentClause` :C))).
                builder.Append("(");
                builder.Append("SfColumnNameComment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.CommentClause` :");
                CommentClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches SfInlineViewUniqueConstraint. Its three properties are all optional: Constraint,
        /// matched as an atom, and ConstraintName and Properties, matched as compounds. Each is
        /// paired with an OptionMatcher.
        /// </summary>
        public class SfInlineViewUniqueConstraintMatcher
        : BaseTypeMatcher
        {
            OptionMatcher ConstraintPropMatcher;
            OptionMatcher ConstraintNamePropMatcher;
            OptionMatcher PropertiesPropMatcher;

            public SfInlineViewUniqueConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, OptionMatcher PropertiesPropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfInlineViewUniqueConstraint node23217)
                {
                    // The three blocks apply the same presence rule in order and stop at the first
                    // failure. For example, a node that has a ConstraintName, checked against an
                    // unspecified name option, fails after Constraint has already matched, and
                    // Properties is never examined.
                    var result = new MatchResult(true);
                    {
                        IMatchResult propResult;
                        if (node23217.Constraint.HasValue && ConstraintPropMatcher.Specified)
                        {
                            // Constraint is matched as an atom, unlike the two compound properties
                            // that follow.
                            propResult = ConstraintPropMatcher.Matcher.MatchAtom(node23217.Constraint.Value);
                        }
                        else if (!node23217.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        IMatchResult propResult;
                        if (node23217.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        {
                            propResult = ConstraintNamePropMatcher.Matcher.MatchCompound(node23217.ConstraintName.Value);
                        }
                        else if (!node23217.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        IMatchResult propResult;
                        if (node23217.Properties.HasValue && PropertiesPropMatcher.Specified)
                        {
                            propResult = PropertiesPropMatcher.Matcher.MatchCompound(node23217.Properties.Value);
                        }
                        else if (!node23217.Properties.HasValue && !PropertiesPropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            /// <summary>
            /// Three nested levels, Constraint, then ConstraintName, then Properties; each level
            /// starts from the result of the level above. Every full path is yielded, so results 1,
            /// 2 and 2 at the three levels give 4. A presence mismatch at any level yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SfInlineViewUniqueConstraint node29508)
                {
                    IEnumerable<IMatchResult> constraintPropMatchResult;
                    if (node29508.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        constraintPropMatchResult = ConstraintPropMatcher.Matcher.MultiMatchAtom(node29508.Constraint.Value, res, ctxt);
                    }
                    else if (!node29508.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                    {
                        constraintPropMatchResult = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // A Constraint mismatch ends the iterator before any loop starts.
                        yield break;
                    }
                    foreach (var constraintPropResult
                            in constraintPropMatchResult)
                    {
                        res = constraintPropResult;
                        IEnumerable<IMatchResult> constraintNamePropMatchResult;
                        if (node29508.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        {
                            constraintNamePropMatchResult = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(node29508.ConstraintName.Value, res, ctxt);
                        }
                        else if (!node29508.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                        {
                            constraintNamePropMatchResult = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // break exits the Constraint loop, not just this level. Because the
                            // check ignores the loop state, it fails on the very first Constraint
                            // result, so the sequence ends empty.
                            break;
                        }
                        foreach (var constraintNamePropResult in constraintNamePropMatchResult)
                        {
                            res = constraintNamePropResult;
                            IEnumerable<IMatchResult> propertiesPropMatchResult;
                            if (node29508.Properties.HasValue && PropertiesPropMatcher.Specified)
                            {
                                propertiesPropMatchResult = PropertiesPropMatcher.Matcher.MultiMatchCompound(node29508.Properties.Value, res, ctxt);
                            }
                            else if (!node29508.Properties.HasValue && !PropertiesPropMatcher.Specified)
                            {
                                propertiesPropMatchResult = MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                // yield break ends the whole iterator from inside both loops. Like
                                // the break above, it is reached on the first path, before any
                                // yield.
                                yield break;
                            }
                            foreach (var propertiesPropResult in propertiesPropMatchResult)
                            {
                                // res carries the ConstraintName result into this level. It is
                                // reassigned at each level's loop head, so sibling paths never see
                                // each other's results.
                                res = propertiesPropResult;
                                yield return res;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Pattern form: (SfInlineViewUniqueConstraint _: ((@`_.Constraint`
                // :A)&(@`_.ConstraintName` :B)&(@`_.Properties` :C))), with the three clauses
                // joined by '&'.
                builder.Append("(");
                builder.Append("SfInlineViewUniqueConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches SfInlineViewPrimaryKeyConstraint with the same three optional properties,
        /// presence rules and nesting as the unique-constraint matcher above; only the node type
        /// differs.
        /// </summary>
        public class SfInlineViewPrimaryKeyConstraintMatcher
        : BaseTypeMatcher
        {
            OptionMatcher ConstraintPropMatcher;
            OptionMatcher ConstraintNamePropMatcher;
            OptionMatcher PropertiesPropMatcher;

            public SfInlineViewPrimaryKeyConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, OptionMatcher PropertiesPropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfInlineViewPrimaryKeyConstraint node46252)
                {
                    // Checks Constraint, ConstraintName and Properties in that order; the first
                    // presence mismatch or sub-match failure is returned at once.
                    var result = new MatchResult(true);
                    {
                        IMatchResult propResult;
                        if (node46252.Constraint.HasValue && ConstraintPropMatcher.Specified)
                        {
                            propResult = ConstraintPropMatcher.Matcher.MatchAtom(node46252.Constraint.Value);
                        }
                        else if (!node46252.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        IMatchResult propResult;
                        if (node46252.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        {
                            propResult = ConstraintNamePropMatcher.Matcher.MatchCompound(node46252.ConstraintName.Value);
                        }
                        else if (!node46252.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    {
                        IMatchResult propResult;
                        if (node46252.Properties.HasValue && PropertiesPropMatcher.Specified)
                        {
                            propResult = PropertiesPropMatcher.Matcher.MatchCompound(node46252.Properties.Value);
                        }
                        else if (!node46252.Properties.HasValue && !PropertiesPropMatcher.Specified)
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                        if (!propResult.Success)
                        {
                            return propResult;
                        }
                        result = result.Combine(propResult);
                    }
                    return (result);
                }
                else
                    return (MatchResult.Fail);
            }

            /// <summary>
            /// Yields every Constraint → ConstraintName → Properties path that succeeds; a presence
            /// mismatch at any level leaves the sequence empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SfInlineViewPrimaryKeyConstraint node20113)
                {
                    IEnumerable<IMatchResult> constraintPropMatchResult;
                    if (node20113.Constraint.HasValue && ConstraintPropMatcher.Specified)
                    {
                        constraintPropMatchResult = ConstraintPropMatcher.Matcher.MultiMatchAtom(node20113.Constraint.Value, res, ctxt);
                    }
                    else if (!node20113.Constraint.HasValue && !ConstraintPropMatcher.Specified)
                    {
                        constraintPropMatchResult = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var constraintPropResult
                            in constraintPropMatchResult)
                    {
                        res = constraintPropResult;
                        IEnumerable<IMatchResult> constraintNamePropMatchResult;
                        if (node20113.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        {
                            constraintNamePropMatchResult = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(node20113.ConstraintName.Value, res, ctxt);
                        }
                        else if (!node20113.ConstraintName.HasValue && !ConstraintNamePropMatcher.Specified)
                        {
                            constraintNamePropMatchResult = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // As in the unique-constraint matcher, this break leaves the outer
                            // Constraint loop on its first pass, so nothing is ever yielded.
                            break;
                        }
                        foreach (var constraintNamePropResult in constraintNamePropMatchResult)
                        {
                            res = constraintNamePropResult;
                            IEnumerable<IMatchResult> propertiesPropMatchResult;
                            if (node20113.Properties.HasValue && PropertiesPropMatcher.Specified)
                            {
                                propertiesPropMatchResult = PropertiesPropMatcher.Matcher.MultiMatchCompound(node20113.Properties.Value, res, ctxt);
                            }
                            else if (!node20113.Properties.HasValue && !PropertiesPropMatcher.Specified)
                            {
                                propertiesPropMatchResult = MatchResult.SingleElementSequence(res);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var propertiesPropResult in propertiesPropMatchResult)
                            {
                                res = propertiesPropResult;
                                yield return res;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes the same three-clause form as the unique-constraint pattern, under the
                // type name SfInlineViewPrimaryKeyConstraint.
                builder.Append("(");
                builder.Append("SfInlineViewPrimaryKeyConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ConstraintName` :");
                ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");

            }
        }

        public partial class SfInlineViewReferencesConstraintMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// For a references constraint, TableName is the only required property and is held as
            /// a plain IMatcher. The other six properties are optional and each goes through an
            /// OptionMatcher, so the presence rule applies to them.
            /// </summary>
            OptionMatcher ConstraintPropMatcher;
            OptionMatcher ConstraintNamePropMatcher;
            IMatcher TableNamePropMatcher;
            OptionMatcher LparPropMatcher;
            OptionMatcher ColumnNamePropMatcher;
            OptionMatcher RparPropMatcher;
            OptionMatcher PropertiesPropMatcher;

            /// <summary>
            /// Stores the seven sub-matchers in the order the properties are declared. As
            /// elsewhere, the this. qualifier is needed because the parameters share the field
            /// names.
            /// </summary>
            public SfInlineViewReferencesConstraintMatcher(OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher, IMatcher TableNamePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher ColumnNamePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher PropertiesPropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }
        }

    }

}
