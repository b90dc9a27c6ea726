/*
 * Parses routine-characteristic clauses and the start of a function definition on top of the ANSI
 * SQL parser, one keyword token at a time through a cursor over a token fragment.
 * RoutineCharacteristics tries four clause rules in a fixed order through TryRule and falls back
 * to the base rule when none matches. Each clause rule matches keyword tokens in sequence and runs
 * nested rules (Name, VaryingClauseOption, ParenthesizedValueExpression, StartOption) in child
 * fragments, either rolling them back or syncing and committing them. On success a rule syncs its
 * parent and builds its node through a Create factory. On failure it resets the cursor to the
 * RootIndex noted at its start and returns null.
 */
namespace Miberia.T12Data.Sql.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Sql.Ast;
    using System.Collections.Generic;
    using static Zenletia.Matchine.Runtime.MatcherOps;

    public partial class TdParser : AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Rules take their fragment as an in parameter, which the generic Func types cannot
        /// express, so this delegate lets TryRule accept any such rule method as a method group.
        /// </summary>
        private delegate TResult FragmentRule<TResult>(in Fragment<Token> fragment);

        // Tries a single rule on a fresh fragment of the input; on failure the cursor is reset.
        private bool TryRule<TResult>(in Fragment<Token> s, ref CursorForFragment<Token> cursor, ref int note, FragmentRule<TResult> rule, out TResult result)
            where TResult : class
        {
            // result stays null whenever false is returned, so callers only read it after a true
            // result.
            result = null;
            // cursor and note come from the caller by ref, so a run of TryRule calls shares one
            // cursor. If allocation fails, note keeps whatever an earlier call stored, and the
            // reset below returns to that index.
            if (s.MλAlloc(ref cursor))
            {
                // RootIndex is recorded before anything moves, so the final Reset returns the
                // cursor to where this attempt began.
                note = cursor.c.RootIndex;
                // Save marks the point Rollback returns to, and the child fragment starts at the
                // current position, so the rule sees only the tokens from here on.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TResult matched = rule(in fragment);
                if (matched.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // The child's progress is synced into this cursor, the save point is
                    // committed, and then the parent is synced, the same order used by every
                    // nested-rule success path in this file.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    result = matched;
                    return true;
                }
            }

            // reset the cursor
            cursor.c.Reset(note);
            // Reached when allocation fails or the rule fails; in both cases the cursor has been
            // reset to note.
            return false;
        }

        /// <summary>
        /// Ordered choice: the first of the four dialect clauses that matches is returned, and the
        /// ANSI base rule is tried only after all four fail. Each of the four starts with its own
        /// keyword (NO, MODIFIES or READS; COLLATION; VARYING; REFERENCES), so at most one can
        /// match a given input.
        /// </summary>
        protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s)
        {
            // One cursor and one note serve all four attempts; a failed TryRule resets the cursor
            // before the next rule is tried.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;

            TdExternalDataAccess externalDataAccess;
            if (this.TryRule(s, ref cursor, ref note, this.ExternalDataAccess, out externalDataAccess))
            {
                return externalDataAccess;
            }

            TdCollationInvoker collationInvoker;
            if (this.TryRule(s, ref cursor, ref note, this.CollationInvoker, out collationInvoker))
            {
                return collationInvoker;
            }

            TdVaryingClause varyingClause;
            if (this.TryRule(s, ref cursor, ref note, this.VaryingClause, out varyingClause))
            {
                return varyingClause;
            }

            TdReferencesClause referencesClause;
            if (this.TryRule(s, ref cursor, ref note, this.ReferencesClause, out referencesClause))
            {
                return referencesClause;
            }

            // None of the four matched, so the base parser gets the same fragment s.
            return base.RoutineCharacteristics(in s);
        }

        /// <summary>
        /// Matches NO, MODIFIES or READS followed by EXTERNAL DATA, and passes those three tokens
        /// to the factory.
        /// </summary>
        protected virtual TdExternalDataAccess ExternalDataAccess(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Bit 1 records that MODIFIES has been tried as the lead and bit 2 that READS has.
            // Each lead is attempted at most once, which is what eventually ends the loop.
            uint cRuleUsageCond = 0u;
            int note = 0;
            Token value1 = null;
            Token value2 = null;
            Token value3 = null;
            // leadMatched means the current token satisfied a lead keyword, so the EXTERNAL DATA
            // tail should be tried next.
            bool leadMatched = false;
            // restore means the cursor may have moved past the lead and must return to the save
            // point before another lead is tested. It starts true, so a failed allocation still
            // reaches Restore.
            bool restore = true;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                // An empty fragment has no lead token, so the rule fails at once, before any save
                // point is made.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(note);
                    return null;
                }
                // The save point sits on the lead token, so Restore brings every alternative back
                // to that same token.
                cursor.c.Save();
                // Clears both lead bits; they are already zero here, so every lead starts out
                // untried.
                cRuleUsageCond &= ~3u;
                // Nothing has moved past the lead yet, so a failing NO needs no Restore before
                // MODIFIES is tested on the same token.
                restore = false;
                if (cursor.c.Value?.MλMatch(Tokens._NO, this, default(RObjectType)) != true)
                {
                    base.MλFailed(cursor.c.Value);
                }
                else
                {
                    base.MλMatched(cursor.c.Value);
                    leadMatched = true;
                }
            }

            // Each pass first tries the tail after a matched lead and then the next untried lead.
            // Example: for READS EXTERNAL DATA, NO fails, MODIFIES fails and sets bit 1, READS
            // matches and sets bit 2, continue runs the tail, and EXTERNAL and DATA both match.
            while (true)
            {
                if (leadMatched)
                {
                    // The lead token, whichever keyword it matched, becomes the first factory
                    // argument.
                    value1 = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch(Tokens._EXTERNAL, this, default(RObjectType)) != true)
                        {
                            base.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            base.MλMatched(cursor.c.Value);
                            value2 = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value?.MλMatch(Tokens._DATA, this, default(RObjectType)) != true)
                                {
                                    base.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    base.MλMatched(cursor.c.Value);
                                    value3 = cursor.c.Value;
                                    // All three tokens matched, and only the parent fragment is
                                    // synced before the node is built.
                                    cursor.c.SyncParent();
                                    return this.CreateExternalDataAccess(value1, value2, value3);
                                }
                            }
                        }
                    }
                    // Any break in the tail (end of input, or a token other than EXTERNAL or DATA)
                    // lands here and forces a Restore to the lead token.
                    restore = true;
                }

                if (restore)
                {
                    cursor.c.Restore();
                }
                leadMatched = false;

                // Example of failure: for MODIFIES EXTERNAL TABLE, MODIFIES matches and the tail
                // fails at TABLE. The cursor is restored to MODIFIES, READS is tried and fails,
                // and the rule falls through to the reset.
                if ((cRuleUsageCond & 1u) == 0u)
                {
                    cRuleUsageCond |= 1u;
                    if (cursor.c.Value?.MλMatch(Tokens._MODIFIES, this, default(RObjectType)) == true)
                    {
                        base.MλMatched(cursor.c.Value);
                        leadMatched = true;
                        continue;
                    }
                    else
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                }
                if ((cRuleUsageCond & 2u) == 0u)
                {
                    cRuleUsageCond |= 2u;
                    if (cursor.c.Value?.MλMatch(Tokens._READS, this, default(RObjectType)) == true)
                    {
                        base.MλMatched(cursor.c.Value);
                        leadMatched = true;
                        continue;
                    }
                    else
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                }
                // Both leads have been tried, so the save point is rolled back and the cursor
                // returns to where this rule began.
                cursor.c.Rollback();
                cursor.c.Reset(note);
                return null;
            }
        }

        /// <summary>
        /// Matches REFERENCES followed by a name. A missing or failed name rolls back the child
        /// fragment, and the whole rule fails.
        /// </summary>
        protected virtual TdReferencesClause ReferencesClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;
            Token value1 = null;
            SqlName value2 = null;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._REFERENCES, this, default(RObjectType)) != true)
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        base.MλMatched(cursor.c.Value);
                        value1 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // Name takes its fragment by ref, unlike the in-parameter rules here, so
                        // it is called directly rather than through TryRule.
                        value2 = this.Name(ref fragment);
                        if (value2.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return this.CreateReferencesClause(value1, value2);
                        }
                    }
                }
            }
            cursor.c.Reset(note);
            return null;
        }

        /// <summary>
        /// Matches the exact five-token sequence COLLATION INVOKER INLINE TYPE and then an INTCON
        /// token. Each step needs both a next token and a match, and any miss drops to the single
        /// reset at the end.
        /// </summary>
        protected virtual TdCollationInvoker CollationInvoker(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;
            Token value1 = null;
            Token value2 = null;
            Token value3 = null;
            Token value4 = null;
            Token value5 = null;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._COLLATION, this, default(RObjectType)) != true)
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        base.MλMatched(cursor.c.Value);
                        value1 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._INVOKER, this, default(RObjectType)) != true)
                            {
                                base.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                base.MλMatched(cursor.c.Value);
                                value2 = cursor.c.Value;
                                if (cursor.c.MoveNext())
                                {
                                    if (cursor.c.Value?.MλMatch(Tokens._INLINE, this, default(RObjectType)) != true)
                                    {
                                        base.MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        base.MλMatched(cursor.c.Value);
                                        value3 = cursor.c.Value;
                                        if (cursor.c.MoveNext())
                                        {
                                            if (cursor.c.Value?.MλMatch(Tokens._TYPE, this, default(RObjectType)) != true)
                                            {
                                                base.MλFailed(cursor.c.Value);
                                            }
                                            else
                                            {
                                                base.MλMatched(cursor.c.Value);
                                                value4 = cursor.c.Value;
                                                if (cursor.c.MoveNext())
                                                {
                                                    if (cursor.c.Value?.MλMatch(Tokens._INTCON, this, default(RObjectType)) != true)
                                                    {
                                                        base.MλFailed(cursor.c.Value);
                                                    }
                                                    else
                                                    {
                                                        base.MλMatched(cursor.c.Value);
                                                        value5 = cursor.c.Value;
                                                        // Only plain tokens were matched and no save point
                                                        // was made, so success just syncs the parent.
                                                        cursor.c.SyncParent();
                                                        return this.CreateCollationInvoker(value1, value2, value3, value4, value5);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Shared failure exit for every nesting level. For COLLATION INVOKER INLINE with
            // nothing after it, the fourth MoveNext fails and the cursor goes back to note.
            cursor.c.Reset(note);
            return null;
        }

        /// <summary>
        /// Matches VARYING followed by exactly one option from VaryingClauseOption; there is no
        /// form without an option.
        /// </summary>
        protected virtual TdVaryingClause VaryingClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;
            Token value1 = null;
            ITdVaryingClauseOption nested1 = null;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._VARYING, this, default(RObjectType)) != true)
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        base.MλMatched(cursor.c.Value);
                        value1 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // The option is parsed in a child fragment, so a failed option rolls back
                        // to the position just after VARYING before the rule itself resets and
                        // fails.
                        nested1 = this.VaryingClauseOption(in fragment);
                        if (nested1.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return this.CreateVaryingClause(value1, nested1);
                        }
                    }
                }
            }
            cursor.c.Reset(note);
            return null;
        }

        /// <summary>
        /// Tries the USING FUNCTION form before the COLUMNS form. They start with different
        /// keywords, so at most one can match; null is returned when neither does.
        /// </summary>
        protected virtual ITdVaryingClauseOption VaryingClauseOption(in Fragment<Token> s)
        {
            // This cursor and note are separate from the caller's and are shared only by the two
            // TryRule attempts below.
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;

            TdVaryingUsingFunctionOption usingFunctionOption;
            if (this.TryRule(s, ref cursor, ref note, this.VaryingUsingFunctionOption, out usingFunctionOption))
            {
                return usingFunctionOption;
            }

            TdVaryingColumnsOption columnsOption;
            if (this.TryRule(s, ref cursor, ref note, this.VaryingColumnsOption, out columnsOption))
            {
                return columnsOption;
            }

            return null;
        }

        /// <summary>
        /// Matches USING FUNCTION followed by a name parsed in a child fragment, and builds the
        /// option from all three parts.
        /// </summary>
        protected virtual TdVaryingUsingFunctionOption VaryingUsingFunctionOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;
            Token value1 = null;
            Token value2 = null;
            SqlName value3 = null;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._USING, this, default(RObjectType)) != true)
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        base.MλMatched(cursor.c.Value);
                        value1 = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._FUNCTION, this, default(RObjectType)) != true)
                            {
                                base.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                base.MλMatched(cursor.c.Value);
                                value2 = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Token> fragment = cursor.c.CreateFragment();
                                value3 = this.Name(ref fragment);
                                if (value3.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return this.CreateVaryingUsingFunctionOption(value1, value2, value3);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(note);
            return null;
        }

        /// <summary>
        /// Matches COLUMNS followed by a parenthesized value expression parsed by the base parser.
        /// </summary>
        protected virtual TdVaryingColumnsOption VaryingColumnsOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;
            Token value1 = null;
            SqlExpr nested1 = null;
            SqlParenthesizedExpr nested2 = null;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._COLUMNS, this, default(RObjectType)) != true)
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        base.MλMatched(cursor.c.Value);
                        value1 = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        // The base rule is typed as SqlExpr, so the concrete type is checked after
                        // the parse succeeds.
                        nested1 = base.ParenthesizedValueExpression(ref fragment);
                        if (nested1.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // A successful parse of another SqlExpr type is rejected: the
                            // sub-parse has already been committed, yet the method falls through
                            // to Reset(note) and returns null.
                            nested2 = nested1 as SqlParenthesizedExpr;
                            if (nested2 != null)
                            {
                                cursor.c.SyncParent();
                                return this.CreateVaryingColumnsOption(value1, nested2);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(note);
            return null;
        }

        /// <summary>
        /// Two alternatives: REPLACE, any number of start options, then FUNCTION; otherwise
        /// whatever the single-fragment overload of FunctionDefinitionStart accepts. startposition
        /// holds what POSITION wrote in the last attempt that reached it, and stays 0 if allocation
        /// fails both times.
        /// </summary>
        protected virtual SqlFunctionDefinitionStart FunctionDefinitionStart(in Fragment<Token> s, out int startposition)
        {
            startposition = default(int);
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int note = 0;
            Token value1 = null;
            SqlStartOption nested1 = null;
            IList<SqlStartOption> nested2 = null;
            Token value2 = null;
            int count = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                // POSITION is called before the first MoveNext, so it sees the cursor at the start
                // of this rule.
                if (!base.POSITION(ref cursor.c, ref startposition).MλIsFail() && cursor.c.MoveNext())
                {
                    if (cursor.c.Value?.MλMatch(Tokens._REPLACE, this, default(RObjectType)) != true)
                    {
                        base.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        base.MλMatched(cursor.c.Value);
                        value1 = cursor.c.Value;
                        // nested2 is still null here, so count starts at 0.
                        count = (nested2 == null) ? 0 : nested2.Count;
                        // Zero or more start options, each tried in its own child fragment. The
                        // first failure rolls that attempt back and ends the loop, leaving the
                        // cursor just after the last accepted option.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            nested1 = this.StartOption(ref fragment);
                            if (nested1.MλIsFail())
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // nested2 changes only through AddBinding, so with no accepted options
                            // it stays null, and CreateReplaceFunctionStart receives null.
                            AddBinding(ref nested2, nested1);
                            count = (nested2 == null) ? 0 : nested2.Count;
                        }
                        // count is the size measured after the last accepted option, so two
                        // accepted options give 2.
                        SetLength(nested2, count);
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._FUNCTION, this, default(RObjectType)) != true)
                            {
                                base.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                base.MλMatched(cursor.c.Value);
                                value2 = cursor.c.Value;
                                cursor.c.SyncParent();
                                // The factory gets the REPLACE token, the option list and the
                                // FUNCTION token; the option tokens lie between them.
                                return this.CreateReplaceFunctionStart(value1, nested2, value2);
                            }
                        }
                    }
                }
            }
            // When the REPLACE form fails, the cursor returns to note and the second alternative
            // starts over on s.
            cursor.c.Reset(note);

            SqlFunctionDefinitionStart definitionStart = null;
            if (s.MλAlloc(ref cursor))
            {
                note = cursor.c.RootIndex;
                // POSITION runs again, so startposition is overwritten for this attempt.
                if (!base.POSITION(ref cursor.c, ref startposition).MλIsFail())
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // This call passes a single ref fragment, so it binds to another overload
                    // rather than recursing into this two-parameter method.
                    definitionStart = this.FunctionDefinitionStart(ref fragment);
                    if (definitionStart.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return definitionStart;
                    }
                }
            }
            // Both forms failed, so the cursor is back at note and null is returned.
            cursor.c.Reset(note);
            return null;
        }
    }
}
