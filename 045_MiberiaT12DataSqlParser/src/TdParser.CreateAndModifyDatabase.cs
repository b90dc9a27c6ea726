/*
 * Recursive-descent rules of TdParser for the ACCOUNT = ... part of query logging, for CREATE
 * DATABASE (or its CD shorthand) and MODIFY DATABASE statements, and for the options that follow
 * AS. Each rule allocates a cursor over its input fragment and remembers the root index it starts
 * at. It then either matches tokens directly or hands a child fragment to a sub-rule. On any
 * failure it resets to that index and returns null, so the caller can try another alternative. A
 * sub-rule call follows one sequence: Save, create the child fragment, then Rollback on a fail
 * result or Sync and Commit on success, with SyncParent just before a successful return. The
 * Create... factory methods build the nodes from the matched tokens and sub-nodes.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
///  Represents a custom SQL parser implementation tailored for T12Data SQL syntax extensions.
///  This parser extends the base functionality from <see cref="SqlParser"/> to handle
///  parsing of specific SQL statements and constructs unique to T12Data, providing AST
///  node creation and parsing rules for these extensions.
///  Users of this class can parse SQL input strings into Abstract Syntax Trees (ASTs) that
///  reflect T12Data-specific SQL structures, enabling further AST analysis, code generation,
///  or validation tailored to T12Data's SQL dialect.
/// </summary>
public partial class TdParser
    : SqlParser
{
    /// <summary>
    /// Parses the "ACCOUNT = ..." part of a "QUERY_LOGGING ON ALL" statement: an account string,
    /// a parenthesized list of literals, or both.
    /// </summary>
    /// <param name="s">The fragment containing the statement to parse.</param>
    /// <returns>
    /// A <see cref="TdQueryLoggingOnAllUserAccount"/> node on successful parse;
    /// otherwise <see langword="null"/>.
    /// </returns>
    protected virtual TdQueryLoggingOnAllUserAccount? QueryLoggingOnAllUserAccount(in Fragment<Token> s) {
        // The cursor starts as default and is filled by MλAlloc. The variable i keeps the root
        // index the cursor starts at, so every failing path below can Reset to it before returning
        // null.
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // The rule is ACCOUNT '=' followed by an optional literal and an optional
                // parenthesized literal list, and at least one of the two must be present. A token
                // that does not match is reported through MλFailed, and the method falls through
                // to the reset.
                if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._ACCOUNT, this, default) ?? false))
                    MλFailed(cursor.c.Value);
                else {
                    MλMatched(cursor.c.Value);
                    // Kept for the factory call. This branch runs only after ACCOUNT matched,
                    // which is what the later null-forgiving use relies on.
                    Token? account = cursor.c.Value;

                    if (cursor.c.MoveNext()) {
                        if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._EQ, this, default) ?? false))
                            MλFailed(cursor.c.Value);
                        else {
                            MλMatched(cursor.c.Value);
                            Token? eq = cursor.c.Value;

                            SqlLiteralExpr? acctStr = null;
                            // Two Save calls are made for the optional account string. On a failed
                            // parse, the Rollback here and the Restore below both run. On success,
                            // Sync and Commit run instead and the Restore is skipped.
                            cursor.c.Save();
                            cursor.c.Save();
                            var f2 = cursor.c.CreateFragment();
                            var expr = LiteralExpression(ref f2);
                            if (AnyFail.MλIsFail<SqlExpr>(expr))
                                cursor.c.Rollback();
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                // Because of the as-cast, a non-literal SqlExpr returned by
                                // LiteralExpression also leaves acctStr null, which triggers the
                                // Restore below just as a failed parse does.
                                acctStr = expr as SqlLiteralExpr;
                            }

                            if (acctStr is null)
                                cursor.c.Restore();

                            // start2 is one past the current root index and marks where the
                            // optional literal list begins.
                            int start2 = cursor.c.RootIndex + 1;
                            TdExpressionSequence? args = null;
                            cursor.c.Save();
                            cursor.c.Save();
                            var f3 = cursor.c.CreateFragment();
                            // Parses the optional '(' literal, ... ')' list. A failure here is not
                            // an error for this rule; it only leaves args null.
                            var seq = LiteralExpressionSequence(in f3);
                            if (AnyFail.MλIsFail<TdExpressionSequence>(seq)) {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                args = seq;
                            }

                            Slice<Token> slice = default;
                            cursor.c.CreateSlice(start2, ref slice);
                            // Example: ACCOUNT = 'x' yields acctStr only, ACCOUNT = ('a','b')
                            // yields args only, and ACCOUNT = 'x' ('a') yields both. ACCOUNT =
                            // alone gets neither and falls through to the two Rollback calls and
                            // the reset.
                            if (acctStr is not null || args is not null) {
                                cursor.c.SyncParent();
                                return CreateQueryLoggingOnAllUserAccount(account!, eq!, acctStr, args);
                            }

                            cursor.c.Rollback();
                            cursor.c.Rollback();
                        }
                    }
                }
            }
        }

        // Reached on every failing path, including the case where MλAlloc fails and i is still 0.
        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses a literal expression sequence in parentheses.
    /// </summary>
    protected virtual TdExpressionSequence? LiteralExpressionSequence(in Fragment<Token> s) {
        // Same cursor pattern as above: on every failure the cursor resets to the starting root
        // index i and the method returns null.
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // Grammar is '(' literal { ',' literal } ')'. The opening parenthesis must be the
                // first token of the fragment.
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default) ?? false))
                    MλFailed(cursor.c.Value);
                else {
                    MλMatched(cursor.c.Value);
                    Token? lpar = cursor.c.Value;

                    IList<SqlExpr>? v = null;
                    IList<Token>? sep = null;
                    cursor.c.Save();
                    var f2 = cursor.c.CreateFragment();
                    // base.Seq parses LiteralExpression items separated by commas into v and
                    // collects the comma tokens into sep. It is passed 1 and int.MaxValue, where
                    // the option lists in this file pass 0. A fail result rolls back and ends in
                    // the reset.
                    if (NullableFail.MλIsFail<bool>(base.Seq<SqlExpr, TdParser>(this, ref f2,
                            new SequenceElementParser<SqlExpr, TdParser>((TdParser p, Fragment<Token> s2) => p.LiteralExpression(ref s2)),
                            AnsiTokens._COMMA, ref v, ref sep, false, 1, int.MaxValue)))
                        cursor.c.Rollback();
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();

                        // The closing parenthesis must follow the last element directly. Any other
                        // token, or running out of tokens, fails the whole sequence.
                        if (cursor.c.MoveNext()) {
                            if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default) ?? false))
                                MλFailed(cursor.c.Value);
                            else {
                                MλMatched(cursor.c.Value);
                                Token? rpar = cursor.c.Value;

                                cursor.c.SyncParent();
                                // Both parenthesis tokens are passed to the factory alongside the
                                // element and separator lists.
                                return CreateExpressionSequence(lpar!, v!, sep!, rpar!);
                            }
                        }
                    }
                }
            }
        }

        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses the specified fragment into a <see cref="TdCreateDatabase"/> object.
    /// </summary>
    protected TdCreateDatabase? CreateDatabase(in Fragment<Token> s) {
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;

            // Both parts are required in order: first the leading keyword (CREATE DATABASE or CD),
            // then the statement body, which receives the keyword node.
            cursor.c.Save();
            var f2 = cursor.c.CreateFragment();
            var keyword = CDorCreateDatabaseKey(in f2);
            if (AnyFail.MλIsFail<TdCreateDatabaseKeywordAbstract>(keyword))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();

                cursor.c.Save();
                f2 = cursor.c.CreateFragment();
                // If the body fails after the keyword matched, this Rollback runs and the method
                // ends at the Reset to the starting index with null.
                var d = CreateDatabaseStatement(keyword, in f2);
                if (AnyFail.MλIsFail<TdCreateDatabase>(d))
                    cursor.c.Rollback();
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return d;
                }
            }
        }

        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses the specified fragment into a <see cref="TdCreateDatabaseKeywordAbstract"/> object.
    /// </summary>
    protected TdCreateDatabaseKeywordAbstract? CDorCreateDatabaseKey(in Fragment<Token> s) {
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        Fragment<Token> f2;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            // The two-token CREATE DATABASE form is tried first. Only if it fails is the cursor
            // reset and the single CD token tried.
            cursor.c.Save();
            f2 = cursor.c.CreateFragment();
            var keyword = CreateDatabaseKeyword(in f2);
            if (AnyFail.MλIsFail<TdCreateDatabaseKeywordAbstract>(keyword))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return keyword;
            }
        }

        // Resetting to i before reallocating makes the CD alternative start from the same position
        // as the first attempt.
        cursor.c.Reset(i);

        // MλAlloc is called again on the same fragment s for the second alternative.
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._CD, this, default) ?? false))
                    MλFailed(cursor.c.Value);
                else {
                    MλMatched(cursor.c.Value);
                    Token? cd = cursor.c.Value;

                    cursor.c.SyncParent();
                    // The shorthand gets its node from CreateCD, while the full form comes from
                    // CreateDatabaseKeyword. Both are returned as TdCreateDatabaseKeywordAbstract.
                    return CreateCD(cd!);
                }
            }
        }

        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses the specified fragment into a <see cref="TdCreateDatabaseKeywordAbstract"/> object.
    /// </summary>
    protected TdCreateDatabaseKeywordAbstract? CreateDatabaseKeyword(in Fragment<Token> s) {
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            if (cursor.c.MoveNext()) {
                // CREATE must come first and DATABASE immediately after. CREATE followed by any
                // other token still fails and resets.
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default) ?? false))
                    MλFailed(cursor.c.Value);
                else {
                    MλMatched(cursor.c.Value);
                    Token? create = cursor.c.Value;

                    if (cursor.c.MoveNext()) {
                        if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._DATABASE, this, default) ?? false))
                            MλFailed(cursor.c.Value);
                        else {
                            MλMatched(cursor.c.Value);
                            Token? db = cursor.c.Value;

                            cursor.c.SyncParent();
                            // This call resolves to the factory overload that takes two tokens,
                            // not to this parsing method, because its arguments are tokens rather
                            // than a fragment.
                            return CreateDatabaseKeyword(create!, db!);
                        }
                    }
                }
            }
        }

        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses the specified fragment into a <see cref="TdCreateDatabase"/> object.
    /// </summary>
    protected TdCreateDatabase? CreateDatabaseStatement(TdCreateDatabaseKeywordAbstract? create, in Fragment<Token> s) {
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;

            // The database name is required. If Name fails, the statement fails without trying
            // FROM or AS.
            cursor.c.Save();
            var f2 = cursor.c.CreateFragment();
            var dbName = Name(ref f2);
            if (AnyFail.MλIsFail<SqlName>(dbName))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();

                // fromSkipped records that the statement is being tried without a FROM clause. It
                // becomes true either because From failed here or because the loop below drops a
                // FROM clause that did parse.
                SqlFromClause? asClause = null;
                var fromSkipped = false;
                cursor.c.Save();
                // Two Save calls bracket the optional FROM clause. On failure, Rollback and
                // Restore both run; on success, Sync and Commit run and the clause is kept in
                // asClause.
                cursor.c.Save();
                var f3 = cursor.c.CreateFragment();
                var from = From(ref f3);
                if (AnyFail.MλIsFail<SqlFromClause>(from)) {
                    cursor.c.Rollback();
                    fromSkipped = true;
                    cursor.c.Restore();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    asClause = from;
                }

                Token? _as = null;
                // The loop runs at most twice: first with the FROM clause if one parsed, then once
                // more with it dropped. When From failed up front, fromSkipped is already true and
                // there is only one pass.
                while (true) {
                    if (cursor.c.MoveNext()) {
                        // AS is required. Any other token, or the end of input, skips to the retry
                        // check below.
                        if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._AS, this, default) ?? false))
                            MλFailed(cursor.c.Value);
                        else {
                            MλMatched(cursor.c.Value);
                            _as = cursor.c.Value;

                            IList<TdOption>? list = null;
                            IList<Token>? sep = null;
                            cursor.c.Save();
                            f3 = cursor.c.CreateFragment();
                            // The options are comma-separated CreateDatabaseOption items, passed 0
                            // and int.MaxValue. A fail result from Seq rolls back and leads to the
                            // retry check.
                            if (!NullableFail.MλIsFail<bool>(base.Seq<TdOption, TdParser>(this, ref f3,
                                    new SequenceElementParser<TdOption, TdParser>((TdParser p, Fragment<Token> s2) => p.CreateDatabaseOption(in s2)),
                                    AnsiTokens._COMMA, ref list, ref sep, false, 0, int.MaxValue))) {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                // asClause is null on the second pass, so in that case the node is
                                // built without a FROM clause. The create keyword node is passed
                                // through unchanged.
                                return CreateCreateDatabaseStatement(create, dbName, asClause, _as, list, sep);
                            }

                            cursor.c.Rollback();
                        }
                    }

                    // On a failure during the second pass there is no FROM clause left to drop, so
                    // the method rolls back, leaves the loop and fails.
                    if (fromSkipped) {
                        cursor.c.Rollback();
                        break;
                    }

                    // Example: for name FROM x AS ..., if AS or the options after it do not parse,
                    // the second pass calls Restore, clears asClause and checks for AS again
                    // without the FROM clause.
                    fromSkipped = true;
                    cursor.c.Restore();
                    asClause = null;
                }
            }
        }

        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses the specified fragment into a <see cref="TdModifyDatabase"/> object.
    /// </summary>
    protected TdModifyDatabase? ModifyDatabase(Token? modify, in Fragment<Token> s) {
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            // The MODIFY token is matched by the caller and passed in as modify. This rule starts
            // at DATABASE and then requires a name, AS and a list of ModifyDatabaseOption items.
            if (cursor.c.MoveNext()) {
                if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._DATABASE, this, default) ?? false))
                    MλFailed(cursor.c.Value);
                else {
                    MλMatched(cursor.c.Value);
                    Token? database = cursor.c.Value;

                    cursor.c.Save();
                    var f2 = cursor.c.CreateFragment();
                    var dbName = Name(ref f2);
                    if (AnyFail.MλIsFail<SqlName>(dbName))
                        cursor.c.Rollback();
                    else {
                        cursor.c.Sync();
                        cursor.c.Commit();

                        // Unlike CreateDatabaseStatement, there is no FROM clause and no retry: AS
                        // must follow the name directly, or the method fails.
                        if (cursor.c.MoveNext()) {
                            if (!(cursor.c.Value?.MλMatch<RObjectType>(AnsiTokens._AS, this, default) ?? false))
                                MλFailed(cursor.c.Value);
                            else {
                                MλMatched(cursor.c.Value);
                                Token? _as = cursor.c.Value;

                                IList<TdOption>? list = null;
                                IList<Token>? sep = null;
                                cursor.c.Save();
                                f2 = cursor.c.CreateFragment();
                                // The option list is passed 0 and int.MaxValue like the CREATE
                                // form, but each item goes through ModifyDatabaseOption rather
                                // than CreateDatabaseOption.
                                if (!NullableFail.MλIsFail<bool>(base.Seq<TdOption, TdParser>(this, ref f2,
                                        new SequenceElementParser<TdOption, TdParser>((TdParser p, Fragment<Token> s2) => p.ModifyDatabaseOption(in s2)),
                                        AnsiTokens._COMMA, ref list, ref sep, false, 0, int.MaxValue))) {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    // modify is passed to the factory unchanged and may be null,
                                    // since the parameter is declared nullable.
                                    return CreateModifyDatabase(modify, database, dbName, _as, list, sep);
                                }

                                cursor.c.Rollback();
                            }
                        }
                    }
                }
            }
        }

        cursor.c.Reset(i);
        return null;
    }

    /// <summary>
    /// Parses the specified fragment into a <see cref="TdOption"/> object.
    /// </summary>
    protected TdOption? CreateDatabaseOption(in Fragment<Token> s) {
        var cursor = default(CursorForFragment<Token>);
        var i = 0;
        Fragment<Token> f;

        // Ordered choice over nine option rules: Permanent, Spool, DatabaseTemporary, Account,
        // DefaultMap, FallbackOption, Journal, AfterJournal and DefaultJournalTable. The first one
        // that succeeds is returned, so for any input two rules both accept, the earlier one wins.
        // Reordering the attempts can change which node is produced.
        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var per = Permanent(in f);
            if (AnyFail.MλIsFail<TdPermanent>(per))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return per;
            }
        }

        // Each failed alternative resets to i before MλAlloc is called again on s, so every
        // alternative starts at the same token.
        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var spo = Spool(in f);
            if (AnyFail.MλIsFail<TdSpool>(spo))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return spo;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var tem = DatabaseTemporary(in f);
            if (AnyFail.MλIsFail<TdDatabaseTemporary>(tem))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return tem;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var acc = Account(in f);
            if (AnyFail.MλIsFail<TdAccount>(acc))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return acc;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var map = DefaultMap(in f);
            if (AnyFail.MλIsFail<TdDefaultMap>(map))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return map;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var fb = FallbackOption(in f);
            if (AnyFail.MλIsFail<TdFallbackOption>(fb))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return fb;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var jou = Journal(in f);
            if (AnyFail.MλIsFail<TdJournal>(jou))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return jou;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            // AfterJournal is tried only after Journal has failed on the same input, and
            // DefaultJournalTable only after both have failed.
            var aj = AfterJournal(in f);
            if (AnyFail.MλIsFail<TdAfterJournal>(aj))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return aj;
            }
        }

        cursor.c.Reset(i);

        if (s.MλAlloc(ref cursor)) {
            i = cursor.c.RootIndex;
            cursor.c.Save();
            f = cursor.c.CreateFragment();
            var dajt = DefaultJournalTable(in f);
            if (AnyFail.MλIsFail<TdDefaultJournalTable>(dajt))
                cursor.c.Rollback();
            else {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dajt;
            }
        }

        // Reached only when none of the nine alternatives matched.
        cursor.c.Reset(i);
        return null;
    }

}
