/*
 * Parses the Oracle `nested_table_col_properties` clause and the sub-clauses under it by recursive
 * descent over a token cursor. Each rule method takes a fragment, gets a cursor from it with
 * MλAlloc, and on failure calls Reset back to the start index and returns null. On success it
 * calls SyncParent and builds the node through a Create… factory. Optional grammar elements are
 * chained local functions, each continuing into the next. Each one tries the path with its element
 * first and retries without it, so a later mismatch can undo an earlier optional choice. Sub-rule
 * results are checked with MλIsFail, then either committed or rolled back.
 */
using System;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
    /// <summary>
    /// Advances the cursor one token and tests it against the token kind. When MoveNext fails, the
    /// kind test and the MλMatched/MλFailed notification are skipped and the result is false.
    /// </summary>
    private bool MatchNextToken(ref CursorForFragment<Token> cursor, int kind)
    {
        return cursor.c.MoveNext() && MatchCurrentToken(ref cursor, kind);
    }

    /// <summary>
    /// Tests the token already under the cursor, without moving. Exactly one of MλMatched or
    /// MλFailed is called on every path, including when the current token is null.
    /// </summary>
    private bool MatchCurrentToken(ref CursorForFragment<Token> cursor, int kind)
    {
        Token current = cursor.c.Value;
        // A null current token counts as a failed match rather than raising.
        bool matched = current is not null
            && current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(kind, this, default);
        if (matched)
        {
            MλMatched(current);
        }
        else
        {
            MλFailed(current);
        }
        return matched;
    }

    /// <summary>
    /// The grammar elements are matched by a chain of local functions, each calling the next:
    /// name?, COLUMN_VALUE?, the "name or COLUMN_VALUE" check, substitutable clause?,
    /// LOCAL|GLOBAL?, STORE AS name, nested_properties?, return_as?. The locals below hold the
    /// captured tokens and nodes. A local reverts to its saved value when its branch is abandoned,
    /// so the factory only sees pieces from the path that succeeded.
    /// </summary>
    protected virtual OraNestedTableColProperties NestedTableColProperties(in Fragment<Token> s)
    {
        // nested_table_col_properties :
        //     NESTED TABLE name? COLUMN_VALUE? substitutable_column_clause? (LOCAL | GLOBAL)?
        //     STORE AS name nested_properties? return_as?
        // The column name or COLUMN_VALUE has to be present.
        CursorForFragment<Token> c = default;
        // Start position that every failure path resets to. It stays 0 if allocation fails.
        int index0 = 0;
        int sliceBegin = 0;
        Slice<Token> slice = default;
        Token nested = null;
        Token table = null;
        SqlName name = null;
        Token columnValue = null;
        OraSubstitutableColumnClause cv = null;
        Token localOrGlobal = null;
        Token STORE = null;
        Token AS = null;
        SqlName storageTable = null;
        OraNestedTableProperties nested_properties = null;
        OraReturnAs return_as = null;

        // NESTED and TABLE are mandatory and matched directly. Everything after TABLE is handled
        // by MatchColumnName and the continuations it calls.
        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            bool matched = MatchNextToken(ref c, AnsiSqlTokens._NESTED_);
            if (matched)
            {
                nested = c.c.Value;
                matched = MatchNextToken(ref c, AnsiSqlTokens._TABLE);
            }
            if (matched)
            {
                table = c.c.Value;
                matched = MatchColumnName();
            }
            // A false result means every combination of the optional elements failed. The chain's
            // own rollbacks have already run, so only the reset to the rule start remains.
            if (!matched)
            {
                c.c.Reset(index0);
                return null;
            }
        }
        else
        {
            c.c.Reset(index0);
            return null;
        }
        // Reached only when the whole chain returned true, so STORE AS and the storage name are
        // set.
        c.c.SyncParent();
        return CreateNestedTableColProperties(nested, table, name, columnValue, cv, localOrGlobal, STORE, AS, storageTable, nested_properties, return_as);

        // Tries an optional leading name, keeping it only if the rest of the clause also matches.
        // Two Saves are pushed. The inner one is consumed by Rollback or Commit around the Name
        // sub-parse. The outer one is the point Restore returns to before the retry without a
        // name, and the final Rollback drops it.
        bool MatchColumnName()
        {
            c.c.Save();
            SqlName saved = name;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlName parsed = Name(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                name = parsed;
                // The name is kept only if the rest of the chain succeeds. Otherwise control falls
                // through to retry the same position with no name.
                if (MatchColumnValue())
                {
                    return true;
                }
            }
            c.c.Restore();
            // Undo the name assignment so a failed branch leaves no node behind for the factory.
            name = saved;
            if (MatchColumnValue())
            {
                return true;
            }
            c.c.Rollback();
            return false;
        }

        // Optional COLUMN_VALUE keyword with the same try-with-then-try-without pattern.
        // sliceBegin records the index of the token after the current one, taken before any
        // movement.
        bool MatchColumnValue()
        {
            sliceBegin = c.c.RootIndex + 1;
            c.c.Save();
            if (c.c.MoveNext())
            {
                Token saved = columnValue;
                // If the advanced token is not COLUMN_VALUE, or the rest of the chain fails after
                // it, Restore moves the cursor back so the without-branch starts from the same
                // token.
                if (MatchCurrentToken(ref c, Tokens._COLUMN_VALUE))
                {
                    columnValue = c.c.Value;
                    if (MatchAfterColumnValue())
                    {
                        return true;
                    }
                }
                c.c.Restore();
                columnValue = saved;
            }
            if (MatchAfterColumnValue())
            {
                return true;
            }
            c.c.Rollback();
            return false;
        }

        // Only the guard on the next line decides success. The slice built from sliceBegin does
        // not affect the result.
        bool MatchAfterColumnValue()
        {
            c.c.CreateSlice(sliceBegin, ref slice);
            // Enforces that at least one of the column name or COLUMN_VALUE was captured. A clause
            // that goes straight from NESTED TABLE to the rest fails here on both retry branches
            // of MatchColumnValue.
            return (name is not null || columnValue is not null) && MatchSubstitutableClause();
        }

        // Optional substitutable_column_clause, using the same double-Save pattern as
        // MatchColumnName. cv is restored when the with-clause branch cannot complete the rule.
        bool MatchSubstitutableClause()
        {
            c.c.Save();
            OraSubstitutableColumnClause saved = cv;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraSubstitutableColumnClause parsed = SubstitutableColumnClause(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                cv = parsed;
                if (MatchLocalOrGlobal())
                {
                    return true;
                }
            }
            c.c.Restore();
            cv = saved;
            if (MatchLocalOrGlobal())
            {
                return true;
            }
            c.c.Rollback();
            return false;
        }

        // Optional LOCAL or GLOBAL before STORE. When LOCAL does not match, the same advanced
        // token is then tested against GLOBAL without another MoveNext. If neither keyword leads
        // to a full match, the cursor is restored and STORE is tried directly.
        bool MatchLocalOrGlobal()
        {
            c.c.Save();
            if (c.c.MoveNext())
            {
                Token saved = localOrGlobal;
                if (MatchCurrentToken(ref c, AnsiSqlTokens._LOCAL))
                {
                    localOrGlobal = c.c.Value;
                    if (MatchStorage())
                    {
                        return true;
                    }
                    c.c.Restore();
                }
                if (MatchCurrentToken(ref c, AnsiSqlTokens._GLOBAL))
                {
                    localOrGlobal = c.c.Value;
                    if (MatchStorage())
                    {
                        return true;
                    }
                    c.c.Restore();
                }
                // Neither keyword branch completed, so any captured LOCAL/GLOBAL token is
                // discarded.
                localOrGlobal = saved;
            }
            c.c.Restore();
            if (MatchStorage())
            {
                return true;
            }
            c.c.Rollback();
            return false;
        }

        // The mandatory tail: STORE, AS and a storage-table name. Early returns of false do no
        // rollback here; the calling continuation's Restore or Rollback undoes the consumed
        // tokens.
        bool MatchStorage()
        {
            if (!MatchNextToken(ref c, Tokens._STORE))
            {
                return false;
            }
            STORE = c.c.Value;
            if (!MatchNextToken(ref c, AnsiSqlTokens._AS))
            {
                return false;
            }
            AS = c.c.Value;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlName parsed = Name(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
            {
                c.c.Rollback();
                return false;
            }
            c.c.Sync();
            c.c.Commit();
            storageTable = parsed;
            // Once the storage name parses, the rule succeeds. nested_properties and return_as are
            // optional and their continuations return nothing, so they cannot make the match fail.
            MatchNestedProperties();
            return true;
        }

        // Optional nested_properties. On failure the inner save is rolled back and Restore returns
        // to the outer save, so no tokens are consumed before trying return_as.
        void MatchNestedProperties()
        {
            c.c.Save();
            OraNestedTableProperties saved = nested_properties;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraNestedTableProperties parsed = NestedProperties(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
            {
                c.c.Rollback();
                c.c.Restore();
                nested_properties = saved;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                nested_properties = parsed;
            }
            // return_as is attempted whether or not nested_properties matched.
            MatchReturnAs();
        }

        // Optional return_as, ending the chain. A failed attempt rolls back and restores so the
        // cursor stays after the last committed element.
        void MatchReturnAs()
        {
            c.c.Save();
            OraReturnAs saved = return_as;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            OraReturnAs parsed = ReturnAs(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
            {
                c.c.Rollback();
                c.c.Restore();
                return_as = saved;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                return_as = parsed;
            }
        }
    }

    /// <summary>
    /// Requires LPAR, one or more property clauses, then RPAR. With no clause between the
    /// parentheses the rule fails, so "()" yields null.
    /// </summary>
    protected virtual OraNestedTableProperties NestedProperties(in Fragment<Token> s)
    {
        // nested_properties : LPAR physical_or_column_or_object_properties+ RPAR
        CursorForFragment<Token> c = default;
        int index0 = 0;
        Token LPAR = null;
        SqlClause pops = null;
        IList<SqlClause> list_pops = null;
        Token RPAR = null;
        // Count of list entries up to the last successfully committed clause, used to trim the
        // list after the loop.
        int initIndex1 = 0;

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            if (MatchNextToken(ref c, AnsiSqlTokens._LPAR))
            {
                LPAR = c.c.Value;
                bool matchedAny = false;
                // list_pops starts null and is passed by reference to AddBinding, so the count is
                // taken as 0 until the first clause is added.
                initIndex1 = list_pops == null ? 0 : list_pops.Count;
                while (true)
                {
                    // Each iteration brackets one sub-parse with its own Save. A failed attempt is
                    // rolled back and ends the loop, leaving the cursor after the last good
                    // clause.
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    pops = PhysicalOrColumnOrObjectProperties(in fragment);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(pops))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    // After each commit, initIndex1 is advanced to the new count. Example: for "(
                    // A B )" two clauses commit, the third attempt fails on RPAR, and the count
                    // stays 2.
                    MatcherOps.AddBinding(ref list_pops, pops);
                    matchedAny = true;
                    initIndex1 = list_pops == null ? 0 : list_pops.Count;
                }
                if (matchedAny)
                {
                    // Trims the list to the count recorded after the last committed clause, then
                    // requires the closing parenthesis. A missing RPAR falls through to the reset
                    // and a null result.
                    MatcherOps.SetLength(list_pops, initIndex1);
                    if (MatchNextToken(ref c, AnsiSqlTokens._RPAR))
                    {
                        RPAR = c.c.Value;
                        c.c.SyncParent();
                        return CreateNestedTableProperties(LPAR, list_pops, RPAR);
                    }
                }
            }
        }
        c.c.Reset(index0);
        return null;
    }

    /// <summary>
    /// Ordered choice among four alternatives. Each is tried from a fresh cursor allocated from the
    /// same fragment after a Reset, and the first success is returned as is. Because the order
    /// decides the result, an earlier alternative that matches a prefix wins even if a later one
    /// could match more.
    /// </summary>
    protected virtual SqlClause PhysicalOrColumnOrObjectProperties(in Fragment<Token> s)
    {
        // physical_or_column_or_object_properties :
        //     physical_properties_starting_clause
        //   | physical_properties_additional_clauses
        //   | column_properties
        //   | row_movement_clause
        CursorForFragment<Token> c = default;
        int index0 = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraStartingPhysicalProperty physical_properties_starting_clause = StartingPhysicalProperty(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(physical_properties_starting_clause))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return physical_properties_starting_clause;
            }
        }
        // Resets to the rule start before the next alternative, so it starts from the same
        // position.
        c.c.Reset(index0);

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlClause physical_properties_additional_clauses = PhysicalPropertiesAdditionalClauses(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(physical_properties_additional_clauses))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return physical_properties_additional_clauses;
            }
        }
        c.c.Reset(index0);

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraColumnProperty column_properties = ColumnProperty(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(column_properties))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return column_properties;
            }
        }
        c.c.Reset(index0);

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraRowMovementClause row_movement_clause = RowMovementClause(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(row_movement_clause))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return row_movement_clause;
            }
        }
        c.c.Reset(index0);
        // All four alternatives failed.
        return null;
    }

    /// <summary>
    /// Ordered choice: IS OF type is tried before the substitutable-at-all-levels form. Either
    /// result is wrapped into the same two-way Choice before the factory call.
    /// </summary>
    protected virtual OraSubstitutableColumnClause SubstitutableColumnClause(in Fragment<Token> s)
    {
        // substitutable_column_clause : is_of_type | substitutable_at_all_levels
        CursorForFragment<Token> c = default;
        int index0 = 0;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraIsOfType is_of_type = IsOfType(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(is_of_type))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateSubstitutableColumnClause((Choice<OraIsOfType, OraSubstitutableAtAllLevels>)is_of_type);
            }
        }
        c.c.Reset(index0);

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraSubstitutableAtAllLevels substitutable_at_all_levels = SubstitutableAtAllLevels(in fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(substitutable_at_all_levels))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return CreateSubstitutableColumnClause((Choice<OraIsOfType, OraSubstitutableAtAllLevels>)substitutable_at_all_levels);
            }
        }
        c.c.Reset(index0);
        return null;
    }

    /// <summary>
    /// Matches ELEMENT? IS OF TYPE? "(" ONLY type ")" through chained local functions, where the
    /// optional ELEMENT and TYPE keywords are each tried with and then without. Example: "IS OF
    /// (ONLY t)" fails the ELEMENT test on IS and restores. It matches IS and OF, fails the TYPE
    /// test on "(" and restores, then matches the parenthesized type, leaving ELEMENT and TYPE
    /// null.
    /// </summary>
    protected virtual OraIsOfType IsOfType(in Fragment<Token> s)
    {
        // is_of_type : ELEMENT? IS OF TYPE? LPAR ONLY type RPAR
        CursorForFragment<Token> c = default;
        int index0 = 0;
        Token ELEMENT = null;
        Token IS = null;
        Token OF = null;
        Token TYPE = null;
        Token LPAR = null;
        Token ONLY = null;
        SqlDataType physical_type_decl = null;
        Token RPAR = null;
        bool matched;

        if (s.MλAlloc(ref c))
        {
            index0 = c.c.RootIndex;
            // The normal path starts the chain at the optional ELEMENT keyword.
            matched = MatchElement();
        }
        else
        {
            c.c.Restore();
            matched = MatchParenthesizedType();
            if (!matched)
            {
                c.c.Rollback();
                c.c.Restore();
                matched = MatchIsOf();
                if (!matched)
                {
                    c.c.Rollback();
                }
            }
        }
        if (!matched)
        {
            c.c.Reset(index0);
            return null;
        }
        c.c.SyncParent();
        return CreateIsOfType(ELEMENT, IS, OF, TYPE, LPAR, ONLY, physical_type_decl, RPAR);

        // Optional ELEMENT. If the next token is ELEMENT but the remainder fails, the cursor is
        // restored and ELEMENT is cleared before retrying from IS.
        bool MatchElement()
        {
            c.c.Save();
            if (c.c.MoveNext())
            {
                Token saved = ELEMENT;
                if (MatchCurrentToken(ref c, AnsiSqlTokens._ELEMENT))
                {
                    ELEMENT = c.c.Value;
                    if (MatchIsOf())
                    {
                        return true;
                    }
                }
                c.c.Restore();
                ELEMENT = saved;
            }
            if (MatchIsOf())
            {
                return true;
            }
            c.c.Rollback();
            return false;
        }

        // IS and OF are both mandatory. A false return leaves cleanup to the caller's Restore or
        // Rollback.
        bool MatchIsOf()
        {
            if (!MatchNextToken(ref c, AnsiSqlTokens._IS))
            {
                return false;
            }
            IS = c.c.Value;
            if (!MatchNextToken(ref c, AnsiSqlTokens._OF))
            {
                return false;
            }
            OF = c.c.Value;
            return MatchTypeKeyword();
        }

        // Optional TYPE keyword before the parenthesized type, retried without it when the
        // with-branch fails.
        bool MatchTypeKeyword()
        {
            c.c.Save();
            if (c.c.MoveNext())
            {
                Token saved = TYPE;
                if (MatchCurrentToken(ref c, AnsiSqlTokens._TYPE))
                {
                    TYPE = c.c.Value;
                    if (MatchParenthesizedType())
                    {
                        return true;
                    }
                }
                c.c.Restore();
                TYPE = saved;
            }
            if (MatchParenthesizedType())
            {
                return true;
            }
            c.c.Rollback();
            return false;
        }

        // Mandatory "(" ONLY type ")". The type is parsed as a sub-rule and committed before RPAR
        // is checked.
        bool MatchParenthesizedType()
        {
            if (!MatchNextToken(ref c, AnsiSqlTokens._LPAR))
            {
                return false;
            }
            LPAR = c.c.Value;
            if (!MatchNextToken(ref c, AnsiSqlTokens._ONLY))
            {
                return false;
            }
            ONLY = c.c.Value;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlDataType parsed = Type(ref fragment);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed))
            {
                c.c.Rollback();
                return false;
            }
            c.c.Sync();
            c.c.Commit();
            physical_type_decl = parsed;
            // A missing closing parenthesis fails the whole branch even though the type was
            // already committed. The callers' Restore then moves the cursor back.
            if (!MatchNextToken(ref c, AnsiSqlTokens._RPAR))
            {
                return false;
            }
            RPAR = c.c.Value;
            return true;
        }
    }
}
