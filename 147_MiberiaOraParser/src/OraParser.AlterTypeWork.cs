/*
 * Parses the ALTER TYPE actions that add or drop a method, along with their optional
 * dependent-handling tail: either INVALIDATE, or a CASCADE clause that can carry table-data
 * handling and an exceptions clause. Each rule method allocates a cursor over its token fragment
 * with MλAlloc, tests keywords with MλMatch, and calls other rule methods on fragments created
 * from that cursor. Sub-rule calls are bracketed by Save and then either Sync plus Commit on
 * success or Rollback on failure. A successful rule calls SyncParent before building its node
 * through a Create method, and a rule that fails on a required part resets the cursor to its
 * RootIndex and returns null, which callers detect with MλIsFail.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Matches ADD, then zero or more inheritance clauses, then one required element spec item,
    /// then an optional dependent-handling tail. A missing ADD or a failed element spec item resets
    /// to the root and yields null. For example, ADD followed by a method spec and CASCADE builds
    /// the node with an empty or null clause list, the method and a cascade-based handling.
    /// </summary>
    protected virtual ISqlAlterStatementAction? AlterTypeAddMethod(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var rootIndex = 0;
        Token? add = null;
        IList<OraCreateTypeInheritanceClause>? inheritanceClauses = null;
        OraCreateTypeElementSpecItem? method = null;
        OraAlterTypeDependentHandling? dependentHandling = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            var current = c.c.Value;
            if (current is null || !current.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ADD, this, default))
            {
                this.MλFailed(current);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(current);
            add = current;
            // The list is still null here, so the tracked length always starts at 0 and only grows
            // as clauses are bound inside the loop.
            var inheritanceClausesLength = inheritanceClauses is null ? 0 : inheritanceClauses.Count;
            Fragment<Token> fragment;
            // Each pass tries one more inheritance clause. The first failure rolls back that
            // attempt's Save and ends the loop, so zero clauses is accepted.
            while (true)
            {
                c.c.Save();
                fragment = c.c.CreateFragment();
                var inheritanceClause = InheritanceClause(in fragment);
                if (FailOps.MλIsFail(inheritanceClause))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                RuntimeOps.AddBinding<OraCreateTypeInheritanceClause, OraCreateTypeInheritanceClause>(ref inheritanceClauses, inheritanceClause);
                inheritanceClausesLength = inheritanceClauses is null ? 0 : inheritanceClauses.Count;
            }
            // Trims the bound list to the count recorded after the last successful clause.
            RuntimeOps.SetLength<OraCreateTypeInheritanceClause>(inheritanceClauses, inheritanceClausesLength);
            c.c.Save();
            fragment = c.c.CreateFragment();
            method = ElementSpecItem(in fragment);
            // The element spec item is required, so its failure discards everything consumed since
            // ADD, including any inheritance clauses, by resetting to the root.
            if (FailOps.MλIsFail(method))
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            // Two Saves are pushed for the optional tail. The inner one is settled by Commit or
            // Rollback around the sub-parse, and the outer one is what the Restore after the block
            // pairs with when the tail is absent.
            c.c.Save();
            c.c.Save();
            fragment = c.c.CreateFragment();
            var handling = AlterTypeDependentHandling(in fragment);
            if (!FailOps.MλIsFail(handling))
            {
                c.c.Sync();
                c.c.Commit();
                dependentHandling = handling;
                c.c.SyncParent();
                return CreateAlterTypeAddMethod(add, inheritanceClauses, method, dependentHandling);
            }
            // No dependent handling followed. Rollback undoes the inner Save, and the code below
            // restores the outer one and still builds the node with dependentHandling left null.
            c.c.Rollback();
        }
        c.c.Restore();
        c.c.SyncParent();
        return CreateAlterTypeAddMethod(add, inheritanceClauses, method, dependentHandling);
    }

    /// <summary>
    /// Matches DROP, then a required element spec item, then the same optional dependent-handling
    /// tail as AlterTypeAddMethod. A missing DROP or element spec item resets to the root and
    /// yields null.
    /// </summary>
    protected virtual ISqlAlterStatementAction? AlterTypeDropMethod(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var rootIndex = 0;
        Token? drop = null;
        OraCreateTypeElementSpecItem? method = null;
        OraAlterTypeDependentHandling? dependentHandling = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            var current = c.c.Value;
            if (current is null || !current.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DROP, this, default))
            {
                this.MλFailed(current);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(current);
            drop = current;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            method = ElementSpecItem(in fragment);
            if (FailOps.MλIsFail(method))
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            // Same double-Save arrangement as in AlterTypeAddMethod, so an absent tail falls
            // through to Restore and returns the node with dependentHandling null.
            c.c.Save();
            c.c.Save();
            fragment = c.c.CreateFragment();
            var handling = AlterTypeDependentHandling(in fragment);
            if (!FailOps.MλIsFail(handling))
            {
                c.c.Sync();
                c.c.Commit();
                dependentHandling = handling;
                c.c.SyncParent();
                return CreateAlterTypeDropMethod(drop, method, dependentHandling);
            }
            c.c.Rollback();
        }
        c.c.Restore();
        c.c.SyncParent();
        return CreateAlterTypeDropMethod(drop, method, dependentHandling);
    }

    /// <summary>
    /// Ordered choice between a bare INVALIDATE keyword and a cascade clause. INVALIDATE is tried
    /// first and needs no Save because it is a single-token test. If neither matches, the cursor is
    /// reset and null is returned.
    /// </summary>
    protected virtual OraAlterTypeDependentHandling? AlterTypeDependentHandling(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var rootIndex = 0;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                var invalidate = c.c.Value;
                if (invalidate is not null && invalidate.MλMatch<RObjectType>(Tokens._INVALIDATE, this, default))
                {
                    this.MλMatched(invalidate);
                    c.c.SyncParent();
                    // Exactly one of the two arguments is set, which tells the node which
                    // alternative was taken.
                    return CreateAlterTypeDependentHandling(invalidate, null);
                }
                this.MλFailed(invalidate);
            }
        }
        // Rewinds to the fragment root so the cascade alternative starts from the same token that
        // INVALIDATE was tested against.
        c.c.Reset(rootIndex);
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var cascadeClause = AlterTypeCascadeClause(in fragment);
            if (!FailOps.MλIsFail(cascadeClause))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateAlterTypeDependentHandling(null, cascadeClause);
            }
            c.c.Rollback();
        }
        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Requires CASCADE, then takes optional table-data handling and an optional exceptions clause,
    /// in that order. Only a missing CASCADE makes the rule fail; either tail may be absent and its
    /// field stays null.
    /// </summary>
    protected virtual OraAlterTypeCascadeClause? AlterTypeCascadeClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var rootIndex = 0;
        Token? cascade = null;
        OraAlterTypeTableDataHandling? dataHandlingTable = null;
        OraAlterTypeExceptionsClause? exceptionsClause = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }
            var current = c.c.Value;
            if (current is null || !current.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CASCADE, this, default))
            {
                this.MλFailed(current);
                c.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(current);
            cascade = current;
            c.c.Save();
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var handling = AlterTypeTableDataHandling(in fragment);
            // On failure, Rollback pops the inner Save and Restore pops the outer one, returning
            // the cursor to just after CASCADE so the exceptions clause is tried from there.
            if (FailOps.MλIsFail(handling))
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                dataHandlingTable = handling;
            }
            // Same double-Save setup for the exceptions clause; if it is absent, the Rollback
            // below and the Restore after the block undo it.
            c.c.Save();
            c.c.Save();
            fragment = c.c.CreateFragment();
            var exceptions = AlterTypeExceptionsClause(in fragment);
            if (!FailOps.MλIsFail(exceptions))
            {
                c.c.Sync();
                c.c.Commit();
                exceptionsClause = exceptions;
                c.c.SyncParent();
                return CreateAlterTypeCascadeClause(cascade, dataHandlingTable, exceptionsClause);
            }
            c.c.Rollback();
        }
        c.c.Restore();
        c.c.SyncParent();
        return CreateAlterTypeCascadeClause(cascade, dataHandlingTable, exceptionsClause);
    }

    /// <summary>
    /// Ordered choice between an including-table-data clause and a convert-to-substitutable clause,
    /// each attempted from the fragment root. Null is returned if neither matches.
    /// </summary>
    protected virtual OraAlterTypeTableDataHandling? AlterTypeTableDataHandling(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var rootIndex = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var includingTableData = AlterTypeIncludingTableData(in fragment);
            if (!FailOps.MλIsFail(includingTableData))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateAlterTypeTableDataHandling(includingTableData, null);
            }
            c.c.Rollback();
        }
        // Resets to the root before the second alternative, so a partial match of the first leaves
        // no consumed tokens behind.
        c.c.Reset(rootIndex);
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            var convertToSubstitutable = AlterTypeConvertToSubstitutable(in fragment);
            if (!FailOps.MλIsFail(convertToSubstitutable))
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateAlterTypeTableDataHandling(null, convertToSubstitutable);
            }
            c.c.Rollback();
        }
        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches an optional NOT followed by INCLUDING TABLE DATA, using a two-pass retry. A first
    /// pass runs only if NOT matched. If that pass fails, the cursor is restored and a second pass
    /// runs without NOT. Trace for INCLUDING TABLE DATA: the first token is not NOT, so attempt
    /// stays false, the loop restores, sets retried, and the second pass matches all three keywords
    /// with not null.
    /// </summary>
    protected virtual OraAlterTypeIncludingTableData? AlterTypeIncludingTableData(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var retried = false;
        var attempt = false;
        var rootIndex = 0;
        Token? not = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            // With no token available, both flags are set so the loop makes one last attempt,
            // which also fails to advance and returns null.
            if (!c.c.MoveNext())
            {
                retried = true;
                attempt = true;
            }
            else
            {
                var current = c.c.Value;
                if (current is not null && current.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default))
                {
                    this.MλMatched(current);
                    not = current;
                    attempt = true;
                }
                else
                {
                    this.MλFailed(current);
                }
            }
        }
        // At most two passes run. The first uses whatever NOT produced, and the second starts
        // again from the saved position with NOT cleared.
        while (true)
        {
            if (attempt && c.c.MoveNext())
            {
                var including = c.c.Value;
                if (including is null || !including.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INCLUDING, this, default))
                {
                    this.MλFailed(including);
                }
                else
                {
                    this.MλMatched(including);
                    if (c.c.MoveNext())
                    {
                        var table = c.c.Value;
                        if (table is null || !table.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default))
                        {
                            this.MλFailed(table);
                        }
                        else
                        {
                            this.MλMatched(table);
                            if (c.c.MoveNext())
                            {
                                var data = c.c.Value;
                                if (data is null || !data.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATA, this, default))
                                {
                                    this.MλFailed(data);
                                }
                                else
                                {
                                    this.MλMatched(data);
                                    c.c.SyncParent();
                                    return CreateAlterTypeIncludingTableData(not, including, table, data);
                                }
                            }
                        }
                    }
                }
            }
            // The second pass also failed: the Save is rolled back and the cursor is reset to the
            // root, so nothing is consumed.
            if (retried)
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            // Restores to the saved position before the optional keyword so the next pass reads
            // from that same token.
            c.c.Restore();
            retried = true;
            not = null;
            attempt = true;
        }
    }

    /// <summary>
    /// Matches the fixed keyword sequence CONVERT TO SUBSTITUTABLE with no optional parts. Any
    /// missing or mismatched token falls through to a reset and returns null.
    /// </summary>
    protected virtual OraAlterTypeConvertToSubstitutable? AlterTypeConvertToSubstitutable(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var rootIndex = 0;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                var convert = c.c.Value;
                if (convert is null || !convert.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONVERT, this, default))
                {
                    this.MλFailed(convert);
                }
                else
                {
                    this.MλMatched(convert);
                    if (c.c.MoveNext())
                    {
                        var to = c.c.Value;
                        if (to is null || !to.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_, this, default))
                        {
                            this.MλFailed(to);
                        }
                        else
                        {
                            this.MλMatched(to);
                            if (c.c.MoveNext())
                            {
                                var substitutable = c.c.Value;
                                // SUBSTITUTABLE is looked up on the unqualified Tokens class,
                                // unlike CONVERT and TO, which name Miberia.AnsiSql.Parser.Tokens
                                // explicitly.
                                if (substitutable is null || !substitutable.MλMatch<RObjectType>(Tokens._SUBSTITUTABLE, this, default))
                                {
                                    this.MλFailed(substitutable);
                                }
                                else
                                {
                                    this.MλMatched(substitutable);
                                    c.c.SyncParent();
                                    return CreateAlterTypeConvertToSubstitutable(convert, to, substitutable);
                                }
                            }
                        }
                    }
                }
            }
        }
        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches an optional FORCE, then EXCEPTIONS INTO and a required name, using the same two-pass
    /// retry as AlterTypeIncludingTableData. A first pass with FORCE runs only when FORCE matched;
    /// otherwise, or after that pass fails, the cursor is restored and the clause is tried without
    /// FORCE.
    /// </summary>
    protected virtual OraAlterTypeExceptionsClause? AlterTypeExceptionsClause(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var retried = false;
        var attempt = false;
        var rootIndex = 0;
        Token? force = null;
        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                retried = true;
                attempt = true;
            }
            else
            {
                var current = c.c.Value;
                if (current is not null && current.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FORCE, this, default))
                {
                    this.MλMatched(current);
                    force = current;
                    attempt = true;
                }
                else
                {
                    this.MλFailed(current);
                }
            }
        }
        while (true)
        {
            if (attempt && c.c.MoveNext())
            {
                var exceptions = c.c.Value;
                // EXCEPTIONS, like INVALIDATE above, is looked up on the unqualified Tokens class
                // rather than the fully qualified AnsiSql one.
                if (exceptions is null || !exceptions.MλMatch<RObjectType>(Tokens._EXCEPTIONS, this, default))
                {
                    this.MλFailed(exceptions);
                }
                else
                {
                    this.MλMatched(exceptions);
                    if (c.c.MoveNext())
                    {
                        var into = c.c.Value;
                        if (into is null || !into.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTO, this, default))
                        {
                            this.MλFailed(into);
                        }
                        else
                        {
                            this.MλMatched(into);
                            c.c.Save();
                            var fragment = c.c.CreateFragment();
                            var name = Name(ref fragment);
                            if (!FailOps.MλIsFail(name))
                            {
                                c.c.Sync();
                                c.c.Commit();
                                c.c.SyncParent();
                                return CreateAlterTypeExceptionsClause(force, exceptions, into, name);
                            }
                            // A missing name rolls back only the name's Save and then drops into
                            // the retry logic below, so a FORCE EXCEPTIONS INTO without a name is
                            // retried once without FORCE before failing.
                            c.c.Rollback();
                        }
                    }
                }
            }
            // Both passes failed, so the outer Save is rolled back and the cursor is reset to the
            // root before returning null.
            if (retried)
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            c.c.Restore();
            retried = true;
            force = null;
            attempt = true;
        }
    }
}
