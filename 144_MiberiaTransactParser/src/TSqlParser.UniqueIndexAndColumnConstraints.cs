/*
 * Parses several T-SQL forms on top of the base SQL parser: unique NONCLUSTERED HASH index
 * constraints at table and column level, the ALL and CONTAINED IN forms after a pair of period
 * tokens, FROM-based type bodies with an optional nullability clause, NOT NULL/NULL clauses and an
 * AUTHORIZATION role option. Each rule allocates a cursor over its fragment, matches tokens in
 * order and brackets each sub-rule call with Save, then Rollback on failure or Sync and Commit on
 * success. Success paths call SyncParent before building the node. Failure paths Reset to the root
 * index and then either return null or hand the untouched fragment to the base rule.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
    /// <summary>
    /// Matches UNIQUE spec, NONCLUSTERED and HASH, all required. An optional parenthesized,
    /// comma-separated column list may follow, and then WITH plus a bucket clause, which are
    /// required. For example, "UNIQUE NONCLUSTERED HASH (a, b) WITH ..." keeps the list, while
    /// "UNIQUE NONCLUSTERED HASH WITH ..." succeeds on the second pass with lPar, rPar and elements
    /// empty.
    /// </summary>
    protected virtual TSqlUniqueIndexConstraintDefinition? UniqueIndexConstraintDefinition(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        SqlUniqueSpecification? firstUnique = null;
        Token? nonClustered = null;
        Token? hash = null;
        Token? lPar = null;
        IList<SqlColumnNameElement>? ele = null;
        IList<Token>? commas = null;
        Token? rPar = null;
        Token? withKeyword = null;
        // canRetry allows one more pass of the WITH loop without the column list. tryWith is set
        // only when the cursor stands where WITH may come next.
        bool canRetry = true;
        bool tryWith = false;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            // Set only after all three head parts match, so a partial head such as UNIQUE
            // NONCLUSTERED with no HASH is rejected outright.
            bool headParsed = false;
            c.c.Save();
            SqlUniqueSpecification? spec = UniqueSpecification(c.c.CreateFragment());
            if (spec == null)
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                firstUnique = spec;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._NONCLUSTERED, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        nonClustered = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._HASH, this, default(RObjectType))))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                hash = c.c.Value;
                                headParsed = true;
                            }
                        }
                    }
                }
            }
            // No retry is possible without the head, so the cursor is rewound to the root and null
            // is returned.
            if (!headParsed)
            {
                c.c.Reset(root);
                return null;
            }
            // Marks the position just after HASH. The Restore in the loop returns here when the
            // column-list path fails.
            c.c.Save();
            // Nothing follows HASH, so there is no list to try and no second pass. The WITH
            // attempt then finds no token and the rule fails.
            if (!c.c.MoveNext())
            {
                canRetry = false;
                tryWith = true;
            }
            else if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                lPar = c.c.Value;
                c.c.Save();
                // Once "(" is matched, at least one column is required. If it fails, tryWith stays
                // false and the loop goes straight to the retry without the list.
                SqlColumnNameElement? first = ColumnNameElement(c.c.CreateFragment());
                if (first == null)
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref ele, first);
                    while (true)
                    {
                        // Each iteration saves its position before the comma. The Commit after a
                        // complete comma-plus-element pair discards that save.
                        c.c.Save();
                        if (!c.c.MoveNext())
                        {
                            break;
                        }
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                            break;
                        }
                        MλMatched(c.c.Value);
                        Token comma = c.c.Value;
                        c.c.Save();
                        SqlColumnNameElement? next = ColumnNameElement(c.c.CreateFragment());
                        if (next == null)
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref ele, next);
                        // A comma is recorded only together with the element after it, so commas
                        // always holds one fewer entry than ele.
                        MatcherOps.AddBinding(ref commas, comma);
                        c.c.Commit();
                    }
                    // Undoes the save of the iteration that broke off. With "(a, b,", the cursor
                    // goes back to just after b, the RPAR test then meets the comma and fails, and
                    // the retry path follows.
                    c.c.Rollback();
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            rPar = c.c.Value;
                            // Only a closed list lets WITH be tried right after ")".
                            tryWith = true;
                        }
                    }
                }
            }
        }
        // Runs at most two passes: first from wherever the list path left the cursor, then once
        // more from just after HASH.
        while (true)
        {
            if (tryWith && c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    withKeyword = c.c.Value;
                    c.c.Save();
                    TSqlBucketClause? bucket = BucketClause(c.c.CreateFragment());
                    if (bucket != null)
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        // SyncParent is called before building, so the caller's cursor moves past
                        // the whole constraint.
                        return CreateUniqueIndexConstraintDefinition(firstUnique, nonClustered, hash, lPar, ele, commas, rPar, withKeyword, bucket);
                    }
                    // A WITH that lacks a bucket clause does not end the rule. It falls through to
                    // the retry when one remains.
                    c.c.Rollback();
                }
            }
            if (!canRetry)
            {
                break;
            }
            // Returns to the point saved after HASH and discards the list parts, so the second
            // pass looks for WITH immediately after HASH.
            c.c.Restore();
            canRetry = false;
            rPar = null;
            MatcherOps.SetLength(ele, 0);
            lPar = null;
            tryWith = true;
        }
        // Both passes failed. The pending save is dropped and the cursor is rewound to the
        // fragment start.
        c.c.Rollback();
        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Column-level variant: UNIQUE spec, NONCLUSTERED and a hash bucket clause, all required, with
    /// no column list. The constraint name is passed to the node as given, possibly null.
    /// </summary>
    protected virtual TSqlUniqueIndexColumnConstraint? UniqueIndexColumnConstraint(SqlConstraintNameDefinition? cndef, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            SqlUniqueSpecification? spec = UniqueSpecification(c.c.CreateFragment());
            if (spec == null)
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._NONCLUSTERED, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        Token nonClustered = c.c.Value;
                        c.c.Save();
                        TSqlHashBucketClause? bucket = HashBucketClause(c.c.CreateFragment());
                        if (bucket == null)
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateUniqueIndexColumnConstraint(cndef, spec, nonClustered, bucket);
                        }
                    }
                }
            }
        }
        // Any missing part leads here. The cursor is rewound, and the caller decides on a
        // fallback.
        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Tries a named unique index constraint first, then the same constraint without a name from
    /// the fragment start, and finally the base column constraint rule.
    /// </summary>
    protected override SqlColumnConstraint? ColumnConstraint(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        SqlConstraintNameDefinition? cndef = null;
        bool canRetry = true;
        bool tryConstraint = false;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            // Two saves are taken. The outer one is where Restore returns for the unnamed pass,
            // and the inner one brackets the name sub-parse.
            c.c.Save();
            c.c.Save();
            SqlConstraintNameDefinition? name = ConstraintNameDefinition(c.c.CreateFragment());
            if (name == null)
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                cndef = name;
                // The named attempt is made only when a name was actually parsed. Otherwise the
                // first pass skips straight to the retry.
                tryConstraint = true;
            }
        }
        while (true)
        {
            if (tryConstraint)
            {
                c.c.Save();
                TSqlUniqueIndexColumnConstraint? uniqConstr = UniqueIndexColumnConstraint(cndef, c.c.CreateFragment());
                if (uniqConstr != null)
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return uniqConstr;
                }
                c.c.Rollback();
            }
            if (!canRetry)
            {
                break;
            }
            canRetry = false;
            // Returns to the fragment start and clears the name, so the second pass treats the
            // first tokens as the start of the unique constraint itself.
            c.c.Restore();
            cndef = null;
            tryConstraint = true;
        }
        c.c.Rollback();
        c.c.Reset(root);
        // The base rule starts over from the original fragment, so a constraint name followed by
        // any other constraint kind is reparsed there.
        return base.ColumnConstraint(in s);
    }

    /// <summary>
    /// Handles the two T-SQL continuations after the fr and st tokens: ALL, or CONTAINED IN
    /// followed by a parenthesized expression. Anything else goes to the base rule.
    /// </summary>
    protected override SqlForKeywordTime? ForKeywordTimePeriodAfter(Token fr, Token st, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    Token all = c.c.Value;
                    c.c.SyncParent();
                    // ALL is a single token, so the node is built from it and the two passed-in
                    // tokens.
                    return CreateForSystemTimeAll(fr, st, all);
                }
            }
        }
        // Rewinds before the second alternative. The same fragment is then allocated again for
        // CONTAINED IN.
        c.c.Reset(root);
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._CONTAINED, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    Token contained = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            Token inToken = c.c.Value;
                            c.c.Save();
                            SqlExpr? expr = base.ParenthesizedValueExpression(c.c.CreateFragment());
                            if (expr == null)
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // An expression whose result is not a SqlParenthesizedExpr is not
                                // accepted here. It falls through to the reset and the base rule.
                                if (expr is SqlParenthesizedExpr range)
                                {
                                    c.c.SyncParent();
                                    return CreateForSystemTimeContainedIn(fr, st, contained, inToken, range);
                                }
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(root);
        return base.ForKeywordTimePeriodAfter(fr, st, in s);
    }

    /// <summary>
    /// Matches FROM followed by a type, then an optional nullability clause parsed by this class's
    /// NotNullClause. Any other body is left to the base rule.
    /// </summary>
    protected override SqlCreateTypeBaseBody? TypeBody(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        Token? from = null;
        SqlDataType? dataType = null;
        SqlNotNullClause? notNull = null;
        if (s.MλAlloc(ref c))
        {
            int root = c.c.RootIndex;
            bool typeParsed = false;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    from = c.c.Value;
                    c.c.Save();
                    SqlDataType? type = Type(c.c.CreateFragment());
                    if (type == null)
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        dataType = type;
                        typeParsed = true;
                    }
                }
            }
            // Without FROM and a type, the cursor is rewound and the base rule parses from the
            // original fragment.
            if (!typeParsed)
            {
                c.c.Reset(root);
                return base.TypeBody(in s);
            }
            // The outer save lets Restore drop an absent clause, and the inner save brackets the
            // clause sub-parse.
            c.c.Save();
            c.c.Save();
            SqlNotNullClause? clause = NotNullClause(c.c.CreateFragment());
            if (clause == null)
            {
                c.c.Rollback();
                // Puts the cursor back just after the type, so the node ends there and notNull
                // stays null.
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                notNull = clause;
            }
        }
        else
        {
            // The fragment could not be allocated, so the base rule gets it unchanged.
            return base.TypeBody(in s);
        }
        c.c.SyncParent();
        // from and dataType are always set on this path, and notNull may be null.
        return CreateCreateTypeFromBody(from, dataType, notNull);
    }

    /// <summary>
    /// Matches NOT NULL, or NULL alone with a null NOT token. For "NULL", the first pass fails on
    /// NOT, and the retry restores to the start and matches NULL.
    /// </summary>
    protected override SqlNotNullClause? NotNullClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        Token? notToken = null;
        bool canRetry = true;
        bool parseNull = false;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            // Marks the start. The retry returns here to try NULL without NOT.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // An empty fragment gets a single pass, and that pass finds no NULL.
                canRetry = false;
                parseNull = true;
            }
            else if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                notToken = c.c.Value;
                parseNull = true;
            }
        }
        while (true)
        {
            // On the first pass this follows a matched NOT. On the retry it reads the first token
            // of the fragment.
            if (parseNull && c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    Token nullToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateNotNullClause(notToken, nullToken);
                }
            }
            if (!canRetry)
            {
                break;
            }
            // For input such as "NOT X", the retry tests NOT itself as NULL and fails, so the rule
            // returns null.
            c.c.Restore();
            canRetry = false;
            notToken = null;
            parseNull = true;
        }
        // Drops the save taken at the start and rewinds to the root before reporting no match.
        c.c.Rollback();
        c.c.Reset(root);
        return null;
    }

    /// <summary>
    /// Accepts only AUTHORIZATION followed by a name. Any other option returns null here without
    /// trying the base rule.
    /// </summary>
    protected override ISqlCreateRoleOption? CreateRoleOptions(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AUTHORIZATION, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    Token authorization = c.c.Value;
                    c.c.Save();
                    SqlName? name = Name(c.c.CreateFragment());
                    if (name == null)
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        // The node pairs the AUTHORIZATION token with the parsed name.
                        return CreateAuthorizationName(authorization, name);
                    }
                }
            }
        }
        c.c.Reset(root);
        return null;
    }
}
