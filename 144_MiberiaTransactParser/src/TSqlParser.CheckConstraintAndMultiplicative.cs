/*
 * Adds T-SQL grammar rules for CHECK constraints, column aliases in select lists, alias clauses,
 * the `*` `/` `%` operators and the `^` operator to the base SQL parser. Each rule allocates a
 * cursor over its token fragment, tries its alternatives in order and passes sub-fragments to
 * other rules such as Expression, SearchCondition, Name and UnaryExpression. A rule that succeeds
 * calls SyncParent and returns a node built by a Create* factory. A rule that fails calls Reset
 * back to its root index and returns default, its input expression, or the base rule's result.
 * ExpressionWithOptionalAsClause calls EqlColumnAliasExpr and CheckAsClause, while
 * MultiplicativeExpression builds its operands up from left to right.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// Parses CHECK, an optional NOT FOR REPLICATION option, then a parenthesised search
        /// condition. After CHECK it first tries the option. If the option, or anything after it,
        /// fails, the loop restores the cursor to the mark taken just after CHECK, undoes
        /// notForReplication and tries the parenthesised body once more without the option. Bit 1
        /// of alternatives records that this second try has been used, so the body is attempted at
        /// most twice. It returns default when CHECK is absent or when both tries fail.
        /// </summary>
        protected override SqlCheckConstraintDefinition CheckConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint alternatives = 0;
            int rootIndex = 0;
            Token checkToken = default;
            TSqlNotForReplicationOption option = default;
            TSqlNotForReplicationOption notForReplication = default;
            Token lparToken = default;
            SqlSearchCondition condition = default;
            SqlSearchCondition searchCondition = default;
            Token rparToken = default;
            // Snapshot of the option before it is parsed, so the optionless retry starts from the
            // same empty option.
            TSqlNotForReplicationOption savedNotForReplication = notForReplication;
            bool tryAlternatives = true;
            bool parseBody = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                tryAlternatives = false;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._CHECK, this, default(RObjectType)) == true))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        checkToken = c.c.Value;
                        // This first mark is the one the retry loop restores to. The second mark,
                        // taken just below, is used up by the option's own commit or rollback.
                        c.c.Save();
                        alternatives &= ~1U;
                        savedNotForReplication = notForReplication;
                        c.c.Save();
                        option = this.NotForReplicationOption(c.c.CreateFragment());
                        // tryAlternatives becomes true only after CHECK has matched, so a missing
                        // CHECK token skips the loop and goes straight to Reset and default.
                        tryAlternatives = true;
                        if (MatcherOps.MλIsFail(option))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            notForReplication = option;
                            parseBody = true;
                        }
                    }
                }
            }
            if (tryAlternatives)
            {
                while (true)
                {
                    // parseBody stays false when the option failed, which sends control directly
                    // to the retry. For `CHECK (Qty > 0)` the option fails, the retry restores to
                    // just after CHECK, and this branch then parses `( Qty > 0 )`.
                    if (parseBody && c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(Tokens._LPAR, this, default(RObjectType)) == true))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            lparToken = c.c.Value;
                            c.c.Save();
                            condition = this.SearchCondition(c.c.CreateFragment());
                            if (MatcherOps.MλIsFail(condition))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                searchCondition = condition;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch(Tokens._RPAR, this, default(RObjectType)) == true))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        rparToken = c.c.Value;
                                        // All five pieces matched, so the tokens consumed here are
                                        // passed on to the parent fragment before the node is
                                        // built.
                                        c.c.SyncParent();
                                        return CreateCheckConstraintDefinition(checkToken, notForReplication, lparToken, searchCondition, rparToken);
                                    }
                                }
                            }
                        }
                    }
                    // Bit 1 is already set, so the optionless attempt has failed too and the rule
                    // gives up.
                    if ((alternatives & 1U) != 0)
                    {
                        c.c.Rollback();
                        break;
                    }
                    // Marks the single retry as used, then rewinds to just after CHECK and clears
                    // any option that was parsed.
                    alternatives |= 1U;
                    c.c.Restore();
                    notForReplication = savedNotForReplication;
                    parseBody = true;
                }
            }
            // Failure path: returns the cursor to the fragment root so the caller sees no tokens
            // consumed.
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Tries `alias = expression` first but keeps that reading only when insideSelectColumnList
        /// is true. Otherwise, or when the alias form fails, the cursor is reset and the same
        /// tokens are reparsed as an ordinary expression with an optional alias clause after it.
        /// For example, `Total = a + b` yields an alias node inside a select list, but elsewhere it
        /// is handed to Expression starting from Total.
        /// </summary>
        protected override SqlExpr ExpressionWithOptionalAsClause(in Fragment<Token> s, bool insideSelectColumnList)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            SqlExpr aliasExpr = default;
            SqlExpr columnAlias = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                aliasExpr = this.EqlColumnAliasExpr(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(aliasExpr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    columnAlias = aliasExpr;
                    if (insideSelectColumnList)
                    {
                        c.c.SyncParent();
                        return columnAlias;
                    }
                }
            }
            // This reset discards any progress from the alias attempt, including an attempt that
            // succeeded outside a select list.
            c.c.Reset(rootIndex);
            SqlExpr expression = default;
            SqlExpr result = default;
            SqlExpr withAsClause = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                expression = this.Expression(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(expression))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = expression;
                    c.c.Save();
                    // As written here, CheckAsClause hands back its input unchanged when no alias
                    // clause follows. So once Expression succeeds, this branch returns the bare or
                    // aliased expression.
                    withAsClause = this.CheckAsClause(result, c.c.CreateFragment());
                    if (MatcherOps.MλIsFail(withAsClause))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = withAsClause;
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            // Reached only when Expression itself fails or the alias step yields a fail value; the
            // rule then consumes nothing and returns default.
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Recognises a column alias written before an equals sign. The first alternative is a
        /// Name, `=`, then an Expression. The second is a single string token, either STRINGCON or
        /// NSTRING, accepted only if IsStringLiteralColumnAlias approves it, followed by `=` and an
        /// Expression. For that form the alias name comes from CreateStringLiteralColumnAliasName.
        /// Examples: `Total = Price * Qty` and `'Total' = Price * Qty`.
        /// </summary>
        protected virtual SqlExpr EqlColumnAliasExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint alternatives = 0;
            int rootIndex = 0;
            SqlName name = default;
            SqlName aliasName = default;
            Token eqToken = default;
            SqlExpr value = default;
            SqlExpr valueExpression = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                name = this.Name(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    aliasName = name;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value?.MλMatch(Tokens._EQ, this, default(RObjectType)) == true))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            eqToken = c.c.Value;
                            c.c.Save();
                            value = this.Expression(c.c.CreateFragment());
                            if (MatcherOps.MλIsFail(value))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                valueExpression = value;
                                c.c.SyncParent();
                                // The Name alternative succeeded; the tokens consumed here are
                                // passed on to the parent before the alias node is built.
                                return CreateExprAlias(aliasName, eqToken, valueExpression);
                            }
                        }
                    }
                }
            }
            // Rewinds to the fragment start so the string-token alternative sees the first token
            // again.
            c.c.Reset(rootIndex);
            Token aliasToken = default;
            Token aliasEqToken = default;
            SqlExpr aliasValue = default;
            SqlExpr aliasValueExpression = default;
            bool tryAlternatives = false;
            bool stringMatched = false;
            bool restore = false;
            if (!s.MλAlloc(ref c))
            {
                tryAlternatives = true;
                restore = true;
            }
            else
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    tryAlternatives = true;
                    // The mark is taken while the cursor is on the first token. Restore therefore
                    // brings that same token back as Value for the NSTRING test without another
                    // MoveNext.
                    c.c.Save();
                    alternatives &= ~1U;
                    if (!(c.c.Value?.MλMatch(Tokens._STRINGCON, this, default(RObjectType)) == true))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        stringMatched = true;
                    }
                }
            }
            if (tryAlternatives)
            {
                while (true)
                {
                    // stringMatched can come from STRINGCON before the loop or from NSTRING inside
                    // it, and both paths share the `=` expression tail below.
                    if (stringMatched)
                    {
                        aliasToken = c.c.Value;
                        // A string token that IsStringLiteralColumnAlias rejects falls through to
                        // restore, just like a missing `=` or a failed expression.
                        if (IsStringLiteralColumnAlias(aliasToken) && c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(Tokens._EQ, this, default(RObjectType)) == true))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                aliasEqToken = c.c.Value;
                                c.c.Save();
                                aliasValue = this.Expression(c.c.CreateFragment());
                                if (MatcherOps.MλIsFail(aliasValue))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    aliasValueExpression = aliasValue;
                                    c.c.SyncParent();
                                    return CreateExprAlias(CreateStringLiteralColumnAliasName(aliasToken), aliasEqToken, aliasValueExpression);
                                }
                            }
                        }
                        // Any failure after the string token lands here, so the cursor is rewound
                        // to that token before the next alternative.
                        restore = true;
                    }
                    if (restore)
                    {
                        c.c.Restore();
                    }
                    // Bit 1 records that NSTRING has been tried. A token that matched STRINGCON
                    // but failed later is also tested against NSTRING once before the rule gives
                    // up.
                    if ((alternatives & 1U) == 0)
                    {
                        alternatives |= 1U;
                        if (c.c.Value?.MλMatch(Tokens._NSTRING, this, default(RObjectType)) == true)
                        {
                            this.MλMatched(c.c.Value);
                            stringMatched = true;
                            continue;
                        }
                        this.MλFailed(c.c.Value);
                    }
                    // Both string kinds are exhausted: drop the mark, and the rule then resets and
                    // returns default.
                    c.c.Rollback();
                    break;
                }
            }
            c.c.Reset(rootIndex);
            return default;
        }

        /// <summary>
        /// Attaches an optional alias clause to an expression that has already been parsed.
        /// AsClause is tried first and wrapped by CreateExprAlias. If AsClause or that factory
        /// fails, AsLiteral is tried from the fragment start and wrapped by CreateExprAsLiteral.
        /// When neither applies, the cursor is reset and expr is returned unchanged, so a missing
        /// alias is not treated as a failure.
        /// </summary>
        protected virtual SqlExpr CheckAsClause(SqlExpr expr, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            SqlAsClause asClause = default;
            SqlAsClause matchedAsClause = default;
            SqlExprAlias exprAlias = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                asClause = this.AsClause(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(asClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    matchedAsClause = asClause;
                    exprAlias = CreateExprAlias(expr, matchedAsClause);
                    // The factory result can itself be a fail value. In that case the matched AS
                    // clause is dropped and the literal form is tried instead.
                    if (!(MatcherOps.MλIsFail(exprAlias)))
                    {
                        expr = exprAlias;
                        c.c.SyncParent();
                        return expr;
                    }
                }
            }
            c.c.Reset(rootIndex);
            SqlAsLiteral asLiteral = default;
            SqlAsLiteral matchedAsLiteral = default;
            SqlExprAsLiteral exprAsLiteral = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                asLiteral = this.AsLiteral(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(asLiteral))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    matchedAsLiteral = asLiteral;
                    exprAsLiteral = CreateExprAsLiteral(expr, matchedAsLiteral);
                    if (!(MatcherOps.MλIsFail(exprAsLiteral)))
                    {
                        expr = exprAsLiteral;
                        c.c.SyncParent();
                        return expr;
                    }
                }
            }
            // No alias form applied: nothing is consumed, and the caller gets the expression it
            // passed in.
            c.c.Reset(rootIndex);
            return expr;
        }

        /// <summary>
        /// Extends an already parsed left operand l with any run of `*`, `/` or `%`, each followed
        /// by a unary expression, and groups the operations from the left. For `a * b / c` the
        /// first pass builds a*b and the second builds (a*b)/c. Bit 4 of alternatives records that
        /// at least one operator was consumed. Bits 1 and 2 record whether `/` and `%` have been
        /// tried against the current token.
        /// </summary>
        protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint alternatives = 0;
            int rootIndex = 0;
            Token op = default;
            SqlExpr operand = default;
            SqlExpr right = default;
            SqlExpr combined = default;
            // Holds l, right and op as they were at the start of a pass, so a pass that matches an
            // operator but finds no operand can be undone.
            var saved = new { l = l, r = right, oper = op };
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                alternatives &= ~4U;
                while (true)
                {
                    c.c.Save();
                    // Input has ended. Both returns below hand back l; the difference is whether
                    // the consumed tokens are passed on to the parent or discarded by Reset.
                    if (!c.c.MoveNext())
                    {
                        c.c.Rollback();
                        if ((alternatives & 4U) != 0)
                        {
                            c.c.SyncParent();
                            return l;
                        }
                        break;
                    }
                    saved = new { l = l, r = right, oper = op };
                    // The per-token bits are cleared on every pass, so each new operator token is
                    // tested against all three operators.
                    alternatives &= ~2U;
                    alternatives &= ~1U;
                    bool operatorMatched;
                    if (!(c.c.Value?.MλMatch(Tokens._TIMES, this, default(RObjectType)) == true))
                    {
                        this.MλFailed(c.c.Value);
                        operatorMatched = false;
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        operatorMatched = true;
                    }
                    bool repeat = false;
                    while (true)
                    {
                        if (operatorMatched)
                        {
                            op = c.c.Value;
                            c.c.Save();
                            operand = this.UnaryExpression(c.c.CreateFragment());
                            if (MatcherOps.MλIsFail(operand))
                            {
                                // After this rollback Value is still the operator token that
                                // matched. The remaining `/` and `%` tests then fail against it
                                // and the pass ends.
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                right = operand;
                                // A fail value from the factory is treated like a missing operand:
                                // the pass falls through and is undone.
                                combined = CreateGeneralMultiplicativeExpression(l, op, right);
                                if (!(MatcherOps.MλIsFail(combined)))
                                {
                                    l = combined;
                                    alternatives |= 4U;
                                    // Commits the pass's outer mark, so the next pass starts after
                                    // the operand just consumed.
                                    c.c.Commit();
                                    repeat = true;
                                    break;
                                }
                            }
                        }
                        if ((alternatives & 1U) == 0)
                        {
                            alternatives |= 1U;
                            if (c.c.Value?.MλMatch(Tokens._SLASH, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                operatorMatched = true;
                                continue;
                            }
                            this.MλFailed(c.c.Value);
                        }
                        if ((alternatives & 2U) == 0)
                        {
                            alternatives |= 2U;
                            if (c.c.Value?.MλMatch(Tokens._PERC, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                operatorMatched = true;
                                continue;
                            }
                            this.MλFailed(c.c.Value);
                        }
                        break;
                    }
                    if (repeat)
                    {
                        continue;
                    }
                    // A failed pass is rolled back to before its operator. For `a * b *` with
                    // nothing usable after the last `*`, l returns to a*b. Because bit 4 is set,
                    // a*b is returned and the trailing `*` is left for the caller.
                    c.c.Rollback();
                    l = saved.l;
                    right = saved.r;
                    op = saved.oper;
                    if ((alternatives & 4U) != 0)
                    {
                        c.c.SyncParent();
                        return l;
                    }
                    break;
                }
            }
            // No operator was applied, so the cursor is reset and l is returned exactly as
            // received.
            c.c.Reset(rootIndex);
            return l;
        }
        
        /// <summary>
        /// Accepts `^` as an operator token at the additive level. For any other token the cursor
        /// is reset and the decision is left to the base grammar, which sees the fragment from its
        /// start.
        /// </summary>
        protected override Token AdditiveOperatorToken(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Token operatorToken = default;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._CIRCUMFLEX, this, default(RObjectType)) == true))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        operatorToken = c.c.Value;
                        c.c.SyncParent();
                        return operatorToken;
                    }
                }
            }
            c.c.Reset(rootIndex);
            return base.AdditiveOperatorToken(s);
        }
    }
}
