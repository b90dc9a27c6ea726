/*
 * Parses Snowflake column options, identity and autoincrement options, table scopes and CREATE
 * TABLE configuration elements by trying ordered alternatives over a token fragment. Each method
 * allocates a cursor from the incoming fragment and remembers its root index. It then tries
 * alternatives in order: a fail result is rolled back and the cursor reset to that index so the
 * next alternative starts at the same token, while a success is synced, committed and synced to
 * the parent. Column options and table scopes fall back to the SqlParser base rules when no
 * Snowflake form matches, whereas the table configuration element returns null. CommentClause
 * serves both the column option path and the table configuration path.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser {
    public partial class SfParser : SqlParser {
        /// <summary>
        /// Matches IDENTITY or, failing that, AUTOINCREMENT, each optionally followed by a
        /// parenthesized value expression and an identity order option. The result is built from
        /// the keyword token, the parenthesized expression and the order option. The two branches
        /// differ only in the keyword; when neither keyword is the next token the cursor is reset
        /// and null is returned.
        /// </summary>
        protected override SqlIdentityColumnOption IdentityColumnOption(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var i = 0;
            Token t = null;
            SqlExpr identityStart = null;
            SqlParenthesizedExpr parenIdentityStart = null;
            SqlOrderIdentityOption orderIdentityOption = null;
            if (!s.MλAlloc(ref c)) {
                c.c.Restore();
                c.c.SyncParent();
                return CreateSfIdentityColumnOption(t, parenIdentityStart, orderIdentityOption);
            }

            // Remember the start index so the AUTOINCREMENT branch can be tested against the same
            // token IDENTITY was.
            i = c.c.RootIndex;
            if (c.c.MoveNext()) {
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENTITY, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    t = c.c.Value;
                    // Two saves are taken for the optional start clause: a fail result calls
                    // Rollback then Restore, while a success calls Commit and, when the result is
                    // not parenthesized, Restore as well.
                    c.c.Save();
                    c.c.Save();
                    identityStart = base.ParenthesizedValueExpression(c.c.CreateFragment());
                    if (FailOps.MλIsFail(identityStart)) {
                        c.c.Rollback();
                        c.c.Restore();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        // Only a SqlParenthesizedExpr is kept as the identity start; any other
                        // successful expression leaves parenIdentityStart null.
                        if (identityStart is SqlParenthesizedExpr parenExpr) {
                            parenIdentityStart = parenExpr;
                        } else {
                            c.c.Restore();
                        }
                    }

                    // The order option is optional in the same way: a fail result, or a non-fail
                    // null result, leaves orderIdentityOption null.
                    c.c.Save();
                    c.c.Save();
                    var orderOption = this.IdentityOrderOption(c.c.CreateFragment());
                    if (FailOps.MλIsFail(orderOption)) {
                        c.c.Rollback();
                        c.c.Restore();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        if (orderOption is not null) {
                            orderIdentityOption = orderOption;
                        } else {
                            c.c.Restore();
                        }
                    }

                    // As on each matched return in these methods, SyncParent precedes returning
                    // the built node.
                    c.c.SyncParent();
                    return CreateSfIdentityColumnOption(t, parenIdentityStart, orderIdentityOption);
                }

                // Record the mismatch on this token before rewinding for the AUTOINCREMENT
                // alternative.
                this.MλFailed(c.c.Value);
            }

            // Rewind to the start index so AUTOINCREMENT sees the same first token.
            c.c.Reset(i);

            Token identTok = null;
            SqlExpr incrementStart = null;
            SqlParenthesizedExpr parenIdentIncre = null;
            SqlOrderIdentityOption incrementOrderOption = null;
            if (!s.MλAlloc(ref c)) {
                c.c.Restore();
                c.c.SyncParent();
                return this.CreateSfIdentityColumnOption(identTok, parenIdentIncre, incrementOrderOption);
            }

            i = c.c.RootIndex;
            if (c.c.MoveNext()) {
                // AUTOINCREMENT comes from the Snowflake token set, Tokens, unlike IDENTITY, which
                // comes from AnsiTokens.
                if (c.c.Value is not null &&
                    c.c.Value.MλMatch<RObjectType>(Tokens._AUTOINCREMENT, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    identTok = c.c.Value;
                    // Same optional start handling as the IDENTITY branch; for example a bare
                    // AUTOINCREMENT builds the option with only identTok set and the other two
                    // arguments null.
                    c.c.Save();
                    c.c.Save();
                    incrementStart = base.ParenthesizedValueExpression(c.c.CreateFragment());
                    if (FailOps.MλIsFail(incrementStart)) {
                        c.c.Rollback();
                        c.c.Restore();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        // As above, a successful but non-parenthesized expression is dropped and
                        // Restore is called after the Commit.
                        if (incrementStart is SqlParenthesizedExpr sqlParenthesizedExpr) {
                            parenIdentIncre = sqlParenthesizedExpr;
                        } else {
                            c.c.Restore();
                        }
                    }

                    c.c.Save();
                    c.c.Save();
                    var sqlOrderIdentityOption = this.IdentityOrderOption(c.c.CreateFragment());
                    if (FailOps.MλIsFail(sqlOrderIdentityOption)) {
                        c.c.Rollback();
                        c.c.Restore();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        if (sqlOrderIdentityOption is not null) {
                            incrementOrderOption = sqlOrderIdentityOption;
                        } else {
                            c.c.Restore();
                        }
                    }

                    c.c.SyncParent();
                    return this.CreateSfIdentityColumnOption(identTok, parenIdentIncre, incrementOrderOption);
                }

                this.MλFailed(c.c.Value);
            }

            // Neither keyword matched: return null after rewinding to the start index.
            c.c.Reset(i);
            return null;
        }


        /// <summary>
        /// Tries Snowflake column options in a fixed order: AS expression, COMMENT, masking policy,
        /// projection policy, tokenization policy, then privacy domain. It returns the first result
        /// that is not a fail value, so later alternatives are never tried once one succeeds. If
        /// all six fail, parsing is handed to the SqlParser base rule with the original fragment.
        /// </summary>
        protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var i = 0;
            if (s.MλAlloc(ref c)) {
                // Each alternative saves a point, parses a child fragment, and on a fail value
                // rolls back; the Reset(i) after each block puts the cursor back at the start
                // index before the next alternative.
                i = c.c.RootIndex;
                c.c.Save();
                var r = this.AsExpressionColumnOption(c.c.CreateFragment());
                if (FailOps.MλIsFail(r)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r;
                }
            }
            c.c.Reset(i);

            // COMMENT is tried only after the AS expression form fails, and uses CommentClause
            // with its optional '='.
            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r0 = this.CommentClause(c.c.CreateFragment());
                if (FailOps.MλIsFail(r0)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r0;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r1 = this.ColumnMaskingPolicy(c.c.CreateFragment());
                if (FailOps.MλIsFail(r1)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r1;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r2 = this.ColumnProjectionPolicy(c.c.CreateFragment());
                if (FailOps.MλIsFail(r2)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r2;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r3 = this.ColumnTokenizationPolicy(c.c.CreateFragment());
                if (FailOps.MλIsFail(r3)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r3;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r4 = this.ColumnPrivacyDomain(c.c.CreateFragment());
                if (FailOps.MλIsFail(r4)) { c.c.Rollback(); }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r4;
                }
            }
            c.c.Reset(i);

            // Only reached after all six Snowflake alternatives fail.
            return base.ColumnDefinitionOption(in s);
        }


        /// <summary>
        /// Matches COMMENT, an optional '=' and a string constant, building a clause from the
        /// COMMENT token, the '=' token (null when absent) and the string token. It first tries the
        /// form with '=', then restores to the point saved after COMMENT and tries the string
        /// directly. Bit 1 of state marks that the form without '=' is being attempted, so the loop
        /// runs at most twice.
        /// </summary>
        SfCommentClause CommentClause(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            // Bit 1 is set once the '='-less attempt is under way, which makes the loop break
            // after that attempt.
            uint state = 0u;
            var i = 0;
            Token t0 = null;
            Token t = null;
            Token t2 = null;
            // True when the next token read should be tested as the string constant.
            var tryText = false;
            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if (!c.c.MoveNext()) {
                    c.c.Reset(i);
                    return null;
                }

                if (c.c.Value is null ||
                    !c.c.Value.MλMatch<RObjectType>(AnsiTokens._COMMENT, this, default(RObjectType))) {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(i);
                    return null;
                }

                this.MλMatched(c.c.Value);
                t0 = c.c.Value;
                // Save point just after COMMENT; the loop restores to it when the '=' form does
                // not lead to a string.
                c.c.Save();
                // No token after COMMENT: mark the retry as done so the loop breaks instead of
                // restoring.
                if (!c.c.MoveNext()) {
                    state |= 1u;
                    tryText = true;
                } else if (c.c.Value is not null &&
                           c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType))) {
                    this.MλMatched(c.c.Value);
                    t = c.c.Value;
                    tryText = true;
                } else {
                    // A second token that is not '=' leaves tryText false, so the loop goes
                    // straight to the '='-less retry.
                    this.MλFailed(c.c.Value);
                }
            }

            // Example: COMMENT = 'x' matches on the first pass with t set. COMMENT 'x' fails the
            // '=' test, restores to just after COMMENT, and matches 'x' on the second pass with t
            // null. COMMENT = 5 fails both passes, since the retry reads '=' as the string, and
            // returns null.
            while (true) {
                if (tryText && c.c.MoveNext()) {
                    if (c.c.Value is not null &&
                        c.c.Value.MλMatch<RObjectType>(AnsiTokens._STRINGCON, this, default(RObjectType))) {
                        this.MλMatched(c.c.Value);
                        t2 = c.c.Value;
                        c.c.SyncParent();
                        return this.CreateCommentClause(t0, t, t2);
                    }

                    this.MλFailed(c.c.Value);
                }

                if ((state & 1u) != 0u) {
                    break;
                }

                c.c.Restore();
                state |= 1u;
                // Clear the '=' token so a clause built on the retry does not carry it.
                t = null;
                tryText = true;
            }

            // Both forms failed: roll back and rewind to the start index before returning null.
            c.c.Rollback();
            c.c.Reset(i);
            return null;
        }

        /// <summary>
        /// Tries VOLATILE from the ANSI token set, then TRANSIENT from the Snowflake token set,
        /// each a single keyword producing its own scope node. It defers to the base TableScope
        /// rule when neither is the next token.
        /// </summary>
        protected override SqlTableScope TableScope(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var i = 0;
            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (c.c.Value is not null &&
                        c.c.Value.MλMatch<RObjectType>(AnsiTokens._VOLATILE, this, default(RObjectType))) {
                        this.MλMatched(c.c.Value);
                        var t = c.c.Value;
                        c.c.SyncParent();
                        return this.CreateVolatileScope(t);
                    }

                    this.MλFailed(c.c.Value);
                }
            }

            // Rewind so TRANSIENT is tested against the same token as VOLATILE.
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (c.c.Value is not null &&
                        c.c.Value.MλMatch<RObjectType>(Tokens._TRANSIENT, this, default(RObjectType))) {
                        this.MλMatched(c.c.Value);
                        var r = c.c.Value;
                        c.c.SyncParent();
                        return this.CreateTransientScope(r);
                    }

                    this.MλFailed(c.c.Value);
                }
            }

            c.c.Reset(i);

            // Reached only when neither keyword matched, after rewinding to the start index.
            return base.TableScope(in s);
        }
        
        /// <summary>
        /// Parses one table configuration element by trying eleven rules in order: cluster by, data
        /// retention, max data extension, change tracking, default DDL collation, error logging,
        /// copy grants, COMMENT, search optimization, Iceberg string property and storage
        /// serialization policy. It returns the first non-fail result. Unlike
        /// ColumnDefinitionOption it has no base fallback and returns null when none match.
        /// </summary>
        private protected ISqlCreateTableOption TableDdlConfigurationElement(in Fragment<Token> s) {
            var c = default(CursorForFragment<Token>);
            var i = 0;
            // Same pattern for every alternative: save, parse a child fragment, roll back on a
            // fail value, otherwise sync, commit, sync the parent and return.
            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r = this.ClusterBy(c.c.CreateFragment());
                if (FailOps.MλIsFail(r)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r0 = this.DataRetentionTimeInDays(c.c.CreateFragment());
                if (FailOps.MλIsFail(r0)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r0;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r1 = this.MaxDataExtensionTimeInDays(c.c.CreateFragment());
                if (FailOps.MλIsFail(r1)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r1;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r2 = this.ChangeTracking(c.c.CreateFragment());
                if (FailOps.MλIsFail(r2)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r2;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r3 = this.DefaultDdlCollation(c.c.CreateFragment());
                if (FailOps.MλIsFail(r3)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r3;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r4 = this.ErrorLogging(c.c.CreateFragment());
                if (FailOps.MλIsFail(r4)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r4;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r5 = this.CopyGrants(c.c.CreateFragment());
                if (FailOps.MλIsFail(r5)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r5;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                // The same CommentClause used for column comments, so a table COMMENT accepts the
                // same optional '=' form.
                var r6 = this.CommentClause(c.c.CreateFragment());
                if (FailOps.MλIsFail(r6)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r6;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r7 = this.SearchOptimizationClause(c.c.CreateFragment());
                if (FailOps.MλIsFail(r7)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r7;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r8 = this.IcebergStringPropertyElement(c.c.CreateFragment());
                if (FailOps.MλIsFail(r8)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r8;
                }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                c.c.Save();
                var r9 = this.StorageSerializationPolicyElement(c.c.CreateFragment());
                if (FailOps.MλIsFail(r9)) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return r9;
                }
            }
            c.c.Reset(i);

            // No element matched; null is returned after the last reset to the start index.
            return null;
        }
    }
}
