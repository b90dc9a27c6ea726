/*
 * Parses Snowflake PIVOT and UNPIVOT clauses, plus constraint characteristics, into AST nodes from
 * a token fragment. A cursor steps through the fragment token by token and is checkpointed with
 * Save, Commit, Rollback and Restore. PivotUnpivotClause tries the PIVOT form first. If that
 * fails, it rewinds to the fragment's root index and tries UNPIVOT, and returns null when neither
 * matches. Optional parts inside the parentheses are parsed greedily, then dropped one at a time
 * whenever the closing ')' cannot be matched. SfDefaultOnNull supplies the DEFAULT ON NULL part of
 * PIVOT, and ConstraintCharacteristics tries an ENABLE or DISABLE keyword before falling back to
 * the base parser.
 */
using System;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using global::Zenletia.Common.AST;
using global::Miberia.AnsiSql.AST;
using global::Zenletia.Common.Tools;
using global::Zenletia.Common.Tools.Parser;
using global::Miberia.AnsiSql.Parser;
using global::Zenletia.Parsers.Coco;
using Miberia.SnowFlake.Sql.Ast;

using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Returns a PIVOT node, an UNPIVOT node, or null when neither form matches at the start of
        /// s. Before the final null return the cursor is reset to rootIndex, so the caller sees no
        /// tokens consumed.
        /// </summary>
        protected override SqlPivotUnpivotClause PivotUnpivotClause(SqlTableReference tableReference, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;

            int rootIndex = 0;

            // Parts of the PIVOT node. Each starts null and stays null when its optional part is
            // absent, and CreateSfPivotOperation receives them as they stand.
            Token pivotToken = null;
            Token pivotOpen = null;
            IList<SqlAggregateExpressionAs> aggregates = null;
            IList<Token> aggregateSeparators = null;
            SqlPivotForClause pivotFor = null;
            SqlWithAggregateFunctionList withList = null;
            SfPivotDefaultOnNull defaultOnNull = null;
            Token pivotClose = null;
            SqlAsClause pivotAs = null;
            SqlColumnNameList pivotColumns = null;

            if (!s.MλAlloc(out cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();

                return CreateSfPivotOperation(pivotToken, pivotOpen, aggregates, aggregateSeparators, pivotFor, withList, defaultOnNull, pivotClose, pivotAs, pivotColumns);
            }

            // rootIndex records the start so that the UNPIVOT attempt and the final failure can
            // both rewind to it with Reset.
            rootIndex = cursor.c.RootIndex;

            // Each required token uses the same steps: MoveNext, test the current token's kind,
            // report the outcome through MλMatched or MλFailed, then keep the token. Once matched
            // turns false, every later step is skipped.
            bool matched = cursor.c.MoveNext();

            if (matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PIVOT, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                    pivotToken = cursor.c.Value;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (matched) matched = cursor.c.MoveNext();

            if (matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                    pivotOpen = cursor.c.Value;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (matched)
            {
                // The aggregate list is required. On success, Sync and Commit keep the tokens the
                // sub-parser consumed; on failure, Rollback returns to this Save.
                cursor.c.Save();

                // Seq parses AggregateExpressionAs items separated by commas, between 1 and
                // int.MaxValue of them, and fills aggregates and aggregateSeparators. Success is
                // judged by the fail test on Seq's bool result, not by the lists.
                matched = !NullableFail.MλIsFail<bool>(Seq<SqlAggregateExpressionAs, SfParser>(
                    this,
                    cursor.c.CreateFragment(),
                    (p, fragment) => p.AggregateExpressionAs(fragment),
                    Tokens._COMMA,
                    ref aggregates,
                    ref aggregateSeparators,
                    false,
                    1,
                    int.MaxValue));

                if (matched)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
                else
                {
                    cursor.c.Rollback();
                }
            }

            if (matched)
            {
                cursor.c.Save();

                // The PIVOT FOR clause is parsed with false as the second argument, whereas the
                // UNPIVOT branch passes true.
                pivotFor = this.ForClause(cursor.c.CreateFragment(), false);

                matched = !ReferenceFail.MλIsFail(pivotFor);

                if (matched)
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                }
                else
                {
                    cursor.c.Rollback();
                }
            }

            if (matched)
            {
                // Optional parts take two Saves. A failed parse undoes both with Rollback and
                // Restore. A successful parse commits one and leaves a position that a later
                // Restore in the retry loop returns to, so the part can be dropped after the fact.
                cursor.c.Save();
                cursor.c.Save();

                SqlWithAggregateFunctionList parsedWith = this.WithAggregateFunctionList(cursor.c.CreateFragment());

                bool withDropped = ReferenceFail.MλIsFail(parsedWith);

                if (withDropped)
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    withList = parsedWith;
                }

                // Backtracking search for the closing ')'. Example: if both WITH and DEFAULT ON
                // NULL parsed but ')' does not follow, the attempts run in the order (WITH,
                // DEFAULT), (WITH), (DEFAULT), (), stopping at the first one that reaches ')'.
                // Combinations whose part failed to parse are never tried.
                while (true)
                {
                    cursor.c.Save();
                    cursor.c.Save();

                    // Re-run on every pass of the outer loop, so after the WITH list is dropped,
                    // DEFAULT ON NULL is parsed again from the earlier position.
                    SfPivotDefaultOnNull parsedDefault = SfDefaultOnNull(cursor.c.CreateFragment());

                    bool defaultDropped = ReferenceFail.MλIsFail(parsedDefault);

                    if (defaultDropped)
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();

                        defaultOnNull = parsedDefault;
                    }

                    // Tries ')' at most twice: once as parsed, and once more after an accepted
                    // DEFAULT ON NULL has been discarded.
                    while (true)
                    {
                        matched = cursor.c.MoveNext();

                        if (matched)
                        {
                            matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                            if (matched)
                            {
                                MλMatched(cursor.c.Value);
                                pivotClose = cursor.c.Value;
                            }
                            else
                            {
                                MλFailed(cursor.c.Value);
                            }
                        }

                        // Stop when ')' matched, or when there is no DEFAULT ON NULL left to drop.
                        if (matched || defaultDropped) break;

                        defaultDropped = true;
                        // Rewind to just before DEFAULT ON NULL and clear it, so ')' is tested at
                        // that earlier position.
                        cursor.c.Restore();
                        defaultOnNull = null;
                    }

                    if (matched) break;

                    // ')' was not found even without DEFAULT ON NULL. This Rollback discards the
                    // checkpoint left by the DEFAULT ON NULL step before the WITH list is
                    // considered.
                    cursor.c.Rollback();

                    // No WITH list is left to drop, so the PIVOT attempt ends with matched false
                    // after discarding its last checkpoint.
                    if (withDropped)
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    // Drop the WITH list, rewind to before it, and loop to retry DEFAULT ON NULL
                    // and ')' from there.
                    withDropped = true;
                    cursor.c.Restore();
                    withList = null;
                }
            }

            // After ')', the AS clause and the column name list are each optional and independent.
            // A failed parse rewinds and leaves the field null without failing the clause.
            if (matched)
            {
                cursor.c.Save();
                cursor.c.Save();

                SqlAsClause parsedAs = this.AsClause(cursor.c.CreateFragment());

                if (ReferenceFail.MλIsFail(parsedAs))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    pivotAs = parsedAs;
                }

                cursor.c.Save();
                cursor.c.Save();

                SqlColumnNameList parsedColumns = this.ColumnNameList(cursor.c.CreateFragment());

                if (ReferenceFail.MλIsFail(parsedColumns))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    pivotColumns = parsedColumns;
                }

                // Each return of a node built in this file calls SyncParent immediately before it.
                cursor.c.SyncParent();

                return CreateSfPivotOperation(pivotToken, pivotOpen, aggregates, aggregateSeparators, pivotFor, withList, defaultOnNull, pivotClose, pivotAs, pivotColumns);
            }

            // PIVOT did not match. Rewind to the start and allocate a fresh cursor for the UNPIVOT
            // form.
            cursor.c.Reset(rootIndex);

            // Parts of the UNPIVOT node. unpivotNames is a Choice between a single SqlName and a
            // SqlColumnNameList.
            Token unpivotToken = null;
            SqlIncludeExcludeNulls includeExcludeNulls = null;
            Token unpivotOpen = null;
            Choice<SqlName, SqlColumnNameList> unpivotNames = default;
            SqlPivotForClause unpivotFor = null;
            Token unpivotClose = null;
            SqlAsClause unpivotAs = null;
            SqlColumnNameList unpivotColumns = null;

            if (!s.MλAlloc(out cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();

                return CreateUnpivotOperation(unpivotToken, includeExcludeNulls, unpivotOpen, unpivotNames, unpivotFor, unpivotClose, unpivotAs, unpivotColumns);
            }

            rootIndex = cursor.c.RootIndex;

            matched = cursor.c.MoveNext();

            if (matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._UNPIVOT, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                    unpivotToken = cursor.c.Value;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            // INCLUDE or EXCLUDE NULLS is optional and uses the same two-Save checkpoint as the
            // PIVOT options, so it can be dropped later.
            if (matched)
            {
                cursor.c.Save();
                cursor.c.Save();

                SqlIncludeExcludeNulls parsedNulls = this.IncludeExcludeNulls(cursor.c.CreateFragment());

                bool nullsDropped = ReferenceFail.MλIsFail(parsedNulls);

                if (nullsDropped)
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    includeExcludeNulls = parsedNulls;
                }

                // Parses '(' names FOR ')' with the nulls clause if it was present. If that fails,
                // it restores to before the clause and parses once more without it. A failure with
                // no clause to drop ends the UNPIVOT attempt.
                while (true)
                {
                    matched = cursor.c.MoveNext();

                    if (matched)
                    {
                        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(cursor.c.Value);
                            unpivotOpen = cursor.c.Value;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }

                    if (matched)
                    {
                        cursor.c.Save();

                        unpivotNames = this.NameOrNameList(cursor.c.CreateFragment());

                        matched = !ReferenceFail.MλIsFail(unpivotNames);

                        if (matched)
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                        }
                        else
                        {
                            cursor.c.Rollback();
                        }
                    }

                    // A Choice that passes the fail test may still hold neither alternative, so
                    // one of the two must be present.
                    if (matched) matched = unpivotNames.HasValue1 || unpivotNames.HasValue2;

                    if (matched)
                    {
                        cursor.c.Save();

                        // The second argument here is true, unlike the PIVOT call, which passes
                        // false.
                        unpivotFor = this.ForClause(cursor.c.CreateFragment(), true);

                        matched = !ReferenceFail.MλIsFail(unpivotFor);

                        if (matched)
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                        }
                        else
                        {
                            cursor.c.Rollback();
                        }
                    }

                    if (matched) matched = cursor.c.MoveNext();

                    if (matched)
                    {
                        matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                        if (matched)
                        {
                            MλMatched(cursor.c.Value);
                            unpivotClose = cursor.c.Value;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }

                    // Any failure from '(' through ')' falls through to the drop logic below.
                    if (matched) break;

                    // There is no nulls clause left to drop, so discard the remaining checkpoint
                    // and leave with matched false.
                    if (nullsDropped)
                    {
                        cursor.c.Rollback();
                        break;
                    }

                    // Rewind to just after UNPIVOT, clear the nulls clause, and retry from '('.
                    nullsDropped = true;
                    cursor.c.Restore();
                    includeExcludeNulls = null;
                }
            }

            // As in PIVOT, AS and the column name list are optional after ')', and failures only
            // leave their fields null.
            if (matched)
            {
                cursor.c.Save();
                cursor.c.Save();

                SqlAsClause parsedAs = this.AsClause(cursor.c.CreateFragment());

                if (ReferenceFail.MλIsFail(parsedAs))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    unpivotAs = parsedAs;
                }

                cursor.c.Save();
                cursor.c.Save();

                SqlColumnNameList parsedColumns = this.ColumnNameList(cursor.c.CreateFragment());

                if (ReferenceFail.MλIsFail(parsedColumns))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    unpivotColumns = parsedColumns;
                }

                cursor.c.SyncParent();

                return CreateUnpivotOperation(unpivotToken, includeExcludeNulls, unpivotOpen, unpivotNames, unpivotFor, unpivotClose, unpivotAs, unpivotColumns);
            }

            // Neither form matched. Rewind so the caller sees no tokens consumed.
            cursor.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Matches exactly DEFAULT ON NULL ( expression ) and returns its node. On any token or
        /// expression failure it rewinds to rootIndex and returns null, which PivotUnpivotClause
        /// treats as an absent part.
        /// </summary>
        protected SfPivotDefaultOnNull SfDefaultOnNull(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;

            int rootIndex = 0;

            Token defaultToken = null;
            Token onToken = null;
            Token nullToken = null;
            Token openToken = null;

            SqlExpr expression = null;

            Token closeToken = null;

            if (s.MλAlloc(out cursor))
            {
                rootIndex = cursor.c.RootIndex;

                bool matched = cursor.c.MoveNext();

                if (matched)
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DEFAULT, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        defaultToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }

                // Every keyword must follow directly. A mismatch at any step leaves matched false
                // and skips the rest.
                if (matched) matched = cursor.c.MoveNext();

                if (matched)
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        onToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }

                if (matched) matched = cursor.c.MoveNext();

                if (matched)
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        nullToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }

                if (matched) matched = cursor.c.MoveNext();

                if (matched)
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        openToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }

                if (matched)
                {
                    cursor.c.Save();

                    // The expression is required and has a single Save, so a failure rolls back
                    // and the ')' test is skipped.
                    expression = this.Expression(cursor.c.CreateFragment());

                    matched = !ReferenceFail.MλIsFail(expression);

                    if (matched)
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    else
                    {
                        cursor.c.Rollback();
                    }
                }

                if (matched) matched = cursor.c.MoveNext();

                if (matched)
                {
                    matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(cursor.c.Value);
                        closeToken = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }

                // Only a complete sequence ending in ')' builds the node; every other path falls
                // through to the Reset below.
                if (matched)
                {
                    cursor.c.SyncParent();

                    return CreateSfPivotDefaultOnNull(defaultToken, onToken, nullToken, openToken, expression, closeToken);
                }
            }

            cursor.c.Reset(rootIndex);

            return null;
        }

        /// <summary>
        /// Tries the Snowflake ENABLE or DISABLE option first. If it fails, the cursor is rewound
        /// and the base parser parses constraint characteristics from the same fragment s.
        /// </summary>
        protected override ISqlConstraintCharacteristics ConstraintCharacteristics(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;

            int rootIndex = 0;

            if (s.MλAlloc(out cursor))
            {
                rootIndex = cursor.c.RootIndex;

                cursor.c.Save();

                SfEnableDisableConstraintOption option = this.EnableDisableConstraintOption(cursor.c.CreateFragment());

                // A failed option rolls back to the Save above; the Reset after this block then
                // clears any progress before the fallback.
                if (ReferenceFail.MλIsFail(option))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();

                    cursor.c.SyncParent();

                    // A matched option is returned directly and the base rule is never tried.
                    return option;
                }
            }

            cursor.c.Reset(rootIndex);

            // Fallback to the base rule; its result, including null, is returned unchanged.
            return base.ConstraintCharacteristics(s);
        }

        /// <summary>
        /// Consumes a single token and builds an option node from it when it is ENABLE or DISABLE.
        /// Otherwise returns null with the cursor reset to rootIndex.
        /// </summary>
        protected virtual SfEnableDisableConstraintOption EnableDisableConstraintOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;

            int rootIndex = 0;

            bool matched;

            if (s.MλAlloc(out cursor))
            {
                rootIndex = cursor.c.RootIndex;

                // An empty fragment has no token to test, so the rule fails before any Save.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                cursor.c.Save();

                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ENABLE, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
                matched = false;
            }

            // DISABLE is tested against the same current token with no MoveNext, so one token is
            // consumed whichever keyword matches.
            if (!matched)
            {
                matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._DISABLE, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);

                    // Neither keyword matched. Roll back the Save and rewind to the start before
                    // returning null.
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);

                    return null;
                }
            }

            // The matched keyword token, ENABLE or DISABLE, is the only input to the node.
            Token optionToken = cursor.c.Value;

            cursor.c.SyncParent();

            return CreateEnableDisableConstraintOption(optionToken);
        }
    }
}
