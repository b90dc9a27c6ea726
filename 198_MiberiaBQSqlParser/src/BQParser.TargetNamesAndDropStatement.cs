/*
 * Parses names, table factors, schema-name clauses, update and merge targets and DROP statements
 * for this parser, overriding rules of the base SQL parser. Each rule allocates a cursor over its
 * token fragment, keeps the root index and tries its alternatives in order. A failed alternative
 * rolls back its save point and resets the cursor to that index before the next one is tried.
 * Sub-rules get a fragment made at the cursor and are synced and committed on success, and
 * SyncParent then moves the caller past the consumed tokens. Failure is returned as null, which
 * callers test with MλIsFail.
 */
namespace Miberia.BQ.Sql.Parser;

using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FP = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Matcher2 = Zenletia.Matchine.Runtime.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

public partial class BQParser : SqlParser
{
    /// <summary>
    /// Token kinds that can stand alone as a name; NameToken tests them in this order against the
    /// same token, and every kind that does not match is reported through MλFailed.
    /// </summary>
    private static readonly int[] NameTokenKinds =
    {
        AnsiTokens._IDENT,
        AnsiTokens._QUOTEDIDENTIFIER,
        AnsiTokens._BTICKIDENT,
        AnsiTokens._STRINGCON,
        AnsiTokens._INTCON,
        Tokens._MULTIPLEQUOTESLITERAL,
    };

    /// <summary>
    /// Kinds allowed after a dash when NameToken joins a dashed name; the first part must be an
    /// identifier, so these cover only the parts after each dash, such as project and 123 in
    /// my-project-123.
    /// </summary>
    private static readonly int[] DashedNamePartKinds =
    {
        AnsiTokens._IDENT,
        AnsiTokens._INTCON,
        AnsiTokens._REALCON,
    };

    /// <summary>
    /// Tests one token against one kind and reports the outcome to the matcher runtime either way;
    /// a null token, as at the end of input, fails without calling MλMatch.
    /// </summary>
    private bool MatchKind(Token? token, int kind)
    {
        if (token != null && token.MλMatch(kind, this, default(RObjectType)))
        {
            MλMatched(token);
            return true;
        }
        MλFailed(token);
        return false;
    }

