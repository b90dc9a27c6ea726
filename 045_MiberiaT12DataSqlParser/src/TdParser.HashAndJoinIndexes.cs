/*
 * Recognizes several dialect-specific ALTER, DROP and HELP statements on tables, join indexes and
 * hash indexes; the caller has already consumed the leading keyword and passes it in as a token.
 * Each method binds a cursor to the remaining token fragment and checks the expected keywords in
 * order with MλMatch, reporting each outcome through MλMatched or MλFailed. Nested parts go to the
 * shared Name and MapOption rules through child fragments: Save comes first, then Rollback on
 * failure or Sync plus Commit on success. On success a method calls SyncParent and a Create…
 * factory; on a mismatch it resets the cursor to its root index and returns null, so the same
 * tokens can be offered to another rule.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using T = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Parses TABLE Name , option after ALTER, as in the inline example. TABLE must be the
        /// first token, Name reads the table name in a child fragment, a comma must follow, and
        /// MapOption parses the rest. Every failure falls through the nested ifs to the single
        /// Reset at the end.
        /// </summary>
        protected virtual SqlAlterStatement AlterTableMapColocation(Token alter, in T s)
        {
            //alter table Name, map = map1 with no data
            var cursor = default(CursorForFragment<Token>);
            // Holds the cursor's root index so any failure can rewind to where this rule started;
            // it stays 0 when MλAlloc does not succeed.
            var root = 0;
            // The rule runs only when MλAlloc binds the cursor to fragment s.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A missing token (null Value) counts as a mismatch, just like a wrong
                    // keyword.
                    var isTable = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType));
                    if (!isTable)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var table = cursor.c.Value;
                        // Marks the position before the name so a failed name parse can be rolled
                        // back without losing the TABLE match.
                        cursor.c.Save();
                        // Name works on its own fragment view of the remaining tokens; Sync
                        // afterwards carries its progress back into this cursor.
                        var fragment = cursor.c.CreateFragment();
                        var name = Name(ref fragment);
                        if (MatcherOps.MλIsFail(name))
                        {
                            // After the rollback, execution reaches the Reset below and the rule
                            // returns null.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            // Sync adopts the fragment's end position before Commit drops the save
                            // point; in the reverse order, the name's tokens would not count as
                            // consumed.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            var vName = name;

                            if (cursor.c.MoveNext())
                            {
                                // The comma between the table name and the map option is
                                // mandatory; without it the statement is rejected rather than
                                // parsed partially.
                                var isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType));
                                if (!isComma)
                                    this.MλFailed(cursor.c.Value);
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    var comma = cursor.c.Value;
                                    cursor.c.Save();
                                    fragment = cursor.c.CreateFragment();
                                    var option = MapOption(in fragment);
                                    if (MatcherOps.MλIsFail(option))
                                    {
                                        cursor.c.Rollback();
                                    }
                                    else
                                    {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        var opt = option;

                                        // Passes this cursor's final position back to fragment s
                                        // so the caller continues after the map option.
                                        cursor.c.SyncParent();
                                        return CreateAlterTableMapColocation(alter, table, vName, comma, opt);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Shared exit for every failure path above.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses TABLE Name TO CURRENT after ALTER, followed by an optional WITH clause that
        /// ToCurrentWithVal handles. The mandatory part uses early returns. If the WITH clause is
        /// absent, malformed or replaced by another token, the statement is still built without it,
        /// with with and vVal null.
        /// </summary>
        protected virtual SqlAlterStatement AlterTableToCurrent(Token alter, in T s)
        {
            //ALTER TABLE Table_1 TO CURRENT; 
            //ALTER TABLE Table_1 TO CURRENT WITH INSERT INTO Table_2;
            //https://docs.teradata.com/reader/QAnKE4V0qjudH2Z9_zMn8w/du5X2W7TQ29oudgZShnTTw
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            Token table = null;
            SqlName vName = null;
            Token to = null;
            Token current = null;
            Token with = null;
            TdAlterTableToCurrentWithValue vVal = null;
            // Holds the optional clause's defaults (null value, null WITH token) from before the
            // WITH attempt. A non-null w0 at the end means the mandatory part matched, so the
            // fallback can still build the statement.
            ba<TdAlterTableToCurrentWithValue, Token> w0 = null;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // An empty fragment cannot hold TABLE, so the rule fails at once.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }

                var isTable = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType));
                if (!isTable)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                table = cursor.c.Value;
                // Taken before Name so its Rollback or Commit below has a save point to act on.
                cursor.c.Save();

                var fragment = cursor.c.CreateFragment();
                var name = Name(ref fragment);
                if (MatcherOps.MλIsFail(name))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(root);
                    return null;
                }

                cursor.c.Sync();
                cursor.c.Commit();
                vName = name;

                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }

                // TO and CURRENT are plain keywords read directly, with no child fragment.
                var isTo = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType));
                if (!isTo)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                to = cursor.c.Value;

                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }

                var isCurrent = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CURRENT, this, default(RObjectType));
                if (!isCurrent)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                current = cursor.c.Value;

                // Marks the end of the mandatory part; Restore at the bottom returns here when the
                // WITH clause does not work out.
                cursor.c.Save();
                // With no tokens after CURRENT, the plain form is complete and is built with with
                // and vVal still null.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateAlterTableToCurrent(alter, table, vName, to, current, with, vVal);
                }

                // Set only once a token follows CURRENT. Every earlier failure returns directly,
                // so w0 is null at the bottom only when MλAlloc did not succeed.
                w0 = new ba<TdAlterTableToCurrentWithValue, Token>(vVal, with);
                var isWith = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType));
                if (!isWith)
                {
                    // A token other than WITH is left unconsumed; control reaches the fallback,
                    // which returns the statement positioned just after CURRENT.
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    with = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // For example, "WITH INSERT INTO Table_2" yields the insert form and "WITH
                    // DELETE" the delete form; a fail result means neither matched.
                    var val = ToCurrentWithVal(in fragment);
                    if (MatcherOps.MλIsFail(val))
                    {
                        // A failed value also drops to the fallback, so "TO CURRENT WITH garbage"
                        // still succeeds as plain TO CURRENT.
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        vVal = val;
                        cursor.c.SyncParent();
                        return CreateAlterTableToCurrent(alter, table, vName, to, current, with, vVal);
                    }
                }
            }

            // Reached only when the WITH clause was missing or failed, or when the cursor was
            // never allocated.
            if (w0 is null)
            {
                cursor.c.Reset(root);
                return null;
            }
            // Rewinds to the position saved after CURRENT, undoing any WITH tokens already read.
            cursor.c.Restore();
            // Restores the defaults from before the attempt, so a WITH token matched before a
            // failed value is not passed into the statement.
            vVal = w0.value;
            with = w0.with;
            cursor.c.SyncParent();
            return CreateAlterTableToCurrent(alter, table, vName, to, current, with, vVal);
        }

        /// <summary>
        /// Parses the value after WITH as one of two alternatives tried in order: INSERT [INTO]
        /// Name, then DELETE. The INSERT branch first tries INTO followed by a name. If that yields
        /// no name, it retries from just after INSERT without INTO, so both "INSERT Table_2" and
        /// "INSERT INTO Table_2" succeed. If the INSERT alternative fails, the cursor is reset and
        /// reallocated for DELETE.
        /// </summary>
        protected virtual TdAlterTableToCurrentWithValue ToCurrentWithVal(in T s)
        {
            //https://docs.teradata.com/reader/QAnKE4V0qjudH2Z9_zMn8w/du5X2W7TQ29oudgZShnTTw
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 records that the attempt without INTO has been made or is the only one
            // possible; it ends the retry loop after at most two name attempts.
            uint state = 0;
            var root = 0;
            Token ninsert = null;
            Token insert = null;
            // Keeps the INTO slot's value from before the INTO check (null), so the retry can
            // clear a matched INTO token.
            var insert0 = insert;
            // Set when INSERT cannot start here (no token, or a different keyword); the loop is
            // then skipped and DELETE is tried.
            var failed = false;
            // Tells the current loop pass whether to attempt a name at the cursor position.
            var parseTarget = false;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    failed = true;
                }
                else
                {
                    var isInsert = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INSERT, this, default(RObjectType));
                    if (!isInsert)
                    {
                        this.MλFailed(cursor.c.Value);
                        failed = true;
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        ninsert = cursor.c.Value;
                        // Marks the position right after INSERT, the point the no-INTO retry
                        // restores to.
                        cursor.c.Save();

                        // When INSERT is the last token, only the attempt without INTO is
                        // possible, so the bit is set at once and the loop makes a single name
                        // attempt.
                        if (!cursor.c.MoveNext())
                        {
                            state |= 1u;
                            parseTarget = true;
                        }
                        else
                        {
                            state &= ~1u;
                            insert0 = insert;
                            var isInto = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTO, this, default(RObjectType));
                            // When INTO is missing, parseTarget stays false, so the first loop
                            // pass skips straight to the retry without INTO.
                            if (!isInto)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                insert = cursor.c.Value;
                                parseTarget = true;
                            }
                        }
                    }
                }
            }

            if (!failed)
            {
                // Trace for "INSERT Table_2": INTO fails on Table_2, so the first pass skips the
                // name. The state bit is 0, so Restore returns to just after INSERT and the bit is
                // set. The second pass then parses Table_2 as the target, with insert null.
                while (true)
                {
                    if (parseTarget)
                    {
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var target = Name(ref fragment);
                        if (!MatcherOps.MλIsFail(target))
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            var vTarget = target;
                            cursor.c.SyncParent();
                            // ninsert is the INSERT token; insert is the INTO token, or null when
                            // the name followed INSERT directly.
                            return CreateToCurrentWithInsert(ninsert, insert, vTarget);
                        }
                        cursor.c.Rollback();
                    }

                    // Both forms have been tried. The second Rollback discards the save taken
                    // after INSERT, and the loop exits to the DELETE alternative.
                    if ((state & 1u) != 0u)
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    // Rewinds to just after INSERT without dropping that save, so the retry can
                    // still be rolled back.
                    cursor.c.Restore();
                    state |= 1u;
                    // Clears a matched INTO token, because the retry reads the token after INSERT
                    // as the start of the name.
                    insert = insert0;
                    parseTarget = true;
                }
            }
            // Rewinds fully before the cursor is reallocated on the same fragment for the second
            // alternative.
            cursor.c.Reset(root);

            Token ndelete = null;
            // Second alternative: a single DELETE keyword; nothing after it is consumed.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var isDelete = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DELETE, this, default(RObjectType));
                    if (!isDelete)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        ndelete = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateToCurrentWithDelete(ndelete);
                    }
                }
            }
            // Neither INSERT nor DELETE matched, so the caller gets null.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses JOIN INDEX Name after DROP. The two keywords must be consecutive, and Name reads
        /// the index name in a child fragment. Any mismatch rewinds to root and returns null.
        /// </summary>
        protected TdDropJoinIndex DropJoinIndex(Token drop, in T s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var isJoin = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._JOIN, this, default(RObjectType));
                    if (!isJoin)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var join = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            var isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default(RObjectType));
                            if (!isIndex)
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var index = cursor.c.Value;
                                // Saved after INDEX so a failed name rolls back only the name
                                // attempt.
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var name = Name(ref fragment);
                                if (MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    var vName = name;
                                    // Passes the consumed position to s before the node is built.
                                    cursor.c.SyncParent();
                                    return CreateDropJoinIndex(drop, join, index, vName);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses HASH INDEX Name after HELP, with the same keyword-then-name structure as
        /// DropJoinIndex; nothing after the name is read.
        /// </summary>
        protected virtual TdHelpHashIndex HelpHashIndex(Token help, in T s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var isHash = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HASH, this, default(RObjectType));
                    if (!isHash)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var hash = cursor.c.Value;
                        // INDEX must immediately follow HASH; any other token fails the rule.
                        if (cursor.c.MoveNext())
                        {
                            var isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default(RObjectType));
                            if (!isIndex)
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var index = cursor.c.Value;
                                // Marks the position before the name so a failed parse can be
                                // rolled back.
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var name = Name(ref fragment);
                                if (MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    var vName = name;
                                    cursor.c.SyncParent();
                                    return CreateHelpHashIndex(help, hash, index, vName);
                                }
                            }
                        }
                    }
                }
            }
            // Every mismatch ends here with a null result.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses JOIN INDEX Name after HELP, with the same structure as DropJoinIndex but built
        /// into a help node.
        /// </summary>
        protected virtual TdHelpJoinIndex HelpJoinIndex(Token help, in T s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var isJoin = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._JOIN, this, default(RObjectType));
                    if (!isJoin)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var join = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            var isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default(RObjectType));
                            if (!isIndex)
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var index = cursor.c.Value;
                                // Marks the position before the name so a failed parse can be
                                // rolled back.
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var name = Name(ref fragment);
                                if (MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    var vName = name;
                                    cursor.c.SyncParent();
                                    // The HELP, JOIN and INDEX tokens are all passed along with
                                    // the name.
                                    return CreateHelpJoinIndex(help, join, index, vName);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses HASH INDEX Name , option after ALTER. It follows AlterTableMapColocation with
        /// HASH INDEX in place of TABLE, and both the comma and the MapOption result are required.
        /// </summary>
        protected virtual TdAlterHashIndex AlterHashIndex(Token alter, in T s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var isHash = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HASH, this, default(RObjectType));
                    if (!isHash)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var hash = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            var isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default(RObjectType));
                            if (!isIndex)
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var index = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var name = Name(ref fragment);
                                if (MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    var vName = name;

                                    // A name with nothing after it is not enough here; the rule
                                    // needs the comma and option and otherwise returns null.
                                    if (cursor.c.MoveNext())
                                    {
                                        var isComma = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType));
                                        if (!isComma)
                                            this.MλFailed(cursor.c.Value);
                                        else
                                        {
                                            this.MλMatched(cursor.c.Value);
                                            var comma = cursor.c.Value;
                                            // A second save brackets the MapOption attempt
                                            // separately from the name, which is already
                                            // committed.
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            var option = MapOption(in fragment);
                                            if (MatcherOps.MλIsFail(option))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                var vOption = option;
                                                cursor.c.SyncParent();
                                                // Built only after both child parses have been
                                                // committed and the position passed to s.
                                                return CreateAlterHashIndex(alter, hash, index, vName, comma, vOption);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Shared exit for every failure, including a missing comma or option.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses HASH INDEX Name after DROP, mirroring HelpHashIndex but producing a drop node.
        /// </summary>
        protected TdDropHashIndex DropHashIndex(Token drop, in T s)
        {
            var cursor = default(CursorForFragment<Token>);
            var root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var isHash = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HASH, this, default(RObjectType));
                    if (!isHash)
                        this.MλFailed(cursor.c.Value);
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        var hash = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            var isIndex = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default(RObjectType));
                            if (!isIndex)
                                this.MλFailed(cursor.c.Value);
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                var index = cursor.c.Value;
                                // Marks the position before the name so a failed parse can be
                                // rolled back.
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                var name = Name(ref fragment);
                                if (MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    var vName = name;
                                    cursor.c.SyncParent();
                                    return CreateDropHashIndex(drop, hash, index, vName);
                                }
                            }
                        }
                    }
                }
            }
            // Any mismatch rewinds the cursor to root and returns null.
            cursor.c.Reset(root);
            return null;
        }
    }
}
