/*
 * Parses the Tpt DML parts of the script grammar from a token fragment into AST nodes: a CASE WHEN
 * … THEN … ELSE … END choice between two DML expressions, a DML group, a single DML specification
 * and the dollar-insert table name form. Each rule allocates a cursor over its fragment and
 * records the root index as a marker. It then steps through tokens with MoveNext and MλMatch, and
 * wraps each sub-rule call in Save and CreateFragment followed by either Rollback, or Sync and
 * Commit. On success a rule calls SyncParent and returns the node from its Create method; on
 * failure it resets to the marker and returns null. DmlGroup parses its comma-separated list
 * through DmlSpecificationForRecovery, which wraps DmlSpecification, which tries InsertTableName
 * as one of its three alternatives.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using FailCheck = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailCheck = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

#nullable disable
namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// Matches exactly CASE WHEN expression THEN dml ELSE dml END, with one WHEN arm and a
        /// required ELSE. For input shaped like CASE WHEN x THEN a ELSE b END, the eight parts
        /// become arg0 to arg7 in source order. Any missing or wrong part falls through every
        /// nested branch to the shared reset at the end, so the result is either a complete node or
        /// null.
        /// </summary>
        protected TdsTptCaseDmlExpr CaseDmlExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> root = default;
            // Root index of the cursor when the rule starts; every failure path rewinds to it so
            // the caller sees no tokens consumed.
            int marker = 0;
            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                // When MoveNext returns false, MλFailed is not called and control goes straight to
                // the reset below; only a token that is present but wrong is reported through
                // MλFailed.
                if (root.c.MoveNext())
                {
                    // The null check comes first because MλMatch is called on the token itself; a
                    // null token counts as a mismatch and is reported to MλFailed.
                    bool caseMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._CASE, this, default(RObjectType));
                    if (!caseMatched)
                    {
                        this.MλFailed(root.c.Value);
                    }
                    else
                    {
                        this.MλMatched(root.c.Value);
                        Token arg0 = root.c.Value;
                        if (root.c.MoveNext())
                        {
                            bool whenMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._WHEN, this, default(RObjectType));
                            if (!whenMatched)
                            {
                                this.MλFailed(root.c.Value);
                            }
                            else
                            {
                                this.MλMatched(root.c.Value);
                                Token arg1 = root.c.Value;
                                // Save, then a fresh fragment from the current position, so
                                // Expression parses only from here; on failure Rollback is called
                                // and control drops to the final reset.
                                root.c.Save();
                                Fragment<Token> fragment_0 = root.c.CreateFragment();
                                TdsExpr expr = this.Expression(fragment_0);
                                if (FailCheck.MλIsFail(expr))
                                {
                                    root.c.Rollback();
                                }
                                else
                                {
                                    root.c.Sync();
                                    root.c.Commit();
                                    TdsExpr arg2 = expr;
                                    if (root.c.MoveNext())
                                    {
                                        bool thenMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._THEN, this, default(RObjectType));
                                        if (!thenMatched)
                                        {
                                            this.MλFailed(root.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(root.c.Value);
                                            Token arg3 = root.c.Value;
                                            root.c.Save();
                                            fragment_0 = root.c.CreateFragment();
                                            // The THEN branch and the ELSE branch use the same
                                            // DmlExpression rule, so both arms accept the same DML
                                            // forms.
                                            TdsTptDmlExpression tptDmlExpression = this.DmlExpression(fragment_0);
                                            if (FailCheck.MλIsFail(tptDmlExpression))
                                            {
                                                root.c.Rollback();
                                            }
                                            else
                                            {
                                                root.c.Sync();
                                                root.c.Commit();
                                                TdsTptDmlExpression arg4 = tptDmlExpression;
                                                if (root.c.MoveNext())
                                                {
                                                    bool elseMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._ELSE, this, default(RObjectType));
                                                    if (!elseMatched)
                                                    {
                                                        this.MλFailed(root.c.Value);
                                                    }
                                                    else
                                                    {
                                                        this.MλMatched(root.c.Value);
                                                        Token arg5 = root.c.Value;
                                                        root.c.Save();
                                                        fragment_0 = root.c.CreateFragment();
                                                        // The ELSE result is kept in arg6 as it is and
                                                        // passed on directly, while the THEN result goes
                                                        // through arg4.
                                                        TdsTptDmlExpression arg6 = this.DmlExpression(fragment_0);
                                                        if (FailCheck.MλIsFail(arg6))
                                                        {
                                                            root.c.Rollback();
                                                        }
                                                        else
                                                        {
                                                            root.c.Sync();
                                                            root.c.Commit();
                                                            if (root.c.MoveNext())
                                                            {
                                                                bool endMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType));
                                                                if (!endMatched)
                                                                {
                                                                    this.MλFailed(root.c.Value);
                                                                }
                                                                else
                                                                {
                                                                    this.MλMatched(root.c.Value);
                                                                    Token arg7 = root.c.Value;
                                                                    // SyncParent is the last cursor call before a node
                                                                    // is returned on success; each success path in this
                                                                    // file makes it before calling its Create method.
                                                                    root.c.SyncParent();
                                                                    return this.CreateTptCaseDmlExpr(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Single exit for all failures above, including running out of tokens at any step.
            root.c.Reset(marker);
            return null;
        }

        /// <summary>
        /// Tries two forms in order. First it tries a parenthesised, comma-separated list of one or
        /// more specifications followed by optional options. If that fails, it tries a single bare
        /// specification followed by optional options. The bare form passes null for both
        /// parentheses and the separator list, and a one-element specification list.
        /// </summary>
        protected TdsTptDmlGroup DmlGroup(in Fragment<Token> s)
        {
            CursorForFragment<Token> root = default;
            int marker = 0;
            // These hold the first form's parts and are declared up front, because the
            // allocation-failure branch below passes them to CreateTptDmlGroup while they are
            // still null.
            Token arg0 = null;
            IList<TdsTptDmlSpecification> arg1 = null;
            IList<Token> arg2 = null;
            Token arg3 = null;
            TdsTptDmlOptions arg4 = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                if (root.c.MoveNext())
                {
                    bool lparMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
                    if (!lparMatched)
                    {
                        this.MλFailed(root.c.Value);
                    }
                    else
                    {
                        this.MλMatched(root.c.Value);
                        arg0 = root.c.Value;
                        root.c.Save();
                        fragment = root.c.CreateFragment();
                        // Seq parses elements with DmlSpecificationForRecovery, separated by COMMA
                        // tokens, with DmlRecovery passed in as the recovery routine. It requires
                        // at least 1 element, with int.MaxValue as the upper bound. The elements
                        // go into arg1 and the separator tokens into arg2, both passed by ref. For
                        // "(a, b)" that would give two specifications and one comma token.
                        if (NullableFailCheck.MλIsFail<bool>(this.Seq<TdsTptDmlSpecification, TdsParser, TdsTptDmlSpecification>(this, ref fragment, new BaseParser.SequenceElementParser<TdsTptDmlSpecification, TdsParser>((TdsParser p, Fragment<Token> s_) => p.DmlSpecificationForRecovery(s_)), Tokens._COMMA, DmlRecovery, (Factory<TdsTptDmlSpecification>)TdsTptDmlSpecification.Factory, ref arg1, ref arg2, false, 1, int.MaxValue)))
                        {
                            root.c.Rollback();
                        }
                        else
                        {
                            root.c.Sync();
                            // Seq reporting success is not enough on its own; an arg1 that
                            // FailCheck treats as a failure still rolls back this form.
                            if (FailCheck.MλIsFail(arg1))
                            {
                                root.c.Rollback();
                            }
                            else
                            {
                                root.c.Commit();
                                if (root.c.MoveNext())
                                {
                                    bool rparMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                                    if (!rparMatched)
                                    {
                                        this.MλFailed(root.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(root.c.Value);
                                        arg3 = root.c.Value;
                                        // Save is called twice before the optional options. On
                                        // failure, both Rollback and Restore are called; on
                                        // success, only Sync and Commit. Either way the group is
                                        // returned, so missing options leave arg4 null instead of
                                        // failing the rule.
                                        root.c.Save();
                                        root.c.Save();
                                        fragment = root.c.CreateFragment();
                                        TdsTptDmlOptions options = this.DmlOptions(fragment);
                                        if (FailCheck.MλIsFail(options))
                                        {
                                            root.c.Rollback();
                                            root.c.Restore();
                                        }
                                        else
                                        {
                                            root.c.Sync();
                                            root.c.Commit();
                                            arg4 = options;
                                        }
                                        root.c.SyncParent();
                                        return this.CreateTptDmlGroup(arg0, arg1, arg2, arg3, arg4);
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only when the parenthesised form fails at some token, which hands
                // control to the bare form below with the cursor back at the marker.
                root.c.Reset(marker);
            }
            else
            {
                // When the cursor cannot be allocated, a group is still built from the five
                // arguments, all of which are null here.
                root.c.Restore();
                root.c.SyncParent();
                return this.CreateTptDmlGroup(arg0, arg1, arg2, arg3, arg4);
            }

            // State for the fallback form, separate from arg1 and arg4 so that nothing left by the
            // failed first attempt leaks into the result.
            IList<TdsTptDmlSpecification> specifications = null;
            TdsTptDmlOptions groupOptions = null;
            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                root.c.Save();
                fragment = root.c.CreateFragment();
                TdsTptDmlSpecification specification = this.DmlSpecification(fragment);
                // The bare form needs one specification; without it the whole rule returns null.
                if (FailCheck.MλIsFail(specification))
                {
                    root.c.Rollback();
                    root.c.Reset(marker);
                    return null;
                }
                root.c.Sync();
                root.c.Commit();
                // AddBinding is given the list by ref because it starts as null, so the one
                // specification ends up as a single-element list.
                MatcherOps.AddBinding<TdsTptDmlSpecification, TdsTptDmlSpecification>(ref specifications, specification);
                root.c.Save();
                root.c.Save();
                fragment = root.c.CreateFragment();
                // Optional trailing options, handled with the same double Save and Rollback plus
                // Restore pairing as in the parenthesised form; failure leaves groupOptions null.
                TdsTptDmlOptions trailingOptions = this.DmlOptions(fragment);
                if (FailCheck.MλIsFail(trailingOptions))
                {
                    root.c.Rollback();
                    root.c.Restore();
                }
                else
                {
                    root.c.Sync();
                    root.c.Commit();
                    groupOptions = trailingOptions;
                }
            }
            else
            {
                // Allocation failure here skips both parses and still returns a group with a null
                // specification list and null options.
                root.c.Restore();
            }
            root.c.SyncParent();
            return this.CreateTptDmlGroup(null, specifications, null, null, groupOptions);
        }

        /// <summary>
        /// Element parser for the list in DmlGroup. It accepts a specification only when the next
        /// token is COMMA or RPAR, so a specification followed by anything else fails as a whole.
        /// GetRelativeItem reads that next token at offset 1 without calling MoveNext. The comma is
        /// left for Seq, and the right parenthesis for DmlGroup's RPAR match.
        /// </summary>
        protected TdsTptDmlSpecification DmlSpecificationForRecovery(in Fragment<Token> s)
        {
            CursorForFragment<Token> root = default;
            int marker = 0;
            Token relativeItem = null;
            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                root.c.Save();
                Fragment<Token> fragment = root.c.CreateFragment();
                TdsTptDmlSpecification arg0_0 = this.DmlSpecification(fragment);
                if (FailCheck.MλIsFail(arg0_0))
                {
                    root.c.Rollback();
                }
                else
                {
                    root.c.Sync();
                    root.c.Commit();
                    TdsTptDmlSpecification arg0 = arg0_0;
                    // If there is no token at offset 1, as at the end of the fragment, no check
                    // runs and the element fails through the reset below.
                    if (MatcherOps.GetRelativeItem<Token>(ref root.c, 1, ref relativeItem))
                    {
                        bool commaMatched = relativeItem is not null && relativeItem.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType));
                        if (commaMatched)
                        {
                            this.MλMatched(relativeItem);
                            root.c.SyncParent();
                            return arg0;
                        }
                        // A token that is not a comma is reported as failed before the same token
                        // is tested as a right parenthesis, so a closing parenthesis produces both
                        // a failed and a matched report.
                        this.MλFailed(relativeItem);
                        bool rparMatched = relativeItem is not null && relativeItem.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                        if (rparMatched)
                        {
                            this.MλMatched(relativeItem);
                            root.c.SyncParent();
                            return arg0;
                        }
                        this.MλFailed(relativeItem);
                    }
                }
            }
            else
            {
                // With no cursor, relativeItem is still null here, so MλFailed receives null.
                this.MλFailed(relativeItem);
            }
            root.c.Reset(marker);
            return null;
        }

        /// <summary>
        /// Ordered choice between three alternatives: expression or quoted query, then insert table
        /// name, then execute statement. The first to succeed is cast into the three-way Choice and
        /// wrapped; later ones are not tried. Input the first alternative accepts never reaches the
        /// other two, even if they would match more tokens.
        /// </summary>
        protected TdsTptDmlSpecification DmlSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> root = default;
            int marker = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                root.c.Save();
                fragment = root.c.CreateFragment();
                TdsTptExpressionOrQuotedQuery queryOrQuotedQuery = this.ExpressionOrQuotedQuery(fragment);
                if (FailCheck.MλIsFail(queryOrQuotedQuery))
                {
                    root.c.Rollback();
                }
                else
                {
                    root.c.Sync();
                    root.c.Commit();
                    root.c.SyncParent();
                    return this.CreateTptDmlSpecification((Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement>)queryOrQuotedQuery);
                }
            }
            // Also reached after a successful allocation whose sub-rule failed, so each
            // alternative starts again from the marker.
            root.c.Reset(marker);

            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                root.c.Save();
                fragment = root.c.CreateFragment();
                TdsTptInsertTableName tableName = this.InsertTableName(fragment);
                if (FailCheck.MλIsFail(tableName))
                {
                    root.c.Rollback();
                }
                else
                {
                    root.c.Sync();
                    root.c.Commit();
                    root.c.SyncParent();
                    return this.CreateTptDmlSpecification((Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement>)tableName);
                }
            }
            // Rewinds before the last alternative in the same way as before the second.
            root.c.Reset(marker);

            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                root.c.Save();
                fragment = root.c.CreateFragment();
                TdsTptExecuteStatement arg0_0 = this.ExecuteStatement(fragment);
                if (FailCheck.MλIsFail(arg0_0))
                {
                    root.c.Rollback();
                }
                else
                {
                    root.c.Sync();
                    root.c.Commit();
                    TdsTptExecuteStatement arg0 = arg0_0;
                    root.c.SyncParent();
                    return this.CreateTptDmlSpecification((Choice<TdsTptExpressionOrQuotedQuery, TdsTptInsertTableName, TdsTptExecuteStatement>)arg0);
                }
            }
            root.c.Reset(marker);
            // None of the three alternatives matched.
            return null;
        }

        /// <summary>
        /// Matches the DOLLAR token followed by INSERT, then an optional literal. With a literal
        /// the node holds all three parts; without one, arg2 stays null and the node is still
        /// returned. A missing DOLLAR or INSERT resets and returns null.
        /// </summary>
        protected TdsTptInsertTableName InsertTableName(in Fragment<Token> s)
        {
            CursorForFragment<Token> root = default;
            int marker = 0;
            Token arg0 = null;
            Token arg1 = null;
            TdsLiteralExpr arg2 = null;
            if (s.MλAlloc(ref root))
            {
                marker = root.c.RootIndex;
                if (root.c.MoveNext())
                {
                    bool dollarMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR, this, default(RObjectType));
                    if (!dollarMatched)
                    {
                        this.MλFailed(root.c.Value);
                    }
                    else
                    {
                        this.MλMatched(root.c.Value);
                        arg0 = root.c.Value;
                        if (root.c.MoveNext())
                        {
                            bool insertMatched = root.c.Value is not null && root.c.Value.MλMatch<RObjectType>(Tokens._INSERT, this, default(RObjectType));
                            if (!insertMatched)
                            {
                                this.MλFailed(root.c.Value);
                            }
                            else
                            {
                                this.MλMatched(root.c.Value);
                                arg1 = root.c.Value;
                                // Double Save before the optional literal, as in DmlGroup's
                                // options: failure calls Rollback and Restore and keeps the two
                                // keyword tokens, success stores the literal.
                                root.c.Save();
                                root.c.Save();
                                Fragment<Token> fragment = root.c.CreateFragment();
                                TdsLiteralExpr literal = this.LiteralExpr(fragment);
                                if (FailCheck.MλIsFail(literal))
                                {
                                    root.c.Rollback();
                                    root.c.Restore();
                                }
                                else
                                {
                                    root.c.Sync();
                                    root.c.Commit();
                                    arg2 = literal;
                                }
                                root.c.SyncParent();
                                return this.CreateTptInsertTableName(arg0, arg1, arg2);
                            }
                        }
                    }
                }
                root.c.Reset(marker);
                return null;
            }
            // Reached only when the cursor cannot be allocated; a node is then built with all
            // three parts null, not returned as null.
            root.c.Restore();
            root.c.SyncParent();
            return this.CreateTptInsertTableName(arg0, arg1, arg2);
        }
    }
}
