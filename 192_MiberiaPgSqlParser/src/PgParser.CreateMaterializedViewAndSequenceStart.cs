/*
 * Parses the opening of a CREATE MATERIALIZED VIEW statement and the TEMP, TEMPORARY or UNLOGGED
 * start option. CreateMaterializedView calls CreateMaterializedViewStart to match CREATE, a
 * materialized option, VIEW and an optional IfNotExists. It then reads a name, any view
 * specifications, AS, a view query and any view options. Every sub-rule runs on a fragment created
 * from the shared cursor, bracketed by Save, then by Rollback on failure or by Sync and Commit on
 * success. SyncParent is called only once a rule has matched, and a failed rule resets the cursor
 * to its root index; a failed view statement may then fall back to recovery.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Pg.Sql.Ast;


namespace Miberia.Pg.Sql.Parser;

using AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;


using CursorForFragment = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
partial class PgParser
{
    /// <summary>
    /// isNested is passed inverted to ViewOptions, so a nested statement hands false there and a
    /// top-level one hands true.
    /// </summary>
    protected virtual SqlCreateMaterializedView CreateMaterializedView(in Fragment<Token> s, bool isNested)
    {
        bool canRecover = false;
        bool matched = false;
        CursorForFragment c = default;
        int rootIndex = 0;
        SqlViewStart start = null;
        SqlName name = null;
        IList<ISqlViewSpecification> specifications = null;
        Token asToken = null;
        SqlViewQuery query = null;
        IList<ISqlViewOption> options = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlViewStart startResult = CreateMaterializedViewStart(in fragment);
            if (startResult.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                start = startResult;
                // canRecover is set once the start has matched, so only input that opens like a
                // materialized view is handed to recovery.
                canRecover = true;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName nameResult = Name(ref fragment);
                if (nameResult.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name = nameResult;
                    // specificationCount follows the list size after each accepted specification
                    // and is passed to SetLength after the loop. The loop stops at the first
                    // failed ViewSpecification; if that is the first one, specifications stays
                    // null.
                    int specificationCount = specifications == null ? 0 : specifications.Count;
                    while (true)
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        ISqlViewSpecification specification = ViewSpecification(ref fragment);
                        if (specification.MλIsFail())
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlViewSpecification, ISqlViewSpecification>(ref specifications, specification);
                        specificationCount = specifications == null ? 0 : specifications.Count;
                    }
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlViewSpecification>(specifications, specificationCount);
                    // AS is matched as a single token right after the specifications. Any other
                    // token, or running out of tokens, leaves matched false.
                    if (c.c.MoveNext())
                    {
                        bool isAs = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._AS, this, default(RObjectType));
                        if (!isAs)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            asToken = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            SqlViewQuery queryResult = ViewQuery(ref fragment);
                            if (queryResult.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                query = queryResult;
                                // Options are gathered the same way as specifications: zero or
                                // more, ending at the first failed ViewOptions call. The statement
                                // therefore counts as matched as soon as the query is read.
                                int optionCount = options == null ? 0 : options.Count;
                                while (true)
                                {
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    ISqlViewOption option = ViewOptions(ref fragment, !isNested);
                                    if (option.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlViewOption, ISqlViewOption>(ref options, option);
                                    optionCount = options == null ? 0 : options.Count;
                                }
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlViewOption>(options, optionCount);
                                matched = true;
                            }
                        }
                    }
                }
            }
        }
        if (matched)
        {
            c.c.SyncParent();
            // base.CreateMaterializedView takes the parsed parts rather than a fragment, so this
            // calls a different overload from the parsing method itself.
            return base.CreateMaterializedView(start, name, specifications, asToken, query, options);
        }
        c.c.Reset(rootIndex);
        // Example: the start and name parse, but the next token is neither a specification nor AS.
        // matched stays false while canRecover is true, so TryRecover runs on the original
        // fragment s, and its result is returned unless it is a fail result.
        if (canRecover)
        {
            SqlCreateMaterializedView recovered = base.TryRecover<SqlCreateMaterializedView>(in s, CreateMaterializedViewRecovery, SqlCreateMaterializedView.Factory);
            if (!recovered.MλIsFail())
            {
                return recovered;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches CREATE, a required materialized option, VIEW and an optional IfNotExists. Failure of
    /// the optional part never fails this rule.
    /// </summary>
    protected virtual SqlViewStart CreateMaterializedViewStart(in Fragment<Token> s)
    {
        CursorForFragment c = default;
        int rootIndex = 0;
        bool matched = false;
        Token createToken = null;
        SqlMaterializedOption materializedOption = null;
        Token viewToken = null;
        SqlIfNotExists ifNotExists = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                bool isCreate = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._CREATE, this, default(RObjectType));
                if (!isCreate)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    createToken = c.c.Value;
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    SqlMaterializedOption optionResult = MaterializedOption(ref fragment);
                    if (optionResult.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        materializedOption = optionResult;
                        if (c.c.MoveNext())
                        {
                            bool isView = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType));
                            if (!isView)
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                viewToken = c.c.Value;
                                // Two positions are saved here. If IfNotExists fails, one is
                                // rolled back and the other restored; if it succeeds, one is
                                // closed by Commit.
                                c.c.Save();
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                SqlIfNotExists ifNotExistsResult = IfNotExists(ref fragment);
                                if (ifNotExistsResult.MλIsFail())
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    ifNotExists = ifNotExistsResult;
                                }
                                matched = true;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With no cursor allocated, matched stays false and the method falls through to Reset
            // and null.
            c.c.Restore();
            matched = false;
        }
        if (matched)
        {
            c.c.SyncParent();
            // The start node takes a list of start options, and here that list always holds
            // exactly the one materialized option.
            return CreateCreateViewStart(createToken, new List<SqlStartOption> { materializedOption }, viewToken, ifNotExists);
        }
        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries the temporary alternative first, then UNLOGGED on a fresh cursor over s. It returns
    /// the first alternative that matches, or null.
    /// </summary>
    protected override SqlStartOption CreateSequenceStartOption(in Fragment<Token> s)
    {
        CursorForFragment c = default;
        int rootIndex = 0;
        bool matched = false;
        bool tryLongForm = false;
        Token temporaryToken = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // The position is saved after stepping onto the token, so the TEMPORARY check
                // below reads that same token.
                c.c.Save();
                bool isTemp = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._TEMP, this, default(RObjectType));
                if (isTemp)
                {
                    MλMatched(c.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(c.c.Value);
                    tryLongForm = true;
                }
            }
        }
        else
        {
            c.c.Restore();
            tryLongForm = true;
        }
        // TEMPORARY is tested against the same current token that failed as TEMP, with no MoveNext
        // in between. Example: for the token TEMPORARY, the TEMP test fails and calls MλFailed,
        // then this test matches and a temporary option is built from that token.
        if (tryLongForm)
        {
            bool isTemporary = c.c.Value is not null && c.c.Value.MλMatch(AnsiSql.Parser.Tokens._TEMPORARY, this, default(RObjectType));
            if (isTemporary)
            {
                MλMatched(c.c.Value);
                matched = true;
            }
            else
            {
                MλFailed(c.c.Value);
                c.c.Rollback();
            }
        }
        if (matched)
        {
            // The token is read after the match rather than stored during it, because both TEMP
            // and TEMPORARY leave it as the current value.
            temporaryToken = c.c.Value;
            c.c.SyncParent();
            return CreateTemporaryStartOption(temporaryToken);
        }
        c.c.Reset(rootIndex);

        // Second alternative: the cursor is allocated again from s after the Reset, so UNLOGGED is
        // tested against the first token of the fragment.
        Token unloggedToken = null;
        bool unlogged = false;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // UNLOGGED is looked up in the unqualified Tokens class, not in
                // AnsiSql.Parser.Tokens as the other keywords are.
                bool isUnlogged = c.c.Value is not null && c.c.Value.MλMatch(Tokens._UNLOGGED, this, default(RObjectType));
                if (!isUnlogged)
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    unloggedToken = c.c.Value;
                    unlogged = true;
                }
            }
        }
        if (unlogged)
        {
            c.c.SyncParent();
            return CreateUnLoggedStartOption(unloggedToken);
        }
        // Neither alternative matched, so the cursor is reset and null tells the caller that no
        // start option was found.
        c.c.Reset(rootIndex);
        return null;
    }
}
