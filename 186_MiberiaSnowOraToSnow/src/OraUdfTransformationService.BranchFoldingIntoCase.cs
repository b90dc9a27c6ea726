using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public partial class OraUdfTransformationService
    {
        /// <summary>
        /// Folds an IF ... ELSIF ... ELSE ... END IF whose branches each produce a value for
        /// <paramref name="intoVariable"/> into a single CASE expression. Without an ELSE branch
        /// the CASE falls back to <paramref name="fallThrough"/>.
        /// Returns null when the IF is not a foldable branch.
        /// </summary>
        private static SqlExpr FoldIfIntoCase(
            SqlIfStatement ifStatement,
            string intoVariable,
            SqlExpr fallThrough,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            SqlExpr thenValue = FoldBranch(ifStatement.Statements, intoVariable, fallThrough, cursors, ctx);
            if (thenValue == null)
            {
                return null;
            }

            // Options are in source order, so the first matching condition wins as in the IF.
            var options = new List<SqlCaseOption>
            {
                Sql.CaseWhen(ifStatement.ConditionalExpression, thenValue),
            };

            foreach (var branch in ifStatement.ElseIf)
            {
                var branchValue = FoldBranch(branch.Statements, intoVariable, fallThrough, cursors, ctx);
                if (branchValue == null)
                {
                    return null;
                }

                options.Add(Sql.CaseWhen(branch.ConditionalExpression, branchValue));
            }

            // Without an ELSE branch the fall-through becomes the ELSE value, so the CASE always
            // ends in an ELSE option.
            SqlExpr elseValue = fallThrough;
            if (ifStatement.Else.HasValue)
            {
                elseValue = FoldBranch(ifStatement.Else.Value.Statements, intoVariable, fallThrough, cursors, ctx);
            }

            // This is null when the ELSE branch does not fold or when no fall-through was given.
            // The whole IF is then rejected.
            if (elseValue == null)
            {
                return null;
            }

            options.Add(Sql.CaseElse(elseValue));
            // A null operand makes this a searched CASE, so the options are tested in the order
            // they were added.
            return Sql.CaseExpr(null, Sequence.Create(options));
        }

        /// <summary>
        /// Folds the assignment branches of an IF into body steps, one per assigned position:
        /// CASE WHEN &lt;branch condition&gt; THEN &lt;branch value&gt; ... ELSE &lt;else value&gt; END.
        /// A branch with fewer assignments than the widest one falls back to the variable itself.
        /// When more than one step is needed, each branch condition is first computed into its own
        /// named condition column and the steps reference those columns.
        /// Every branch must consist only of assignments of the target variable; otherwise null.
        /// </summary>
        private static List<OraLiftedBodyStep> FoldBranchesIntoSteps(
            SqlIfStatement ifStatement,
            string intoVariable,
            ConditionColumnNamer namer,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            var conditions = new List<SqlExpr>();
            var branchValues = new List<List<SqlExpr>>();

            var thenValues = FoldAssignmentBranch(ifStatement.Statements, intoVariable, cursors, ctx);
            if (thenValues == null)
            {
                return null;
            }

            conditions.Add(ifStatement.ConditionalExpression);
            branchValues.Add(thenValues);

            foreach (var branch in ifStatement.ElseIf)
            {
                var branchValue = FoldAssignmentBranch(branch.Statements, intoVariable, cursors, ctx);
                if (branchValue == null)
                {
                    return null;
                }

                conditions.Add(branch.ConditionalExpression);
                branchValues.Add(branchValue);
            }

            var elseValues = new List<SqlExpr>();
            if (ifStatement.Else.HasValue)
            {
                var elseValue = FoldAssignmentBranch(ifStatement.Else.Value.Statements, intoVariable, cursors, ctx);
                if (elseValue == null)
                {
                    return null;
                }

                elseValues = elseValue;
            }

            // The step count is the widest branch, ELSE included. Example: THEN assigns twice,
            // ELSIF once and there is no ELSE, so necessary is 2. At position 1 the ELSIF and ELSE
            // options yield the variable itself.
            int necessary = elseValues.Count;
            foreach (var values in branchValues)
            {
                necessary = Math.Max(necessary, values.Count);
            }

            // Every branch and the ELSE assign nothing, so there is nothing to emit.
            if (necessary == 0)
            {
                return null;
            }

            var steps = new List<OraLiftedBodyStep>();

            var conditionColumns = new List<string>();
            // All condition steps are added before any value step, so every position reads the
            // stored condition results instead of re-testing conditions after earlier positions
            // have reassigned the variable.
            for (int branch = 0; branch < conditions.Count; branch++)
            {
                if (necessary > 1)
                {
                    string conditionColumn = namer.Next();
                    steps.Add(new OraLiftedBodyStep(conditionColumn, conditions[branch], conditionColumn));
                    conditionColumns.Add(conditionColumn);
                }
                else
                {
                    // A null placeholder keeps conditionColumns aligned by index with conditions,
                    // so BranchCondition inlines the condition.
                    conditionColumns.Add(null);
                }
            }

            for (int position = 0; position < necessary; position++)
            {
                // Named conditions keep each WHEN small; a single step inlines them.
                var options = new List<SqlCaseOption>();
                for (int branch = 0; branch < conditions.Count; branch++)
                {
                    options.Add(Sql.CaseWhen(
                        BranchCondition(conditions[branch], conditionColumns[branch]),
                        BranchValue(branchValues[branch], position, intoVariable)));
                }

                // With no ELSE branch, elseValues is empty and every position's ELSE keeps the
                // variable unchanged.
                options.Add(Sql.CaseElse(BranchValue(elseValues, position, intoVariable)));
                steps.Add(new OraLiftedBodyStep(
                    intoVariable,
                    Sql.CaseExpr(null, Sequence.Create(options)),
                    null));
            }

            return steps;
        }

        /// <summary>
        /// The reference to the named condition column when there is one, otherwise the
        /// condition itself.
        /// </summary>
        private static SqlExpr BranchCondition(SqlExpr condition, string conditionColumn)
        {
            // A non-null column name means conditions were stored in steps, and the WHEN reads
            // that column.
            return conditionColumn != null ? Sql.SingleNameExpr(conditionColumn) : condition;
        }

        /// <summary>
        /// One position of a branch; when the branch has fewer values it keeps the variable
        /// unchanged.
        /// </summary>
        private static SqlExpr BranchValue(List<SqlExpr> values, int position, string intoVariable)
        {
            // Example: values holds two entries, so position 2 yields a reference to intoVariable.
            return position < values.Count ? values[position] : Sql.SingleNameExpr(intoVariable);
        }

        /// <summary>
        /// The values a branch assigns to <paramref name="intoVariable"/>, one per statement, or the
        /// fetched row when the branch fetches a cursor into that variable. Null when the branch
        /// is anything else.
        /// </summary>
        private static List<SqlExpr> FoldAssignmentBranch(
            Sequence<ISqlStatement> statements,
            string intoVariable,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            // A branch that fetches the cursor row into the variable is a single value.
            if (TryFoldCursorFetchBranch(statements, cursors, out SqlExpr fetch, out string fetchedVariable, out bool returnsFetched, ctx)
                && !returnsFetched
                && string.Equals(fetchedVariable, intoVariable, StringComparison.OrdinalIgnoreCase))
            {
                return new List<SqlExpr> { fetch };
            }

            // An empty branch returns an empty list, not null. It counts as zero assignments and
            // keeps the variable at every position.
            var values = new List<SqlExpr>();
            foreach (var statement in statements)
            {
                // Any statement that is not an assignment to the target variable rejects the whole
                // branch.
                if (!TryGetAssignedVariable(ExtractSqlStat(statement), out ISqlName target, out SqlExpr value)
                    || !NameMatches(target, intoVariable))
                {
                    return null;
                }

                values.Add(value);
            }

            return values;
        }

        /// <summary>
        /// The value a branch produces: a returned expression, the assigned value of
        /// <paramref name="intoVariable"/> when <paramref name="fallThrough"/> is that variable, or
        /// the fetched row of a cursor fetch. Null when the branch is anything else.
        /// </summary>
        private static SqlExpr FoldBranch(
            Sequence<ISqlStatement> statements,
            string intoVariable,
            SqlExpr fallThrough,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            OraToSnowContext ctx)
        {
            if (TryFoldCursorFetchBranch(statements, cursors, out SqlExpr fetch, out string fetchedVariable, out bool returnsFetched, ctx))
            {
                if (returnsFetched)
                {
                    return fetch;
                }

                // Without a RETURN the fetch only folds when the fall-through is the fetched variable.
                return fallThrough is ISqlName name && NameMatches(name, fetchedVariable) ? fetch : null;
            }

            if (statements.Count != 1)
            {
                return null;
            }

            var statement = ExtractSqlStat(statements[0]);
            if (statement is SqlReturnStatement { ReturnValue.Value: SqlExpr returned })
            {
                return returned;
            }

            // A plain assignment folds only when the fall-through is that same variable, so a CASE
            // that matches no branch yields the variable's current value.
            if (TryGetAssignedVariable(statement, out ISqlName target, out SqlExpr value)
                && NameMatches(target, intoVariable)
                && fallThrough is ISqlName fallThroughName
                && NameMatches(fallThroughName, intoVariable))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// Recognises a branch made of a single cursor FETCH (OPEN and CLOSE statements are
        /// skipped) optionally followed by a RETURN of the fetched variable. The fetch is rebuilt
        /// as a subquery over the cursor's query limited to its first row.
        /// </summary>
        private static bool TryFoldCursorFetchBranch(
            Sequence<ISqlStatement> statements,
            IReadOnlyDictionary<string, SqlSelect> cursors,
            out SqlExpr value,
            out string fetchedVariable,
            out bool returnsFetched,
            OraToSnowContext ctx)
        {
            // The outputs are reset first so that every false return leaves them null or false.
            value = null;
            fetchedVariable = null;
            returnsFetched = false;

            SqlFetchStatement fetch = null;
            foreach (var statement in statements)
            {
                var sqlStatement = ExtractSqlStat(statement);
                // OPEN and CLOSE are skipped wherever they appear, so their position relative to
                // the FETCH is not checked.
                if (sqlStatement is SqlOpenStatement or SqlCloseStatement)
                {
                    continue;
                }

                if (sqlStatement is SqlFetchStatement got)
                {
                    // Only a single FETCH per branch is recognised; a second one rejects the
                    // branch.
                    if (fetch != null)
                    {
                        return false;
                    }

                    fetch = got;
                    continue;
                }

                // A RETURN that comes before any FETCH, or that returns something other than a
                // plain name, reaches the final return false.
                if (sqlStatement is SqlReturnStatement { ReturnValue.Value: ISqlName returned } && fetch != null)
                {
                    fetchedVariable = GetFetchVariable(fetch);
                    if (fetchedVariable == null || !NameMatches(returned, fetchedVariable))
                    {
                        return false;
                    }

                    returnsFetched = true;
                    continue;
                }

                return false;
            }

            if (fetch == null)
            {
                return false;
            }

            // This keeps the variable already resolved while checking the RETURN and resolves it
            // only when there was none.
            fetchedVariable ??= GetFetchVariable(fetch);
            // The cursor is looked up by its simple name; a fetch from a cursor not in the map
            // does not fold.
            if (fetchedVariable == null
                || fetch.FetchTarget is not SqlFetchName fetchName
                || !cursors.TryGetValue(fetchName.Name.GetName(NameFormat.SimpleName), out var cursorQuery))
            {
                return false;
            }

            value = Sql.SubQuery(AppendFetchFirstRow(cursorQuery, ctx), true, true);
            return true;
        }

        /// <summary>
        /// The single variable a <c>FETCH ... INTO</c> writes, or null.
        /// </summary>
        private static string GetFetchVariable(SqlFetchStatement fetch)
        {
            // Only a FETCH with exactly one INTO target yields a variable; multi-target fetches
            // return null.
            if (!fetch.Action.HasValue
                || fetch.Action.Value is not SqlFetchStatementInto { Into.Arguments.Count: 1 } into
                || into.Into.Arguments.First is not SqlArgument argument)
            {
                return null;
            }

            var name = NameManipulationUtils.GetExpressionName(argument.Expr, NameFormat.SimpleName);
            // An empty resolved name is treated the same as no name.
            return string.IsNullOrEmpty(name) ? null : name;
        }

        /// <summary>
        /// The cursor's query with a FETCH FIRST 1 ROW ONLY clause appended to its SELECT body.
        /// </summary>
        private static SqlSelect AppendFetchFirstRow(SqlSelect select, OraToSnowContext ctx)
        {
            var fetchFirst = Sql.FetchFirstClause(
                FirstNextKeyword.First,
                RowRowsKeyword.Row,
                (SqlKeyword)Miberia.AnsiSql.AST.Keyword.Only,
                Sql.FetchFirstQuantity(Sql.LiteralExpr(1)));
            // The SELECT body may have no clause list; the new clause is then its only clause.
            // Otherwise it is appended after the existing clauses.
            var clauses = select.SelectBody.SelectBodyClauses?.ToList()
                ?? new List<SqlSelectBodyClause>();
            clauses.Add(fetchFirst);

            var selectBody = select.SelectBody.Copy(
                null,
                null,
                Sequence.Create(clauses.ToArray()),
                ctx);
            // With no context the decorations are not carried over to the new body.
            ctx?.CurrentItem.SourceBuilder.CopyDecorations(selectBody, select.SelectBody, false);
            return select.Copy(selectBody, null, null, null, ctx);
        }

        private static bool NameMatches(ISqlName name, string variableName)
        {
            // This is a case-insensitive comparison of simple names, so qualifiers on the name are
            // not compared.
            return name.GetName(NameFormat.SimpleName)
                .Equals(variableName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool HasNonBindableSelectIntoTarget(OraPlBody plBody, IDecorable instance)
        {
            return OraDecorations.HasNonBindableSelectIntoTarget(plBody, instance);
        }

        private static bool HasExternalProgramCalls(ICompound node)
        {
            // True when the function body, or the definition's routine body, is a call
            // specification.
            return node switch
            {
                SqlCreateFunction { Body: Option<SqlRoutineBody> { Value: OraPlRoutineBody { SourceBody: var sourceBody } } } =>
                    sourceBody is OraPlCallSpecification,
                OraPlFunctionDefinition { RoutineBody: Option<SqlRoutineBody> { Value: OraPlCallSpecification } } =>
                    true,
                _ => false,
            };
        }

        /// <summary>
        /// Type names are compared ignoring case; the multi-word entries match only with a single
        /// space between words.
        /// </summary>
        private static readonly HashSet<string> LiftedCountReturnTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "NUMBER", "NUMERIC", "DECIMAL", "DEC", "INT", "INTEGER", "SMALLINT",
            "VARCHAR", "VARCHAR2", "NVARCHAR", "NVARCHAR2", "CHAR", "NCHAR", "CHARACTER",
            "CHAR VARYING", "CHARACTER VARYING", "STRING", "CLOB", "NCLOB",
        };

        /// <summary>
        /// Only the listed type names get a category; any other type has no entry and no category.
        /// </summary>
        private static readonly Dictionary<string, OraLiftedValueCategory> ComparableTypeFamilies = new(StringComparer.OrdinalIgnoreCase)
        {
            ["VARCHAR2"] = OraLiftedValueCategory.Character,
            ["VARCHAR"] = OraLiftedValueCategory.Character,
            ["NVARCHAR2"] = OraLiftedValueCategory.Character,
            ["NUMBER"] = OraLiftedValueCategory.Numeric,
            ["NUMERIC"] = OraLiftedValueCategory.Numeric,
            ["DECIMAL"] = OraLiftedValueCategory.Numeric,
            ["DEC"] = OraLiftedValueCategory.Numeric,
            ["INTEGER"] = OraLiftedValueCategory.Numeric,
            ["INT"] = OraLiftedValueCategory.Numeric,
            ["SMALLINT"] = OraLiftedValueCategory.Numeric,
            ["PLS_INTEGER"] = OraLiftedValueCategory.Numeric,
            ["BINARY_INTEGER"] = OraLiftedValueCategory.Numeric,
        };

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private static readonly SfEmit Sf = SfEmit.Instance;

        private static readonly HashSet<string> DecfloatArgumentFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "POWER", "SQRT",
        };

        private static readonly HashSet<string> ResultFollowsFirstArgument = new(StringComparer.OrdinalIgnoreCase)
        {
            "ABS", "CEIL", "FLOOR", "NULLIF", "ROUND", "SIGN", "TRUNC",
        };

        private static readonly HashSet<string> ResultFollowsEveryArgument = new(StringComparer.OrdinalIgnoreCase)
        {
            "GREATEST", "LEAST", "MOD",
        };

        private sealed class ConditionColumnNamer
        {
            /// <summary>
            /// Names are unique only within one namer instance. The counter starts at zero, so the
            /// first name is SSC_CONDITION_1.
            /// </summary>
            private const string ConditionColumnPrefix = "SSC_CONDITION_";

            private int named;

            public string Next()
            {
                named++;
                return $"{ConditionColumnPrefix}{named}";
            }
        }

        private sealed record CountQueryScope(
            IReadOnlyDictionary<string, Dictionary<string, OraLiftedValueCategory>> Tables,
            IReadOnlyDictionary<string, OraLiftedValueCategory> Parameters);
    }
}
