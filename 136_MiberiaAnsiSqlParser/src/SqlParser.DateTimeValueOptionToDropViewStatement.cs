/*
 * Parses a group of SQL grammar rules over a token fragment: a date-time default keyword, a
 * default-value expression, a CONSTRAINT name prefix, and the DROP statement family. The rules
 * allocate a cursor from the incoming fragment, remember its root index as the start, and match
 * single tokens directly or call sub-rules on child fragments made with CreateFragment. A
 * successful branch runs Sync, Commit and SyncParent before a Create method builds the node. A
 * failed branch rolls back to its last Save and resets to the start. DropStatement tries its
 * variants in a fixed order and takes the first that succeeds; the TABLE, VIEW and SYNONYM rules
 * try recovery only after their keyword has matched.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using FTA = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MO = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<SqlSource> , ISqlParser  
{
    /// <summary>
    /// Matches a single token against CURRENT_DATE first and then against the other four date-time
    /// keywords, and builds the option node from whichever token matched.
    /// </summary>
    protected virtual SqlDateTimeDefaultOption DateTimeValueOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        bool matched = false;
        bool allocated = s.MλAlloc(ref cursor);
        if (allocated)
        {
            start = cursor.c.RootIndex;
            // With no token left, the cursor is reset to start and null is returned before any
            // keyword is tested.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(start);
                return null;
            }
            // This Save is the point that the Rollback below returns to when none of the five
            // keywords match.
            cursor.c.Save();
            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CURRENT_DATE, this, default(RObjectType));
            if (matched)
                this.MλMatched(cursor.c.Value);
            else
                this.MλFailed(cursor.c.Value);
        }
        else
        {
            cursor.c.Restore();
        }
        if (!matched)
        {
            // The alternatives are tested in array order against the same current token, because
            // MoveNext is not called again. Each miss is reported through MλFailed before the next
            // keyword is tried. For a LOCALTIME token, CURRENT_DATE fails above, then CURRENT_TIME
            // and CURRENT_TIMESTAMP fail here, and LOCALTIME matches. That gives three failure
            // reports before the match.
            var alternatives = new[] { Tokens._CURRENT_TIME, Tokens._CURRENT_TIMESTAMP, Tokens._LOCALTIME, Tokens._LOCALTIMESTAMP };
            foreach (var alternative in alternatives)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(alternative, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                    break;
                }
                this.MλFailed(cursor.c.Value);
            }
        }
        // Rollback undoes the Save made after MoveNext, and Reset puts the cursor back at start,
        // so a miss leaves no consumed token.
        if (!matched)
        {
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }
        // The matched token itself is what CreateDateTimeValueOption receives, so it is read
        // before SyncParent.
        Token option = cursor.c.Value;
        cursor.c.SyncParent();
        return CreateDateTimeValueOption(option);
    }

    /// <summary>
    /// Wraps a full Expression parse in a default-option node. No keyword is consumed here; the
    /// expression starts at the current token of s.
    /// </summary>
    protected virtual SqlDefaultOptionExpression DefaultOptionExpression(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            SqlExpr expression = Expression(in fragment);
            // A result that MλIsFail does not flag is accepted. Sync, Commit and then SyncParent
            // is the same order every successful branch in this file uses before returning.
            if (!FTA.MatcherOps.MλIsFail(expression))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateDefaultOptionExpression(expression);
            }
            cursor.c.Rollback();
        }
        // Reached both when allocation fails and when Expression fails. When allocation failed,
        // start is still 0.
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Requires the CONSTRAINT keyword followed by a Name. No recovery is attempted, so a
    /// CONSTRAINT keyword without a valid name yields null.
    /// </summary>
    protected virtual SqlConstraintNameDefinition ConstraintNameDefinition(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CONSTRAINT, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    // The keyword token is kept so that the node holds both the CONSTRAINT token
                    // and the parsed name.
                    Token keyword = cursor.c.Value;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlName name = Name(in fragment);
                    if (!FTA.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateConstraintNameDefinition(keyword, name);
                    }
                    cursor.c.Rollback();
                }
                else
                {
                    // Only a mismatched keyword is reported as a failure here. A failed Name after
                    // a matched keyword is rolled back silently below.
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        cursor.c.Reset(start);
        return null;
    }

    /// <summary>
    /// Receives the DROP token already consumed by the caller and passes it on to every variant.
    /// The variants run in this order: table, view, function, procedure, sequence, materialized
    /// view, synonym. The first one that succeeds wins, so reordering changes which rule claims an
    /// input. DropViewStatement is tried before DropMaterializedViewStatement.
    /// </summary>
    protected virtual SqlDataDefinitionLanguage DropStatement(Token drop, in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        Fragment<Token> fragment;

        // Every attempt allocates afresh from s, saves, and parses on a child fragment. On failure
        // it rolls back and resets to start, so the next variant begins at the same token as this
        // one.
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropTableStatement dropTable = DropTableStatement(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropTable))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropTable;
            }
            cursor.c.Rollback();
        }
        // Reset runs whether or not allocation succeeded, so every later attempt starts from the
        // same position.
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropViewStatement dropView = DropViewStatement(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropView))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropView;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropFunction dropFunction = DropFunction(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropFunction))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropFunction;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropProcedure dropProcedure = DropProcedure(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropProcedure))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropProcedure;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropSequenceStatement dropSequence = DropSequenceStatement(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropSequence))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropSequence;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropMaterializedView dropMaterializedView = DropMaterializedViewStatement(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropMaterializedView))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropMaterializedView;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);

        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlDropSynonym dropSynonym = DropSynonym(drop, in fragment);
            if (!FTA.MatcherOps.MλIsFail(dropSynonym))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dropSynonym;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(start);

        // When every variant fails, recovery runs with DropStatementRecovery and always builds its
        // node through SqlDropTableStatement.Factory, whatever kind of drop was written.
        SqlDropTableStatement recovered = base.TryRecover<SqlDropTableStatement>(drop, in s, DropStatementRecovery, SqlDropTableStatement.Factory);
        if (!FTA.MatcherOps.MλIsFail(recovered))
        {
            SqlDataDefinitionLanguage statement = recovered;
            // A recovery result can pass the failure test and still be null. In that case the
            // method falls through to return null.
            if (statement is not null)
                return statement;
        }
        return null;
    }

    /// <summary>
    /// Parses SYNONYM followed by a Name and builds the node together with the caller's DROP token.
    /// </summary>
    protected virtual SqlDropSynonym DropSynonym(Token drop, in Fragment<Token> s)
    {
        bool recoverable = false;
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        if (s.MλAlloc(ref cursor))
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SYNONYM, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    Token keyword = cursor.c.Value;
                    // Recovery is enabled only once SYNONYM has matched. Input that does not start
                    // with SYNONYM simply returns null, which lets DropStatement fall through to
                    // its own recovery.
                    recoverable = true;
                    cursor.c.Save();
                    Fragment<Token> fragment = cursor.c.CreateFragment();
                    SqlName name = Name(in fragment);
                    if (!FTA.MatcherOps.MλIsFail(name))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateDropSynonym(drop, keyword, name);
                    }
                    cursor.c.Rollback();
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        // The cursor is reset before recovery. TryRecover then receives the DROP token and the
        // original fragment s.
        cursor.c.Reset(start);
        if (recoverable)
        {
            SqlDropSynonym recovered = base.TryRecover<SqlDropSynonym>(drop, in s, DropSynonymRecovery, SqlDropSynonym.Factory);
            if (!FTA.MatcherOps.MλIsFail(recovered))
                return recovered;
        }
        return null;
    }

    /// <summary>
    /// Parses TABLE, an optional IfNotExists part, a comma-separated list of names, and zero or
    /// more trailing drop options.
    /// </summary>
    protected virtual SqlDropTableStatement DropTableStatement(Token drop, in Fragment<Token> s)
    {
        bool recoverable = false;
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token keyword = null;
        SqlIfNotExists ifNotExists = null;
        IList<SqlName> tableNames = null;
        IList<Token> commas = null;
        IList<ISqlDropTableOption> options = null;
        // Snapshot of ifNotExists. It is restored if the IfNotExists part has to be undone so the
        // names can be reparsed.
        SqlIfNotExists savedIfNotExists = ifNotExists;
        Fragment<Token> fragment;
        bool keywordMatched = false;
        bool allocated = s.MλAlloc(ref cursor);
        if (allocated)
        {
            start = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    recoverable = true;
                    keywordMatched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        if (!allocated || keywordMatched)
        {
            bool proceed = false;
            bool ifNotExistsSkipped = false;
            if (allocated)
            {
                // Two Saves are stacked here. The inner one is committed or rolled back by the
                // IfNotExists result. The outer one is the point that Restore returns to when the
                // name list then fails.
                cursor.c.Save();
                savedIfNotExists = ifNotExists;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlIfNotExists candidate = IfNotExists(in fragment);
                if (FTA.MatcherOps.MλIsFail(candidate))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifNotExists = candidate;
                    proceed = true;
                }
            }
            // The loop runs at most twice. On the first pass, IfNotExists stays consumed if it
            // matched. If the name list then fails, the IfNotExists tokens are given back and the
            // names are retried from just after TABLE. If IfNotExists failed, proceed is false, so
            // the first pass goes straight to the retry and the names are parsed only once.
            while (true)
            {
                if (proceed)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Names are parsed one after another with COMMA as the separator, with the
                    // bounds 1 and int.MaxValue. tableNames and commas are passed by ref so the
                    // sequence results land in them. TablesNamesRecovery and SqlSimpleName.Factory
                    // are handed to Seq.
                    bool? sequence = base.Seq<SqlName, SqlParser, SqlSimpleName>(this, ref fragment, new BaseParser.SequenceElementParser<SqlName, SqlParser>((parser, part) => parser.Name(in part)), Tokens._COMMA, TablesNamesRecovery, SqlSimpleName.Factory, ref tableNames, ref commas, false, 1, int.MaxValue);
                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(sequence))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // count is refreshed after each accepted option and applied with SetLength
                        // once the loop ends. With no options accepted, count stays at the prior
                        // length, which is 0 here.
                        int count = options == null ? 0 : options.Count;
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            // Options are optional and repeat. The first option that fails is
                            // rolled back on its own and ends the loop, while the options already
                            // committed stay.
                            ISqlDropTableOption option = DropTableOption(in fragment);
                            if (FTA.MatcherOps.MλIsFail(option))
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MO.AddBinding<ISqlDropTableOption, ISqlDropTableOption>(ref options, option);
                            count = options == null ? 0 : options.Count;
                        }
                        MO.SetLength<ISqlDropTableOption>(options, count);
                        cursor.c.SyncParent();
                        return CreateDropTableStatement(drop, keyword, ifNotExists, tableNames, commas, options);
                    }
                    cursor.c.Rollback();
                }
                // The second failed pass rolls back the outer Save and leaves the loop. Reset and
                // the keyword-gated recovery follow.
                if (ifNotExistsSkipped)
                {
                    cursor.c.Rollback();
                    break;
                }
                ifNotExistsSkipped = true;
                cursor.c.Restore();
                ifNotExists = savedIfNotExists;
                proceed = true;
            }
        }
        cursor.c.Reset(start);
        if (recoverable)
        {
            // Unlike the DropStatement and DropSynonym recovery calls, this TryRecover overload is
            // not given the DROP token.
            SqlDropTableStatement recovered = base.TryRecover<SqlDropTableStatement>(in s, DropTableRecovery, SqlDropTableStatement.Factory);
            if (!FTA.MatcherOps.MλIsFail(recovered))
                return recovered;
        }
        return null;
    }

    /// <summary>
    /// Parses VIEW, an optional IfNotExists part, a comma-separated list of names, and an optional
    /// drop behavior.
    /// </summary>
    protected virtual SqlDropViewStatement DropViewStatement(Token drop, in Fragment<Token> s)
    {
        bool recoverable = false;
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int start = 0;
        Token keyword = null;
        SqlIfNotExists ifNotExists = null;
        IList<SqlName> viewNames = null;
        IList<Token> commas = null;
        SqlDropBehavior dropBehavior = null;
        SqlDropBehavior savedDropBehavior = dropBehavior;
        SqlIfNotExists savedIfNotExists = ifNotExists;
        Fragment<Token> fragment;
        bool keywordMatched = false;
        bool allocated = s.MλAlloc(ref cursor);
        // When allocation fails, a node is returned at once, built from the initial values. At
        // that point keyword, ifNotExists, viewNames, commas and dropBehavior are all still null.
        if (!allocated)
        {
            cursor.c.Restore();
            dropBehavior = savedDropBehavior;
            cursor.c.SyncParent();
            return CreateDropViewStatement(drop, keyword, ifNotExists, viewNames, commas, dropBehavior);
        }
        start = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VIEW, this, default(RObjectType)))
            {
                this.MλMatched(cursor.c.Value);
                keyword = cursor.c.Value;
                recoverable = true;
                keywordMatched = true;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
            }
        }
        if (keywordMatched)
        {
            bool proceed = false;
            bool ifNotExistsSkipped = false;
            bool namesParsed = false;
            cursor.c.Save();
            savedIfNotExists = ifNotExists;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlIfNotExists candidate = IfNotExists(in fragment);
            if (FTA.MatcherOps.MλIsFail(candidate))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                ifNotExists = candidate;
                proceed = true;
            }
            // Uses the same two-pass retry as DropTableStatement. A successful name list leaves
            // the loop with namesParsed instead of returning, so the drop behavior can be parsed
            // after the commit.
            while (true)
            {
                if (proceed)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // The name list has the same shape as in DropTableStatement, but uses
                    // ViewNamesRecovery and fills viewNames and commas.
                    bool? sequence = base.Seq<SqlName, SqlParser, SqlSimpleName>(this, ref fragment, new BaseParser.SequenceElementParser<SqlName, SqlParser>((parser, part) => parser.Name(in part)), Tokens._COMMA, ViewNamesRecovery, SqlSimpleName.Factory, ref viewNames, ref commas, false, 1, int.MaxValue);
                    if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(sequence))
                    {
                        namesParsed = true;
                        break;
                    }
                    cursor.c.Rollback();
                }
                if (ifNotExistsSkipped)
                {
                    cursor.c.Rollback();
                    break;
                }
                ifNotExistsSkipped = true;
                cursor.c.Restore();
                ifNotExists = savedIfNotExists;
                proceed = true;
            }
            if (namesParsed)
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // The outer Save and savedDropBehavior let a failed DropBehavior be undone
                // completely.
                cursor.c.Save();
                savedDropBehavior = dropBehavior;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlDropBehavior behavior = DropBehavior(in fragment);
                // A missing drop behavior does not fail the statement. The attempt is rolled back,
                // the cursor is restored, and dropBehavior keeps its saved value, which is null
                // here.
                if (FTA.MatcherOps.MλIsFail(behavior))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    dropBehavior = savedDropBehavior;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dropBehavior = behavior;
                }
                // Reached whether or not a drop behavior was found, so a matched VIEW and a valid
                // name list always produce a node.
                cursor.c.SyncParent();
                return CreateDropViewStatement(drop, keyword, ifNotExists, viewNames, commas, dropBehavior);
            }
        }
        cursor.c.Reset(start);
        if (recoverable)
        {
            // Recovery runs only after VIEW matched but the names failed, and it uses
            // DropViewRecovery.
            SqlDropViewStatement recovered = base.TryRecover<SqlDropViewStatement>(in s, DropViewRecovery, SqlDropViewStatement.Factory);
            if (!FTA.MatcherOps.MλIsFail(recovered))
                return recovered;
        }
        return null;
    }
} // parser
} // ns
