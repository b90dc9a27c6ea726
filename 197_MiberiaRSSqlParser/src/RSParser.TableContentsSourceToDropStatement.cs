/*
 * Overrides six grammar rules of the inherited PgParser so that the RS dialect accepts its own
 * forms: a table body with comma-separated constraints after the element list, a CREATE TABLE AS
 * subquery clause, MERGE, CREATE PROCEDURE, a procedure call, and DROP SCHEMA. Each rule allocates
 * a cursor over its token fragment, records the root index, and runs its sub-rules in order.
 * Before each sub-rule it calls Save; on failure it calls Rollback, and on success it calls Sync
 * and Commit. A completed rule calls SyncParent and builds its node through a Create factory. A
 * failed rule resets the cursor to the root index and then either defers to the base rule or
 * returns null. Optional parts use a retry loop that runs the rest of the sequence once with the
 * part and once from the position before it.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : PgParser
    {
        /// <summary>
        /// Parses an element list followed by any number of comma plus table-constraint pairs. The
        /// RS-specific node is returned only when at least one such pair was found. Otherwise the
        /// cursor is reset and the base rule parses the whole fragment again.
        /// </summary>
        protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // rootIndex stays 0 unless allocation succeeds, and the final Reset uses whatever
            // value it holds.
            var rootIndex = 0;
            SqlTableElementList tableElementList = null;

            IList<Token> parsedCommas = null;
            IList<SqlTableConstraintDefinition> parsedConstraints = null;

            // When MλAlloc returns false nothing is parsed here, and control drops straight to the
            // reset and the base rule.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();
                var _tableElementList = TableElementList(c.c.CreateFragment());
                if (FailOps.MλIsFail(_tableElementList))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    // A non-failing but null element list also skips the trailing-constraint loop
                    // and leads to the base rule.
                    if (_tableElementList != null)
                    {
                        tableElementList = _tableElementList;
                        var hasTrailingConstraints = false;
                        var reachedEnd = false;
                        // These hold the list sizes as they were when the current iteration began.
                        // That lets an iteration that took a comma but no constraint be cut back
                        // afterwards.
                        var trailingConstraints = 0;
                        var trailingCommas = 0;
                        while (true)
                        {
                            // In an iteration that stops early, this Save is left open. The
                            // Rollback after the loop consumes it, returning the cursor to just
                            // before the last token this loop examined.
                            c.c.Save();
                            if (!c.c.MoveNext())
                            {
                                // Running out of tokens ends the loop when every comma already had
                                // a constraint, so no trimming is needed on this path.
                                reachedEnd = true;
                                break;
                            }

                            // Sizes are recorded before this iteration's comma is added. Example:
                            // after one full pair the lists hold 1 comma and 1 constraint. If the
                            // next iteration reads a comma and then fails on the constraint, the
                            // comma list grows to 2, and SetLength below cuts it back to 1, so
                            // commas and constraints stay paired.
                            trailingConstraints = parsedConstraints?.Count ?? 0;
                            trailingCommas = parsedCommas?.Count ?? 0;
                            if (!(c.c.Value?.MλMatch(Tokens._COMMA, this, default(RObjectType)) ?? false))
                            {
                                // A token other than a comma ends the list. It is reported through
                                // MλFailed, and the cursor is moved back by the Rollback after the
                                // loop.
                                MλFailed(c.c.Value);
                                break;
                            }

                            MλMatched(c.c.Value);
                            MatcherOps.AddBinding(ref parsedCommas, c.c.Value);

                            c.c.Save();
                            // The constraint has its own Save, separate from the loop-head Save.
                            // On failure this Rollback undoes only the constraint attempt, and the
                            // Rollback after the loop then undoes the comma.
                            var _tableConstraintDefinition = TableConstraintDefinition(c.c.CreateFragment());
                            if (FailOps.MλIsFail(_tableConstraintDefinition))
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref parsedConstraints, _tableConstraintDefinition);
                            hasTrailingConstraints = true;
                            // Two Commits follow one accepted pair. The first closes the Save
                            // taken before the constraint, and this one closes the loop-head Save,
                            // so the comma and the constraint both stay consumed.
                            c.c.Commit();
                        }
                        c.c.Rollback();
                        // Trimming happens only when the loop stopped on a mismatch. If input ran
                        // out instead, every recorded comma already has its constraint.
                        if (!reachedEnd)
                        {
                            MatcherOps.SetLength(parsedConstraints, trailingConstraints);
                            MatcherOps.SetLength(parsedCommas, trailingCommas);
                        }

                        // When no trailing constraint was found, the element list alone is not
                        // returned here. The base rule re-parses from the reset position and
                        // covers that plain case.
                        if (hasTrailingConstraints)
                        {
                            c.c.SyncParent();
                            return CreateTableElementListWithTrailingConstraints(tableElementList, parsedCommas,
                                parsedConstraints);
                        }
                    }
                }
            }

            // Reached on every failure path and on the no-constraint path. The cursor goes back to
            // the root index before the fragment is handed to the base implementation.
            c.c.Reset(rootIndex);
            return base.TableContentsSource(s);
        }

        /// <summary>
        /// Parses an optional column-name list, zero or more create-table options, a required AS
        /// token, a subquery and an optional data-filling option. The part after the column list is
        /// attempted up to twice: first with the column list if it matched, then again from the
        /// saved position without it. If neither pass completes, a recovery rule is tried, but only
        /// when parsing got far enough.
        /// </summary>
        protected override SqlAsSubqueryClause AsSubqueryClause(in Fragment<Token> s)
        {
            // Set once the column list or the AS token has matched. Only then does a failed parse
            // try recovery; otherwise the method returns null.
            var raiseFailureOnMemoizableFragment = false;
            var c = default(CursorForFragment<Token>);
            SqlColumnNameList columnNames = null;
            // Holds columnNames as it was before the optional attempt, so the second pass can put
            // it back. On entry that value is null.
            SqlColumnNameList __l1__alternative__columnNames = null;
            IList<ISqlCreateTableOption> tableOptions = null;
            Token asToken = null;
            SqlSubQuery subQuery = null;
            SqlDataFillingOption dataFillingOption = null;
            SqlDataFillingOption __l4__alternative__dataFillingOption = null;

            // Without a cursor, Restore and SyncParent are called and a clause is built from the
            // still-null fields, rather than a failure being returned.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateAsSubqueryClause(columnNames, tableOptions, asToken, subQuery,
                    dataFillingOption);
            }

            var rootIndex = c.c.RootIndex;
            // While false, the pass using the column list (if it matched) is running. Once true,
            // the pass without it has started, and any further failure ends the rule.
            var columnNamesAlternativeTried = false;

            // The outer Save marks the position before the optional column list, and Restore on
            // the retry path returns to it. The inner Save belongs only to the column-list
            // attempt.
            c.c.Save();
            __l1__alternative__columnNames = columnNames;
            c.c.Save();
            var _columnNames = ColumnNameList(c.c.CreateFragment());
            // When the column list fails, matched is false, so the first pass skips every step and
            // goes straight to the retry without the list.
            var matched = !FailOps.MλIsFail(_columnNames);
            if (!matched)
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                columnNames = _columnNames;
                raiseFailureOnMemoizableFragment = true;
            }

            while (true)
            {
                if (matched)
                {
                    // Zero or more options are accepted. The loop stops at the first failing
                    // attempt, whose Rollback leaves the cursor after the last accepted option,
                    // and SetLength then holds the list at the counted size.
                    var tableOptionsCount = tableOptions?.Count ?? 0;
                    while (true)
                    {
                        c.c.Save();
                        var _tableOptions = CreateTableOptions(c.c.CreateFragment(), false);
                        if (FailOps.MλIsFail(_tableOptions))
                        {
                            c.c.Rollback();
                            break;
                        }

                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref tableOptions, _tableOptions);
                        tableOptionsCount = tableOptions?.Count ?? 0;
                    }
                    MatcherOps.SetLength(tableOptions, tableOptionsCount);

                    // Advances to the token that must be AS. End of input here fails the pass.
                    matched = c.c.MoveNext();
                }

                if (matched)
                {
                    if (!(c.c.Value?.MλMatch(Tokens._AS, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(c.c.Value);
                        matched = false;
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        asToken = c.c.Value;
                        raiseFailureOnMemoizableFragment = true;
                    }
                }

                if (matched)
                {
                    c.c.Save();
                    // A subquery that fails after AS fails the whole pass, leading to the retry or
                    // to the failure path.
                    var _subQuery = SubQuery(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_subQuery))
                    {
                        c.c.Rollback();
                        matched = false;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        subQuery = _subQuery;
                    }
                }

                if (matched)
                {
                    // The optional tail uses two Saves and keeps the prior value. On failure,
                    // Rollback undoes the attempt, Restore returns to the outer mark, and
                    // dataFillingOption goes back to its earlier value, so the clause is still
                    // built without it.
                    c.c.Save();
                    __l4__alternative__dataFillingOption = dataFillingOption;
                    c.c.Save();
                    var _dataFillingOption = DataFillingOption(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_dataFillingOption))
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        dataFillingOption = __l4__alternative__dataFillingOption;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        dataFillingOption = _dataFillingOption;
                    }

                    // Reaching this point means the pass succeeded, whether or not a data-filling
                    // option matched.
                    c.c.SyncParent();
                    return CreateAsSubqueryClause(columnNames, tableOptions, asToken, subQuery,
                        dataFillingOption);
                }

                // On the second failure, Rollback releases the outer Save taken before the column
                // list and the loop exits.
                if (columnNamesAlternativeTried)
                {
                    c.c.Rollback();
                    break;
                }

                // Restore returns the cursor to before the column list, and columnNames is put
                // back. Setting matched to true makes the next pass start with the table options
                // from that position.
                columnNamesAlternativeTried = true;
                c.c.Restore();
                columnNames = __l1__alternative__columnNames;
                matched = true;
            }

            c.c.Reset(rootIndex);

            // Example: input whose column list matches but whose subquery is malformed leaves this
            // flag set. TryRecover is then called with RsCreateAsSubQueryRecovery and the clause
            // factory, and its result is returned unless it is a failure, in which case null is
            // returned.
            if (raiseFailureOnMemoizableFragment)
            {
                var r = base.TryRecover<SqlAsSubqueryClause>(s, RsCreateAsSubQueryRecovery, SqlAsSubqueryClause.Factory);
                if (!FailOps.MλIsFail(r))
                {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Parses MERGE, an optional INTO, a target, an optional alias, USING with its source, ON
        /// with a condition, one or more MergeWhenMatchedClause results and an optional OUTPUT
        /// clause. INTO and the alias each drive a two-pass retry loop. The inner loop retries the
        /// rest without the alias, and the outer loop retries the target without INTO. On failure
        /// it returns null and never falls back to the base rule.
        /// </summary>
        protected override SqlMergeStatement MergeStatement(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            Token startToken = null;
            Token intoToken = null;
            // Holds intoToken as it was before the INTO attempt, so the retry without INTO can put
            // it back.
            Token __l0__alternative_1__intoToken = null;

            SqlMergeTarget target = null;
            SqlAsCorrelationName alias = null;
            SqlAsCorrelationName __l2__alternative_1__alias = null;
            Token usingToken = null;
            SqlMergeUsing usingClause = null;
            Token onToken = null;
            SqlExpr onExpr = null;

            IList<ISqlMergeMatchOperation> matchOperations = null;

            SqlOutputClause outputClause = null;
            SqlOutputClause __l4__alternative_1__outputClause = null;

            // Without a cursor, a statement is built from the still-null fields, as in
            // AsSubqueryClause.
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.SyncParent();
                return CreateMergeStatement(startToken, intoToken, target, alias, usingToken, usingClause, onToken,
                    onExpr, matchOperations, outputClause);
            }

            var rootIndex = c.c.RootIndex;

            // MERGE must be the first token. Empty input or any other token resets the cursor to
            // the root index and returns null.
            if (!c.c.MoveNext())
            {
                c.c.Reset(rootIndex);
                return null;
            }

            if (!(c.c.Value?.MλMatch(Tokens._MERGE, this, default(RObjectType)) ?? false))
            {
                MλFailed(c.c.Value);
                c.c.Reset(rootIndex);
                return null;
            }

            MλMatched(c.c.Value);
            startToken = c.c.Value;

            // INTO is optional: when the rest fails, the target is parsed again without it
            var intoAlternativeTried = false;
            var intoMatched = true;
            c.c.Save();
            // When no token follows MERGE, the retry is marked as already used. Only one pass then
            // runs, and MergeTarget is tried with no token left.
            if (!c.c.MoveNext())
            {
                intoAlternativeTried = true;
            }
            else
            {
                __l0__alternative_1__intoToken = intoToken;
                // A non-INTO token sets intoMatched to false, so the first pass is skipped. On the
                // retry, the target is parsed starting at that token.
                if (!(c.c.Value?.MλMatch(Tokens._INTO, this, default(RObjectType)) ?? false))
                {
                    MλFailed(c.c.Value);
                    intoMatched = false;
                }
                else
                {
                    MλMatched(c.c.Value);
                    intoToken = c.c.Value;
                }
            }

            while (true)
            {
                if (intoMatched)
                {
                    c.c.Save();
                    var _target = MergeTarget(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_target))
                    {
                        // A failing target skips the rest of this pass and falls through to the
                        // INTO retry check.
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        target = _target;

                        // The alias uses the same two-pass pattern, nested inside the target pass.
                        // For example, if AsCorrelationName matches but the following token is not
                        // USING, the second pass reads the position before the alias again,
                        // expecting USING there.
                        var aliasAlternativeTried = false;
                        c.c.Save();
                        __l2__alternative_1__alias = alias;
                        c.c.Save();
                        var _alias = AsCorrelationName(c.c.CreateFragment());
                        var matched = !FailOps.MλIsFail(_alias);
                        if (!matched)
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            alias = _alias;
                        }

                        while (true)
                        {
                            if (matched)
                            {
                                // Advances to the token that must be USING.
                                matched = c.c.MoveNext();
                            }

                            if (matched)
                            {
                                if (!(c.c.Value?.MλMatch(Tokens._USING, this, default(RObjectType)) ?? false))
                                {
                                    MλFailed(c.c.Value);
                                    matched = false;
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    usingToken = c.c.Value;
                                }
                            }

                            if (matched)
                            {
                                c.c.Save();
                                var _usingClause = MergeUsing(c.c.CreateFragment());
                                if (FailOps.MλIsFail(_usingClause))
                                {
                                    c.c.Rollback();
                                    matched = false;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    usingClause = _usingClause;
                                }
                            }

                            if (matched)
                            {
                                // Advances to the token that must be ON.
                                matched = c.c.MoveNext();
                            }

                            if (matched)
                            {
                                if (!(c.c.Value?.MλMatch(Tokens._ON, this, default(RObjectType)) ?? false))
                                {
                                    MλFailed(c.c.Value);
                                    matched = false;
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    onToken = c.c.Value;
                                }
                            }

                            if (matched)
                            {
                                c.c.Save();
                                var _onExpr = Expression(c.c.CreateFragment());
                                if (FailOps.MλIsFail(_onExpr))
                                {
                                    c.c.Rollback();
                                    matched = false;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    onExpr = _onExpr;
                                }
                            }

                            if (matched)
                            {
                                // At least one match operation is required. If the first attempt
                                // fails, hasMatchOperations stays false and the pass fails.
                                // Otherwise SetLength holds the list at the counted size.
                                var hasMatchOperations = false;
                                var matchCount = matchOperations?.Count ?? 0;
                                while (true)
                                {
                                    c.c.Save();
                                    var _matchOperation = MergeWhenMatchedClause(c.c.CreateFragment());
                                    if (FailOps.MλIsFail(_matchOperation))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }

                                    c.c.Sync();
                                    c.c.Commit();
                                    MatcherOps.AddBinding(ref matchOperations, _matchOperation);
                                    hasMatchOperations = true;
                                    matchCount = matchOperations?.Count ?? 0;
                                }

                                matched = hasMatchOperations;
                                if (matched)
                                {
                                    MatcherOps.SetLength(matchOperations, matchCount);
                                }
                            }

                            if (matched)
                            {
                                // The optional OUTPUT clause follows the same save, restore and
                                // prior-value pattern as the data-filling option in
                                // AsSubqueryClause.
                                c.c.Save();
                                __l4__alternative_1__outputClause = outputClause;
                                c.c.Save();
                                var _outputClause = OutputClause(c.c.CreateFragment());
                                if (FailOps.MλIsFail(_outputClause))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                    outputClause = __l4__alternative_1__outputClause;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    outputClause = _outputClause;
                                }

                                c.c.SyncParent();
                                return CreateMergeStatement(startToken, intoToken, target, alias, usingToken, usingClause,
                                    onToken, onExpr, matchOperations, outputClause);
                            }

                            // With the alias retry used up, Rollback releases the Save taken
                            // before the alias, and control breaks out to the INTO level.
                            if (aliasAlternativeTried)
                            {
                                c.c.Rollback();
                                break;
                            }

                            aliasAlternativeTried = true;
                            c.c.Restore();
                            alias = __l2__alternative_1__alias;
                            matched = true;
                        }
                    }
                }

                // With the INTO retry used up, Rollback releases the Save taken before INTO, and
                // the method resets and returns null.
                if (intoAlternativeTried)
                {
                    c.c.Rollback();
                    break;
                }

                // Restore returns the cursor to just after MERGE, and intoToken goes back to its
                // prior value. The next pass then parses the target from that point.
                c.c.Restore();
                intoAlternativeTried = true;
                intoToken = __l0__alternative_1__intoToken;
                intoMatched = true;
            }

            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a procedure start, a name, a parameter list, zero or more characteristics, a
        /// routine body and zero or more further characteristics, all in that order. Any required
        /// part that fails resets the cursor and defers to the base rule with the same isNested
        /// value. The node is built through CreatePgCreateProcedure.
        /// </summary>
        protected override SqlCreateProcedure CreateProcedure(in Fragment<Token> s, bool isNested)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            SqlProcedureStart start = null;
            SqlName name = null;
            SqlParameterList parameters = null;
            IList<ISqlRoutineCharacteristic> preparatoryCharacteristics = null;
            SqlRoutineBody routineBody = null;
            IList<ISqlRoutineCharacteristic> followingCharacteristics = null;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();
                var _start = ProcedureStart(c.c.CreateFragment());
                if (FailOps.MλIsFail(_start))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    start = _start;

                    c.c.Save();
                    var _name = ProcedureName(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_name))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        name = _name;

                        c.c.Save();
                        var _parameters = ParameterList(c.c.CreateFragment());
                        if (FailOps.MλIsFail(_parameters))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            parameters = _parameters;

                            // Zero or more characteristics are accepted. The loop stops at the
                            // first failing attempt, whose Rollback leaves the cursor after the
                            // last accepted item.
                            var preparatoryCharacteristicsCount = preparatoryCharacteristics?.Count ?? 0;
                            while (true)
                            {
                                c.c.Save();
                                var _preparatoryCharacteristics =
                                    RoutineCharacteristics(c.c.CreateFragment());
                                if (FailOps.MλIsFail(_preparatoryCharacteristics))
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                c.c.Sync();
                                c.c.Commit();
                                MatcherOps.AddBinding(ref preparatoryCharacteristics, _preparatoryCharacteristics);
                                preparatoryCharacteristicsCount = preparatoryCharacteristics?.Count ?? 0;
                            }
                            MatcherOps.SetLength(preparatoryCharacteristics, preparatoryCharacteristicsCount);

                            c.c.Save();
                            var _routineBody = RoutineBody(c.c.CreateFragment());
                            if (FailOps.MλIsFail(_routineBody))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                routineBody = _routineBody;

                                var followingCharacteristicsCount = followingCharacteristics?.Count ?? 0;
                                while (true)
                                {
                                    c.c.Save();
                                    // Characteristics after the body receive !isNested as a second
                                    // argument. Those before the body use the single-argument
                                    // call.
                                    var _followingCharacteristics =
                                        RoutineCharacteristics(c.c.CreateFragment(), !isNested);
                                    if (FailOps.MλIsFail(_followingCharacteristics))
                                    {
                                        c.c.Rollback();
                                        break;
                                    }

                                    c.c.Sync();
                                    c.c.Commit();
                                    MatcherOps.AddBinding(ref followingCharacteristics, _followingCharacteristics);
                                    followingCharacteristicsCount = followingCharacteristics?.Count ?? 0;
                                }
                                MatcherOps.SetLength(followingCharacteristics, followingCharacteristicsCount);

                                // Reached only after the start, name, parameters and body have all
                                // matched. The trailing characteristics may be empty.
                                c.c.SyncParent();
                                return CreatePgCreateProcedure(start, name, parameters,
                                    preparatoryCharacteristics,
                                    routineBody, followingCharacteristics);
                            }
                        }
                    }
                }
            }

            // Any failure after allocation reaches here and goes to the base rule.
            c.c.Reset(rootIndex);
            return base.CreateProcedure(s, isNested);
        }

        /// <summary>
        /// Parses a procedure name followed by an argument list, both required. On failure it
        /// returns null and does not fall back to the base rule.
        /// </summary>
        protected override SqlRoutineInvocation RoutineInvocation(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            SqlName name = null;
            SqlArgumentList arguments = null;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();
                var _name = ProcedureName(c.c.CreateFragment());
                if (FailOps.MλIsFail(_name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name = _name;

                    c.c.Save();
                    var _arguments = ArgumentList(c.c.CreateFragment());
                    if (FailOps.MλIsFail(_arguments))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        arguments = _arguments;

                        c.c.SyncParent();
                        return CreateRoutineInvocation(name, arguments);
                    }
                }
            }

            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// The DROP token has already been consumed by the caller and is passed in. DropSchema is
        /// tried with it first; otherwise the cursor is reset and the base rule handles the
        /// remaining DROP forms.
        /// </summary>
        protected override SqlDataDefinitionLanguage DropStatement(Token drop, in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var rootIndex = 0;
            RSDropSchema result = null;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;

                c.c.Save();
                var _dropSchema = DropSchema(drop, c.c.CreateFragment());
                if (FailOps.MλIsFail(_dropSchema))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = _dropSchema;

                    c.c.SyncParent();
                    return result;
                }
            }

            // Reached when allocation fails or DropSchema fails. The cursor is reset before the
            // base rule reads the same fragment.
            c.c.Reset(rootIndex);
            return base.DropStatement(drop, s);
        }
    }
}
