/*
 * Matchers for five role-option node types, all on one scheme: Match checks the node type and then
 * each property in a fixed order, returning the first failing property result or all results
 * combined; MultiMatchCompound enumerates every combined result by feeding each property's results
 * into the next property's matcher; GenerateMatchinePattern writes the structure as pattern text.
 * Three of the matchers check a single compound property. The password matcher adds an optional
 * atom and a value of two possible kinds, and the with-option matcher pairs an optional atom with
 * a sequence of role options.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Collections.Generic;
using Miberia.Assessment;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class PgPasswordRoleOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks Encrypted, then NullOrLiteral, stopping at the first failure and returning
            /// that property's own failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgPasswordRoleOption)
                {
                    var c = compound as PgPasswordRoleOption;
                    IMatchResult partialRes;
                    retBs = new MatchResult(true);
                    // Encrypted matches only when both node and matcher have a value, with the
                    // inner matcher judging it, or when neither has one; a value on one side only
                    // fails.
                    if (c.Encrypted.HasValue && this.EncryptedPropMatcher.Specified)
                        partialRes = this.EncryptedPropMatcher.Matcher.MatchAtom(c.Encrypted.Value);
                    else if (!c.Encrypted.HasValue && !this.EncryptedPropMatcher.Specified)
                        partialRes = new MatchResult(true);
                    else
                        partialRes = MatchResult.Fail;
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                    // The matcher must expect the same Kind as the node carries. Kind 1 is matched
                    // as an atom from Value1, Kind 2 as a compound from Value2, and any other kind
                    // fails even when both Kinds are equal. For example, a node of Kind 2 against
                    // a matcher of Kind 1 fails without calling the inner matcher.
                    if (c.NullOrLiteral.Kind == this.NullOrLiteralPropMatcher.Kind)
                        switch(c.NullOrLiteral.Kind)
                        {
                            case 1:
                                partialRes = this.NullOrLiteralPropMatcher.Matcher.MatchAtom(c.NullOrLiteral.Value1);
                            break;
                            case 2:
                                partialRes = this.NullOrLiteralPropMatcher.Matcher.MatchCompound(c.NullOrLiteral.Value2);
                            break;
                            default:
                                partialRes = MatchResult.Fail;
                            break;
                        }
                    else
                        partialRes = MatchResult.Fail;
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// For the right node type, every Encrypted result is extended by every NullOrLiteral
            /// result built on it; a node of another type, or an Encrypted presence mismatch,
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgPasswordRoleOption)
                {
                    var c = compound as PgPasswordRoleOption;
                    IEnumerable<IMatchResult> lastMatches;
                    if (c.Encrypted.HasValue && this.EncryptedPropMatcher.Specified)
                        lastMatches = this.EncryptedPropMatcher.Matcher.MultiMatchAtom(c.Encrypted.Value, retBs, ctxt);
                    else if (!c.Encrypted.HasValue && !this.EncryptedPropMatcher.Specified)
                        lastMatches = MatchResult.SingleElementSequence(retBs);
                    else
                        yield break;
                    foreach (var currBs2 in lastMatches)
                    {
                        retBs = currBs2;
                        // The Kind comparison does not depend on retBs, so a mismatch breaks out
                        // on the first pass and the enumeration yields nothing; a Kind other than
                        // 1 or 2 ends it the same way.
                        if (c.NullOrLiteral.Kind != this.NullOrLiteralPropMatcher.Kind)
                            break;
                        // Reassigning lastMatches here does not change what the enclosing loop
                        // iterates, since that loop already holds its own enumerator.
                        if (c.NullOrLiteral.Kind == 1)
                            lastMatches = this.NullOrLiteralPropMatcher.Matcher.MultiMatchAtom(c.NullOrLiteral.Value1, retBs, ctxt);
                        else if (c.NullOrLiteral.Kind == 2)
                            lastMatches = this.NullOrLiteralPropMatcher.Matcher.MultiMatchCompound(c.NullOrLiteral.Value2, retBs, ctxt);
                        else
                            break;
                        foreach (var currBs3 in lastMatches)
                        {
                            retBs = currBs3;
                            yield return retBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (PgPasswordRoleOption _: ((@`_.Encrypted` :A)&amp;(@`_.NullOrLiteral` :B))),
            /// with A and B written by the two property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgPasswordRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Encrypted` :");
                this.EncryptedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NullOrLiteral` :");
                this.NullOrLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgSysidRoleOption node by its single Expr property, matched as a compound.
        /// </summary>
        public class PgSysidRoleOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            public PgSysidRoleOptionMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// With one property, success is the Expr result combined into a plain success; on
            /// failure Expr's own result is returned, and a node of another type gets
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgSysidRoleOption)
                {
                    var c = compound as PgSysidRoleOption;
                    IMatchResult partialRes;
                    retBs = new MatchResult(true);
                    partialRes = this.ExprPropMatcher.MatchCompound(c.Expr);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// Yields each result the Expr matcher produces from currBs, in its order; zero Expr
            /// results or a node of another type yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgSysidRoleOption)
                {
                    var c = compound as PgSysidRoleOption;
                    foreach (var currBs5 in this.ExprPropMatcher.MultiMatchCompound(c.Expr, retBs, ctxt))
                    {
                        retBs = currBs5;
                        yield return retBs;
                    }
                }
            }

            /// <summary>
            /// The pattern has a single property clause, so no &amp; separator is written.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgSysidRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgUserNameRoleOption node by its NameList property alone, with the same
        /// single-property steps as PgSysidRoleOptionMatcher.
        /// </summary>
        public class PgUserNameRoleOptionMatcher : BaseTypeMatcher
        {
            private IMatcher NameListPropMatcher;
            public PgUserNameRoleOptionMatcher(IMatcher NameListPropMatcher)
            {
                this.NameListPropMatcher = NameListPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgUserNameRoleOption)
                {
                    var c = compound as PgUserNameRoleOption;
                    IMatchResult partialRes;
                    retBs = new MatchResult(true);
                    partialRes = this.NameListPropMatcher.MatchCompound(c.NameList);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// Passes the NameList matcher's results through one by one; nothing is yielded if it
            /// finds none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgUserNameRoleOption)
                {
                    var c = compound as PgUserNameRoleOption;
                    foreach (var currBs6 in this.NameListPropMatcher.MultiMatchCompound(c.NameList, retBs, ctxt))
                    {
                        retBs = currBs6;
                        yield return retBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgUserNameRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameList` :");
                this.NameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgValidUntilRoleOption node by its LiteralExpr property alone, matched as a
        /// compound like the other single-property matchers here.
        /// </summary>
        public class PgValidUntilRoleOptionMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralExprPropMatcher;
            public PgValidUntilRoleOptionMatcher(IMatcher LiteralExprPropMatcher)
            {
                this.LiteralExprPropMatcher = LiteralExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgValidUntilRoleOption)
                {
                    var c = compound as PgValidUntilRoleOption;
                    IMatchResult partialRes;
                    retBs = new MatchResult(true);
                    partialRes = this.LiteralExprPropMatcher.MatchCompound(c.LiteralExpr);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// Yields whatever the LiteralExpr matcher yields from currBs, in order, and nothing
            /// for a node of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgValidUntilRoleOption)
                {
                    var c = compound as PgValidUntilRoleOption;
                    foreach (var currBs7 in this.LiteralExprPropMatcher.MultiMatchCompound(c.LiteralExpr, retBs, ctxt))
                    {
                        retBs = currBs7;
                        yield return retBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgValidUntilRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LiteralExpr` :");
                this.LiteralExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PgWithRoleOption node: the optional With atom through an OptionMatcher, then
        /// the IPgRoleOption sequence in RoleOption through a sequence matcher.
        /// </summary>
        public class PgWithRoleOptionMatcher : BaseTypeMatcher
        {
            private OptionMatcher WithPropMatcher;
            private ISeqMatcher<IPgRoleOption> RoleOptionPropMatcher;
            public PgWithRoleOptionMatcher(
                OptionMatcher WithPropMatcher,
                ISeqMatcher<IPgRoleOption> RoleOptionPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.RoleOptionPropMatcher = RoleOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retBs;
                if (compound is PgWithRoleOption)
                {
                    var c = compound as PgWithRoleOption;
                    IMatchResult partialRes;
                    retBs = new MatchResult(true);
                    // With follows the optional-property rule: a value on both sides lets the
                    // inner matcher decide, absence on both succeeds, and a value on one side only
                    // fails before RoleOption is looked at.
                    if (c.With.HasValue && this.WithPropMatcher.Specified)
                        partialRes = this.WithPropMatcher.Matcher.MatchAtom(c.With.Value);
                    else if (!c.With.HasValue && !this.WithPropMatcher.Specified)
                        partialRes = new MatchResult(true);
                    else
                        partialRes = MatchResult.Fail;
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                    // RoleOption is handed to the sequence matcher with 0 as its first argument; a
                    // failing result is returned as is.
                    partialRes = this.RoleOptionPropMatcher.Match(0, c.RoleOption);
                    if (!partialRes.Success)
                        return partialRes;
                    retBs = retBs.Combine(partialRes);
                }
                else
                    retBs = MatchResult.Fail;
                return retBs;
            }

            /// <summary>
            /// Each With result, or the single unchanged currBs when With is absent on both sides,
            /// is extended by every RoleOption sequence result; a With presence mismatch or a node
            /// of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retBs = currBs;
                if (compound is PgWithRoleOption)
                {
                    var c = compound as PgWithRoleOption;
                    IEnumerable<IMatchResult> lastMatches;
                    if (c.With.HasValue && this.WithPropMatcher.Specified)
                        lastMatches = this.WithPropMatcher.Matcher.MultiMatchAtom(c.With.Value, retBs, ctxt);
                    else if (!c.With.HasValue && !this.WithPropMatcher.Specified)
                        lastMatches = MatchResult.SingleElementSequence(retBs);
                    else
                        yield break;
                    foreach (var currBs21 in lastMatches)
                    {
                        retBs = currBs21;
                        foreach (var currBs22 in this.RoleOptionPropMatcher.MultiMatch(0, c.RoleOption, retBs, ctxt))
                        {
                            retBs = currBs22;
                            yield return retBs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the With clause and the RoleOption clause joined by &amp;, in the order Match
            /// checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgWithRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                this.WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RoleOption` :");
                this.RoleOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
