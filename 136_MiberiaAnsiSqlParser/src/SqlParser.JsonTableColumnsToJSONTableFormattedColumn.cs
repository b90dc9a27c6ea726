/*
 * Parses the column part of a SQL JSON table from a token fragment: a COLUMNS list of
 * comma-separated column definitions, each an ordinality, nested, formatted or regular column,
 * followed by optional ERROR/EMPTY ON ERROR behaviors. Every rule follows the same cursor
 * discipline. It allocates a cursor, records the root index, and wraps each sub-rule call in Save
 * plus a fresh fragment. On success it calls Sync and Commit, on failure Rollback, then SyncParent
 * before building a node, or Reset to the root and null on failure. Nested columns recurse back
 * into the columns clause. The two rules with optional parts use a stage loop that backtracks by
 * dropping those parts one at a time.
 */
namespace Miberia.AnsiSql.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    #region SqlJsonTableColumnsContainer JsonTableColumnsValue(Fragment<Token> )
    /// <summary>
    /// Parses a columns clause followed by zero or more error behaviors. The clause is mandatory,
    /// but having no behaviors still succeeds and passes a null list to
    /// CreateJsonTableColumnsValue.
    /// </summary>
    protected virtual SqlJsonTableColumnsContainer? JsonTableColumnsValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> t = default;
        int ir = 0;
        SqlJsonTableColumnsClause? columnsClause = null;
        IList<SqlJsonTableBehavior>? behaviors = null;
        if (s.MλAlloc(ref t))
        {
            // ir is the rule's starting position; failure exits rewind to it so tokens matched by
            // earlier steps of this rule are given back too.
            ir = t.c.RootIndex;
            // The sub-rule sees only a fragment starting at the cursor; Sync and Commit keep what
            // it consumed, while Rollback on failure pairs with this Save.
            t.c.Save();
            Fragment<Token> fragment = t.c.CreateFragment();
            SqlJsonTableColumnsClause? parsedClause = JSONTableColumnsClause(in fragment);
            if (!AnyTypeFailTest.MλIsFail(parsedClause))
            {
                t.c.Sync();
                t.c.Commit();
                columnsClause = parsedClause;
                // behaviors is still null here, so count starts at 0.
                int count = behaviors == null ? 0 : behaviors.Count;
                // Greedy loop: each pass tries one more behavior, and the first failure is rolled
                // back and ends the loop. For example, "ERROR ON ERROR EMPTY ON ERROR" yields two
                // behaviors, and parsing stops before whatever token follows.
                while (true)
                {
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    SqlJsonTableBehavior? behavior = JsonTableErrorBehavior(in fragment);
                    if (AnyTypeFailTest.MλIsFail(behavior))
                    {
                        t.c.Rollback();
                        break;
                    }
                    t.c.Sync();
                    t.c.Commit();
                    // The list is passed by ref so AddBinding can create it on the first add;
                    // count is re-read from it after each add.
                    RuntimeMatcherOps.AddBinding<SqlJsonTableBehavior, SqlJsonTableBehavior>(ref behaviors, behavior);
                    count = behaviors == null ? 0 : behaviors.Count;
                }
                RuntimeMatcherOps.SetLength<SqlJsonTableBehavior>(behaviors, count);
                // SyncParent hands the consumed position to the caller's fragment; every success
                // exit in this file does this right before building its node.
                t.c.SyncParent();
                return CreateJsonTableColumnsValue(columnsClause, behaviors);
            }
            // Pairs with the Save before the columns clause; Reset then rewinds the whole rule.
            t.c.Rollback();
        }
        t.c.Reset(ir);
        return null;
    }

    #endregion

    #region SqlJsonTableBehavior JsonTableErrorBehavior(Fragment<Token> )
    /// <summary>
    /// Tries two fixed three-token alternatives in order, ERROR ON ERROR and then EMPTY ON ERROR.
    /// The first one whose tokens all match wins.
    /// </summary>
    protected virtual SqlJsonTableBehavior? JsonTableErrorBehavior(in Fragment<Token> s)
    {
        CursorForFragment<Token> t = default;
        int ir = 0;
        Token? errorToken = null;
        Token? onToken = null;
        Token? onErrorToken = null;
        // ok chains the steps: each step runs only if every earlier one succeeded, and the first
        // false skips straight to the Reset below.
        bool ok = s.MλAlloc(ref t);
        if (ok)
        {
            ir = t.c.RootIndex;
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            // The null check guards the match; a mismatch is reported through MλFailed and a match
            // through MλMatched, the same for every keyword matched in this file.
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._ERROR, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                errorToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._ON, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                onToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._ERROR, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                onErrorToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            t.c.SyncParent();
            // The leading ERROR token becomes the behavior kind through CreateErrorBehavior, while
            // ON and the trailing ERROR are kept as separate tokens.
            return CreateJsonTableBehavior(CreateErrorBehavior(errorToken), onToken, onErrorToken);
        }
        // Rewinds to the rule start so the second alternative reads the same tokens; s is
        // allocated into t again for it.
        t.c.Reset(ir);

        Token? emptyToken = null;
        Token? emptyOnToken = null;
        Token? emptyErrorToken = null;
        ok = s.MλAlloc(ref t);
        if (ok)
        {
            ir = t.c.RootIndex;
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._EMPTY, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                emptyToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._ON, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                emptyOnToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            // Both alternatives must end in ERROR, so for example "EMPTY ON EMPTY" matches neither
            // and the method returns null.
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._ERROR, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                emptyErrorToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            t.c.SyncParent();
            return CreateJsonTableBehavior(CreateEmptyBehavior(emptyToken), emptyOnToken, emptyErrorToken);
        }
        t.c.Reset(ir);
        return null;
    }

    #endregion

    #region SqlJsonTableColumnsClause JSONTableColumnsClause(Fragment<Token> )
    /// <summary>
    /// Parses "COLUMNS ( definition {, definition} )", where every token is required. It returns
    /// the definitions and the separating commas as two lists.
    /// </summary>
    protected virtual SqlJsonTableColumnsClause? JSONTableColumnsClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> t = default;
        int ir = 0;
        Token? columnsToken = null;
        Token? openToken = null;
        IList<SqlJsonTableColumnDefinition>? columns = null;
        IList<Token>? commas = null;
        Token? closeToken = null;
        bool ok = s.MλAlloc(ref t);
        if (ok)
        {
            ir = t.c.RootIndex;
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._COLUMNS, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                columnsToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                openToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            t.c.Save();
            Fragment<Token> fragment = t.c.CreateFragment();
            // Seq reads JSONColumnDefinition items separated by COMMA, putting the items in
            // columns and the separators in commas. The minimum of 1 makes "COLUMNS ( )" fail; the
            // result is tested with NullableFailTest over bool.
            ok = !NullableFailTest.MλIsFail<bool>(base.Seq<SqlJsonTableColumnDefinition, SqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlJsonTableColumnDefinition, SqlParser>(static (SqlParser p, Fragment<Token> element) => p.JSONColumnDefinition(in element)), Tokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue));
            if (ok)
            {
                t.c.Sync();
                t.c.Commit();
            }
            else
            {
                t.c.Rollback();
            }
        }
        if (ok)
        {
            ok = t.c.MoveNext();
        }
        if (ok)
        {
            // The list must be followed directly by RPAR; anything else left after the last
            // definition fails the whole clause.
            ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
            if (ok)
            {
                this.MλMatched(t.c.Value);
                closeToken = t.c.Value;
            }
            else
            {
                this.MλFailed(t.c.Value);
            }
        }
        if (ok)
        {
            t.c.SyncParent();
            return CreateJsonTableColumnsClause(columnsToken, openToken, columns, commas, closeToken);
        }
        // Rewinds past the COLUMNS and LPAR tokens as well, so the caller sees the input
        // untouched.
        t.c.Reset(ir);
        return null;
    }

    #endregion

    #region SqlJsonTableColumnDefinition JSONColumnDefinition(Fragment<Token> )
    /// <summary>
    /// Ordered choice over four column kinds: ordinality, nested, formatted, regular. The first
    /// alternative that succeeds is returned, so the order decides which node type an input gets
    /// when more than one kind could accept it.
    /// </summary>
    protected virtual SqlJsonTableColumnDefinition? JSONColumnDefinition(in Fragment<Token> s)
    {
        CursorForFragment<Token> t = default;
        int ir = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref t))
        {
            ir = t.c.RootIndex;
            t.c.Save();
            fragment = t.c.CreateFragment();
            SqlJsonTableOrdinalityColumnDefinition? ordinality = JSONTableOrdinalityColumnDefinition(in fragment);
            if (!AnyTypeFailTest.MλIsFail(ordinality))
            {
                t.c.Sync();
                t.c.Commit();
                t.c.SyncParent();
                return ordinality;
            }
            t.c.Rollback();
        }
        // After a failed alternative, Reset and a fresh allocation from s make the next
        // alternative start at the same token.
        t.c.Reset(ir);

        if (s.MλAlloc(ref t))
        {
            ir = t.c.RootIndex;
            t.c.Save();
            fragment = t.c.CreateFragment();
            SqlJsonTableNestedColumns? nested = JSONTableNestedColumns(in fragment);
            if (!AnyTypeFailTest.MλIsFail(nested))
            {
                t.c.Sync();
                t.c.Commit();
                t.c.SyncParent();
                return nested;
            }
            t.c.Rollback();
        }
        t.c.Reset(ir);

        if (s.MλAlloc(ref t))
        {
            ir = t.c.RootIndex;
            t.c.Save();
            fragment = t.c.CreateFragment();
            SqlJsonTableFormattedColumnDefinition? formatted = JSONTableFormattedColumnDefinition(in fragment);
            if (!AnyTypeFailTest.MλIsFail(formatted))
            {
                t.c.Sync();
                t.c.Commit();
                t.c.SyncParent();
                return formatted;
            }
            t.c.Rollback();
        }
        t.c.Reset(ir);

        if (s.MλAlloc(ref t))
        {
            ir = t.c.RootIndex;
            t.c.Save();
            fragment = t.c.CreateFragment();
            SqlJsonTableRegularColumnDefinition? regular = JSONTableRegularColumnDefinition(in fragment);
            if (!AnyTypeFailTest.MλIsFail(regular))
            {
                t.c.Sync();
                t.c.Commit();
                t.c.SyncParent();
                return regular;
            }
            t.c.Rollback();
        }
        t.c.Reset(ir);
        // Reached only when all four alternatives fail.
        return null;
    }

    #endregion

    #region SqlJsonTableNestedColumns JSONTableNestedColumns(Fragment<Token> )
    /// <summary>
    /// Parses "NESTED [PATH] expression [AS name] columnsClause". Each optional part is tried
    /// present first; the stage loop drops it and re-parses if something later fails.
    /// </summary>
    protected virtual SqlJsonTableNestedColumns? JSONTableNestedColumns(in Fragment<Token> s)
    {
        // The Parse stages move forward through the rule; the Retry stages undo the most recent
        // optional part that has not yet been dropped, AS name before PATH.
        const int ParseExpression = 0, ParseColumns = 1, RetryWithoutAsName = 2, RetryWithoutPath = 3;
        CursorForFragment<Token> t = default;
        int ir = 0;
        // Set once the variant without the optional part has been tried.
        bool asNameExhausted = false;
        // Also set when no token follows NESTED, because then no PATH variant exists to fall back
        // from.
        bool pathExhausted = false;
        Token? nestedToken = null;
        Token? pathToken = null;
        SqlExpr? expression = null;
        Token? asToken = null;
        SqlName? name = null;
        SqlJsonTableColumnsClause? columns = null;
        (SqlName? Name, Token? AsToken) savedAsName = default;
        Token? savedPathToken = pathToken;
        Fragment<Token> fragment;
        int stage;
        if (!s.MλAlloc(ref t))
        {
            stage = RetryWithoutAsName;
        }
        else
        {
            ir = t.c.RootIndex;
            bool ok = t.c.MoveNext();
            if (ok)
            {
                ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._NESTED_, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(t.c.Value);
                    nestedToken = t.c.Value;
                }
                else
                {
                    this.MλFailed(t.c.Value);
                }
            }
            // NESTED is mandatory; without it the rule returns before any stage runs.
            if (!ok)
            {
                t.c.Reset(ir);
                return null;
            }
            // Checkpoint before the optional PATH; RetryWithoutPath goes back to it.
            t.c.Save();
            // With nothing after NESTED, PATH cannot be present, so the expression is tried
            // directly and its failure ends the rule.
            if (!t.c.MoveNext())
            {
                pathExhausted = true;
                stage = ParseExpression;
            }
            else
            {
                pathExhausted = false;
                savedPathToken = pathToken;
                bool matched = t.c.Value is not null && t.c.Value.MλMatch(Tokens._PATH, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(t.c.Value);
                    // Not PATH: the retry rewinds to the checkpoint, so the expression is parsed
                    // starting from this same token.
                    stage = RetryWithoutPath;
                }
                else
                {
                    this.MλMatched(t.c.Value);
                    pathToken = t.c.Value;
                    stage = ParseExpression;
                }
            }
        }

        while (true)
        {
            switch (stage)
            {
                case ParseExpression:
                {
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    // For "NESTED PATH x COLUMNS (...)", the first pass takes PATH as the keyword
                    // and parses x as the expression.
                    SqlExpr? parsedExpression = Expression(in fragment);
                    if (AnyTypeFailTest.MλIsFail(parsedExpression))
                    {
                        t.c.Rollback();
                        // If the expression fails with PATH consumed, the rule retries from right
                        // after NESTED, where PATH itself is left for Expression to read.
                        stage = RetryWithoutPath;
                        break;
                    }
                    t.c.Sync();
                    t.c.Commit();
                    expression = parsedExpression;
                    // Checkpoint before the optional "AS name"; RetryWithoutAsName goes back to
                    // it.
                    t.c.Save();
                    if (!t.c.MoveNext())
                    {
                        asNameExhausted = true;
                        stage = ParseColumns;
                        break;
                    }
                    asNameExhausted = false;
                    savedAsName = (name, asToken);
                    bool matched = t.c.Value is not null && t.c.Value.MλMatch(Tokens._AS, this, default(RObjectType));
                    if (!matched)
                    {
                        this.MλFailed(t.c.Value);
                        // Next token is not AS: rewind to the checkpoint and try the columns
                        // clause with no name.
                        stage = RetryWithoutAsName;
                        break;
                    }
                    this.MλMatched(t.c.Value);
                    asToken = t.c.Value;
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    SqlName? parsedName = Name(in fragment);
                    if (AnyTypeFailTest.MλIsFail(parsedName))
                    {
                        // AS without a valid Name drops the whole AS part, including the AS token
                        // already matched.
                        t.c.Rollback();
                        stage = RetryWithoutAsName;
                        break;
                    }
                    t.c.Sync();
                    t.c.Commit();
                    name = parsedName;
                    stage = ParseColumns;
                    break;
                }
                case ParseColumns:
                {
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    SqlJsonTableColumnsClause? parsedColumns = JSONTableColumnsClause(in fragment);
                    if (AnyTypeFailTest.MλIsFail(parsedColumns))
                    {
                        t.c.Rollback();
                        // A failing columns clause first retries without AS name, then without
                        // PATH, before the rule gives up.
                        stage = RetryWithoutAsName;
                        break;
                    }
                    t.c.Sync();
                    t.c.Commit();
                    columns = parsedColumns;
                    t.c.SyncParent();
                    // Success: pathToken, asToken and name may each be null, depending on which
                    // variant matched.
                    return CreateJsonTableNestedColumns(nestedToken, pathToken, expression, asToken, name, columns);
                }
                case RetryWithoutAsName:
                {
                    if (!asNameExhausted)
                    {
                        // First failure here: go back to before AS, put the saved name and token
                        // back, and try the columns clause again.
                        t.c.Restore();
                        asNameExhausted = true;
                        name = savedAsName.Name;
                        asToken = savedAsName.AsToken;
                        stage = ParseColumns;
                        break;
                    }
                    // Both AS variants failed: Rollback pairs with the save before AS, leaving the
                    // PATH checkpoint for the next stage.
                    t.c.Rollback();
                    stage = RetryWithoutPath;
                    break;
                }
                case RetryWithoutPath:
                {
                    if (!pathExhausted)
                    {
                        // Go back to just after NESTED, clear PATH to its saved value, and
                        // re-parse the expression from there.
                        t.c.Restore();
                        pathExhausted = true;
                        pathToken = savedPathToken;
                        stage = ParseExpression;
                        break;
                    }
                    // Neither PATH variant worked: drop the checkpoint and rewind the whole rule.
                    t.c.Rollback();
                    t.c.Reset(ir);
                    return null;
                }
            }
        }
    }

    #endregion

    #region SqlJsonTableFormattedColumnDefinition JSONTableFormattedColumnDefinition(Fragment<Token> )
    /// <summary>
    /// Parses "name type FORMAT JSON [PATH literal] [wrapper] [quotes] behavior*". The optional
    /// parts are dropped in reverse order, quotes, then wrapper, then path, when they fail.
    /// </summary>
    protected virtual SqlJsonTableFormattedColumnDefinition? JSONTableFormattedColumnDefinition(in Fragment<Token> s)
    {
        const int ParseWrapper = 0, ParseQuotes = 1, ParseBehaviors = 2, RetryWithoutQuotes = 3, RetryWithoutWrapper = 4, RetryWithoutPath = 5;
        CursorForFragment<Token> t = default;
        int ir = 0;
        // Set once the variant without the optional part has been tried.
        bool quotesExhausted = false;
        bool wrapperExhausted = false;
        bool pathExhausted = false;
        SqlName? name = null;
        SqlDataType? dataType = null;
        Token? formatToken = null;
        Token? jsonToken = null;
        Token? pathToken = null;
        SqlLiteralExpr? pathLiteral = null;
        SqlJsonColumnWrapperBehavior? wrapper = null;
        SqlJsonQuotesBehavior? quotes = null;
        IList<SqlJsonTableBehavior>? behaviors = null;
        // The saved copies hold each optional value from before it was tried, so a retry can put
        // it back; on the first pass they are null.
        SqlJsonQuotesBehavior? savedQuotes = quotes;
        SqlJsonColumnWrapperBehavior? savedWrapper = wrapper;
        (SqlLiteralExpr? Literal, Token? PathToken) savedPath = default;
        Fragment<Token> fragment;
        int stage;
        if (!s.MλAlloc(ref t))
        {
            stage = RetryWithoutQuotes;
        }
        else
        {
            ir = t.c.RootIndex;
            t.c.Save();
            fragment = t.c.CreateFragment();
            SqlName? parsedName = Name(in fragment);
            // Name and Type are both mandatory; failure of either skips the keyword checks and
            // ends the rule.
            bool ok = !AnyTypeFailTest.MλIsFail(parsedName);
            if (ok)
            {
                t.c.Sync();
                t.c.Commit();
                name = parsedName;
            }
            else
            {
                t.c.Rollback();
            }
            if (ok)
            {
                t.c.Save();
                fragment = t.c.CreateFragment();
                SqlDataType? parsedType = Type(in fragment);
                ok = !AnyTypeFailTest.MλIsFail(parsedType);
                if (ok)
                {
                    t.c.Sync();
                    t.c.Commit();
                    dataType = parsedType;
                }
                else
                {
                    t.c.Rollback();
                }
            }
            if (ok)
            {
                ok = t.c.MoveNext();
            }
            if (ok)
            {
                ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._FORMAT, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(t.c.Value);
                    formatToken = t.c.Value;
                }
                else
                {
                    this.MλFailed(t.c.Value);
                }
            }
            if (ok)
            {
                ok = t.c.MoveNext();
            }
            if (ok)
            {
                ok = t.c.Value is not null && t.c.Value.MλMatch(Tokens._JSON, this, default(RObjectType));
                if (ok)
                {
                    this.MλMatched(t.c.Value);
                    jsonToken = t.c.Value;
                }
                else
                {
                    this.MλFailed(t.c.Value);
                }
            }
            // From here every stage path reaches ParseBehaviors, which accepts zero behaviors and
            // returns. So once FORMAT JSON matched, the rule yields a node, and a failed optional
            // part is dropped with parsing resuming at its checkpoint.
            if (!ok)
            {
                t.c.Reset(ir);
                return null;
            }
            t.c.Save();
            if (!t.c.MoveNext())
            {
                // No token after JSON means no path; continue with the wrapper.
                pathExhausted = true;
                stage = ParseWrapper;
            }
            else
            {
                pathExhausted = false;
                savedPath = (pathLiteral, pathToken);
                bool matched = t.c.Value is not null && t.c.Value.MλMatch(Tokens._PATH, this, default(RObjectType));
                if (!matched)
                {
                    this.MλFailed(t.c.Value);
                    stage = RetryWithoutPath;
                }
                else
                {
                    this.MλMatched(t.c.Value);
                    pathToken = t.c.Value;
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    // The path value is parsed by LiteralExpression and must also be a
                    // SqlLiteralExpr. If it is not, RetryWithoutPath rewinds past it even though
                    // it was committed.
                    SqlExpr? pathExpression = LiteralExpression(in fragment);
                    if (AnyTypeFailTest.MλIsFail(pathExpression))
                    {
                        t.c.Rollback();
                        stage = RetryWithoutPath;
                    }
                    else
                    {
                        t.c.Sync();
                        t.c.Commit();
                        SqlLiteralExpr? literal = pathExpression as SqlLiteralExpr;
                        if (literal is null)
                        {
                            stage = RetryWithoutPath;
                        }
                        else
                        {
                            pathLiteral = literal;
                            stage = ParseWrapper;
                        }
                    }
                }
            }
        }

        while (true)
        {
            switch (stage)
            {
                case ParseWrapper:
                {
                    // This first Save is the checkpoint RetryWithoutWrapper returns to; the second
                    // brackets the sub-rule call and is committed or rolled back. ParseQuotes uses
                    // the same pair.
                    t.c.Save();
                    // The flag is cleared on each entry, so the first wrapper failure after this
                    // point gets its own retry without a wrapper.
                    wrapperExhausted = false;
                    savedWrapper = wrapper;
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    SqlJsonColumnWrapperBehavior? parsedWrapper = JsonColumnWrapperBehavior(in fragment);
                    if (AnyTypeFailTest.MλIsFail(parsedWrapper))
                    {
                        t.c.Rollback();
                        stage = RetryWithoutWrapper;
                        break;
                    }
                    t.c.Sync();
                    t.c.Commit();
                    wrapper = parsedWrapper;
                    stage = ParseQuotes;
                    break;
                }
                case ParseQuotes:
                {
                    t.c.Save();
                    quotesExhausted = false;
                    savedQuotes = quotes;
                    t.c.Save();
                    fragment = t.c.CreateFragment();
                    SqlJsonQuotesBehavior? parsedQuotes = JsonQuotesBehavior(in fragment);
                    if (AnyTypeFailTest.MλIsFail(parsedQuotes))
                    {
                        t.c.Rollback();
                        // A quotes failure leads to RetryWithoutQuotes with the flag just cleared,
                        // which continues with the behaviors.
                        stage = RetryWithoutQuotes;
                        break;
                    }
                    t.c.Sync();
                    t.c.Commit();
                    quotes = parsedQuotes;
                    stage = ParseBehaviors;
                    break;
                }
                case ParseBehaviors:
                {
                    int count = behaviors == null ? 0 : behaviors.Count;
                    while (true)
                    {
                        t.c.Save();
                        fragment = t.c.CreateFragment();
                        // Greedy loop over formatted-column behaviors, a different sub-rule from
                        // JsonTableErrorBehavior; it stops at the first failure, which is rolled
                        // back.
                        SqlJsonTableBehavior? behavior = JsonTableFormattedColumnBehavior(in fragment);
                        if (AnyTypeFailTest.MλIsFail(behavior))
                        {
                            t.c.Rollback();
                            break;
                        }
                        t.c.Sync();
                        t.c.Commit();
                        RuntimeMatcherOps.AddBinding<SqlJsonTableBehavior, SqlJsonTableBehavior>(ref behaviors, behavior);
                        count = behaviors == null ? 0 : behaviors.Count;
                    }
                    RuntimeMatcherOps.SetLength<SqlJsonTableBehavior>(behaviors, count);
                    t.c.SyncParent();
                    // path, wrapper, quotes and behaviors may each be null when the matching part
                    // was absent or dropped.
                    return CreateJSONTableFormattedColumnDefinition(name, dataType, formatToken, jsonToken, pathToken, pathLiteral, wrapper, quotes, behaviors);
                }
                case RetryWithoutQuotes:
                {
                    if (!quotesExhausted)
                    {
                        // Go back to the checkpoint before the quotes, keep quotes at their saved
                        // value, and move on to the behaviors.
                        quotesExhausted = true;
                        t.c.Restore();
                        quotes = savedQuotes;
                        stage = ParseBehaviors;
                        break;
                    }
                    // Quotes already dropped: discard their checkpoint and fall back to undoing
                    // the wrapper.
                    t.c.Rollback();
                    stage = RetryWithoutWrapper;
                    break;
                }
                case RetryWithoutWrapper:
                {
                    if (!wrapperExhausted)
                    {
                        // Go back to before the wrapper, put the saved wrapper back, and try the
                        // quotes from there.
                        wrapperExhausted = true;
                        t.c.Restore();
                        wrapper = savedWrapper;
                        stage = ParseQuotes;
                        break;
                    }
                    // Wrapper already dropped: discard its checkpoint and fall back to undoing the
                    // path.
                    t.c.Rollback();
                    stage = RetryWithoutPath;
                    break;
                }
                case RetryWithoutPath:
                {
                    if (!pathExhausted)
                    {
                        // Go back to just after JSON, restore the saved path literal and token,
                        // and resume at the wrapper stage.
                        t.c.Restore();
                        pathExhausted = true;
                        pathLiteral = savedPath.Literal;
                        pathToken = savedPath.PathToken;
                        stage = ParseWrapper;
                        break;
                    }
                    // Every variant is exhausted: discard the path checkpoint and rewind the whole
                    // rule to ir.
                    t.c.Rollback();
                    t.c.Reset(ir);
                    return null;
                }
            }
        }
    }

    #endregion

}