    /// <summary>
    /// Reads one name token through three alternatives and returns null if none fits. Kinds in
    /// forbidden are refused only by the single-token alternatives, not by the dashed one. extraDot
    /// is cleared first and is set only by CombineIdentDashName during the dashed alternative.
    /// </summary>
    protected virtual Token? NameToken(in Fragment<Token> s, HashSet<int> forbidden, out Token? extraDot)
    {
        extraDot = null;
        CursorForFragment<Token> c = default;
        int __p = 0;
        bool started;
        int first;

        // A single-token name that is not followed by a dash.
        if (s.MλAlloc(ref c))
        {
            // The root index is kept so that Reset can return the cursor here if this alternative
            // fails.
            __p = c.c.RootIndex;
            started = c.c.MoveNext();
            if (started)
            {
                c.c.Save();
            }
            first = 0;
        }
        else
        {
            c.c.Restore();
            started = true;
            first = 1;
        }
        if (started)
        {
            for (int i = first; i < NameTokenKinds.Length; i++)
            {
                if (!MatchKind(c.c.Value, NameTokenKinds[i]))
                {
                    continue;
                }
                Token name = c.c.Value!;
                if (forbidden == null || !forbidden.Contains(name.kind))
                {
                    Token? next = null;
                    // The token needs a successor that is not a dash: in a-b the a is left for the
                    // dashed alternative, and a name that ends the fragment also fails here and is
                    // taken by the last alternative.
                    if (Matcher2.GetRelativeItem<Token>(ref c.c, 1, ref next) && !MatchKind(next, AnsiTokens._MINUS))
                    {
                        c.c.SyncParent();
                        return name;
                    }
                }
                // Back to the saved position, so the next kind is tested against the same token.
                c.c.Restore();
            }
            c.c.Rollback();
        }
        c.c.Reset(__p);

        // A name made of identifiers and numbers joined by dashes.
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            // A dashed name must start with an identifier, so input such as 123-abc never takes
            // this path.
            if (c.c.MoveNext() && MatchKind(c.c.Value, AnsiTokens._IDENT))
            {
                Token ident = c.c.Value!;
                bool joined = false;
                while (true)
                {
                    // This save marks the end of the last joined part, so the Rollback after the
                    // loop drops a dash that no joinable part follows: a-b- yields a-b and leaves
                    // the final dash unread.
                    c.c.Save();
                    if (!c.c.MoveNext() || !MatchKind(c.c.Value, AnsiTokens._MINUS))
                    {
                        break;
                    }
                    Token dash = c.c.Value!;
                    if (!c.c.MoveNext())
                    {
                        break;
                    }
                    bool extended = false;
                    foreach (int kind in DashedNamePartKinds)
                    {
                        if (!MatchKind(c.c.Value, kind))
                        {
                            continue;
                        }
                        // Folds the name so far, the dash and the new part into one token; for
                        // my-project-123 it runs twice, first giving my-project and then joining
                        // that result with 123.
                        Token? combined = CombineIdentDashName(ident, dash, c.c.Value!, out extraDot);
                        if (!FP.MatcherOps.MλIsFail(combined))
                        {
                            ident = combined!;
                            extended = true;
                            break;
                        }
                    }
                    // The name ends here if no kind accepts the part after the dash, or if every
                    // accepted kind fails to combine.
                    if (!extended)
                    {
                        break;
                    }
                    c.c.Save();
                    joined = true;
                    c.c.Commit();
                }
                c.c.Rollback();
                // A lone identifier with no dash is not returned here; it falls through to the
                // last alternative.
                if (joined)
                {
                    c.c.SyncParent();
                    return ident;
                }
            }
        }
        c.c.Reset(__p);

