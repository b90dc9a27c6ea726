/*
 * Parses DB2-specific grammar rules that override or extend the ANSI SQL parser: the DELETE branch
 * of MERGE, dotted name sequences, and ALTER TABLE actions. Each rule allocates a cursor over its
 * input fragment, matches tokens one at a time, and hands sub-rules a child fragment between Save
 * and either Commit or Rollback. On success a rule syncs the cursor back to its parent. On failure
 * it resets to the index it recorded at entry and returns null, so the caller can try another
 * alternative from the same position. AlterTableAction runs each DB2 action through
 * TryAlterTableAction in a fixed order and falls back to the base parser if none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using System.Numerics;
using System.Collections.Immutable;
using Miberia.DB2.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// Shape shared by the sub-rules that TryAlterTableAction accepts; the parameter is
        /// declared with in so that rule methods taking their fragment by in convert to it as
        /// method groups.
        /// </summary>
        private delegate T ParseRule<T>(in Fragment<Token> fragment);

        /// <summary>
        /// Requires a DELETE token; the FOR PERIOD clause after it is optional, so a failed
        /// ForPeriodClause still yields a specification with a null period clause.
        /// </summary>
        protected override SqlMergeDeleteSpecification MergeDeleteSpecification(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            Token deleteToken = null;
            Db2ForPeriodClause periodClause = null;
            if (s.MλAlloc(ref cursor))
            {
                // Remembers the entry index so a missing or non-DELETE token can reset the cursor
                // and leave the input unconsumed for other MERGE alternatives.
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }

                if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._DELETE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }

                MλMatched(cursor.c.Value);
                deleteToken = cursor.c.Value;
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The period clause is parsed on a child fragment between the saves; success
                // commits it, failure rolls back to just after DELETE.
                var parsed = ForPeriodClause(in fragment);
                if (!FailOps.MλIsFail(parsed))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    periodClause = parsed;
                    cursor.c.SyncParent();
                    return CreateMergeDeleteSpecification(deleteToken, periodClause);
                }

                cursor.c.Rollback();
            }

            // Reached when the optional period clause did not match; the saved position is
            // restored and DELETE alone is returned.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateMergeDeleteSpecification(deleteToken, periodClause);
        }

        /// <summary>
        /// Matches name ( DOT name )*, where each name is an IDENT, QUOTEDIDENTIFIER or ATIDENT
        /// token whose kind is not in forbidden. Returns true on success and null when no first
        /// name matches; names and dots are appended to, and on failure names is truncated back to
        /// its entry length.
        /// </summary>
        protected override bool? NameSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots, HashSet<int> forbidden)
        {
            names = null;
            dots = null;
            var cursor = default(CursorForFragment<Token>);
            uint flags = 0;
            var start = 0;
            Token dot = null;
            // Holds the counts of dots and names taken before each dot, so a dot with no valid
            // name after it can be undone.
            af<int, int> lengths = null;
            var savedDot = dot;
            var namesLength = 0;
            bool matched;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                namesLength = names == null ? 0 : names.Count;
                if (!cursor.c.MoveNext())
                {
                    RuntimeOps.SetLength(names, namesLength);
                    cursor.c.Reset(start);
                    return null;
                }

                // Bits 2 and 3 record which fallback alternatives (QUOTEDIDENTIFIER, ATIDENT) have
                // already been tried for the first name; bits 0 and 1 do the same for each later
                // name.
                flags &= ~(1u << 3);
                flags &= ~(1u << 2);
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._IDENT, this, default(RObjectType));
                if (matched)
                    MλMatched(cursor.c.Value);
                else
                    MλFailed(cursor.c.Value);
            }
            else
            {
                cursor.c.Rollback();
                matched = false;
            }

            while (true)
            {
                // A token that matched but whose kind is forbidden is not accepted; control falls
                // through to the next alternative, which is tried against the same token.
                if (matched && (forbidden == null || !forbidden.Contains(cursor.c.Value.kind)))
                {
                    RuntimeOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                    cursor.c.Save();
                    // Each pass consumes one DOT and one name. For a.b.c this ends with names =
                    // [a, b, c] and dots = [., .].
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                            break;

                        savedDot = dot;
                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._DOT, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                            dot = savedDot;
                            break;
                        }

                        MλMatched(cursor.c.Value);
                        dot = cursor.c.Value;
                        // Captures list lengths before binding the part after this dot, e.g. 0
                        // dots and 1 name after the first identifier of a.b.
                        lengths = new af<int, int>(dots == null ? 0 : dots.Count, names == null ? 0 : names.Count);
                        var bound = false;
                        if (cursor.c.MoveNext())
                        {
                            // Clears the per-part alternative bits so every dotted part gets a
                            // fresh try at all three token kinds.
                            flags &= ~(1u << 1);
                            flags &= ~(1u << 0);
                            var partMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._IDENT, this, default(RObjectType));
                            if (partMatched)
                                MλMatched(cursor.c.Value);
                            else
                                MλFailed(cursor.c.Value);

                            while (true)
                            {
                                if (partMatched && (forbidden == null || !forbidden.Contains(cursor.c.Value.kind)))
                                {
                                    RuntimeOps.AddBinding<Token, Token>(ref names, cursor.c.Value);
                                    if (!FailOps.MλIsFail(dot))
                                    {
                                        RuntimeOps.AddBinding<Token, Token>(ref dots, dot);
                                        cursor.c.Save();
                                        cursor.c.Commit();
                                        bound = true;
                                        break;
                                    }
                                }

                                // Alternatives for a later part are tried in a fixed order: IDENT
                                // first, then QUOTEDIDENTIFIER, then ATIDENT; each continue
                                // re-runs the forbidden check on the new match.
                                if ((flags & (1u << 0)) == 0)
                                {
                                    flags |= 1u << 0;
                                    partMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                                    if (partMatched)
                                    {
                                        MλMatched(cursor.c.Value);
                                        continue;
                                    }

                                    MλFailed(cursor.c.Value);
                                }

                                if ((flags & (1u << 1)) == 0)
                                {
                                    flags |= 1u << 1;
                                    partMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ATIDENT, this, default(RObjectType));
                                    if (partMatched)
                                    {
                                        MλMatched(cursor.c.Value);
                                        continue;
                                    }

                                    MλFailed(cursor.c.Value);
                                }

                                break;
                            }
                        }

                        if (bound)
                            continue;

                        // A dot not followed by an acceptable name is dropped: for a.b. the lists
                        // are cut back to names = [a, b] and dots = [.], and the loop ends.
                        RuntimeOps.SetLength(dots, lengths.dots);
                        RuntimeOps.SetLength(names, lengths.names);
                        dot = savedDot;
                        break;
                    }

                    // Rolls back the dot that ended the loop; the names already bound remain part
                    // of the result.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return true;
                }

                // The first name falls back to QUOTEDIDENTIFIER, then ATIDENT, each tried once
                // thanks to the flag bits; once all fail, the rule gives up.
                if ((flags & (1u << 2)) == 0)
                {
                    flags |= 1u << 2;
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(AnsiTokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        continue;
                    }

                    MλFailed(cursor.c.Value);
                }

                if ((flags & (1u << 3)) == 0)
                {
                    flags |= 1u << 3;
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ATIDENT, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        continue;
                    }

                    MλFailed(cursor.c.Value);
                }

                RuntimeOps.SetLength(names, namesLength);
                cursor.c.Reset(start);
                return null;
            }
        }

        /// <summary>
        /// Tries DB2 ALTER TABLE actions in the listed order and returns the first that parses.
        /// Earlier entries take precedence when several start with the same keyword, such as ADD.
        /// If none matches, the ANSI base rule parses the input.
        /// </summary>
        protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            SqlAlterTableAction action;
            // cursor and start are shared by ref across attempts; each failed attempt resets to
            // start so the next one begins at the same token.
            if (TryAlterTableAction<Db2AlterTableAddPeriod>(in s, ref cursor, ref start, AlterTableAddPeriod, out action)
                || TryAlterTableAction<Db2AlterTableAddDistributionClause>(in s, ref cursor, ref start, AlterTableAddDistributionClause, out action)
                || TryAlterTableAction<Db2AlterTableAddRestrict>(in s, ref cursor, ref start, AlterTableAddRestrict, out action)
                || TryAlterTableAction<Db2AlterTableAddMaterialized>(in s, ref cursor, ref start, AlterTableAddMaterialized, out action)
                || TryAlterTableAction<Db2AlterTableAlterConstraint>(in s, ref cursor, ref start, AlterTableAlterConstraint, out action)
                || TryAlterTableAction<Db2AlterTableAccessControl>(in s, ref cursor, ref start, AlterTableAccessControl, out action)
                || TryAlterTableAction<Db2AlterTableDataCapture>(in s, ref cursor, ref start, AlterTableDataCapture, out action)
                || TryAlterTableAction<Db2AlterTableActivateNotLogged>(in s, ref cursor, ref start, AlterTableActivateNotLogged, out action)
                || TryAlterTableAction<Db2AlterTablePctfree>(in s, ref cursor, ref start, AlterTablePctfree, out action)
                || TryAlterTableAction<Db2AlterTableLocksize>(in s, ref cursor, ref start, AlterTableLocksize, out action)
                || TryAlterTableAction<Db2AlterTableAppend>(in s, ref cursor, ref start, AlterTableAppend, out action)
                || TryAlterTableAction<Db2AlterTableVolatile>(in s, ref cursor, ref start, AlterTableVolatile, out action)
                || TryAlterTableAction<Db2AlterTableCompress>(in s, ref cursor, ref start, AlterTableCompress, out action)
                || TryAlterTableAction<Db2AlterTableValueCompression>(in s, ref cursor, ref start, AlterTableValueCompression, out action)
                || TryAlterTableAction<Db2AlterTableLogIndex>(in s, ref cursor, ref start, AlterTableLogIndex, out action)
                || TryAlterTableAction<Db2AlterTableAddPartition>(in s, ref cursor, ref start, AlterTableAddPartition, out action)
                || TryAlterTableAction<Db2AlterTableAttachPartition>(in s, ref cursor, ref start, AlterTableAttachPartition, out action)
                || TryAlterTableAction<Db2AlterTableDetachPartition>(in s, ref cursor, ref start, AlterTableDetachPartition, out action)
                || TryAlterTableAction<Db2AlterTableAddSecurityPolicy>(in s, ref cursor, ref start, AlterTableAddSecurityPolicy, out action)
                || TryAlterTableAction<Db2AlterTableAddVersioning>(in s, ref cursor, ref start, AlterTableAddVersioning, out action))
                return action;

            return base.AlterTableAction(in s);
        }

        /// <summary>
        /// Runs one rule on a child fragment. On success it commits the consumed tokens, syncs the
        /// parent and returns true with the parsed action. Otherwise it rolls back, resets to the
        /// entry index and returns false with action null.
        /// </summary>
        private bool TryAlterTableAction<T>(in Fragment<Token> s, ref CursorForFragment<Token> cursor, ref int start, ParseRule<T> rule, out SqlAlterTableAction action)
            where T : SqlAlterTableAction
        {
            action = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The rule sees a fragment beginning at the current cursor position, after the
                // Save that Rollback undoes.
                var parsed = rule(in fragment);
                if (!FailOps.MλIsFail(parsed))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    action = parsed;
                    return true;
                }

                cursor.c.Rollback();
            }

            // Reset runs whether allocation failed or the rule failed, so a false result never
            // leaves tokens consumed.
            cursor.c.Reset(start);
            return false;
        }

        /// <summary>
        /// Requires ADD followed by a distribution clause; if either is missing the cursor resets
        /// to its entry index and null is returned, so a lone ADD is left for other ADD-based
        /// actions.
        /// </summary>
        protected virtual Db2AlterTableAddDistributionClause AlterTableAddDistributionClause(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var start = 0;
            Token addToken = null;
            Db2DistributionClauseOption distribution = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch(AnsiTokens._ADD, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        addToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // The distribution clause is mandatory here, unlike the optional period
                        // clause in MergeDeleteSpecification; its failure rolls back and makes the
                        // whole rule fail.
                        var parsed = DistributionClause(in fragment);
                        if (FailOps.MλIsFail(parsed))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            distribution = parsed;
                            cursor.c.SyncParent();
                            return CreateAlterTableAddDistributionClause(addToken, distribution);
                        }
                    }
                }
            }

            cursor.c.Reset(start);
            return null;
        }
    }
}
