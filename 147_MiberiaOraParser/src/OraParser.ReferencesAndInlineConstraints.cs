/*
 * Parses Oracle-specific constraint syntax: REFERENCES clauses with an optional ON DELETE action,
 * out-of-line REF constraints, and inline column constraints with an optional constraint state.
 * Each rule allocates a cursor over its fragment, records the start index, matches tokens in
 * order, and runs sub-rules on child fragments between a Save and either a Rollback on failure or
 * a Sync and Commit on success. On success a rule calls SyncParent and builds its node through a
 * Create method. On failure it resets to the recorded index and returns null or default. Where
 * there are alternatives, they are tried in order, and the first that matches wins. Optional parts
 * push an extra Save, which Restore consumes when the part is absent.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using Token = Zenletia.Parsers.Coco.Token;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
public partial class OraParser : SqlParser
{
    /// <summary>
    /// Wraps one token test. It reports the current token to the parser as failed or matched, and
    /// returns the token through the out parameter only on a match. This lets it be chained with
    /// &amp;&amp; after MoveNext, so the chain stops at the first token that does not fit.
    /// </summary>
    private bool TryAcceptToken(Token current, bool matched, out Token token)
    {
        // On a miss the out token is set to null; callers also start their token locals at null,
        // so a partial match leaves nothing stale to build from.
        if (!matched)
        {
            MλFailed(current);
            token = null;
            return false;
        }
        MλMatched(current);
        token = current;
        return true;
    }

    /// <summary>
    /// Matches exactly SET then NULL: for "SET NULL" both tokens go to CreateSetNull, while "SET
    /// DEFAULT" fails at the second test.
    /// </summary>
    protected virtual OraSetNull SetNull(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Token @set = null;
        Token @null = null;
        if (s.MλAlloc(ref c))
        {
            // r keeps the start index so every failure path can rewind the cursor to where this
            // rule began.
            r = c.c.RootIndex;
            if (c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._SET, this, default), out @set)
                && c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._NULL, this, default), out @null))
            {
                // SyncParent is called only after the whole sequence matched, just before the node
                // is built.
                c.c.SyncParent();
                return CreateSetNull(@set, @null);
            }
        }
        // Reached on any mismatch; the default result is what callers detect with MλIsFail.
        c.c.Reset(r);
        return default;
    }

    /// <summary>
    /// Matches ON DELETE followed by the action from CascadeOrSetNull, as in "ON DELETE CASCADE" or
    /// "ON DELETE SET NULL".
    /// </summary>
    protected virtual OraOnDelete OnDelete(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Token @on = null;
        Token @delete = null;
        var @case = default(Choice<SqlKeyword, OraSetNull>);
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            if (c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._ON, this, default), out @on)
                && c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._DELETE, this, default), out @delete))
            {
                // The Save brackets the sub-rule: Rollback undoes its work if it failed, while
                // Sync and Commit keep the tokens it consumed.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                @case = CascadeOrSetNull(in fragment);
                if (MatcherOps.MλIsFail(@case))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A choice that is not a failure but holds neither value still falls through
                    // to the reset below, so ON DELETE is never returned without an action.
                    if (@case.Value1 is not null || @case.Value2 is not null)
                    {
                        c.c.SyncParent();
                        return CreateOnDelete(@on, @delete, @case);
                    }
                }
            }
        }
        c.c.Reset(r);
        return default;
    }

    /// <summary>
    /// Tries two alternatives in order, the single CASCADE keyword and then the SET NULL rule, and
    /// returns the first that matches in its slot of the choice.
    /// </summary>
    protected virtual Choice<SqlKeyword, OraSetNull> CascadeOrSetNull(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Token @text = null;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            if (c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._CASCADE, this, default), out @text))
            {
                c.c.SyncParent();
                return CreateCascadeKeyword(@text);
            }
        }
        // Rewinds to the start so the second alternative reads SET from the same token CASCADE was
        // tested against.
        c.c.Reset(r);

        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            // SetNull runs on its own child fragment, so a failure inside it is undone by the
            // Rollback here and cannot leave this cursor moved.
            OraSetNull @setNull = SetNull(in fragment);
            if (MatcherOps.MλIsFail(@setNull))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return @setNull;
            }
        }
        c.c.Reset(r);
        // Neither CASCADE nor SET NULL matched; OnDelete treats this default choice as a failure.
        return default;
    }

    /// <summary>
    /// Overrides the base rule to add ON DELETE. The order is REFERENCES, then the referenced table
    /// and columns, which are required, then an optional ON DELETE.
    /// </summary>
    protected override SqlReferencesSpecification ReferencesSpecification(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Token @references = null;
        SqlReferencedTableAndColumns @table = null;
        OraOnDelete @onDelete = null;
        var onDeleteMatched = false;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            // Without the leading REFERENCES token the rule fails at once and returns null rather
            // than a partial clause.
            if (!(c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._REFERENCES, this, default), out @references)))
            {
                c.c.Reset(r);
                return null;
            }

            c.c.Save();
            var fragment = c.c.CreateFragment();
            var tableResult = ReferencedTableAndColumns(ref fragment);
            // REFERENCES with no valid table reference after it counts as no match: the sub-rule
            // is rolled back and the cursor rewound to r.
            if (MatcherOps.MλIsFail(tableResult))
            {
                c.c.Rollback();
                c.c.Reset(r);
                return null;
            }
            c.c.Sync();
            c.c.Commit();
            @table = tableResult;

            // Optional ON DELETE clause
            c.c.Save();
            // Two saves are pushed. Rollback or Commit consumes one, and Restore consumes the
            // other when ON DELETE is absent, returning the cursor to just after the table
            // reference.
            c.c.Save();
            fragment = c.c.CreateFragment();
            var onDeleteResult = OnDelete(in fragment);
            if (MatcherOps.MλIsFail(onDeleteResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                @onDelete = onDeleteResult;
                onDeleteMatched = true;
            }
        }
        // When ON DELETE matched, the spare save is left in place. Otherwise @onDelete stays null
        // and the clause is built without an action.
        if (!onDeleteMatched)
        {
            c.c.Restore();
        }
        c.c.SyncParent();
        return CreateReferencesClause(@references, @table, @onDelete);
    }

    /// <summary>
    /// Tries three forms in order: SCOPE FOR (...) IS ..., then REF (...) WITH ROWID, then an
    /// optional name, a referential definition and an optional state. The first two are returned as
    /// they are, and the third is wrapped by CreateForeignKeyConstraint.
    /// </summary>
    protected virtual OraOutOfLineRefConstraint OutOfLineRefConstraint(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraScopeForConstraint @scopeFor = ScopeForConstraint(in fragment);
            if (MatcherOps.MλIsFail(@scopeFor))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return @scopeFor;
            }
        }
        // Each alternative begins after a reset to r, so every one of them starts reading at the
        // same token.
        c.c.Reset(r);

        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            OraRefConstraint @reference = RefConstraint(in fragment);
            if (MatcherOps.MλIsFail(@reference))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                c.c.SyncParent();
                return @reference;
            }
        }
        c.c.Reset(r);

        // Locals for the third form; name and constraintState stay null when those optional parts
        // are absent.
        SqlConstraintNameDefinition name = null;
        SqlReferentialConstraintDefinition @definition = null;
        OraConstraintState constraintState = null;
        var stateMatched = false;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;

            // Optional constraint name
            c.c.Save();
            // Double save as for ON DELETE. If no name matches, Rollback and Restore are both
            // applied at once and parsing continues at the same token.
            c.c.Save();
            fragment = c.c.CreateFragment();
            var nameResult = ConstraintNameDefinition(ref fragment);
            // nameSkipped records whether the definition is now being read without a name; the
            // loop below depends on it.
            var nameSkipped = MatcherOps.MλIsFail(nameResult);
            if (nameSkipped)
            {
                c.c.Rollback();
                c.c.Restore();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                name = nameResult;
            }

            // Runs at most twice: once after an accepted name, and, if the definition then fails,
            // once more from before the name with the name dropped. If the name rule consumed
            // tokens the definition needs, the second pass lets the definition read them itself.
            while (true)
            {
                c.c.Save();
                fragment = c.c.CreateFragment();
                var definitionResult = ReferentialConstraintDefinition(ref fragment);
                if (!MatcherOps.MλIsFail(definitionResult))
                {
                    c.c.Sync();
                    c.c.Commit();
                    @definition = definitionResult;
                    break;
                }
                c.c.Rollback();
                // With no name left to drop, the whole third form fails and the method returns
                // null.
                if (nameSkipped)
                {
                    c.c.Rollback();
                    c.c.Reset(r);
                    return null;
                }
                // Retry the definition without the constraint name
                nameSkipped = true;
                // Restore consumes the save taken before the name, moving the cursor back to where
                // the name began.
                c.c.Restore();
                name = null;
            }

            // Optional constraint state
            c.c.Save();
            // Same double save for the optional state; when no state follows, the Restore after
            // the block returns to the end of the definition.
            c.c.Save();
            fragment = c.c.CreateFragment();
            var stateResult = ConstraintState(in fragment);
            if (MatcherOps.MλIsFail(stateResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                constraintState = stateResult;
                stateMatched = true;
            }
        }
        if (!stateMatched)
        {
            c.c.Restore();
        }
        c.c.SyncParent();
        return CreateForeignKeyConstraint(name, @definition, constraintState);
    }

    /// <summary>
    /// Matches SCOPE FOR ( column ) IS table, with both column and table read by the Name rule;
    /// "SCOPE FOR (dept_ref) IS dept" yields all seven parts.
    /// </summary>
    protected virtual OraScopeForConstraint ScopeForConstraint(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Token @scope = null;
        Token @for = null;
        Token @lpar = null;
        SqlName @column = null;
        Token @rpar = null;
        Token @is = null;
        SqlName @tableForScope = null;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            if (c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._SCOPE, this, default), out @scope)
                && c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._FOR, this, default), out @for)
                && c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default), out @lpar))
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var columnResult = Name(ref fragment);
                // A failed column name is rolled back and falls through to the reset, so the
                // closing parenthesis is never tried.
                if (MatcherOps.MλIsFail(columnResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    @column = columnResult;
                    // The closing parenthesis and IS are read only after the column name was
                    // committed; on a mismatch here, the reset at the end is what discards that
                    // name.
                    if (c.c.MoveNext()
                        && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default), out @rpar)
                        && c.c.MoveNext()
                        && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default), out @is))
                    {
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        var tableResult = Name(ref fragment);
                        if (MatcherOps.MλIsFail(tableResult))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            @tableForScope = tableResult;
                            c.c.SyncParent();
                            return CreateScopeForConstraint(@scope, @for, @lpar, @column, @rpar, @is, @tableForScope);
                        }
                    }
                }
            }
        }
        c.c.Reset(r);
        return default;
    }

    /// <summary>
    /// Matches REF ( name ) WITH ROWID; every token and the name are required, so "REF (c)" alone
    /// fails.
    /// </summary>
    protected virtual OraRefConstraint RefConstraint(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        Token @ref = null;
        Token @lpar = null;
        SqlName @name = null;
        Token @rpar = null;
        Token @with = null;
        Token @withRowId = null;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            if (c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._REF, this, default), out @ref)
                && c.c.MoveNext()
                && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default), out @lpar))
            {
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var nameResult = Name(ref fragment);
                if (MatcherOps.MλIsFail(nameResult))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    @name = nameResult;
                    // The last test uses Tokens._ROWID rather than the SqlTokens alias used for
                    // the other keywords, and @withRowId holds that ROWID token.
                    if (c.c.MoveNext()
                        && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default), out @rpar)
                        && c.c.MoveNext()
                        && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default), out @with)
                        && c.c.MoveNext()
                        && TryAcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ROWID, this, default), out @withRowId))
                    {
                        c.c.SyncParent();
                        return CreateRefConstraint(@ref, @lpar, @name, @rpar, @with, @withRowId);
                    }
                }
            }
        }
        // Any miss, including one in the trailing WITH ROWID, rewinds to r and returns default.
        c.c.Reset(r);
        return default;
    }

    /// <summary>
    /// Parses one column constraint through ColumnConstraint, then an optional constraint state,
    /// and builds the inline constraint from both.
    /// </summary>
    protected virtual OraColumnInlineConstraint InLineConstraint(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var r = 0;
        SqlColumnConstraint @constraint = null;
        OraConstraintState @state = null;
        var stateMatched = false;
        if (s.MλAlloc(ref c))
        {
            r = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            var constraintResult = ColumnConstraint(ref fragment);
            // Without a column constraint there is nothing to attach a state to, so the rule fails
            // and returns default.
            if (MatcherOps.MλIsFail(constraintResult))
            {
                c.c.Rollback();
                c.c.Reset(r);
                return default;
            }
            c.c.Sync();
            c.c.Commit();
            @constraint = constraintResult;

            // Optional constraint state
            c.c.Save();
            // Same double save as for ON DELETE: the spare save is restored when no state follows,
            // leaving the cursor just after the constraint.
            c.c.Save();
            fragment = c.c.CreateFragment();
            var stateResult = ConstraintState(in fragment);
            if (MatcherOps.MλIsFail(stateResult))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                @state = stateResult;
                stateMatched = true;
            }
        }
        // When no state matched, @state stays null and CreateInlineConstraint receives null for
        // it.
        if (!stateMatched)
        {
            c.c.Restore();
        }
        c.c.SyncParent();
        return CreateInlineConstraint(@constraint, @state);
    }
}
}
