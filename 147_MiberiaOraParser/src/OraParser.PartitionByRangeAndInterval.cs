/*
 * Parses range-partitioning clauses of the form PARTITION BY RANGE (names) with an optional
 * INTERVAL (expression) that can itself carry an optional STORE IN (names), plus VALUES LESS THAN
 * (value, ...) bounds. Each rule method opens a cursor over its fragment and records the starting
 * index. It matches keywords one at a time through MatchNext and parses nested parts such as name
 * lists and expressions through sub-rules, each wrapped in a checkpoint. On any mandatory mismatch
 * the rule resets the cursor to the start and returns null. On success it syncs the parent cursor
 * and builds the node through a Create factory method.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Advances the cursor by one token and tests it against the requested token kind. Running
        /// out of tokens, a null token or a wrong kind all return false with matched left null, and
        /// only the last two are reported through MλFailed. The cursor has already moved even on
        /// failure, which is why callers reset it to their start index after a false result.
        /// </summary>
        private bool MatchNext(ref CursorForFragment<Token> c, int kind, out Token? matched)
        {
            matched = null;
            if (!c.c.MoveNext())
            {
                return false;
            }
            var value = c.c.Value;
            // A null token is treated as a mismatch rather than passed to MλMatch.
            var ok = !(value is null) && value.MλMatch<RObjectType>(kind, this, default(RObjectType));
            if (!ok)
            {
                MλFailed(value);
                return false;
            }
            MλMatched(value);
            matched = value;
            return true;
        }

        /// <summary>
        /// Requires PARTITION BY RANGE, a parenthesised name list and the closing parenthesis. Any
        /// failure among these returns null with the cursor reset. An INTERVAL clause after them is
        /// optional, and if it does not parse the node is still built with a null interval.
        /// </summary>
        protected virtual OraPartitionByRange? PartitionByRange(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var token = 0;
            Token? s0 = default;
            Token? s1 = default;
            Token? s2 = default;
            Token? s3 = default;
            SqlNameList? s4 = default;
            SqlNameList? s5 = default;
            Token? s6 = default;
            OraPartitionByInterval? s7 = default;
            OraPartitionByInterval? s8 = default;
            // r0 keeps the default (null) value of s8 so the optional interval can be put back to
            // it when parsing fails.
            var r0 = s8;
            if (s.MλAlloc(ref c))
            {
                // The starting index is kept so that every failure path can rewind the cursor to
                // where this rule began.
                token = c.c.RootIndex;

                // The || chain stops at the first keyword that does not match, so for input
                // PARTITION BY LIST only three tokens are read before the reset.
                if (!MatchNext(ref c, SqlTokens._PARTITION, out s0)
                    || !MatchNext(ref c, SqlTokens._BY, out s1)
                    || !MatchNext(ref c, SqlTokens._RANGE, out s2)
                    || !MatchNext(ref c, SqlTokens._LPAR, out s3))
                {
                    c.c.Reset(token);
                    return null;
                }

                // The Save here is closed by the Rollback on the failure path or by the Commit on
                // the success path, so both paths leave the checkpoints balanced.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                s4 = NameList(ref fragment);
                if (FailOps.MλIsFail(s4))
                {
                    c.c.Rollback();
                    c.c.Reset(token);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                s5 = s4;

                if (!MatchNext(ref c, SqlTokens._RPAR, out s6))
                {
                    c.c.Reset(token);
                    return null;
                }

                // From here on nothing can make the rule fail: an unparsable INTERVAL only rolls
                // back and restores, and s8 keeps r0.
                c.c.Save();
                r0 = s8;
                c.c.Save();
                fragment = c.c.CreateFragment();
                s7 = PartitionByInterval(in fragment);  // Optional
                if (FailOps.MλIsFail(s7))
                {
                    c.c.Rollback();
                    c.c.Restore();
                    s8 = r0;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    s8 = s7;
                }
            }
            else
            {
                // Reached only when the fragment could not be allocated; no node is built.
                c.c.Reset(token);
                return null;
            }
            // Only the success path reaches this point, since every mandatory failure above
            // returns early.
            c.c.SyncParent();
            return CreatePartitionByRange(
                s0,
                s1,
                s2,
                s3!,
                s5!,
                s6!,
                s8);
        }
        /// <summary>
        /// Parses INTERVAL ( expression ) and an optional STORE IN clause after it. A missing
        /// keyword, a failed expression or a missing closing parenthesis rewinds to the start and
        /// returns null.
        /// </summary>
        protected virtual OraPartitionByInterval? PartitionByInterval(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var token = 0;
            Token? s0 = default;
            Token? s1 = default;
            SqlExpr? s2 = default;
            SqlExpr? s3 = default;
            Token? s4 = default;
            OraStoreIn? s5 = default;
            OraStoreIn? s6 = default;
            var r0 = s6;
            if (s.MλAlloc(ref c))
            {
                token = c.c.RootIndex;

                if (!MatchNext(ref c, SqlTokens._INTERVAL, out s0)
                    || !MatchNext(ref c, SqlTokens._LPAR, out s1))
                {
                    c.c.Reset(token);
                    return null;
                }

                c.c.Save();
                var fragment = c.c.CreateFragment();
                s2 = Expression(ref fragment);
                if (FailOps.MλIsFail(s2))
                {
                    c.c.Rollback();
                    c.c.Reset(token);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                s3 = s2;

                if (!MatchNext(ref c, SqlTokens._RPAR, out s4))
                {
                    c.c.Reset(token);
                    return null;
                }

                // The STORE IN part is optional in the same way as the interval in
                // PartitionByRange: on failure the cursor is restored and s6 stays null.
                c.c.Save();
                r0 = s6;
                c.c.Save();
                fragment = c.c.CreateFragment();
                s5 = StoreIn(in fragment);  // Optional
                if (FailOps.MλIsFail(s5))
                {
                    c.c.Rollback();
                    c.c.Restore();
                    s6 = r0;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    s6 = s5;
                }
            }
            else
            {
                c.c.Reset(token);
                return null;
            }
            c.c.SyncParent();
            return CreatePartitionByInterval(
                s0,
                s1!,
                s3!,
                s4!,
                s6);
        }
        /// <summary>
        /// Parses STORE IN ( names ) with every part mandatory. Each failing branch falls through
        /// to the single reset-and-return-null at the end instead of returning early.
        /// </summary>
        protected virtual OraStoreIn? StoreIn(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var token = 0;
            Token? s0 = default;
            Token? s1 = default;
            Token? s2 = default;
            SqlNameList? s3 = default;
            SqlNameList? s4 = default;
            Token? s5 = default;
            if (s.MλAlloc(ref c))
            {
                token = c.c.RootIndex;

                if (MatchNext(ref c, Tokens._STORE, out s0)
                    && MatchNext(ref c, SqlTokens._IN, out s1)
                    && MatchNext(ref c, SqlTokens._LPAR, out s2))
                {
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    s3 = NameList(ref fragment);
                    if (FailOps.MλIsFail(s3))
                    {
                        // Only this checkpoint is undone here; the rewind to the rule's start
                        // happens at the shared reset below.
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        s4 = s3;
                        if (MatchNext(ref c, SqlTokens._RPAR, out s5))
                        {
                            c.c.SyncParent();
                            return CreateStoreIn(
                                s0,
                                s1!,
                                s2!,
                                s4!,
                                s5!);
                        }
                    }
                }
            }
            c.c.Reset(token);
            return null;
        }

        /// <summary>
        /// Parses VALUES LESS THAN ( v1, v2, ... ) where each value is MAXVALUE or an expression.
        /// Values and separating commas are collected into s5 and s8. For example, (10, MAXVALUE)
        /// yields s5 = [10, MAXVALUE] and one comma in s8.
        /// </summary>
        protected virtual OraRangeValuesClause? RangeValuesClause(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var token = 0;
            Token? s0 = default;
            Token? s1 = default;
            Token? s2 = default;
            Token? s3 = default;
            OraLiteralOrMaxValue? s4 = default;
            IList<OraLiteralOrMaxValue>? s5 = default;
            Token? s6 = default;
            OraLiteralOrMaxValue? s7 = default;
            IList<Token>? s8 = default;
            Token? s9 = default;
            (int commas, int items, Token? comma) tmp1 = default;
            if (s.MλAlloc(ref c))
            {
                token = c.c.RootIndex;

                if (MatchNext(ref c, SqlTokens._VALUES, out s0)
                    && MatchNext(ref c, Tokens._LESS, out s1)
                    && MatchNext(ref c, Tokens._THAN, out s2)
                    && MatchNext(ref c, SqlTokens._LPAR, out s3))
                {
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    s4 = LiteralOrMaxValue(in fragment);
                    if (FailOps.MλIsFail(s4))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        BindOps.AddBinding<OraLiteralOrMaxValue, OraLiteralOrMaxValue>(ref s5, s4);

                        // Each full iteration opens two checkpoints (comma, then value) and closes
                        // both with the two Commits. A failed iteration exits with one checkpoint
                        // still open, and the Rollback after the loop closes it.
                        while (true)
                        {
                            c.c.Save();
                            // The snapshot is taken before the comma is tried, so it reflects only
                            // completed iterations.
                            tmp1 = (s8 == null ? 0 : s8.Count, s5 == null ? 0 : s5.Count, s6);
                            if (!MatchNext(ref c, SqlTokens._COMMA, out s6))
                            {
                                break;
                            }

                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            s7 = LiteralOrMaxValue(in fragment);
                            if (FailOps.MλIsFail(s7))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            BindOps.AddBinding<OraLiteralOrMaxValue, OraLiteralOrMaxValue>(ref s5, s7);

                            if (FailOps.MλIsFail(s6))
                            {
                                break;
                            }
                            BindOps.AddBinding<Token, Token>(ref s8, s6);
                            c.c.Commit();
                        }
                        // Truncating to the snapshot drops anything added during the iteration
                        // that ended the loop. For (10,) the second comma matches but no value
                        // follows, so the lists are cut back to one item and no commas.
                        BindOps.SetLength<Token>(s8, tmp1.commas);
                        BindOps.SetLength<OraLiteralOrMaxValue>(s5, tmp1.items);
                        s6 = tmp1.comma;

                        // Rewinds to the iteration's starting checkpoint so that the closing
                        // parenthesis is looked for right after the last complete value. In the
                        // (10,) case the parenthesis check then meets the trailing comma and the
                        // rule returns null.
                        c.c.Rollback();
                        if (MatchNext(ref c, SqlTokens._RPAR, out s9))
                        {
                            c.c.SyncParent();
                            return CreateRangeValuesClause(
                                s0,
                                s1!,
                                s2!,
                                s3!,
                                s5,
                                s8,
                                s9);
                        }
                    }
                }
            }
            c.c.Reset(token);
            return null;
        }
        /// <summary>
        /// Tries the MAXVALUE keyword first and then falls back to a general expression. Both
        /// alternatives start from the same token, and null is returned if neither matches.
        /// </summary>
        protected virtual OraLiteralOrMaxValue? LiteralOrMaxValue(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            var token = 0;
            Token? s10 = default;
            if (s.MλAlloc(ref c))
            {
                token = c.c.RootIndex;

                if (MatchNext(ref c, SqlTokens._MAXVALUE, out s10))
                {
                    c.c.SyncParent();
                    return CreateLiteralOrMaxValue(
                        CreateMaxValueKeyword(
                            s10!));
                }
            }
            // Rewinds after a failed MAXVALUE attempt so the expression alternative reads from the
            // original position.
            c.c.Reset(token);

            SqlExpr? s11 = default;
            SqlExpr? s12 = default;
            // The fragment is allocated a second time so that the second alternative works on a
            // fresh cursor.
            if (s.MλAlloc(ref c))
            {
                token = c.c.RootIndex;

                c.c.Save();
                var fragment = c.c.CreateFragment();
                s11 = Expression(ref fragment);
                if (FailOps.MλIsFail(s11))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    s12 = s11;
                    c.c.SyncParent();
                    return CreateLiteralOrMaxValue(
                            s12!);
                }
            }
            // Reached when the expression alternative also fails, leaving the cursor at the rule's
            // start.
            c.c.Reset(token);
            return null;
        }
    }
}
