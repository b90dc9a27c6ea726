/*
 * Recursive-descent rules for pieces of SQL select lists and FROM clauses, each reading tokens
 * through a cursor over the fragment it is given. Every rule follows one protocol: MλAlloc opens
 * the cursor and RootIndex is remembered, each sub-rule call is wrapped in Save/CreateFragment,
 * failure is answered with Rollback and success with Sync plus Commit, and SyncParent comes just
 * before a successful return. When a rule gives up it calls Reset(rootIndex) and returns null,
 * which the caller's AnyFail.MλIsFail check treats as failure. Optional parts are tried and, on
 * failure, abandoned by restoring a snapshot taken before them, with bits in a local alternatives
 * mask ensuring each fallback runs once.
 */
namespace Miberia.AnsiSql.Parser
{
    using global::Zenletia.Matchine.Runtime;
    using global::Zenletia.Matchine.Runtime.Collections;
    using global::System.Collections.Generic;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Tools.Parser;
    using global::Miberia.AnsiSql.AST;
    using AnyFail = global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableFail = global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
    using BindingOps = global::Zenletia.Matchine.Runtime.MatcherOps;
    
    
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Matches a value-expression primary, a DOT, a TIMES token and an optional AS column-name
        /// list, e.g. "t.*" or "t.* AS (a, b)". The first three are required: a miss on any of them
        /// resets to rootIndex and returns null. Only the trailing list is optional, so "t.*"
        /// yields a node with a null list.
        /// </summary>
        protected virtual SqlAllFieldsReference AllFieldsReference(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            // Bit 1 records whether the "without column list" fallback has been used; it is
            // cleared just before the optional list is tried.
            uint alternatives = 0u;
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.SqlExpr expr = null;
            global::Miberia.AnsiSql.AST.SqlExpr exprFlatten = null;
            global::Zenletia.Parsers.Coco.Token firstPeriodToken = null;
            global::Zenletia.Parsers.Coco.Token timesToken = null;
            global::Miberia.AnsiSql.AST.SqlAsAllFieldColumnNameList sqlAsAllColumnNameList = null;
            global::Miberia.AnsiSql.AST.SqlAsAllFieldColumnNameList attList = null;
            // Snapshot of attList taken before the optional list, so the fallback can put back its
            // earlier value (null).
            global::Miberia.AnsiSql.AST.SqlAsAllFieldColumnNameList attListO = attList;
            // If allocation fails, control goes straight to the fallback test below with the mask
            // still zero.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // The sub-rule gets its own fragment starting at the current position; Save is
                // undone by Rollback if it fails and kept by Commit if it succeeds.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                expr = ValueExpressionPrimary(fragment);
                // Failure of the leading expression ends the whole rule, since nothing else can
                // start an all-fields reference.
                if (AnyFail.MλIsFail(expr))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Sync moves this cursor past the tokens the sub-rule consumed, so the following
                // MoveNext reads the token after the expression.
                cursor.c.Sync();
                cursor.c.Commit();
                // exprFlatten keeps the committed expression for the node built at either return
                // point below.
                exprFlatten = expr;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // A null token never matches; on a miss MλFailed reports the token before the rule
                // resets and returns null.
                if (!((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._DOT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                firstPeriodToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                if (!((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._TIMES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                timesToken = cursor.c.Value;
                // This Save is the point Restore returns to if the optional column list is not
                // present.
                cursor.c.Save();
                // Clearing bit 1 enables the single fallback at the bottom of the method.
                alternatives &= ~1u;
                attListO = attList;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The optional list rule needs both AS and a column-name list; anything less
                // counts as absent.
                sqlAsAllColumnNameList = AsAllFieldColumnNameList(fragment);
                // On failure only the inner Save is rolled back and control falls out of the block
                // to the fallback.
                if (AnyFail.MλIsFail(sqlAsAllColumnNameList))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    attList = sqlAsAllColumnNameList;
                    cursor.c.SyncParent();
                    // With a column list present the node is built at once and the fallback is
                    // never reached.
                    return CreateAllFieldsReference(exprFlatten, firstPeriodToken, timesToken, attList);
                }
            }
            // Reached after the optional list fails: bit 1 is clear, so the cursor is restored to
            // just after TIMES and the node is built with the list put back to its earlier value.
            if ((alternatives & 1u) == 0u)
            {
                alternatives |= 1u;
                cursor.c.Restore();
                attList = attListO;
                cursor.c.SyncParent();
                return CreateAllFieldsReference(exprFlatten, firstPeriodToken, timesToken, attList);
            }
            // Reached only when the fallback bit was already set; everything is undone and the
            // rule fails.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Requires an AS token immediately followed by a column-name list; either one missing, or
        /// an empty fragment, gives null after resetting to rootIndex.
        /// </summary>
        protected virtual SqlAsAllFieldColumnNameList AsAllFieldColumnNameList(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token asToken = null;
            global::Miberia.AnsiSql.AST.SqlColumnNameList sqlColumnNameList = null;
            global::Miberia.AnsiSql.AST.SqlColumnNameList colList = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // An exhausted fragment skips every branch and lands on the reset below.
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                        // The column list is parsed in a child fragment starting right after AS.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        sqlColumnNameList = ColumnNameList(fragment);
                        if (AnyFail.MλIsFail(sqlColumnNameList))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            colList = sqlColumnNameList;
                            cursor.c.SyncParent();
                            return CreateAsAllFieldColumnNameList(asToken, colList);
                        }
                    }
                }
            }
            // Shared failure exit for the AS mismatch, the failed list and the empty fragment.
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Parses one asterisked identifier followed by zero or more period-prefixed ones, e.g.
        /// when PeriodAsteriskedIdentifier matches twice, chain holds two entries and chainLength
        /// is 2. Only the first identifier is required; once it is matched the rule succeeds even
        /// if no period part follows.
        /// </summary>
        protected virtual SqlAsteriskedIdentifierChain AsteriskedIdentifierChain(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.SqlAsteriskedIdentifier first = null;
            global::Miberia.AnsiSql.AST.SqlAsteriskedIdentifier last = null;
            global::Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier li = null;
            // Stays null when no period part matches, so a single identifier produces a chain node
            // with a null list.
            System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier> chain = null;
            int chainLength = 0;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // Failure here is the only way this rule fails after allocation.
                first = AsteriskedIdentifier(fragment);
                if (AnyFail.MλIsFail(first))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    last = first;
                    // chainLength tracks the number of entries bound so far and is reused by
                    // SetLength after the loop.
                    chainLength = chain == null ? 0 : chain.Count;
                    // Each iteration tries one more period part; the first failure rolls back only
                    // that attempt and leaves the loop, so partial input after the last good part
                    // is not consumed.
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        li = PeriodAsteriskedIdentifier(fragment);
                        if (AnyFail.MλIsFail(li))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // AddBinding receives chain by ref, so the list can be created on the
                        // first successful match and extended on later ones.
                        BindingOps.AddBinding<global::Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier, global::Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier>(ref chain, li);
                        chainLength = chain == null ? 0 : chain.Count;
                    }
                    // The list is trimmed or fixed to the counted length before the node is built;
                    // with no matches chain is still null.
                    BindingOps.SetLength<global::Miberia.AnsiSql.AST.SqlPeriodAsteriskedIdentifier>(chain, chainLength);
                    cursor.c.SyncParent();
                    // last is always the first identifier, because the loop only adds to chain and
                    // never reassigns last.
                    return CreateAsteriskedIdentifierChain(last, chain);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Succeeds on exactly one IDENT token; any other token or an empty fragment resets and
        /// returns null.
        /// </summary>
        protected virtual SqlAsteriskedIdentifier AsteriskedIdentifier(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token ident = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    // MλFailed is reported for the mismatching token before falling through to the
                    // reset.
                    if (!((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._IDENT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        ident = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateAsteriskedIdentifier(ident);
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Tries two shapes in turn, each with an optional trailing AS clause: first an expression
        /// extended by MultisetUnionOrExcept, then a bare expression. The second attempt runs only
        /// when the first one's expression or multiset step failed. In each attempt a missing AS
        /// clause, or a failed CreateExprAlias, falls back to the unaliased expression saved before
        /// the AS clause was tried.
        /// </summary>
        protected virtual SqlExpr ExpressionWithOptionalAsClause(in Fragment<global::Zenletia.Parsers.Coco.Token> s, bool insideSelectColumnList)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint alternatives = 0u;
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.SqlExpr expr = null;
            global::Miberia.AnsiSql.AST.SqlExpr flexibleExpr = null;
            global::Miberia.AnsiSql.AST.SqlExpr combinedExpr = null;
            global::Miberia.AnsiSql.AST.SqlExpr aliasedExpr = null;
            global::Miberia.AnsiSql.AST.SqlAsClause ac = null;
            global::Miberia.AnsiSql.AST.SqlAsClause mAc = null;
            global::Miberia.AnsiSql.AST.SqlExprAlias exprAlias = null;
            // Pairs the expression with the alias clause as they stood before AsClause ran; the
            // fallback reads its expr and ac fields.
            m<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlAsClause> mExpr = null;
            Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            // Marks that the first attempt failed before the optional part, which sends control
            // past the fallback to the second attempt.
            bool prefixFailed = false;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // The outer Save here is released by the Commit after Expression or the Rollback
                // on its failure.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                expr = Expression(fragment);
                if (AnyFail.MλIsFail(expr))
                {
                    cursor.c.Rollback();
                    prefixFailed = true;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    flexibleExpr = expr;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The parsed expression is handed in as the left operand, and the result may
                    // be that operand or a larger expression built on it.
                    combinedExpr = MultisetUnionOrExcept(flexibleExpr, fragment);
                    if (AnyFail.MλIsFail(combinedExpr))
                    {
                        cursor.c.Rollback();
                        prefixFailed = true;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        aliasedExpr = combinedExpr;
                        cursor.c.Save();
                        alternatives &= ~1u;
                        // Captured after the Save at the previous line, so Restore in the fallback
                        // returns to the position just after the combined expression.
                        mExpr = new m<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlAsClause>(aliasedExpr, mAc);
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        ac = AsClause(fragment);
                        if (AnyFail.MλIsFail(ac))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            mAc = ac;
                            // An AS clause can still be rejected here; a failing alias does not
                            // fail the rule but leads to the fallback.
                            exprAlias = CreateExprAlias(aliasedExpr, mAc);
                            if (!AnyFail.MλIsFail(exprAlias))
                            {
                                aliasedExpr = exprAlias;
                                cursor.c.SyncParent();
                                return aliasedExpr;
                            }
                        }
                    }
                }
            }
            // Only an attempt that reached the optional part may fall back; bit 1 guarantees this
            // happens once.
            if (!prefixFailed)
            {
                if ((alternatives & 1u) == 0u)
                {
                    alternatives |= 1u;
                    // Restore drops any tokens consumed by a failed or rejected AS clause, so the
                    // returned expression ends where the combined expression did.
                    cursor.c.Restore();
                    aliasedExpr = mExpr.expr;
                    mAc = mExpr.ac;
                    cursor.c.SyncParent();
                    return aliasedExpr;
                }
                cursor.c.Rollback();
            }
            // From here the cursor is reallocated from s, so the second attempt starts again at
            // the beginning of the fragment.
            cursor.c.Reset(rootIndex);
            
            global::Miberia.AnsiSql.AST.SqlExpr mexpr = null;
            global::Miberia.AnsiSql.AST.SqlExpr plainExpr = null;
            global::Miberia.AnsiSql.AST.SqlAsClause plainAc = null;
            global::Miberia.AnsiSql.AST.SqlAsClause mAs = null;
            global::Miberia.AnsiSql.AST.SqlExprAlias mExprAlias = null;
            m<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlAsClause> mExprMexpr = null;
            bool expressionFailed = false;
            // The second attempt repeats the same steps without MultisetUnionOrExcept and uses bit
            // 2 for its fallback.
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                mexpr = Expression(fragment);
                if (AnyFail.MλIsFail(mexpr))
                {
                    cursor.c.Rollback();
                    expressionFailed = true;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    plainExpr = mexpr;
                    cursor.c.Save();
                    // Bit 2 is separate from bit 1 so the two fallbacks never block each other.
                    alternatives &= ~2u;
                    mExprMexpr = new m<global::Miberia.AnsiSql.AST.SqlExpr,global::Miberia.AnsiSql.AST.SqlAsClause>(plainExpr, mAs);
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    plainAc = AsClause(fragment);
                    if (AnyFail.MλIsFail(plainAc))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        mAs = plainAc;
                        mExprAlias = CreateExprAlias(plainExpr, mAs);
                        if (!AnyFail.MλIsFail(mExprAlias))
                        {
                            plainExpr = mExprAlias;
                            cursor.c.SyncParent();
                            return plainExpr;
                        }
                    }
                }
            }
            // If Expression fails here too, the rule resets and returns null; otherwise the plain
            // expression is returned with or without its alias.
            if (!expressionFailed)
            {
                if ((alternatives & 2u) == 0u)
                {
                    alternatives |= 2u;
                    cursor.c.Restore();
                    plainExpr = mExprMexpr.expr;
                    mAs = mExprMexpr.ac;
                    cursor.c.SyncParent();
                    return plainExpr;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Matches an optional AS token followed by a STRINGCON or NSTRING token. The first pass
        /// takes the first token as AS when it matches; if AS is missing or the literal after it
        /// does not match, the cursor is restored and a second pass checks the first token itself
        /// as the literal with asToken null. For example [AS, 'abc'] succeeds on the first pass,
        /// ['abc'] on the second, and [AS, 42] fails on both.
        /// </summary>
        protected virtual SqlAsLiteral AsLiteral(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint alternatives = 0u;
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token asToken = null;
            global::Zenletia.Parsers.Coco.Token literalToken = null;
            // savedAsToken is null at this point, and the second pass puts it back into asToken.
            global::Zenletia.Parsers.Coco.Token savedAsToken = asToken;
            bool asMismatched = false;
            bool literalMismatched = false;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // An empty fragment sets bit 2 at once, so no second pass is tried and the loop
                // ends with a rollback and null.
                if (!cursor.c.MoveNext())
                {
                    // Because the fragment is empty, no "without AS" retry is allowed.
                    alternatives |= 2u;
                }
                else
                {
                    // Clearing bit 2 allows one retry where the first token is read as the
                    // literal.
                    alternatives &= ~2u;
                    savedAsToken = asToken;
                    if (!((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._AS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                        // Skips the literal check on the first pass and goes straight to the
                        // retry.
                        asMismatched = true;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                    }
                }
            }
            else
            {
                // Allocation failure marks the literal as already missed so the loop goes straight
                // to its fallback handling.
                cursor.c.Restore();
                literalMismatched = true;
            }
            // Runs at most twice: the first pass with the AS reading, the second after Restore
            // without it.
            while (true)
            {
                if (!asMismatched)
                {
                    // A missing token after AS leaves literalMismatched false, so neither literal
                    // check runs and the pass ends.
                    if (!literalMismatched && cursor.c.MoveNext())
                    {
                        cursor.c.Save();
                        // Bit 1 is cleared on each pass so NSTRING gets its one check on the same
                        // token after STRINGCON misses.
                        alternatives &= ~1u;
                        if ((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._STRINGCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            this.MλMatched(cursor.c.Value);
                            literalToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateAsLiteral(asToken, literalToken);
                        }
                        this.MλFailed(cursor.c.Value);
                        literalMismatched = true;
                    }
                    // Both literal kinds are checked against the same token; MoveNext is not
                    // called again between them.
                    if (literalMismatched)
                    {
                        if ((alternatives & 1u) == 0u)
                        {
                            alternatives |= 1u;
                            // On the second pass this is the first token of the fragment, since
                            // Restore returned to the Save taken before it.
                            if ((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._NSTRING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλMatched(cursor.c.Value);
                                literalToken = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateAsLiteral(asToken, literalToken);
                            }
                            this.MλFailed(cursor.c.Value);
                        }
                        // Undoes the Save taken before the literal checks when neither literal
                        // kind matched.
                        cursor.c.Rollback();
                    }
                }
                // Flags are cleared so the second pass starts fresh after a mismatch on the first.
                asMismatched = false;
                literalMismatched = false;
                // Restore goes back to the first Save, before the token read as AS, and asToken
                // returns to null.
                if ((alternatives & 2u) == 0u)
                {
                    cursor.c.Restore();
                    alternatives |= 2u;
                    asToken = savedAsToken;
                    continue;
                }
                // Both passes are used up, so the rule undoes its state and fails.
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
        }
        
        /// <summary>
        /// Requires a FROM_ token followed by one or more comma-separated from elements, collected
        /// by base.Seq into fromElementList with the separators in commaList. If this strict parse
        /// fails, including when FROM_ itself is missing, the cursor is reset and TryRecover with
        /// FromRecovery is tried on the original fragment; only if that also fails does the rule
        /// return null.
        /// </summary>
        protected virtual SqlFromClause From(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Zenletia.Parsers.Coco.Token fromToken = null;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlFromElement> fromElementList = null;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commaList = null;
            Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (!((cursor.c.Value == null) ? false : cursor.c.Value.MλMatch(Tokens._FROM_, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        fromToken = cursor.c.Value;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // The lambda receives the parser, so each element is parsed through the
                        // overridable FromElement; the bounds 1 and int.MaxValue mean at least one
                        // element is required, and FromRecovery with SqlTableOrQueryFactor.Factory
                        // is what Seq is given for recovery.
                        if (!NullableFail.MλIsFail<bool>(base.Seq<global::Miberia.AnsiSql.AST.SqlFromElement, SqlParser, global::Miberia.AnsiSql.AST.SqlTableOrQueryFactor>(this, ref fragment, (parser, elementFragment) => parser.FromElement(in elementFragment), Tokens._COMMA, FromRecovery, SqlTableOrQueryFactor.Factory, ref fromElementList, ref commaList, false, 1, int.MaxValue)))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateFrom(fromToken, fromElementList, commaList);
                        }
                        cursor.c.Rollback();
                    }
                }
            }
            // Reset comes before recovery so TryRecover starts from rootIndex, not from wherever
            // the failed attempt stopped.
            cursor.c.Reset(rootIndex);
            global::Miberia.AnsiSql.AST.SqlFromClause sqlFromClause = null;
            global::Miberia.AnsiSql.AST.SqlFromClause mSqlFromClause = null;
            // TryRecover works on the original fragment s rather than on this cursor.
            sqlFromClause = base.TryRecover<SqlFromClause>(in s, FromRecovery, SqlFromClause.Factory);
            if (!AnyFail.MλIsFail(sqlFromClause))
            {
                mSqlFromClause = sqlFromClause;
                return mSqlFromClause;
            }
            return null;
        }
        
        /// <summary>
        /// Thin wrapper that accepts exactly what TableReference accepts and fails with a reset
        /// otherwise.
        /// </summary>
        protected virtual SqlFromElement FromElement(in Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.SqlTableReference tableRef = null;
            global::Miberia.AnsiSql.AST.SqlTableReference matchedTableRef = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                tableRef = TableReference(fragment);
                if (AnyFail.MλIsFail(tableRef))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    matchedTableRef = tableRef;
                    cursor.c.SyncParent();
                    return matchedTableRef;
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        
        /// <summary>
        /// Collects table-factor options until one fails; zero matches still returns true with
        /// options left null. It returns false only when the cursor cannot be allocated.
        /// </summary>
        protected virtual bool SeqTableFactorOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s, out IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        {
            options = null;
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.ISqlTableFactorOption o = null;
            int optionsLength = 0;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // options was set to null above, so the count starts at 0.
                optionsLength = options == null ? 0 : options.Count;
                while (true) {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    // The options gathered so far are passed in so TableFactorOption can decide
                    // whether a correlation name may be added.
                    o = TableFactorOption(fragment, options);
                    if (AnyFail.MλIsFail(o))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // options is passed by ref and can be created by AddBinding on the first
                    // match.
                    BindingOps.AddBinding<global::Miberia.AnsiSql.AST.ISqlTableFactorOption, global::Miberia.AnsiSql.AST.ISqlTableFactorOption>(ref options, o);
                    optionsLength = options == null ? 0 : options.Count;
                }
                // Fixes the list to the counted length before returning; on zero matches options
                // is still null.
                BindingOps.SetLength<global::Miberia.AnsiSql.AST.ISqlTableFactorOption>(options, optionsLength);
            }
            else
            {
                cursor.c.Reset(rootIndex);
                return false;
            }
            cursor.c.SyncParent();
            // The loop only stops on a failed option, which is rolled back, so the cursor ends
            // after the last option that matched.
            return true;
        }
        
        /// <summary>
        /// Tries four kinds of table-factor option in fixed order — table sample clause,
        /// column-name list, FOR keyword time period, correlation name — and returns the first that
        /// matches. Each attempt reallocates the cursor from s, so every kind starts at the
        /// beginning of the fragment. A null result means none matched.
        /// </summary>
        protected virtual ISqlTableFactorOption TableFactorOption(in Fragment<global::Zenletia.Parsers.Coco.Token> s, IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        {
            CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            global::Miberia.AnsiSql.AST.SqlTableSampleClause tableSample = null;
            global::Miberia.AnsiSql.AST.SqlTableSampleClause matchedTableSample = null;
            Fragment<global::Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                // Every alternative uses the same wrap: a failed sub-rule is rolled back and the
                // cursor is reset before the next kind is tried.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                tableSample = TableSampleClause(fragment);
                if (AnyFail.MλIsFail(tableSample))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    matchedTableSample = tableSample;
                    cursor.c.SyncParent();
                    return matchedTableSample;
                }
            }
            // Reset to rootIndex before the next alternative reallocates from s.
            cursor.c.Reset(rootIndex);
            
            // Variables for each alternative are declared just before its attempt and only used
            // within it.
            global::Miberia.AnsiSql.AST.SqlColumnNameList uniqueNameList = null;
            global::Miberia.AnsiSql.AST.SqlColumnNameList matchedUniqueNameList = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                uniqueNameList = ColumnNameList(fragment);
                if (AnyFail.MλIsFail(uniqueNameList))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    matchedUniqueNameList = uniqueNameList;
                    cursor.c.SyncParent();
                    return matchedUniqueNameList;
                }
            }
            cursor.c.Reset(rootIndex);
            
            global::Miberia.AnsiSql.AST.SqlForKeywordTime fssClause = null;
            global::Miberia.AnsiSql.AST.SqlForKeywordTime matchedFssClause = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                fssClause = ForKeywordTimePeriod(fragment);
                if (AnyFail.MλIsFail(fssClause))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    matchedFssClause = fssClause;
                    cursor.c.SyncParent();
                    return matchedFssClause;
                }
            }
            cursor.c.Reset(rootIndex);
            
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName co = null;
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName corrName = null;
            if (s.MλAlloc(ref cursor)) {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                co = AsCorrelationName(fragment);
                if (AnyFail.MλIsFail(co))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    corrName = co;
                    // The correlation name is returned only when CheckIfDuplicate over the options
                    // gathered so far returns true; otherwise control falls through to the reset
                    // and null even though the name parsed.
                    if (this.CheckIfDuplicate<global::Miberia.AnsiSql.AST.SqlAsCorrelationName>(options))
                    {
                        cursor.c.SyncParent();
                        return corrName;
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            // Reached when every alternative failed or the correlation name was rejected by the
            // duplicate check.
            return null;
        }
        
    }
}