        // Any other single-token name.
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            started = c.c.MoveNext();
            if (started)
            {
                c.c.Save();
            }
            first = 0;
        }
        else
        {
            c.c.Restore();
            started = true;
            first = 1;
        }
        if (started)
        {
            // Uses the same kinds and forbidden check as the first alternative but ignores the
            // next token, so a name at the end of the fragment, or one followed by a dash that
            // starts no dashed name, is accepted here.
            for (int i = first; i < NameTokenKinds.Length; i++)
            {
                if (!MatchKind(c.c.Value, NameTokenKinds[i]))
                {
                    continue;
                }
                Token name = c.c.Value!;
                if (forbidden == null || !forbidden.Contains(name.kind))
                {
                    c.c.SyncParent();
                    return name;
                }
                c.c.Restore();
            }
            c.c.Rollback();
        }
        c.c.Reset(__p);
        // None of the three alternatives matched, and the cursor is already back at the root
        // index.
        return null;
    }

    /// <summary>
    /// Parses a table factor as a name with its trailing table-factor options or, failing that, as
    /// a table-or-query expression, and returns null if neither matches.
    /// </summary>
    protected override SqlTableOrQueryFactorBase TableOrQueryFactor(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int __p = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName? name = Name(in fragment, true);
            if (FP.MatcherOps.MλIsFail(name))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                IList<ISqlTableFactorOption>? options = null;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The options sequence must succeed as well; if it fails, the name is discarded
                // and the expression alternative reparses the input from the root.
                if (!FP.MatcherOps.MλIsFail(SeqTableFactorOption(in fragment, out options)))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateTableOrQueryFactor(name, options);
                }
                c.c.Rollback();
            }
        }
        c.c.Reset(__p);

        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlTableOrQueryFactorBase? factor = TableOrQueryFactorExpression(ref fragment);
            if (FP.MatcherOps.MλIsFail(factor))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return factor;
            }
        }
        c.c.Reset(__p);
        return null;
    }

    /// <summary>
    /// Parses an optional schema name followed by AUTHORIZATION and an owner name, or else a bare
    /// schema name, and returns null if neither matches.
    /// </summary>
    protected override SqlSchemaNameClause SchemaNameClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int __p = 0;
        Fragment<Token> fragment;
        SqlName? schema = null;
        bool nameMatched = false;
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            // The inner save is settled by the schema-name attempt, and the outer one marks the
            // start so that the retry without a schema name can Restore to it.
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName? name = Name(in fragment, true);
            if (FP.MatcherOps.MλIsFail(name))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                schema = name;
                nameMatched = true;
            }
        }

        // The schema name is optional: on failure retry once without it.
        for (int attempt = nameMatched ? 0 : 1; attempt < 2; attempt++)
        {
            // With s AUTHORIZATION o the first attempt succeeds with schema s; if a name matched
            // but AUTHORIZATION does not follow it, this second attempt restarts at the beginning
            // with no schema.
            if (attempt == 1)
            {
                c.c.Restore();
                schema = null;
            }
            if (c.c.MoveNext() && MatchKind(c.c.Value, AnsiTokens._AUTHORIZATION))
            {
                Token authorization = c.c.Value!;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName? owner = Name(in fragment, true);
                if (!FP.MatcherOps.MλIsFail(owner))
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateSchemaNameAuthorizationClause(schema, authorization, owner);
                }
                c.c.Rollback();
            }
        }
        // Both AUTHORIZATION attempts failed, so the outer save point is dropped and the cursor
        // returns to the root before a bare name is tried.
        c.c.Rollback();
        c.c.Reset(__p);

        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlName? name = Name(in fragment, true);
            if (FP.MatcherOps.MλIsFail(name))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateSchemaNameClause(name);
            }
        }
        c.c.Reset(__p);
        return null;
    }

    /// <summary>
    /// Parses an update target as a required name followed by an optional correlation name.
    /// </summary>
    protected override ISqlUpdateTarget UpdateTargetName(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int __p = 0;
        SqlName? name = null;
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            name = Name(in fragment, true);
            if (FP.MatcherOps.MλIsFail(name))
            {
                // Without a name there is no target, so the method returns null at once instead of
                // building one.
                c.c.Rollback();
                c.c.Reset(__p);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            c.c.Save();
            // The outer save keeps the position just after the name, so the Restore below can drop
            // a failed alias; the inner save is settled by the alias attempt.
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlAsCorrelationName? alias = AsCorrelationName(ref fragment);
            if (!FP.MatcherOps.MλIsFail(alias))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateUpdateTargetName(name, alias);
            }
            c.c.Rollback();
        }

        // The correlation name is optional.
        c.c.Restore();
        // The name is kept and the target is built with no alias.
        c.c.SyncParent();
        return CreateUpdateTargetName(name, null);
    }

    /// <summary>
    /// Parses a merge target as a single name and returns null if none matches.
    /// </summary>
    protected override SqlMergeTarget MergeTargetName(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int __p = 0;
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlName? p = Name(in fragment, true);
            if (FP.MatcherOps.MλIsFail(p))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateMergeTargetName(p);
            }
        }
        c.c.Reset(__p);
        return null;
    }

    /// <summary>
    /// Tries DropTableFunction first, passing on the DROP token the caller has already read; if it
    /// fails, the cursor is reset and the base parser handles the same fragment.
    /// </summary>
    protected override SqlDataDefinitionLanguage DropStatement(Token drop, in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int __p = 0;
        if (s.MλAlloc(ref c))
        {
            __p = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            BQDropTableFunction? p = DropTableFunction(drop, in fragment);
            if (FP.MatcherOps.MλIsFail(p))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return p;
            }
        }
        c.c.Reset(__p);
        // s is passed on unchanged, so the base rule starts at the same token this method did.
        return base.DropStatement(drop, in s);
    }
}
