/*
 * Recognizes T-SQL option clauses from a token fragment by hand-written recursive descent:
 * ENCRYPTION_TYPE settings, MASKED with an optional masking function, single column option
 * keywords, DATA_COMPRESSION with an optional ON PARTITIONS list, and the values or ranges inside
 * that list. Every method allocates a cursor over its fragment, records the root index and walks
 * token by token. When a required part fails, the method resets to that index and returns null.
 * Optional parts are tried behind a save point and undone with Restore or Rollback, while
 * sub-rules run on a fragment created at the current cursor and their progress is taken over with
 * Sync and Commit. Each non-null return calls SyncParent first and builds its node through a
 * Create factory, passing null for any part that was absent.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
    {
        /// <summary>
        /// Matches ENCRYPTION_TYPE = followed by DETERMINISTIC or RANDOMIZED and passes the chosen
        /// setting token to the factory as the third argument. If any of the three parts is
        /// missing, it returns null with the cursor reset to its starting index.
        /// </summary>
        protected virtual TSqlEncryptionTypeEquals EncryptionTypeEquals(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var lastCursorIndex = 0;
            Token tkencryptiontype = null;
            Token tkeq = null;
            Token tknd = null;
            var matched = false;
            if (s.MλAlloc(ref c))
            {
                // This root index is the target of every failure reset below, so a null result
                // sends the cursor back to where this rule began.
                lastCursorIndex = c.c.RootIndex;
                var ok = c.c.MoveNext();
                if (ok)
                {
                    // Each required token is tested only while ok is still true, so the first
                    // mismatch skips the remaining tests and falls through to the reset below.
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ENCRYPTION_TYPE, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tkencryptiontype = c.c.Value;
                        ok = c.c.MoveNext();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (ok)
                {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tkeq = c.c.Value;
                        ok = c.c.MoveNext();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (!ok)
                {
                    c.c.Reset(lastCursorIndex);
                    return null;
                }
                // The save point lets both alternatives be tested at the same token. If neither
                // matches, it is discarded with Rollback before the reset.
                c.c.Save();
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DETERMINISTIC, this, default(RObjectType));
                if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            if (!matched)
            {
                // RANDOMIZED is tried only when DETERMINISTIC did not match, at the same cursor
                // position; for example, ENCRYPTION_TYPE = RANDOMIZED fails the first test and
                // succeeds here.
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RANDOMIZED, this, default(RObjectType));
                if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
            }
            if (!matched)
            {
                c.c.Rollback();
                c.c.Reset(lastCursorIndex);
                return null;
            }
            // The current token is whichever alternative matched, so the node records the actual
            // setting rather than a fixed keyword.
            tknd = c.c.Value;
            c.c.SyncParent();
            return CreateEncryptionTypeEquals(tkencryptiontype, tkeq, tknd);
        }

        /// <summary>
        /// Parses MASKED with an optional WITH ( FUNCTION = expression ) tail. A missing MASKED
        /// returns null, but a missing or incomplete tail still yields a node holding only the
        /// MASKED token.
        /// </summary>
        protected virtual TSqlColumnMaskedOption ColumnMaskedOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var lastCursorIndex = 0;
            Token tkmasked = null;
            Token tkw = null;
            Token tklpar = null;
            Token tkf = null;
            Token tkeq = null;
            SqlExpr expr = null;
            Token tkrpar = null;
            Token memotkw = null;
            Token memotklpar = null;
            Token memotkf = null;
            Token memotkeq = null;
            SqlExpr memoexpr = null;
            Token memotkrpar = null;
            if (s.MλAlloc(ref c))
            {
                lastCursorIndex = c.c.RootIndex;
                var ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MASKED, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tkmasked = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (!ok)
                {
                    c.c.Reset(lastCursorIndex);
                    return null;
                }
                // Save point for the optional tail; the Restore at the end of the method returns
                // here whenever any part of the tail fails.
                c.c.Save();
                // With no token after MASKED the input ends here, so the option is complete
                // without a tail.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreateColumnMaskedOption(tkmasked, tkw, tklpar, tkf, tkeq, expr, tkrpar);
                }
                // The memo copies keep the tail values from before the attempt, all still null at
                // this point, and are copied back on failure. A partly matched tail such as WITH (
                // FUNCTION therefore leaves no tail tokens in the result.
                memotkrpar = tkrpar;
                memoexpr = expr;
                memotkeq = tkeq;
                memotkf = tkf;
                memotklpar = tklpar;
                memotkw = tkw;
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tkw = c.c.Value;
                    ok = c.c.MoveNext();
                }
                else
                {
                    MλFailed(c.c.Value);
                }
                if (ok)
                {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tklpar = c.c.Value;
                        ok = c.c.MoveNext();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (ok)
                {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FUNCTION, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tkf = c.c.Value;
                        ok = c.c.MoveNext();
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (ok)
                {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tkeq = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
                if (ok)
                {
                    // There is no MoveNext after the equals sign, because the rules in this file
                    // begin with their own MoveNext; the caller leaves the cursor on the last
                    // consumed token before creating a fragment, then moves on once the sub-rule's
                    // position is synced.
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var matchResult = Expression(ref fragment);
                    // A failed expression rolls back the save taken just before it and clears ok,
                    // which sends control to the Restore fallback at the end.
                    if (ObjectMatcherOps.MλIsFail<SqlExpr>(matchResult))
                    {
                        c.c.Rollback();
                        ok = false;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        expr = matchResult;
                        ok = c.c.MoveNext();
                    }
                }
                if (ok)
                {
                    ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        tkrpar = c.c.Value;
                        c.c.SyncParent();
                        // The full tail matched, so the node carries all seven parts.
                        return CreateColumnMaskedOption(tkmasked, tkw, tklpar, tkf, tkeq, expr, tkrpar);
                    }
                    MλFailed(c.c.Value);
                }
            }
            // Fallback for a failed tail: the cursor goes back to the save point after MASKED and
            // the memo values are put back, giving the same result as MASKED alone.
            c.c.Restore();
            tkrpar = memotkrpar;
            expr = memoexpr;
            tkeq = memotkeq;
            tkf = memotkf;
            tklpar = memotklpar;
            tkw = memotkw;
            c.c.SyncParent();
            return CreateColumnMaskedOption(tkmasked, tkw, tklpar, tkf, tkeq, expr, tkrpar);
        }

        /// <summary>
        /// Matches a single keyword from FILESTREAM, SPARSE and ROWGUIDCOL, tested in that order at
        /// the same position. The node wraps whichever token matched; if none does, the cursor is
        /// reset and null is returned.
        /// </summary>
        protected virtual TSqlColumnOptionKeyword ColumnOptionKeyword(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var lastCursorIndex = 0;
            Token tkb = null;
            var matched = false;
            if (s.MλAlloc(ref c))
            {
                lastCursorIndex = c.c.RootIndex;
                // With no token left there is nothing to test, so the rule fails at once.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(lastCursorIndex);
                    return null;
                }
                c.c.Save();
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._FILESTREAM, this, default(RObjectType));
                if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
            }
            else
            {
                c.c.Restore();
            }
            if (!matched)
            {
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SPARSE, this, default(RObjectType));
                if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
            }
            if (!matched)
            {
                matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ROWGUIDCOL, this, default(RObjectType));
                if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
            }
            if (!matched)
            {
                c.c.Rollback();
                c.c.Reset(lastCursorIndex);
                return null;
            }
            tkb = c.c.Value;
            c.c.SyncParent();
            return CreateColumnOptionKeyword(tkb);
        }

        /// <summary>
        /// Matches ON PARTITIONS ( item, item, ... ) with at least one item. A missing keyword,
        /// parenthesis or item makes the whole clause fail with null and a reset to the start.
        /// </summary>
        protected virtual TSqlOnPartitions OnPartitions(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var lastCursorIndex = 0;
            Token tkon = null;
            Token tkpart = null;
            Token tklpar = null;
            IList<TSqlPartitionsItem> items = null;
            IList<Token> operators = null;
            Token tkrpar = null;
            var ok = s.MλAlloc(ref c);
            if (ok)
            {
                lastCursorIndex = c.c.RootIndex;
                ok = c.c.MoveNext();
            }
            if (ok)
            {
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tkon = c.c.Value;
                    ok = c.c.MoveNext();
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITIONS, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tkpart = c.c.Value;
                    ok = c.c.MoveNext();
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tklpar = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    // Seq calls PartitionsItem on the inner fragment with the comma token as
                    // separator, and items and operators receive through ref what it collects. The
                    // bounds 1 and int.MaxValue require at least one item, so ON PARTITIONS ( )
                    // fails here and the whole clause is reset.
                    if (NullableMatcherOps.MλIsFail<bool>(Seq<TSqlPartitionsItem, TSqlParser>(this, ref fragment, (p, s2) => p.PartitionsItem(in s2), AnsiTokens._COMMA, ref items, ref operators, false, 1, int.MaxValue)))
                    {
                        c.c.Rollback();
                        c.c.Reset(lastCursorIndex);
                        return null;
                    }
                    // Sync and Commit take over the position the list reached, so the following
                    // MoveNext lands on the token after the last item, which must be the closing
                    // parenthesis.
                    c.c.Sync();
                    c.c.Commit();
                    ok = c.c.MoveNext();
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tkrpar = c.c.Value;
                    c.c.SyncParent();
                    return CreateOnPartitions(tkon, tkpart, tklpar, items, operators, tkrpar);
                }
                MλFailed(c.c.Value);
            }
            // Reached when a required token fails. The only save point in this method has already
            // been committed or rolled back on every path that gets here, so a plain reset is
            // enough.
            c.c.Reset(lastCursorIndex);
            return null;
        }

        /// <summary>
        /// Parses one partition entry: an expression, optionally followed by TO and a second
        /// expression. For example, 3 gives (3, null, null) and 3 TO 5 gives (3, TO, 5).
        /// </summary>
        protected virtual TSqlPartitionsItem PartitionsItem(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var lastCursorIndex = 0;
            SqlExpr expr = null;
            SqlExpr expr1 = null;
            Token tkto = null;
            SqlExpr toExpr = null;
            SqlExpr expr2 = null;
            SqlExpr memoexpr2 = null;
            Token memotkto = null;
            if (s.MλAlloc(ref c))
            {
                lastCursorIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                expr = Expression(ref fragment);
                // The first expression is required; if it fails, its save is rolled back and the
                // item returns null after a reset.
                if (ObjectMatcherOps.MλIsFail<SqlExpr>(expr))
                {
                    c.c.Rollback();
                    c.c.Reset(lastCursorIndex);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                expr1 = expr;
                // Save point for the optional range tail; a missing TO or a failed second
                // expression restores to here.
                c.c.Save();
                // End of input right after the first expression gives a single-value item.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreatePartitionsItem(expr1, tkto, expr2);
                }
                memoexpr2 = expr2;
                memotkto = tkto;
                var matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TO_, this, default(RObjectType));
                if (!matched)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    tkto = c.c.Value;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    toExpr = Expression(ref fragment);
                    // If the expression after TO fails, its save is rolled back and control falls
                    // to the Restore below, which drops the TO as well. Input such as 3 TO
                    // followed by something unparseable thus yields the single-value item 3.
                    if (ObjectMatcherOps.MλIsFail<SqlExpr>(toExpr))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        expr2 = toExpr;
                        c.c.SyncParent();
                        return CreatePartitionsItem(expr1, tkto, expr2);
                    }
                }
            }
            c.c.Restore();
            expr2 = memoexpr2;
            tkto = memotkto;
            c.c.SyncParent();
            return CreatePartitionsItem(expr1, tkto, expr2);
        }

        /// <summary>
        /// Matches DATA_COMPRESSION = followed by one of NONE, ROW, PAGE, COLUMNSTORE or
        /// COLUMNSTORE_ARCHIVE, tested in that order, then an optional ON PARTITIONS clause. A
        /// missing keyword, equals sign or setting returns null after a reset.
        /// </summary>
        protected virtual TSqlDataCompression DataCompression(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var lastCursorIndex = 0;
            Token tkdc = null;
            Token tkeq = null;
            Token tksetting = null;
            TSqlOnPartitions onpart = null;
            TSqlOnPartitions memoonpart = onpart;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                onpart = memoonpart;
                c.c.SyncParent();
                return CreateDataCompression(tkdc, tkeq, tksetting, onpart);
            }
            lastCursorIndex = c.c.RootIndex;
            var ok = c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DATA_COMPRESSION, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tkdc = c.c.Value;
                    ok = c.c.MoveNext();
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                ok = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    tkeq = c.c.Value;
                    ok = c.c.MoveNext();
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                // Save point shared by the setting alternatives; it is discarded with Rollback
                // when none of the five matches.
                c.c.Save();
                var matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NONE, this, default(RObjectType));
                if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
                if (!matched)
                {
                    matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._ROW, this, default(RObjectType));
                    if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PAGE, this, default(RObjectType));
                    if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLUMNSTORE, this, default(RObjectType));
                    if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLUMNSTORE_ARCHIVE, this, default(RObjectType));
                    if (matched) MλMatched(c.c.Value); else MλFailed(c.c.Value);
                }
                // For DATA_COMPRESSION = PAGE ON PARTITIONS (2), PAGE is kept as the setting and
                // the partition clause is parsed next; without ON, the node gets a null partition
                // part.
                if (matched)
                {
                    tksetting = c.c.Value;
                    c.c.Save();
                    memoonpart = onpart;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var matchResult = OnPartitions(in fragment);
                    // A failed OnPartitions is not an error here: the cursor is rolled back and
                    // restored to just after the setting, and onpart keeps its null memo value, so
                    // the node is still built.
                    if (ObjectMatcherOps.MλIsFail<TSqlOnPartitions>(matchResult))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        onpart = memoonpart;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        onpart = matchResult;
                    }
                    c.c.SyncParent();
                    return CreateDataCompression(tkdc, tkeq, tksetting, onpart);
                }
                c.c.Rollback();
            }
            c.c.Reset(lastCursorIndex);
            return null;
        }
    }
}
