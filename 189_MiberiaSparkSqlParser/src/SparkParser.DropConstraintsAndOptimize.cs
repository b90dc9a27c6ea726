/*
 * Matches the Spark SQL clauses DROP PRIMARY KEY, DROP FOREIGN KEY, DROP CONSTRAINT,
 * CASCADE/RESTRICT, USING name, OPTIMIZE and ZORDER BY, and builds an AST node for each through a
 * Create… factory. Each rule gets a cursor from its token fragment with MλAlloc and checks
 * required keywords one token at a time. If a required part is missing, the rule resets to its
 * starting index and returns null, and callers in this file test sub-rule results with MλIsFail.
 * Optional parts are tried on a child fragment between paired Save calls. On failure they are
 * undone with Rollback and Restore, and on success they are kept with Sync and Commit. SyncParent
 * then passes the final position back to the caller's fragment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using AnyMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Spark.Sql.Parser {
    public partial class SparkParser : HvParser {
        /// <summary>
        /// Reads PRIMARY KEY, then an optional IF EXISTS, then an optional CASCADE or RESTRICT.
        /// Only the two keywords are required, so each optional part that is absent reaches
        /// CreateDropPrimaryKey as null.
        /// </summary>
        protected SparkDropPrimaryKey DropPrimaryKey(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            Token primaryToken = null;
            Token keyToken = null;
            SqlIfNotExists ifExists = null;
            SqlCascadeRestrictKeyword cascadeRestrict = null;
            if (s.MλAlloc(ref cursor)) {
                // start is the fragment's root index. Every Reset(start) below rewinds here, so a
                // failed match leaves the caller's position unchanged.
                int start = cursor.c.RootIndex;
                // Running out of tokens before PRIMARY is handled the same way as a wrong token:
                // rewind and fail.
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                // Because of the null-conditional, a null current token gives null, which is !=
                // true, so it counts as a mismatch. MλFailed and MλMatched report the outcome of
                // each keyword test to the parser.
                if (cursor.c.Value?.MλMatch(SqlTokens._PRIMARY, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                primaryToken = cursor.c.Value;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(SqlTokens._KEY, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyToken = cursor.c.Value;
                // optional IF EXISTS
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var ifExistsResult = IfExist(in fragment);
                if (AnyMatcherOps.MλIsFail(ifExistsResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifExists = ifExistsResult;
                }
                // optional CASCADE / RESTRICT
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var cascadeResult = CascadeOrRestrict(in fragment);
                if (AnyMatcherOps.MλIsFail(cascadeResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cascadeRestrict = cascadeResult;
                }
            } else {
                cursor.c.Restore();
            }
            // Hands the position after the last consumed token back to s, so the caller resumes
            // there.
            cursor.c.SyncParent();
            return this.CreateDropPrimaryKey(primaryToken, keyToken, ifExists, cascadeRestrict);
        }
        /// <summary>
        /// Reads FOREIGN KEY, an optional IF EXISTS, and a required parenthesised column list.
        /// ifExistsSkipped records that IF EXISTS was not consumed, so a column-list failure can no
        /// longer be retried.
        /// </summary>
        protected SparkDropForeignKey DropForeignKey(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            int start = 0;
            bool ifExistsSkipped = false;
            Token foreignToken = null;
            Token keyToken = null;
            SqlIfNotExists ifExists = null;
            SqlParenthesizedNameList columns = null;
            if (s.MλAlloc(ref cursor)) {
                // start is stored outside the branch because the retry loop below also rewinds to
                // it.
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(SqlTokens._FOREIGN, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                foreignToken = cursor.c.Value;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(SqlTokens._KEY, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                keyToken = cursor.c.Value;
                // optional IF EXISTS
                cursor.c.Save();
                cursor.c.Save();
                var ifExistsFragment = cursor.c.CreateFragment();
                var ifExistsResult = IfExist(in ifExistsFragment);
                if (AnyMatcherOps.MλIsFail(ifExistsResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    // IF EXISTS did not match, so the first column-list failure will end the rule.
                    ifExistsSkipped = true;
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifExists = ifExistsResult;
                }
            } else {
                cursor.c.Restore();
                ifExistsSkipped = true;
            }
            // column list, retried once without IF EXISTS
            while (true) {
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var columnsResult = this.ParenthesizedNameList(ref fragment);
                if (!AnyMatcherOps.MλIsFail(columnsResult)) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    columns = columnsResult;
                    break;
                }
                cursor.c.Rollback();
                // With no IF EXISTS match to undo, a failed list is final. The extra Rollback
                // clears the Save that was left open before rewinding.
                if (ifExistsSkipped) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                ifExistsSkipped = true;
                cursor.c.Restore();
                // ifExists is cleared so that a list matched on the second pass is built without
                // IF EXISTS.
                ifExists = null;
            }
            cursor.c.SyncParent();
            return this.CreateDropForeignKey(foreignToken, keyToken, ifExists, columns);
        }
        /// <summary>
        /// Reads CONSTRAINT, an optional IF EXISTS, a required name, and an optional CASCADE or
        /// RESTRICT, using the same IF EXISTS retry as DropForeignKey.
        /// </summary>
        protected SparkDropConstraint DropConstraint(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            bool ifExistsSkipped = false;
            Token constraintToken = null;
            SqlIfNotExists ifExists = null;
            SqlName name = null;
            SqlCascadeRestrictKeyword cascadeRestrict = null;
            if (s.MλAlloc(ref cursor)) {
                int start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(SqlTokens._CONSTRAINT, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                constraintToken = cursor.c.Value;
                // optional IF EXISTS
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var ifExistsResult = IfExist(in fragment);
                if (AnyMatcherOps.MλIsFail(ifExistsResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    // Records that no rewind past IF EXISTS is possible, so the name loop fails on
                    // its first miss.
                    ifExistsSkipped = true;
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifExists = ifExistsResult;
                }
                // constraint name, retried once without IF EXISTS
                while (true) {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    var nameResult = this.Name(ref fragment);
                    if (!AnyMatcherOps.MλIsFail(nameResult)) {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        name = nameResult;
                        break;
                    }
                    cursor.c.Rollback();
                    // A second failure, or a first failure without IF EXISTS, rewinds all the way
                    // to CONSTRAINT's start.
                    if (ifExistsSkipped) {
                        cursor.c.Rollback();
                        cursor.c.Reset(start);
                        return null;
                    }
                    ifExistsSkipped = true;
                    cursor.c.Restore();
                    ifExists = null;
                }
                // optional CASCADE / RESTRICT
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var cascadeResult = CascadeOrRestrict(in fragment);
                if (AnyMatcherOps.MλIsFail(cascadeResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cascadeRestrict = cascadeResult;
                }
            } else {
                cursor.c.Restore();
            }
            cursor.c.SyncParent();
            return this.CreateDropConstraint(constraintToken, ifExists, name, cascadeRestrict);
        }
        /// <summary>
        /// Consumes one token, which must be CASCADE or RESTRICT, and turns that token into a
        /// keyword node with ToCascadeRestrictKeyword.
        /// </summary>
        protected SqlCascadeRestrictKeyword CascadeOrRestrict(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            int start = 0;
            bool matched;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                // This Save is what the Rollback on the RESTRICT-failure path removes.
                cursor.c.Save();
                matched = cursor.c.Value?.MλMatch(SqlTokens._CASCADE, this, default(RObjectType)) == true;
                if (matched) {
                    this.MλMatched(cursor.c.Value);
                } else {
                    this.MλFailed(cursor.c.Value);
                }
            } else {
                cursor.c.Restore();
                matched = false;
            }
            // RESTRICT is tested on the same token as CASCADE, without advancing, because each
            // alternative is a single token.
            if (!matched) {
                if (cursor.c.Value?.MλMatch(SqlTokens._RESTRICT, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    // Neither keyword matched: drop the Save, rewind to start and return null,
                    // which callers read as a failed optional part.
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
            }
            // At this point the current token is the one that matched, CASCADE or RESTRICT.
            var keywordToken = cursor.c.Value;
            cursor.c.SyncParent();
            return this.ToCascadeRestrictKeyword(keywordToken);
        }
        /// <summary>
        /// Reads USING followed by a required name. Every failure path falls through to the shared
        /// reset at the bottom, and success returns from inside the nested branch.
        /// </summary>
        protected SparkUsing UsingName(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token usingToken = null;
            SqlName name = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value?.MλMatch(SqlTokens._USING, this, default(RObjectType)) != true) {
                        // A token that is not USING only reports the failure. The shared exit
                        // below does the rewind.
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        usingToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var nameResult = this.Name(ref fragment);
                        // If no name follows USING, the Save is rolled back and control drops to
                        // the shared exit, so USING alone does not match.
                        if (AnyMatcherOps.MλIsFail(nameResult)) {
                            cursor.c.Rollback();
                        } else {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            name = nameResult;
                            cursor.c.SyncParent();
                            return this.CreateUsing(usingToken, name);
                        }
                    }
                }
            }
            // This is the shared failure exit, where start is still 0 if MλAlloc returned false.
            cursor.c.Reset(start);
            return null;
        }
        /// <summary>
        /// Reads OPTIMIZE, a required table name, then an optional WHERE and an optional ZORDER BY,
        /// in that order. The keyword is looked up in Tokens rather than in the SqlTokens alias.
        /// </summary>
        protected SparkOptimize Optimize(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            Token optimizeToken = null;
            SqlName name = null;
            SqlWhereClause whereClause = null;
            SparkZOrderClause zOrderClause = null;
            if (s.MλAlloc(ref cursor)) {
                int start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                // OPTIMIZE must be the first token. Any other token rewinds and fails the rule.
                if (cursor.c.Value?.MλMatch(Tokens._OPTIMIZE, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                optimizeToken = cursor.c.Value;
                // table name
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var nameResult = this.Name(ref fragment);
                // The table name is required, so a failure here rewinds to start and returns null.
                if (AnyMatcherOps.MλIsFail(nameResult)) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                name = nameResult;
                // optional WHERE
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var whereResult = this.WhereClause(ref fragment);
                if (AnyMatcherOps.MλIsFail(whereResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    whereClause = whereResult;
                }
                // optional ZORDER BY
                cursor.c.Save();
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var zOrderResult = ZOrderClause(in fragment);
                if (AnyMatcherOps.MλIsFail(zOrderResult)) {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                } else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    zOrderClause = zOrderResult;
                }
            } else {
                // If no cursor can be allocated, the rule returns null at once, without resetting
                // or syncing.
                return null;
            }
            cursor.c.SyncParent();
            return this.CreateOptimize(optimizeToken, name, whereClause, zOrderClause);
        }
        /// <summary>
        /// Reads ZORDER BY ( name, name, … ). Seq fills names and commaTokens by ref, and they are
        /// passed to CreateZOrderClause together with the keyword and parenthesis tokens.
        /// </summary>
        protected SparkZOrderClause ZOrderClause(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            int start = 0;
            Token zOrderToken = null;
            Token byToken = null;
            Token leftParenToken = null;
            IList<SqlName> names = null;
            IList<Token> commaTokens = null;
            Token rightParenToken = null;
            if (s.MλAlloc(ref cursor)) {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                // ZORDER comes from Tokens while BY and the parentheses come from SqlTokens.
                if (cursor.c.Value?.MλMatch(Tokens._ZORDER, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                zOrderToken = cursor.c.Value;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(SqlTokens._BY, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                byToken = cursor.c.Value;
                if (!cursor.c.MoveNext()) {
                    cursor.c.Reset(start);
                    return null;
                }
                if (cursor.c.Value?.MλMatch(SqlTokens._LPAR, this, default(RObjectType)) != true) {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                leftParenToken = cursor.c.Value;
                // one or more names separated by commas
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // Seq parses Name elements separated by SqlTokens._COMMA, with 1 and int.MaxValue
                // passed as the element-count bounds. For ZORDER BY (a, b), names becomes [a, b]
                // and commaTokens becomes the single comma.
                var sequenceResult = base.Seq<SqlName, SparkParser>(this, ref fragment, new SequenceElementParser<SqlName, SparkParser>((parser, element) => parser.Name(ref element)), SqlTokens._COMMA, ref names, ref commaTokens, false, 1, int.MaxValue);
                // Seq's result is tested with the nullable-bool fail check, unlike the
                // node-returning sub-rules above.
                if (NullableMatcherOps.MλIsFail<bool>(sequenceResult)) {
                    cursor.c.Rollback();
                    cursor.c.Reset(start);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                // A missing or wrong closing parenthesis falls through to the shared reset below.
                // Only a matched ) returns a node.
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value?.MλMatch(SqlTokens._RPAR, this, default(RObjectType)) != true) {
                        this.MλFailed(cursor.c.Value);
                    } else {
                        this.MλMatched(cursor.c.Value);
                        rightParenToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return this.CreateZOrderClause(zOrderToken, byToken, leftParenToken, names, commaTokens, rightParenToken);
                    }
                }
            }
            // This is the shared failure exit for the RPAR checks, where start is still 0 if
            // allocation failed.
            cursor.c.Reset(start);
            return null;
        }
    }
}
