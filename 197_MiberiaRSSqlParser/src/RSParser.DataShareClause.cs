namespace Miberia.RS.Sql.Parser
{
    using Miberia.RS.Sql.Ast;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
    using AnyMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

    public partial class RSParser
    {
        /// <summary>
        /// Parses an optional SET, PUBLICACCESSIBLE, an optional = and a literal expression. Both
        /// optional tokens are tried as present first, so for SET PUBLICACCESSIBLE TRUE, SET and
        /// PUBLICACCESSIBLE match and = is tried against TRUE and fails. The no-= retry then
        /// restores to just after PUBLICACCESSIBLE and parses TRUE as the literal, giving a clause
        /// whose eqKeyword is null.
        /// </summary>
        protected virtual IRSDataShareClause DataSharePublicAccessibleClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Flag word for the backtracking: bit 2 set means the retry without SET is used up or
            // pointless, and bit 1 means the same for the retry without =. A clear bit after a
            // failed attempt is what permits one retry.
            uint l = 0u;
            Token setKeyword = null;
            Token publicAccessibleKeyword = null;
            Token eqKeyword = null;
            // Snapshots used to undo a token assignment when the matching retry skips that token,
            // so a keyword matched on a failed path is not carried into the clause.
            Token previousEq = eqKeyword;
            Token previousSet = setKeyword;
            // With no cursor for the fragment there is nothing to parse, so null is returned
            // before any checkpoint exists.
            if (!s.MλAlloc(ref c))
                return null;
            // Starting position, kept so a total failure can put the cursor back where the caller
            // handed it over.
            int p = c.c.RootIndex;
            // Checkpoint taken before SET; the retry without SET restores to it.
            c.c.Save();
            bool skipSet = false;
            while (true)
            {
                bool setMatched = true;
                if (!skipSet)
                {
                    if (!c.c.MoveNext())
                    {
                        // No token at all: bit 2 is set to block the retry without SET, because
                        // after restoring it would meet the same end of input.
                        l |= 2u;
                    }
                    else
                    {
                        // A token was present, so the bit is cleared, allowing one retry without
                        // SET if this path fails.
                        l &= ~2u;
                        previousSet = setKeyword;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            setKeyword = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            // A first token other than SET is not yet an error: control goes
                            // straight to the retry, which reads this same token again as
                            // PUBLICACCESSIBLE. For example, PUBLICACCESSIBLE = FALSE parses
                            // through that retry with setKeyword null.
                            setMatched = false;
                        }
                    }
                }
                // On the retry, skipSet leaves setMatched true, so this MoveNext reads the token
                // at the restored checkpoint.
                if (setMatched && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PUBLICACCESSIBLE, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        publicAccessibleKeyword = c.c.Value;
                        // Second checkpoint, just after PUBLICACCESSIBLE, which the no-= retry
                        // restores to.
                        c.c.Save();
                        bool skipEq = false;
                        while (true)
                        {
                            bool eqMatched = true;
                            if (!skipEq)
                            {
                                if (!c.c.MoveNext())
                                {
                                    // No token after PUBLICACCESSIBLE: retrying without = would
                                    // reach the same end, so bit 1 is set to stop that retry.
                                    l |= 1u;
                                }
                                else
                                {
                                    l &= ~1u;
                                    previousEq = eqKeyword;
                                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                                    {
                                        MλMatched(c.c.Value);
                                        eqKeyword = c.c.Value;
                                    }
                                    else
                                    {
                                        MλFailed(c.c.Value);
                                        eqMatched = false;
                                    }
                                }
                            }
                            // Reached either with = consumed or, on the retry, with = skipped; the
                            // literal is then read from the next token.
                            if (eqMatched)
                            {
                                c.c.Save();
                                // The literal is parsed on its own fragment starting at the
                                // cursor, bracketed by a checkpoint so a failed sub-parse can be
                                // rolled back.
                                Fragment<Token> fragment = c.c.CreateFragment();
                                SqlExpr expr = LiteralExpression(ref fragment);
                                if (AnyMatcherOps.MλIsFail<SqlExpr>(expr))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    // On success the cursor is synced to how far the sub-parser
                                    // advanced and the checkpoint is committed, so the literal's
                                    // tokens count as consumed.
                                    c.c.Sync();
                                    c.c.Commit();
                                    // LiteralExpression returns a SqlExpr; only a SqlLiteralExpr
                                    // result completes the clause, and any other expression falls
                                    // through to the retries below.
                                    if (expr is SqlLiteralExpr literal)
                                    {
                                        // SyncParent passes the consumed position back to the
                                        // caller's fragment before the clause is built.
                                        c.c.SyncParent();
                                        return CreatePublicAccessibleClause(setKeyword, publicAccessibleKeyword, eqKeyword, literal);
                                    }
                                }
                            }
                            // Bit 1 still clear means a real token was there when = was looked
                            // for, but = or the literal missed. One retry then runs from the
                            // checkpoint with = skipped and eqKeyword put back to its snapshot.
                            if ((l & 1u) == 0u)
                            {
                                c.c.Restore();
                                l |= 1u;
                                eqKeyword = previousEq;
                                skipEq = true;
                                continue;
                            }
                            // Both = variants failed: the PUBLICACCESSIBLE checkpoint is dropped
                            // and control goes on to the SET retry check.
                            c.c.Rollback();
                            break;
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                // The same retry rule one level up: with bit 2 clear, restore to before SET, put
                // setKeyword back and try again with SET skipped.
                if ((l & 2u) == 0u)
                {
                    c.c.Restore();
                    l |= 2u;
                    setKeyword = previousSet;
                    skipSet = true;
                    continue;
                }
                // Every variant failed: the opening checkpoint is dropped and the cursor returns
                // to the root index, so the caller sees nothing consumed.
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
        }

        /// <summary>
        /// Same structure as the PUBLICACCESSIBLE clause, but the value after the optional = must
        /// be the single ADX token rather than a literal expression. For SET MANAGEDBY ADX, = is
        /// tried against ADX and fails, the retry restores to after MANAGEDBY, and ADX matches on
        /// the next read with eqKeyword null.
        /// </summary>
        protected virtual IRSDataShareClause DataShareManagedByClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0u;
            Token setKeyword = null;
            Token managedByKeyword = null;
            Token eqKeyword = null;
            Token adxKeyword = null;
            Token previousEq = eqKeyword;
            Token previousSet = setKeyword;
            if (!s.MλAlloc(ref c))
                return null;
            int p = c.c.RootIndex;
            c.c.Save();
            bool skipSet = false;
            while (true)
            {
                bool setMatched = true;
                if (!skipSet)
                {
                    if (!c.c.MoveNext())
                    {
                        l |= 2u;
                    }
                    else
                    {
                        l &= ~2u;
                        previousSet = setKeyword;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            setKeyword = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            setMatched = false;
                        }
                    }
                }
                if (setMatched && c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MANAGEDBY, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        managedByKeyword = c.c.Value;
                        c.c.Save();
                        bool skipEq = false;
                        while (true)
                        {
                            bool eqMatched = true;
                            if (!skipEq)
                            {
                                if (!c.c.MoveNext())
                                {
                                    // No token after MANAGEDBY, so the retry without = is blocked
                                    // by setting bit 1.
                                    l |= 1u;
                                }
                                else
                                {
                                    l &= ~1u;
                                    previousEq = eqKeyword;
                                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                                    {
                                        MλMatched(c.c.Value);
                                        eqKeyword = c.c.Value;
                                    }
                                    else
                                    {
                                        MλFailed(c.c.Value);
                                        eqMatched = false;
                                    }
                                }
                            }
                            // On the retry, skipEq leaves eqMatched true, so this MoveNext reads
                            // the token right after MANAGEDBY.
                            if (eqMatched && c.c.MoveNext())
                            {
                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ADX, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    adxKeyword = c.c.Value;
                                    // ADX ends the clause, so no further token is read before the
                                    // position is handed back and the clause built.
                                    c.c.SyncParent();
                                    return CreateManagedByClause(setKeyword, managedByKeyword, eqKeyword, adxKeyword);
                                }
                                // A token other than ADX is reported, and the attempt falls
                                // through to the = retry or, after that, the SET retry.
                                MλFailed(c.c.Value);
                            }
                            if ((l & 1u) == 0u)
                            {
                                c.c.Restore();
                                l |= 1u;
                                eqKeyword = previousEq;
                                skipEq = true;
                                continue;
                            }
                            c.c.Rollback();
                            break;
                        }
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if ((l & 2u) == 0u)
                {
                    c.c.Restore();
                    l |= 2u;
                    setKeyword = previousSet;
                    skipSet = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
        }

        /// <summary>
        /// Parses SET, INCLUDENEW, an optional =, a literal, FOR, SCHEMA and a name. Unlike the two
        /// clauses above, SET is required here: a missing SET leaves matched false and the method
        /// falls through to the reset at the end with no retry. Only = is optional, handled by the
        /// same save, try, restore and skip loop.
        /// </summary>
        protected virtual IRSDataShareClause DataShareIncludenewClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Only bit 1 is used in this method, for the optional =.
            uint l = 0u;
            Token setKeyword = null;
            Token includeNewKeyword = null;
            Token eqKeyword = null;
            Token forKeyword = null;
            Token schemaKeyword = null;
            SqlName schemaName = null;
            Token previousEq = eqKeyword;
            if (!s.MλAlloc(ref c))
                return null;
            int p = c.c.RootIndex;
            // matched threads through the two required keywords; once it is false, the later
            // MoveNext is short-circuited and no further token is read.
            bool matched = c.c.MoveNext();
            if (matched)
            {
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SET, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(c.c.Value);
                    setKeyword = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            matched = matched && c.c.MoveNext();
            if (matched)
            {
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._INCLUDENEW, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(c.c.Value);
                    includeNewKeyword = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (matched)
            {
                // Checkpoint just after INCLUDENEW, the point the no-= retry restores to.
                c.c.Save();
                bool skipEq = false;
                while (true)
                {
                    bool eqMatched = true;
                    if (!skipEq)
                    {
                        if (!c.c.MoveNext())
                        {
                            l |= 1u;
                        }
                        else
                        {
                            l &= ~1u;
                            previousEq = eqKeyword;
                            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                eqKeyword = c.c.Value;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                                eqMatched = false;
                            }
                        }
                    }
                    if (eqMatched)
                    {
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        SqlExpr expr = LiteralExpression(ref fragment);
                        if (AnyMatcherOps.MλIsFail<SqlExpr>(expr))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // After the literal, FOR and SCHEMA must follow in order. A shortfall
                            // at any step, whether a missing token, a wrong token or a name that
                            // fails to parse, reaches the = retry and then the final reset. SET
                            // INCLUDENEW = TRUE FOR SCHEMA s1 matches every token on the first
                            // attempt and returns with schemaName parsed from s1.
                            if (expr is SqlLiteralExpr literal && c.c.MoveNext())
                            {
                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    forKeyword = c.c.Value;
                                    if (c.c.MoveNext())
                                    {
                                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SCHEMA, this, default(RObjectType)))
                                        {
                                            MλMatched(c.c.Value);
                                            schemaKeyword = c.c.Value;
                                            c.c.Save();
                                            fragment = c.c.CreateFragment();
                                            // The schema name is a full Name sub-parse on its own
                                            // fragment, bracketed by a checkpoint like the
                                            // literal.
                                            SqlName parsedName = Name(ref fragment);
                                            if (AnyMatcherOps.MλIsFail<SqlName>(parsedName))
                                            {
                                                c.c.Rollback();
                                            }
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                schemaName = parsedName;
                                                c.c.SyncParent();
                                                return CreateIncludenewClause(setKeyword, includeNewKeyword, eqKeyword, literal, forKeyword, schemaKeyword, schemaName);
                                            }
                                        }
                                        else
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                    }
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                }
                            }
                        }
                    }
                    // Retry without = from the checkpoint after INCLUDENEW; after the second
                    // failure that checkpoint is rolled back.
                    if ((l & 1u) == 0u)
                    {
                        c.c.Restore();
                        l |= 1u;
                        eqKeyword = previousEq;
                        skipEq = true;
                        continue;
                    }
                    c.c.Rollback();
                    break;
                }
            }
            // Reached on any failure, including a missing SET or INCLUDENEW, which never opened
            // the = checkpoint; the cursor returns to its starting index.
            c.c.Reset(p);
            return null;
        }

        /// <summary>
        /// Parses an optional ALL, then TABLE or TABLES, an optional IN SCHEMA pair, and a name
        /// list. Three flag bits drive the retries: 4 for skipping ALL, 2 for switching the kind
        /// keyword from TABLE to TABLES, and 1 for skipping IN SCHEMA. For ALL TABLES IN SCHEMA s1,
        /// ALL matches, TABLES fails the TABLE test and then passes the TABLES test, IN and SCHEMA
        /// match, and s1 is parsed as the name list.
        /// </summary>
        protected virtual IRSDataShareClause DataShareTableClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0u;
            Token allKeyword = null;
            Token tableKeyword = null;
            Token inKeyword = null;
            Token schemaKeyword = null;
            // IN and SCHEMA are snapshotted together because they are consumed as a pair and must
            // be undone together when the retry skips them.
            Token previousIn = null;
            Token previousSchema = null;
            Token previousAll = allKeyword;
            if (!s.MλAlloc(ref c))
                return null;
            int p = c.c.RootIndex;
            c.c.Save();
            bool skipAll = false;
            while (true)
            {
                bool allMatched = true;
                if (!skipAll)
                {
                    if (!c.c.MoveNext())
                    {
                        l |= 4u;
                    }
                    else
                    {
                        l &= ~4u;
                        previousAll = allKeyword;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            allKeyword = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            allMatched = false;
                        }
                    }
                }
                if (allMatched && c.c.MoveNext())
                {
                    // Checkpoint at the kind token, so the TABLES test can look at this same token
                    // after the TABLE path fails.
                    c.c.Save();
                    // Cleared on each outer attempt, meaning the TABLES alternative has not yet
                    // been tried for this kind token.
                    l &= ~2u;
                    bool kindMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType));
                    if (kindMatched)
                        MλMatched(c.c.Value);
                    else
                        MλFailed(c.c.Value);
                    // Runs at most twice per outer attempt: once with the TABLE result and, while
                    // bit 2 is still clear, once more after testing TABLES.
                    while (true)
                    {
                        if (kindMatched)
                        {
                            // Whichever of TABLE or TABLES matched is stored, so the factory
                            // receives the keyword token actually present.
                            tableKeyword = c.c.Value;
                            c.c.Save();
                            bool skipSchema = false;
                            while (true)
                            {
                                bool schemaMatched = true;
                                if (!skipSchema)
                                {
                                    if (!c.c.MoveNext())
                                    {
                                        l |= 1u;
                                    }
                                    else
                                    {
                                        l &= ~1u;
                                        previousSchema = schemaKeyword;
                                        previousIn = inKeyword;
                                        // schemaMatched starts false here, so the pair counts only
                                        // when IN is followed directly by SCHEMA; IN followed by
                                        // anything else sends the attempt to the retry without IN
                                        // SCHEMA.
                                        schemaMatched = false;
                                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IN, this, default(RObjectType)))
                                        {
                                            MλMatched(c.c.Value);
                                            inKeyword = c.c.Value;
                                            if (c.c.MoveNext())
                                            {
                                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SCHEMA, this, default(RObjectType)))
                                                {
                                                    MλMatched(c.c.Value);
                                                    schemaKeyword = c.c.Value;
                                                    schemaMatched = true;
                                                }
                                                else
                                                {
                                                    MλFailed(c.c.Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                    }
                                }
                                // Reached with IN SCHEMA consumed or, on the retry, skipped. For
                                // TABLE t1, t2, ALL first fails on TABLE and is skipped, then IN
                                // fails on t1, the retry restores to after TABLE, and t1, t2
                                // become the list.
                                if (schemaMatched)
                                {
                                    c.c.Save();
                                    Fragment<Token> fragment = c.c.CreateFragment();
                                    SqlNameList names = NameList(ref fragment);
                                    if (AnyMatcherOps.MλIsFail<SqlNameList>(names))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        c.c.SyncParent();
                                        return CreateDataShareTableClause(allKeyword, tableKeyword, inKeyword, schemaKeyword, names);
                                    }
                                }
                                if ((l & 1u) == 0u)
                                {
                                    c.c.Restore();
                                    l |= 1u;
                                    schemaKeyword = previousSchema;
                                    inKeyword = previousIn;
                                    skipSchema = true;
                                    continue;
                                }
                                c.c.Rollback();
                                break;
                            }
                            // After both IN SCHEMA variants fail, the cursor goes back to the
                            // kind-token checkpoint so the TABLES test below examines the same
                            // token.
                            c.c.Restore();
                        }
                        if ((l & 2u) == 0u)
                        {
                            l |= 2u;
                            // The kind token is re-tested as TABLES without moving the cursor; on
                            // a match the loop repeats with kindMatched true and runs the whole IN
                            // SCHEMA and name-list sequence again.
                            kindMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLES, this, default(RObjectType));
                            if (kindMatched)
                            {
                                MλMatched(c.c.Value);
                                continue;
                            }
                            MλFailed(c.c.Value);
                        }
                        // Neither kind keyword led to a parse: the kind checkpoint is dropped and
                        // control goes on to the ALL retry.
                        c.c.Rollback();
                        break;
                    }
                }
                // Bit 4 governs the retry without ALL, which restores allKeyword from its
                // snapshot.
                if ((l & 4u) == 0u)
                {
                    c.c.Restore();
                    l |= 4u;
                    allKeyword = previousAll;
                    skipAll = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
        }

        /// <summary>
        /// Same shape as the table clause, with FUNCTION or FUNCTIONS as the kind keyword
        /// (FUNCTIONS taken from the Pg token set). The tail is parsed as a comma-separated
        /// sequence of names with optional parameter lists instead of a name list.
        /// </summary>
        protected virtual IRSDataShareClause DataShareFunctionClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0u;
            Token allKeyword = null;
            Token functionKeyword = null;
            Token inKeyword = null;
            Token schemaKeyword = null;
            // Filled through ref by the sequence parser: the parsed items and, separately, the
            // comma tokens between them, both passed on to the factory.
            IList<RSNameAndParameters> functions = null;
            IList<Token> commas = null;
            Token previousIn = null;
            Token previousSchema = null;
            Token previousAll = allKeyword;
            if (!s.MλAlloc(ref c))
                return null;
            int p = c.c.RootIndex;
            c.c.Save();
            bool skipAll = false;
            while (true)
            {
                bool allMatched = true;
                if (!skipAll)
                {
                    if (!c.c.MoveNext())
                    {
                        l |= 4u;
                    }
                    else
                    {
                        l &= ~4u;
                        previousAll = allKeyword;
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            allKeyword = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            allMatched = false;
                        }
                    }
                }
                if (allMatched && c.c.MoveNext())
                {
                    c.c.Save();
                    l &= ~2u;
                    bool kindMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FUNCTION, this, default(RObjectType));
                    if (kindMatched)
                        MλMatched(c.c.Value);
                    else
                        MλFailed(c.c.Value);
                    while (true)
                    {
                        if (kindMatched)
                        {
                            functionKeyword = c.c.Value;
                            c.c.Save();
                            bool skipSchema = false;
                            while (true)
                            {
                                bool schemaMatched = true;
                                if (!skipSchema)
                                {
                                    if (!c.c.MoveNext())
                                    {
                                        l |= 1u;
                                    }
                                    else
                                    {
                                        l &= ~1u;
                                        previousSchema = schemaKeyword;
                                        previousIn = inKeyword;
                                        schemaMatched = false;
                                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._IN, this, default(RObjectType)))
                                        {
                                            MλMatched(c.c.Value);
                                            inKeyword = c.c.Value;
                                            if (c.c.MoveNext())
                                            {
                                                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SCHEMA, this, default(RObjectType)))
                                                {
                                                    MλMatched(c.c.Value);
                                                    schemaKeyword = c.c.Value;
                                                    schemaMatched = true;
                                                }
                                                else
                                                {
                                                    MλFailed(c.c.Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                    }
                                }
                                if (schemaMatched)
                                {
                                    c.c.Save();
                                    Fragment<Token> fragment = c.c.CreateFragment();
                                    // base.Seq repeats NameAndArguments, adapted to the
                                    // element-parser delegate by a lambda, with COMMA as the
                                    // separator, writing results into functions and commas. Its
                                    // bool result is tested with the nullable matcher ops rather
                                    // than the any-type ops used for node results.
                                    if (!NullableMatcherOps.MλIsFail<bool>(base.Seq<RSNameAndParameters, RSParser>(this, ref fragment, new BaseParser.SequenceElementParser<RSNameAndParameters, RSParser>((RSParser parser, Fragment<Token> part) => parser.NameAndArguments(in part)), AnsiTokens._COMMA, ref functions, ref commas, false, 1, int.MaxValue)))
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        c.c.SyncParent();
                                        return CreateDataShareFunctionClause(allKeyword, functionKeyword, inKeyword, schemaKeyword, functions, commas);
                                    }
                                    // A failed sequence rolls back its checkpoint and falls
                                    // through to the retry without IN SCHEMA.
                                    c.c.Rollback();
                                }
                                if ((l & 1u) == 0u)
                                {
                                    c.c.Restore();
                                    l |= 1u;
                                    schemaKeyword = previousSchema;
                                    inKeyword = previousIn;
                                    skipSchema = true;
                                    continue;
                                }
                                c.c.Rollback();
                                break;
                            }
                            c.c.Restore();
                        }
                        if ((l & 2u) == 0u)
                        {
                            l |= 2u;
                            // Second kind test, against FUNCTIONS on the same token, mirroring the
                            // TABLES test in the table clause.
                            kindMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(PgTokens._FUNCTIONS, this, default(RObjectType));
                            if (kindMatched)
                            {
                                MλMatched(c.c.Value);
                                continue;
                            }
                            MλFailed(c.c.Value);
                        }
                        c.c.Rollback();
                        break;
                    }
                }
                if ((l & 4u) == 0u)
                {
                    c.c.Restore();
                    l |= 4u;
                    allKeyword = previousAll;
                    skipAll = true;
                    continue;
                }
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
        }

        /// <summary>
        /// Parses a required name followed by an optional parameter list, building the node from
        /// the name and either the list or null. When the tokens after the name do not form a
        /// parameter list, the cursor is put back just after the name and parameters stays null.
        /// </summary>
        protected virtual RSNameAndParameters NameAndArguments(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            SqlName name = null;
            SqlParameterList parameters = null;
            SqlParameterList previousParameters = parameters;
            if (!s.MλAlloc(ref c))
                return null;
            int p = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlName parsedName = Name(ref fragment);
            // Without a name the whole item fails: the checkpoint is dropped, the cursor goes back
            // to the start and null is returned.
            if (AnyMatcherOps.MλIsFail<SqlName>(parsedName))
            {
                c.c.Rollback();
                c.c.Reset(p);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            name = parsedName;
            // Two checkpoints: the outer one marks the position just after the name for the
            // optional group, and the inner one brackets the ParameterList sub-parse itself.
            c.c.Save();
            previousParameters = parameters;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlParameterList parsedParameters = ParameterList(ref fragment);
            if (AnyMatcherOps.MλIsFail<SqlParameterList>(parsedParameters))
            {
                // On failure the inner checkpoint is rolled back and the outer one restored, so
                // the tokens after the name stay unconsumed for the caller.
                c.c.Rollback();
                c.c.Restore();
                parameters = previousParameters;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                parameters = parsedParameters;
            }
            // Reached on both paths, so a name on its own is a complete match.
            c.c.SyncParent();
            return CreateNameAndArguments(name, parameters);
        }
    }
}
