/*
 * Extends the inherited SQL grammar with dialect rules for DROP and ALTER statements, a DATABASE
 * name clause, extra ALTER TABLE actions and extra DELETE forms. Each rule tries its alternatives
 * in a fixed order over one token fragment. Before each attempt the cursor is saved. A null result
 * rolls the cursor back and resets it to the root index, so the next alternative starts from the
 * same first token. The first non-null result is committed, synced to the parent and returned.
 * When every dialect alternative fails, the rule falls back to the base parser's rule, or to null
 * or recovery where no base rule is used.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Tokens = global::Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Tries DROP, then ALTER, then the base rule. For example, with DROP TABLE t, the DROP
        /// keyword matches and the rest goes to DropStatement. If that returns null, the cursor is
        /// rolled back and reset, the ALTER check fails on the DROP token, and
        /// base.ManipulationQuery sees the whole fragment from its first token.
        /// </summary>
        protected override SqlDataDefinitionLanguage ManipulationQuery(in Fragment<Token> s)
        {
            // One cursor value is reused by every attempt in this method, so each attempt must
            // reset it to root before the next one runs.
            var cursor = default(CursorForFragment<Token>);
            // Stays 0 when MλAlloc fails, so the Reset after that block uses 0 rather than a
            // captured root index.
            int root = 0;

            // The attempt body runs only when MλAlloc returns true; otherwise control drops
            // straight to the reset and the next alternative.
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var drop = cursor.c.Value;
                    // A null token or a token other than DROP goes to MλFailed, skipping
                    // DropStatement; control then reaches the reset below.
                    if (drop is not null && drop.MλMatch(Tokens._DROP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(drop);
                        // Save happens after the keyword is consumed, so a Rollback returns the
                        // cursor to just past DROP, and the Reset below undoes the keyword as
                        // well.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // The keyword token is passed along with the fragment, so DropStatement
                        // can use it when it builds its result.
                        var dropStatement = DropStatement(drop, in fragment);
                        if (dropStatement == null)
                            cursor.c.Rollback();
                        else
                        {
                            // All three calls must run before returning, so the parent fragment's
                            // position moves past the tokens the sub-rule consumed.
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return dropStatement;
                        }
                    }
                    else MλFailed(drop);
                }
            }
            // Without this reset, the ALTER attempt would start after the DROP token instead of at
            // the start of the fragment.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var alter = cursor.c.Value;
                    // Same shape as the DROP attempt above, keyed on the ALTER token and handing
                    // the rest to AlterStatement.
                    if (alter is not null && alter.MλMatch(Tokens._ALTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(alter);
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var alterStatement = AlterStatement(alter, in fragment);
                        if (alterStatement == null)
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return alterStatement;
                        }
                    }
                    else MλFailed(alter);
                }
            }
            cursor.c.Reset(root);

            // Reached only when neither dialect keyword led to a non-null statement; the base
            // grammar then parses from the original start.
            return base.ManipulationQuery(in s);
        }

        /// <summary>
        /// Parses the DATABASE keyword followed by a Name. Unlike the overrides here, it has no
        /// base fallback.
        /// </summary>
        protected virtual TdDataBaseName DatabaseStatement(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var database = cursor.c.Value;
                    if (database is not null && database.MλMatch(Tokens._DATABASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(database);
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // A null Name makes the whole clause fail even though DATABASE matched.
                        var name = Name(in fragment);
                        if (name == null)
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            // Builds the result from both the keyword token and the parsed name.
                            return CreateDataBaseName(database, name);
                        }
                    }
                    else MλFailed(database);
                }
            }
            cursor.c.Reset(root);

            // Callers get null here both when the keyword is absent and when the name after it
            // fails.
            return default(TdDataBaseName);
        }

        /// <summary>
        /// Tries eight dialect actions in a fixed order before the base rule. An earlier
        /// alternative that accepts a prefix of the input wins over any later one, so moving these
        /// blocks can change which node is produced for the same tokens.
        /// </summary>
        protected override SqlAlterTableAction AlterTableAction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // No keyword is consumed before Save here; each sub-rule receives the fragment
                // from the same starting token and matches its own leading words.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var sequenceAlterOptions = AlterTableSequenceAlterOptions(in fragment);
                if (sequenceAlterOptions == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sequenceAlterOptions;
                }
            }
            // Each reset returns to the root index captured in the block just above it, so every
            // alternative sees identical input.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var tableAlterOptions = AlterTableTableAlterOptions(in fragment);
                if (tableAlterOptions == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tableAlterOptions;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var addNormalize = AlterTableNormalize(in fragment);
                if (addNormalize == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return addNormalize;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var dropNormalize = AlterTableDropNormalize(in fragment);
                if (dropNormalize == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return dropNormalize;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var modify = AlterTableModify(in fragment);
                if (modify == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return modify;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var fromTimeZone = AlterTableFromTimeZone(in fragment);
                if (fromTimeZone == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return fromTimeZone;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var setResetDown = AlterTableSetResetDown(in fragment);
                if (setResetDown == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return setResetDown;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var releaseRows = AlterTableReleaseRows(in fragment);
                if (releaseRows == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return releaseRows;
                }
            }
            // Cleared before the base rule so that it does not start after tokens left behind by a
            // failed dialect attempt.
            cursor.c.Reset(root);

            // Reached only if all eight dialect actions returned null.
            return base.AlterTableAction(in s);
        }

        /// <summary>
        /// Tries the database, user and table forms, then the inherited DELETE grammar, and only
        /// then recovery. The DELETE token was consumed by the caller and is passed to every
        /// attempt.
        /// </summary>
        protected override ISqlDml Delete(Token delete, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var deleteDatabase = DeleteDatabase(delete, in fragment);
                if (deleteDatabase == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return deleteDatabase;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var deleteUser = DeleteUser(delete, in fragment);
                if (deleteUser == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return deleteUser;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var deleteTable = DeleteTable(delete, in fragment);
                if (deleteTable == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return deleteTable;
                }
            }
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // The inherited rule is tried last among the alternatives, so the dialect forms
                // are checked first on the same tokens.
                var baseDelete = BaseDelete(delete, in fragment);
                if (baseDelete == null)
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return baseDelete;
                }
            }
            // Recovery starts from the root position, not from wherever the last failed attempt
            // stopped.
            cursor.c.Reset(root);

            // Recovery runs with DeleteRecovery and TdDelete.Factory. Its result counts only if it
            // is a TdDelete; anything else, including null, falls through.
            if (TryRecover<TdDelete>(delete, in s, DeleteRecovery, TdDelete.Factory) is TdDelete recovered)
                return recovered;
            // Null tells the caller that no DELETE form and no recovery succeeded.
            return default(ISqlDml);
        }

        /// <summary>
        /// Wraps base.Delete so the inherited rule can run as one more alternative. Calling Delete
        /// here would re-enter the override above.
        /// </summary>
        protected ISqlDml BaseDelete(Token delete, in Fragment<Token> s) => base.Delete(delete, in s);
    }
}
