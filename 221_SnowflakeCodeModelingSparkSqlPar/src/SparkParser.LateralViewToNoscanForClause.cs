/*
 * Spark-specific grammar rules for the SQL parser, each built the same way: allocate a cursor over
 * the incoming token fragment, match keywords by token type while reporting every hit or miss
 * through MλMatched and MλFailed, and descend into sub-rules on child fragments. On success a rule
 * calls SyncParent and builds its node through a Create or To factory; on failure it resets to the
 * recorded start index. Overrides of SqlParser rules then defer to the base rule, so the Spark
 * form is tried before the ANSI one; new rules return null or default instead. Optional elements
 * are handled by saving the cursor, trying with the element, and restoring to try again without
 * it.
 */
namespace Snowflake.CodeModeling.Spark.Sql.Parser;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Snowflake.CodeModeling.Spark.Sql.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using System.Collections;
using CocoToken = Zenletia.Parsers.Coco.Token;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

public partial class SparkParser : SqlParser
{
    /// <summary>
    /// lateral-view : "LATERAL" "VIEW" "OUTER"? expression name? as-clause ("," as-clause)*
    /// </summary>
    protected SparkLateralView LateralView(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;
        CocoToken token;
        CocoToken lateral = null;
        CocoToken view = null;
        CocoToken outer = null;
        SqlExpr expression = null;
        SqlName name = null;
        IList<SqlAsClause> asClauses = null;
        IList<CocoToken> commas = null;
        // Snapshots of the optional parts taken before they are attempted, so a retry without
        // OUTER or without the name can put the captured token or name back to its earlier value.
        var savedName = name;
        var savedOuter = outer;
        // The triedWithout flags make sure each optional element is dropped at most once, which
        // bounds the backtracking to four attempts: with and without OUTER, each with and without
        // the name.
        var triedWithoutOuter = false;
        var triedWithoutName = false;
        // The retry flags mean an attempt has already failed, so the next pass of the loop skips
        // straight to dropping the optional element.
        var retryOuter = false;
        var retryName = false;

        if (s.MλAlloc(ref c))
        {
            // RootIndex is kept so that every failure path can Reset the cursor to where this rule
            // began, leaving the caller's position untouched.
            start = c.c.RootIndex;
            var headMatched = false;
            if (c.c.MoveNext())
            {
                token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._LATERAL, this, default))
                {
                    this.MλFailed(token);
                }
                else
                {
                    this.MλMatched(token);

                    lateral = token;
                    if (c.c.MoveNext())
                    {
                        token = c.c.Value;
                        if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._VIEW, this, default))
                        {
                            this.MλFailed(token);
                        }
                        else
                        {
                            this.MλMatched(token);

                            view = token;
                            headMatched = true;
                        }
                    }
                }
            }

            // LATERAL VIEW is mandatory and has no alternative, so a missing or mismatched head
            // ends the rule at once with null.
            if (!headMatched)
            {
                c.c.Reset(start);
                return null;
            }

            // Save point before the optional OUTER; the Restore in the retry loop returns here so
            // that the without-OUTER attempt rereads this token as the start of the expression.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // With no token after VIEW there is nothing to read as OUTER, so only the
                // without-OUTER attempt is left.
                triedWithoutOuter = true;
            }
            else
            {
                savedOuter = outer;

                token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._OUTER, this, default))
                {
                    this.MλFailed(token);
                    // A token that is not OUTER still moved the cursor, so the first pass is
                    // abandoned and the loop goes straight to the Restore that rereads it as the
                    // expression.
                    retryOuter = true;
                }
                else
                {
                    this.MλMatched(token);

                    outer = token;
                }
            }
        }
        else
        {
            retryName = true;
        }

        // Backtracking loop. For "LATERAL VIEW explode(x) t AS a" the first pass finds no OUTER,
        // sets retryOuter, restores, and the second pass parses explode(x) as the expression, t as
        // the name, and AS a as the as-clause list.
        while (true)
        {
            if (!retryOuter)
            {
                var tryNameAlternatives = retryName;
                if (!retryName)
                {
                    // The expression is parsed on a child fragment; Sync and Commit only after it
                    // succeeds, so a failed expression leaves the cursor at the save point.
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    var parsedExpression = this.Expression(ref fragment);
                    if (ReferenceFailTest.MλIsFail(parsedExpression))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        expression = parsedExpression;
                        // Save point between the expression and the optional name; the
                        // without-name retry Restores here so the as-clauses are read starting
                        // from the token that was tried as the name.
                        c.c.Save();
                        triedWithoutName = false;
                        savedName = name;

                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var parsedName = this.Name(ref fragment);
                        if (ReferenceFailTest.MλIsFail(parsedName))
                        {
                            c.c.Rollback();
                            // A failed name does not end the rule; it only marks this attempt so
                            // the inner loop goes directly to the without-name retry.
                            retryName = true;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();

                            name = parsedName;
                        }
                        tryNameAlternatives = true;
                    }
                }

                if (tryNameAlternatives)
                {
                    while (true)
                    {
                        if (!retryName)
                        {
                            c.c.Save();
                            var sequence = c.c.CreateFragment();
                            // At least one as-clause is required, separated by commas, with no
                            // upper limit; the clauses and commas are collected into asClauses and
                            // commas, and success here is the only place the rule returns a node.
                            if (!NullableFailTest.MλIsFail<bool>(base.Seq<SqlAsClause, SparkParser>(this, ref sequence, (p, s2) => p.AsClause(ref s2), AnsiTokens._COMMA, ref asClauses, ref commas, false, 1, Int32.MaxValue)))
                            {
                                c.c.Sync();
                                c.c.Commit();

                                c.c.SyncParent();
                                return CreateLateralView(lateral, view, outer, expression, name, asClauses, commas);
                            }
                            c.c.Rollback();
                        }
                        retryName = false;

                        // First failure of the as-clause list: drop the name and try the list
                        // again from the token after the expression, e.g. when the name parser
                        // took a token that was really meant for the as-clauses.
                        if (!triedWithoutName)
                        {
                            triedWithoutName = true;
                            c.c.Restore();

                            name = savedName;
                            continue;
                        }
                        // Both name variants failed under the current OUTER choice, so control
                        // falls through to the outer retry.
                        c.c.Rollback();
                        break;
                    }
                }
            }
            retryOuter = false;

            // Drop OUTER and restart from the expression parse; outer is restored to its snapshot,
            // which is null on the first retry.
            if (!triedWithoutOuter)
            {
                c.c.Restore();

                triedWithoutOuter = true;
                outer = savedOuter;
                continue;
            }
            // Every combination of OUTER and name has failed, so the rule gives up with null.
            c.c.Rollback();

            c.c.Reset(start);
            return null;
        }
    }

    /// <summary>
    /// type-alias-keyword: "BYTE" | "DATE" | "DOUBLE" | "LONG" | "SHORT" | "STRING" | "TIMESTAMP"
    /// </summary>
    protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;
        CocoToken token;
        var matched = false;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            // No token is available, so there is nothing to test locally and the ANSI rule gets
            // the same fragment.
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return base.TypeAliasKeyword(in s);
            }

            c.c.Save();
            token = c.c.Value;
            // BYTE and SHORT come from the Spark token set, the other alternatives from the ANSI
            // one; they are tried in declared order against the same token and the first match
            // wins.
            matched = token is not null && token.MλMatch<RObjectType>(Tokens._BYTE, this, default);
            // Each alternative reports its own outcome, so a token that matches none of the
            // keywords produces seven failure reports before the fallback.
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }
        else
        {
            c.c.Restore();
            token = c.c.Value;
        }

        if (!matched)
        {
            matched = token is not null && token.MλMatch<RObjectType>(AnsiTokens._DATE, this, default);
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }
        if (!matched)
        {
            matched = token is not null && token.MλMatch<RObjectType>(AnsiTokens._DOUBLE, this, default);
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }
        if (!matched)
        {
            matched = token is not null && token.MλMatch<RObjectType>(AnsiTokens._LONG, this, default);
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }
        if (!matched)
        {
            matched = token is not null && token.MλMatch<RObjectType>(Tokens._SHORT, this, default);
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }
        if (!matched)
        {
            matched = token is not null && token.MλMatch<RObjectType>(AnsiTokens._STRING, this, default);
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }
        if (!matched)
        {
            matched = token is not null && token.MλMatch<RObjectType>(AnsiTokens._TIMESTAMP, this, default);
            if (matched) this.MλMatched(token); else this.MλFailed(token);
        }

        if (matched)
        {
            c.c.SyncParent();
            // The matched keyword token alone is converted to the type alias node.
            return ToSqlTypeAlias(token);
        }

        // No Spark alias matched, so the saved position is dropped and the cursor is reset before
        // the ANSI rule gets the same fragment.
        c.c.Rollback();
        c.c.Reset(start);
        return base.TypeAliasKeyword(in s);
    }

    /// <summary>
    /// owner-to: "SET" "OWNER" "TO" name
    /// </summary>
    protected override SqlOwnerTo OwnerTo(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;
        CocoToken token;
        CocoToken setKeyword = null;
        CocoToken ownerKeyword = null;
        CocoToken toKeyword = null;

        // SET, OWNER and TO must appear in that order, followed by a name; any miss along the way
        // falls through to the reset and the ANSI rule.
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._SET, this, default))
                {
                    this.MλFailed(token);
                }
                else
                {
                    this.MλMatched(token);

                    setKeyword = token;
                    if (c.c.MoveNext())
                    {
                        token = c.c.Value;
                        if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._OWNER, this, default))
                        {
                            this.MλFailed(token);
                        }
                        else
                        {
                            this.MλMatched(token);

                            ownerKeyword = token;
                            if (c.c.MoveNext())
                            {
                                token = c.c.Value;
                                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._TO_, this, default))
                                {
                                    this.MλFailed(token);
                                }
                                else
                                {
                                    this.MλMatched(token);

                                    toKeyword = token;
                                    c.c.Save();
                                    var fragment = c.c.CreateFragment();
                                    // The owner is parsed on a child fragment, and the cursor is
                                    // synced and committed only when the name is valid.
                                    var owner = this.Name(ref fragment);
                                    if (ReferenceFailTest.MλIsFail(owner))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();

                                        c.c.SyncParent();
                                        return CreateOwnerTo(setKeyword, ownerKeyword, toKeyword, owner);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        c.c.Reset(start);
        // Both a keyword mismatch and a failed owner name reach here, so the base rule always sees
        // the fragment from its original start.
        return base.OwnerTo(in s);
    }

    /// <summary>
    /// quantifier-invalid: "ALL" ^"FROM"
    /// </summary>
    protected override bool? IsQuantifierInvalid(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;

        // Reports whether ALL is invalid as a quantifier, which the rule defines as ALL directly
        // followed by FROM.
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                var token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._ALL, this, default))
                {
                    this.MλFailed(token);
                }
                else
                {
                    this.MλMatched(token);

                    CocoToken next = null;
                    // The following token is read with GetRelativeItem at offset 1 instead of
                    // MoveNext, so FROM is checked as lookahead rather than consumed as part of
                    // this rule.
                    if (RuntimeMatcherOps.GetRelativeItem<CocoToken>(ref c.c, 1, ref next))
                    {
                        if (next is null || !next.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default))
                        {
                            this.MλFailed(next);
                        }
                        else
                        {
                            this.MλMatched(next);

                            c.c.SyncParent();
                            // Only "ALL FROM" gives true here; anything else, including ALL at the
                            // end of input, falls back to the base check.
                            return true;
                        }
                    }
                }
            }
        }

        c.c.Reset(start);
        return base.IsQuantifierInvalid(in s);
    }

    /// <summary>
    /// partition-clause : "PARTITION" LPAR Expression (COMMA Expression)* RPAR
    /// </summary>
    protected virtual SparkPartitionClause PartitionClause(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;
        CocoToken token;
        CocoToken partitionKeyword = null;
        CocoToken leftParen = null;
        IList<SqlExpr> expressions = null;
        IList<CocoToken> commas = null;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default))
                {
                    this.MλFailed(token);
                }
                else
                {
                    this.MλMatched(token);

                    partitionKeyword = token;

                    if (c.c.MoveNext())
                    {
                        token = c.c.Value;
                        if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default))
                        {
                            this.MλFailed(token);
                        }
                        else
                        {
                            this.MλMatched(token);

                            leftParen = token;
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            // One or more comma-separated expressions are parsed on a child
                            // fragment; an empty list such as "PARTITION ()" fails here because
                            // the minimum is 1.
                            if (NullableFailTest.MλIsFail<bool>(base.Seq<SqlExpr, SparkParser>(this, ref fragment, (p, s2) => p.Expression(ref s2), AnsiTokens._COMMA, ref expressions, ref commas, false, 1, Int32.MaxValue)))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                if (c.c.MoveNext())
                                {
                                    token = c.c.Value;
                                    if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default))
                                    {
                                        this.MλFailed(token);
                                    }
                                    else
                                    {
                                        this.MλMatched(token);

                                        c.c.SyncParent();
                                        // The closing parenthesis is passed on as the current
                                        // token, so the node keeps every token of the clause.
                                        return CreatePartitionClause(partitionKeyword, leftParen, expressions, commas, token);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        c.c.Reset(start);
        // A new rule with no base version, so failure is reported as null for the caller to test.
        return null;
    }

    /// <summary>
    /// for-clause : "FOR" "ALL"? "COLUMNS" name-list?
    /// </summary>
    protected virtual SparkForClause ForClause(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;
        CocoToken token;
        CocoToken forKeyword = null;
        CocoToken allKeyword = null;
        CocoToken columnsKeyword = null;
        SqlNameList columns = null;
        var savedColumns = columns;
        var savedAll = allKeyword;
        var triedWithoutAll = false;

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            // FOR is mandatory, so running out of input or a different keyword ends the rule with
            // null before any backtracking state is used.
            if (!c.c.MoveNext())
            {
                c.c.Reset(start);
                return null;
            }

            token = c.c.Value;
            if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._FOR, this, default))
            {
                this.MλFailed(token);
                c.c.Reset(start);
                return null;
            }
            this.MλMatched(token);

            forKeyword = token;

            // Save point before the optional ALL; the Restore in the loop below returns here so
            // that a token that is not ALL can be reread as COLUMNS.
            c.c.Save();
            var retryAll = false;
            if (!c.c.MoveNext())
            {
                // With no token after FOR, the loop's MoveNext also fails, so the rule ends with
                // null.
                triedWithoutAll = true;
            }
            else
            {
                savedAll = allKeyword;
                token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._ALL, this, default))
                {
                    this.MλFailed(token);
                    retryAll = true;
                }
                else
                {
                    this.MλMatched(token);

                    allKeyword = token;
                }
            }

            // For "FOR COLUMNS a" the first pass reads COLUMNS as ALL, sets retryAll, restores,
            // and the second pass matches COLUMNS with allKeyword still null. For "FOR ALL
            // COLUMNS" the first pass succeeds directly.
            while (true)
            {
                if (!retryAll && c.c.MoveNext())
                {
                    token = c.c.Value;
                    if (token is null || !token.MλMatch<RObjectType>(AnsiTokens._COLUMNS, this, default))
                    {
                        this.MλFailed(token);
                    }
                    else
                    {
                        this.MλMatched(token);

                        columnsKeyword = token;
                        break;
                    }
                }
                // Reached when COLUMNS was missing or the ALL attempt failed; one retry without
                // ALL is allowed before giving up.
                retryAll = false;

                if (!triedWithoutAll)
                {
                    c.c.Restore();

                    triedWithoutAll = true;
                    allKeyword = savedAll;
                    continue;
                }
                c.c.Rollback();

                c.c.Reset(start);
                return null;
            }

            // Two save points are taken: the inner one is removed by Rollback or Commit around the
            // name-list parse, and the outer one is the target of the Restore when the optional
            // list is absent.
            c.c.Save();

            savedColumns = columns;

            c.c.Save();
            var fragment = c.c.CreateFragment();
            var nameList = this.NameList(ref fragment);
            // A missing or failed name list is not an error; the cursor goes back to just after
            // COLUMNS and columns stays at its snapshot, which is null.
            if (ReferenceFailTest.MλIsFail(nameList))
            {
                c.c.Rollback();

                c.c.Restore();
                columns = savedColumns;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                columns = nameList;
            }
        }
        else
        {
            c.c.Restore();
            columns = savedColumns;
        }

        c.c.SyncParent();
        // Reached after COLUMNS has matched, whether or not a name list followed, so allKeyword
        // and columns may be null in the built clause.
        return CreateForClause(forKeyword, allKeyword, columnsKeyword, columns);
    }

    /// <summary>
    /// noscan-for-clause : NOSCAN | for-clause
    /// </summary>
    Choice<SparkKeyword, SparkForClause> NoscanForClause(in Fragment<CocoToken> s)
    {
        var c = default(CursorForFragment<CocoToken>);
        var start = 0;

        // First alternative: the single Spark NOSCAN keyword, wrapped as the keyword side of the
        // choice.
        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                var token = c.c.Value;
                if (token is null || !token.MλMatch<RObjectType>(Tokens._NOSCAN, this, default))
                {
                    this.MλFailed(token);
                }
                else
                {
                    this.MλMatched(token);

                    c.c.SyncParent();
                    return (Choice<SparkKeyword, SparkForClause>)CreateNoscanKeyword(token);
                }
            }
        }

        // Reset before the second alternative so that ForClause starts from the same token that
        // NOSCAN was tested against.
        c.c.Reset(start);

        if (s.MλAlloc(ref c))
        {
            start = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            // ForClause returns null on failure, which the fail test treats as a miss, so the
            // cursor is rolled back rather than synced.
            var forClause = this.ForClause(in fragment);
            if (ReferenceFailTest.MλIsFail(forClause))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                c.c.SyncParent();
                return (Choice<SparkKeyword, SparkForClause>)forClause;
            }
        }

        c.c.Reset(start);
        // Neither NOSCAN nor a FOR clause matched, so the default Choice is returned as the
        // failure value.
        return default;
    }
}
