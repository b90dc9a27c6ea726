/*
 * Parses a JSON_VALUE call and its RETURNING clause into syntax nodes for the dialect's SQL
 * parser. Each method allocates a cursor over the fragment it is given and matches tokens one at a
 * time. It hands sub-fragments to other rules such as Expression, Type and the clause parsers. On
 * success a method calls SyncParent and builds its node with a Create method; on failure it resets
 * the cursor to its root index and returns null. JsonValueFunction backtracks over its optional
 * parts with a bit mask and saved cursor positions. JsonValueReturningClause relies on
 * JsonValueReturnType, which tries four return-type forms in a fixed order.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using System;
using System.Collections.Generic;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// JSON_VALUE function
        /// Syntax: JSON_VALUE ( expr [ FORMAT JSON ] , JSON_path [ RETURNING type [ ASCII ] ] [ on_error ] [ on_empty ] [ on_mismatch ]* )
        /// </summary>
        protected virtual OraJsonValueFunction JsonValueFunction(in
        Fragment<Token> s)
        {
            var ckz_fragment = default(CursorForFragment<Token>);
            // One bit per optional level: bit 4 FORMAT JSON, bit 3 path, bit 2 RETURNING, bit 1 ON
            // ERROR, bit 0 ON EMPTY. A clear bit means the level is still on its first attempt,
            // which includes the element. A set bit means the attempt that leaves the element out
            // has been used, so the level gives up.
            uint LλBranch = 0;
            // Root index of this rule's cursor. Every failure exit resets to it, so the caller
            // sees no tokens consumed. It stays 0 if allocation fails.
            int LλIndex = 0;
            Token formatTk = null;
            Token jsonTk = null;
            // Values of formatTk and jsonTk before the FORMAT JSON attempt, put back when the
            // parse retries without FORMAT JSON.
            Token backFormatTk = null;
            Token backJsonTk = null;
            Token commaTk = null;
            Token rightParTk = null;
            SqlExpr path = null;
            OraJsonValueReturningClause returningClause = null;
            OraJsonValueOnErrorEmptyClause onErrorClause = null;
            OraJsonValueOnErrorEmptyClause onEmptyClause = null;
            IList<OraJsonValueOnMismatchClause> onMismatchClauses = null;
            // Without a cursor nothing can be matched, so the rule fails at once.
            if (!s.MλAlloc(ref ckz_fragment))
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            LλIndex = ckz_fragment.c.RootIndex;
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // A null token or a keyword mismatch is reported through MλFailed before resetting, so
            // failure bookkeeping happens even when the rule returns null.
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(Tokens._JSON_VALUE, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var jsonValueTk = ckz_fragment.c.Value;
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._LPAR, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var leftParTk = ckz_fragment.c.Value;
            // The Save before the sub-fragment is released by Commit on success or undone by
            // Rollback on failure. Every sub-parse below keeps this pairing.
            ckz_fragment.c.Save();
            var jsonExprFragment = ckz_fragment.c.CreateFragment();
            var jsonExpr = Expression(ref jsonExprFragment);
            if (MλIsFail(jsonExpr))
            {
                ckz_fragment.c.Rollback();
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // Sync takes over the sub-parse's position before Commit, so the next MoveNext reads
            // the token after the expression.
            ckz_fragment.c.Sync();
            ckz_fragment.c.Commit();
            bool formatJsonOk = true;
            // This saved position sits just after the first expression. Restore returns to it when
            // the FORMAT JSON attempt is abandoned.
            ckz_fragment.c.Save();
            if (!ckz_fragment.c.MoveNext())
            {
                // With no token after the expression, bit 4 is set so the retry without FORMAT
                // JSON is skipped. The comma search then finds no token, and the rule fails.
                LλBranch |= 1u << 4; //FORMAT JSON (Optional)
            }
            else
            {
                // Clearing bit 4 makes the first pass expect FORMAT JSON. formatJsonOk stays false
                // unless both FORMAT and JSON match.
                LλBranch &= ~(1u << 4);
                backFormatTk = formatTk;
                backJsonTk = jsonTk;
                formatJsonOk = false;
                if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._FORMAT, this))
                {
                    MλFailed(ckz_fragment.c.Value);
                }
                else
                {
                    MλMatched(ckz_fragment.c.Value);
                    formatTk = ckz_fragment.c.Value;
                    if (ckz_fragment.c.MoveNext())
                    {
                        if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._JSON, this))
                        {
                            MλFailed(ckz_fragment.c.Value);
                        }
                        else
                        {
                            MλMatched(ckz_fragment.c.Value);
                            jsonTk = ckz_fragment.c.Value;
                            formatJsonOk = true;
                        }
                    }
                }
            }
            // Set only after the closing parenthesis matches. Each enclosing loop checks it to
            // break out instead of retrying.
            bool matched = false;
            // Runs at most twice, once with FORMAT JSON and once without. Example: in
            // "JSON_VALUE(doc, '$.a')" the token after doc is a comma, not FORMAT, so formatJsonOk
            // is false. The cursor is restored below, and the second pass reads that comma.
            while (true)
            {
                // formatJsonOk being false skips straight to the retry logic without reading a
                // token.
                if (formatJsonOk && ckz_fragment.c.MoveNext())
                {
                    if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._COMMA, this))
                    {
                        MλFailed(ckz_fragment.c.Value);
                    }
                    else
                    {
                        MλMatched(ckz_fragment.c.Value);
                        commaTk = ckz_fragment.c.Value;
                        // Two saves in a row: the first is the backtrack point for Restore when
                        // this level retries without its element. The second belongs to the
                        // sub-parse and is consumed by Commit or Rollback. The same pattern
                        // repeats for RETURNING, ON ERROR and ON EMPTY.
                        ckz_fragment.c.Save();
                        // The bit is cleared on every entry, so each outer retry starts this level
                        // fresh with its element included.
                        LλBranch &= ~(1u << 3);
                        // Kept so the retry without a path can put the earlier value back.
                        var backPath = path;
                        ckz_fragment.c.Save();
                        var pathFragment = ckz_fragment.c.CreateFragment();
                        var pathExpr = Expression(ref pathFragment);
                        bool pathOk = !MλIsFail(pathExpr);
                        if (pathOk)
                        {
                            ckz_fragment.c.Sync();
                            ckz_fragment.c.Commit();
                            path = pathExpr;
                        }
                        else
                        {
                            ckz_fragment.c.Rollback();
                        }
                        // Path level: the first pass uses the parsed path. If nothing after it
                        // reaches the closing parenthesis, the loop restores and tries once more
                        // with path reset.
                        while (true)
                        {
                            if (pathOk)
                            {
                                ckz_fragment.c.Save();
                                // Same scheme for RETURNING: try with the clause, then restore and
                                // try once without it.
                                LλBranch &= ~(1u << 2);
                                var backReturningClause = returningClause;
                                ckz_fragment.c.Save();
                                // JsonValueReturningClause takes its fragment by in, unlike
                                // Expression and Type, which take it by ref.
                                var returningMatch = JsonValueReturningClause(ckz_fragment.c.CreateFragment());
                                bool returningOk = !MλIsFail(returningMatch);
                                if (returningOk)
                                {
                                    ckz_fragment.c.Sync();
                                    ckz_fragment.c.Commit();
                                    returningClause = returningMatch;
                                }
                                else
                                {
                                    ckz_fragment.c.Rollback();
                                }
                                while (true)
                                {
                                    if (returningOk)
                                    {
                                        ckz_fragment.c.Save();
                                        // Same two-pass scheme for the ON ERROR clause.
                                        LλBranch &= ~(1u << 1);
                                        var backOnErrorClause = onErrorClause;
                                        ckz_fragment.c.Save();
                                        var onErrorMatch = JsonValueOnErrorClause(ckz_fragment.c.CreateFragment());
                                        bool onErrorOk = !MλIsFail(onErrorMatch);
                                        if (onErrorOk)
                                        {
                                            ckz_fragment.c.Sync();
                                            ckz_fragment.c.Commit();
                                            onErrorClause = onErrorMatch;
                                        }
                                        else
                                        {
                                            ckz_fragment.c.Rollback();
                                        }
                                        while (true)
                                        {
                                            if (onErrorOk)
                                            {
                                                ckz_fragment.c.Save();
                                                // Same two-pass scheme for the ON EMPTY clause, the
                                                // innermost optional level.
                                                LλBranch &= ~(1u << 0);
                                                var backOnEmptyClause = onEmptyClause;
                                                ckz_fragment.c.Save();
                                                var onEmptyMatch = JsonValueOnEmptyClause(ckz_fragment.c.CreateFragment());
                                                bool onEmptyOk = !MλIsFail(onEmptyMatch);
                                                if (onEmptyOk)
                                                {
                                                    ckz_fragment.c.Sync();
                                                    ckz_fragment.c.Commit();
                                                    onEmptyClause = onEmptyMatch;
                                                }
                                                else
                                                {
                                                    ckz_fragment.c.Rollback();
                                                }
                                                while (true)
                                                {
                                                    if (onEmptyOk)
                                                    {
                                                        // Records the list length on entry. It is updated
                                                        // after each match, so it always holds the length
                                                        // after the last successful ON MISMATCH clause.
                                                        int onMismatchClausesCount_1 = onMismatchClauses == null ? 0 : onMismatchClauses.Count;
                                                        // Zero or more ON MISMATCH clauses. The loop ends at
                                                        // the first one that fails to parse, after rolling
                                                        // back its partial progress.
                                                        while (true)
                                                        {
                                                            ckz_fragment.c.Save();
                                                            var onMismatchMatch = JsonValueOnMismatchClause(ckz_fragment.c.CreateFragment());
                                                            if (MλIsFail(onMismatchMatch))
                                                            {
                                                                ckz_fragment.c.Rollback();
                                                                break;
                                                            }
                                                            ckz_fragment.c.Sync();
                                                            ckz_fragment.c.Commit();
                                                            // AddBinding receives the list by ref, which lets it
                                                            // create the list on the first match; the list
                                                            // starts as null.
                                                            MatcherOps.AddBinding(ref onMismatchClauses, onMismatchMatch);
                                                            onMismatchClausesCount_1 = onMismatchClauses == null ? 0 : onMismatchClauses.Count;
                                                        }
                                                        // Trims the list to the recorded length, so nothing
                                                        // from the failed last attempt is kept.
                                                        MatcherOps.SetLength(onMismatchClauses, onMismatchClausesCount_1);
                                                        // The closing parenthesis must follow directly. If
                                                        // it does not, this pass fails and control falls to
                                                        // the retry checks below.
                                                        if (ckz_fragment.c.MoveNext())
                                                        {
                                                            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._RPAR, this))
                                                            {
                                                                MλFailed(ckz_fragment.c.Value);
                                                            }
                                                            else
                                                            {
                                                                MλMatched(ckz_fragment.c.Value);
                                                                rightParTk = ckz_fragment.c.Value;
                                                                // Setting matched and breaking lets each enclosing
                                                                // loop exit through its matched check without
                                                                // restoring the cursor.
                                                                matched = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // First failure at this level: restore to before the
                                                    // ON EMPTY attempt, drop the clause, and run the ON
                                                    // MISMATCH and parenthesis steps again from there.
                                                    if ((LλBranch & (1u << 0)) == 0)
                                                    {
                                                        LλBranch |= (1u << 0);
                                                        ckz_fragment.c.Restore();
                                                        onEmptyClause = backOnEmptyClause;
                                                        onEmptyOk = true;
                                                        continue;
                                                    }
                                                    // Both passes failed, so this level's saved position
                                                    // is dropped and control returns to the ON ERROR
                                                    // level.
                                                    ckz_fragment.c.Rollback();
                                                    break;
                                                }
                                            }
                                            if (matched)
                                            {
                                                break;
                                            }
                                            // Retry without ON ERROR. This runs the ON EMPTY level
                                            // again from the restored position, with bit 0 cleared
                                            // anew.
                                            if ((LλBranch & (1u << 1)) == 0)
                                            {
                                                LλBranch |= (1u << 1);
                                                ckz_fragment.c.Restore();
                                                onErrorClause = backOnErrorClause;
                                                onErrorOk = true;
                                                continue;
                                            }
                                            ckz_fragment.c.Rollback();
                                            break;
                                        }
                                    }
                                    if (matched)
                                    {
                                        break;
                                    }
                                    // Retry without RETURNING, re-running the ON ERROR and ON
                                    // EMPTY levels from the restored position.
                                    if ((LλBranch & (1u << 2)) == 0)
                                    {
                                        LλBranch |= (1u << 2);
                                        ckz_fragment.c.Restore();
                                        returningClause = backReturningClause;
                                        returningOk = true;
                                        continue;
                                    }
                                    ckz_fragment.c.Rollback();
                                    break;
                                }
                            }
                            if (matched)
                            {
                                break;
                            }
                            // Retry at the path level, with path reset to its earlier value.
                            if ((LλBranch & (1u << 3)) == 0)
                            {
                                LλBranch |= (1u << 3);
                                ckz_fragment.c.Restore();
                                path = backPath;
                                pathOk = true;
                                continue;
                            }
                            ckz_fragment.c.Rollback();
                            break;
                        }
                    }
                }
                if (matched)
                {
                    break;
                }
                // Retry without FORMAT JSON. The cursor returns to just after the first
                // expression, and the comma is expected there. Example: "doc FORMAT JSON , '$.a'
                // )" matches on the first pass. "doc , '$.a' )" fails the FORMAT test, so it
                // succeeds on this second pass.
                if ((LλBranch & (1u << 4)) == 0)
                {
                    ckz_fragment.c.Restore();
                    LλBranch |= (1u << 4);
                    jsonTk = backJsonTk;
                    formatTk = backFormatTk;
                    formatJsonOk = true;
                    continue;
                }
                // Both FORMAT JSON passes failed, so the saved position from before them is
                // dropped.
                ckz_fragment.c.Rollback();
                break;
            }
            // Any failure, at any depth, ends here with the cursor reset so the caller can try
            // another rule.
            if (!matched)
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // SyncParent passes this rule's final position up to the caller's cursor before the
            // node is built from the collected tokens and clauses. Optional parts that were not
            // matched are passed as null.
            ckz_fragment.c.SyncParent();
            return CreateJsonValueFunction(jsonValueTk, leftParTk, jsonExpr, formatTk, jsonTk, commaTk, path, returningClause,
            onErrorClause, onEmptyClause, onMismatchClauses, rightParTk);
        }
        /// <summary>
        /// RETURNING clause for JSON_VALUE
        /// Syntax: RETURNING type [ ASCII ]
        /// </summary>
        protected virtual OraJsonValueReturningClause JsonValueReturningClause(in
        Fragment<Token> s)
        {
            var ckz_fragment = default(CursorForFragment<Token>);
            int LλIndex = 0;
            Token returningTk = null;
            OraJsonValueReturnType returnType = null;
            Token asciiTk = null;
            // The whole rule runs inside this branch. Failing to allocate a cursor goes to the
            // else branch and returns null.
            if (s.MλAlloc(ref ckz_fragment))
            {
                LλIndex = ckz_fragment.c.RootIndex;
                if (!ckz_fragment.c.MoveNext())
                {
                    ckz_fragment.c.Reset(LλIndex);
                    return null;
                }
                // The clause must begin with RETURNING. Otherwise the caller, JsonValueFunction,
                // falls back to its pass without RETURNING.
                if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._RETURNING, this))
                {
                    MλFailed(ckz_fragment.c.Value);
                    ckz_fragment.c.Reset(LλIndex);
                    return null;
                }
                MλMatched(ckz_fragment.c.Value);
                returningTk = ckz_fragment.c.Value;
                ckz_fragment.c.Save();
                // The type is delegated to JsonValueReturnType, which tries several forms in
                // order.
                var ckz_m = JsonValueReturnType(ckz_fragment.c.CreateFragment());
                if (MλIsFail(ckz_m))
                {
                    ckz_fragment.c.Rollback();
                    ckz_fragment.c.Reset(LλIndex);
                    return null;
                }
                ckz_fragment.c.Sync();
                ckz_fragment.c.Commit();
                returnType = ckz_m;
                // Saved so a token that is not ASCII can be given back with Restore, leaving it
                // for whatever follows the clause.
                ckz_fragment.c.Save();
                //ASCII (Optional)
                if (ckz_fragment.c.MoveNext())
                {
                    if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._ASCII, this))
                    {
                        MλFailed(ckz_fragment.c.Value);
                        // After this Restore, asciiTk stays null and the clause is still built
                        // successfully.
                        ckz_fragment.c.Restore();
                    }
                    else
                    {
                        MλMatched(ckz_fragment.c.Value);
                        asciiTk = ckz_fragment.c.Value;
                    }
                }
            }
            else
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // Reached only when RETURNING and a type matched; asciiTk is null unless ASCII
            // followed.
            ckz_fragment.c.SyncParent();
            return CreateJsonValueReturningClause(returningTk, returnType, asciiTk);
        }
        /// <summary>
        /// Types allowed for RETURNING clause in JSON_VALUE
        /// Tried in order: type with TRUNCATE, user-defined type mapping, varchar with type name, any data type
        /// </summary>
        protected virtual OraJsonValueReturnType JsonValueReturnType(in
        Fragment<Token> s)
        {
            var ckz_fragment = default(CursorForFragment<Token>);
            int LλIndex = 0;
            // Ordered choice: each alternative gets a freshly allocated cursor over the same
            // input, and the first that succeeds is returned. The two forms that need a trailing
            // keyword come before the plain type. Otherwise Type alone would match "VARCHAR2(100)"
            // in "VARCHAR2(100) TRUNCATE" and leave TRUNCATE unparsed.
            if (s.MλAlloc(ref ckz_fragment))
            {
                LλIndex = ckz_fragment.c.RootIndex;
                ckz_fragment.c.Save();
                // First alternative: a type followed by TRUNCATE.
                var jsonValueReturnVarchar = JsonValueReturnVarchar(ckz_fragment.c.CreateFragment());
                if (MλIsFail(jsonValueReturnVarchar))
                {
                    ckz_fragment.c.Rollback();
                }
                else
                {
                    ckz_fragment.c.Sync();
                    ckz_fragment.c.Commit();
                    // The winning alternative must push its position to the caller before
                    // returning, as in every other success path.
                    ckz_fragment.c.SyncParent();
                    return jsonValueReturnVarchar;
                }
            }
            // Resetting to the root index undoes any tokens the failed alternative read before the
            // next alternative starts.
            ckz_fragment.c.Reset(LλIndex);
            if (s.MλAlloc(ref ckz_fragment))
            {
                LλIndex = ckz_fragment.c.RootIndex;
                ckz_fragment.c.Save();
                // Second alternative: a type followed by USING CASE - SENSITIVE MAPPING.
                var jsonValueReturnUserDefinedType = JsonValueReturnUserDefinedType(ckz_fragment.c.CreateFragment());
                if (MλIsFail(jsonValueReturnUserDefinedType))
                {
                    ckz_fragment.c.Rollback();
                }
                else
                {
                    ckz_fragment.c.Sync();
                    ckz_fragment.c.Commit();
                    ckz_fragment.c.SyncParent();
                    return jsonValueReturnUserDefinedType;
                }
            }
            ckz_fragment.c.Reset(LλIndex);
            if (s.MλAlloc(ref ckz_fragment))
            {
                LλIndex = ckz_fragment.c.RootIndex;
                ckz_fragment.c.Save();
                // Third alternative, parsed by a rule shared with the JSON object return types.
                var jsonObjectVarcharWithTypename = JsonObjectReturnVarcharWithTypename(ckz_fragment.c.CreateFragment());
                if (MλIsFail(jsonObjectVarcharWithTypename))
                {
                    ckz_fragment.c.Rollback();
                }
                else
                {
                    ckz_fragment.c.Sync();
                    ckz_fragment.c.Commit();
                    ckz_fragment.c.SyncParent();
                    return jsonObjectVarcharWithTypename;
                }
            }
            ckz_fragment.c.Reset(LλIndex);
            if (s.MλAlloc(ref ckz_fragment))
            {
                LλIndex = ckz_fragment.c.RootIndex;
                ckz_fragment.c.Save();
                var sqldataTypeFragment = ckz_fragment.c.CreateFragment();
                // Last alternative: any type accepted by Type, wrapped by
                // CreateJsonValueReturnType. Example: "NUMBER" fails the first alternative when
                // TRUNCATE is missing and the second when USING is missing; if the third also
                // fails, it lands here.
                var sqldataType = Type(ref sqldataTypeFragment);
                if (MλIsFail(sqldataType))
                {
                    ckz_fragment.c.Rollback();
                }
                else
                {
                    ckz_fragment.c.Sync();
                    ckz_fragment.c.Commit();
                    ckz_fragment.c.SyncParent();
                    return CreateJsonValueReturnType(sqldataType);
                }
            }
            // No alternative matched; null tells JsonValueReturningClause to fail.
            ckz_fragment.c.Reset(LλIndex);
            return null;
        }
        /// <summary>
        /// Return type followed by TRUNCATE in JSON return types
        /// </summary>
        protected virtual OraJsonValueReturnType JsonValueReturnVarchar(in
        Fragment<Token> s)
        {
            var ckz_fragment = default(CursorForFragment<Token>);
            int LλIndex = 0;
            if (!s.MλAlloc(ref ckz_fragment))
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            LλIndex = ckz_fragment.c.RootIndex;
            ckz_fragment.c.Save();
            var typeFragment = ckz_fragment.c.CreateFragment();
            // Accepts whatever Type parses; only the TRUNCATE keyword that follows tells this form
            // apart from a plain type.
            var type = Type(ref typeFragment);
            if (MλIsFail(type))
            {
                ckz_fragment.c.Rollback();
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            ckz_fragment.c.Sync();
            ckz_fragment.c.Commit();
            // A type at the end of the fragment, with no following token, makes this alternative
            // fail so JsonValueReturnType can try the next one.
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._TRUNCATE, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var truncateTk = ckz_fragment.c.Value;
            // The node keeps the TRUNCATE token as well as the type.
            ckz_fragment.c.SyncParent();
            return CreateJsonValueReturnVarchar(type, truncateTk);
        }
        /// <summary>
        /// Returns type for the user-defined return types defined as:
        /// https://docs.oracle.com/en/database/oracle/oracle-database/23/adjsn/json-returning-user-defined-types.html
        /// </summary>
        protected virtual OraJsonValueReturnType JsonValueReturnUserDefinedType(in
        Fragment<Token> s)
        {
            var ckz_fragment = default(CursorForFragment<Token>);
            int LλIndex = 0;
            if (!s.MλAlloc(ref ckz_fragment))
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            LλIndex = ckz_fragment.c.RootIndex;
            ckz_fragment.c.Save();
            var typeFragment = ckz_fragment.c.CreateFragment();
            // Same leading type as JsonValueReturnVarchar. The keywords after it decide which
            // alternative wins.
            var type = Type(ref typeFragment);
            if (MλIsFail(type))
            {
                ckz_fragment.c.Rollback();
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            ckz_fragment.c.Sync();
            ckz_fragment.c.Commit();
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // The required sequence after the type is USING, CASE, MINUS, SENSITIVE, MAPPING. It
            // is matched token by token, and any mismatch resets and fails.
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._USING, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var usingTk = ckz_fragment.c.Value;
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // CASE-SENSITIVE is tokenized as three tokens, CASE, MINUS and SENSITIVE, so the
            // hyphen is matched as a MINUS token. Example: "USING CASE-SENSITIVE MAPPING" yields
            // usingTk, caseTk, minusTk, sensitiveTk and mappingTk in that order.
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._CASE, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var caseTk = ckz_fragment.c.Value;
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._MINUS, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var minusTk = ckz_fragment.c.Value;
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(SqlTokens._SENSITIVE, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var sensitiveTk = ckz_fragment.c.Value;
            if (!ckz_fragment.c.MoveNext())
            {
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            // MAPPING is looked up in the unaliased Tokens class rather than in SqlTokens, like
            // JSON_VALUE above.
            if (ckz_fragment.c.Value is null || !ckz_fragment.c.Value.MλMatch(Tokens._MAPPING, this))
            {
                MλFailed(ckz_fragment.c.Value);
                ckz_fragment.c.Reset(LλIndex);
                return null;
            }
            MλMatched(ckz_fragment.c.Value);
            var mappingTk = ckz_fragment.c.Value;
            // All five keyword tokens go into the node along with the type.
            ckz_fragment.c.SyncParent();
            return CreateJsonValueReturnUserDefinedType(type, usingTk, caseTk, minusTk, sensitiveTk, mappingTk);
        }
    }
}
