/*
 * Attaches two analysis profiles to each WEEK call: one lists the names inside the call's operand,
 * and one describes the sources visible from enclosing SELECT bodies, DELETE, UPDATE, MERGE, WITH
 * and FOR statements. These sources are the tables reached through FROM clauses and CTE
 * expansions, MERGE USING sources, FOR loop names, and declared column renames. Visit collects
 * those statements from the parent chain. It reuses a source profile already stored on the first
 * of them, and otherwise builds one with ProfileBuilder and stores it on both the call and that
 * statement. ProfileBuilder gathers FROM clauses, MERGE sources and WITH bindings first, then
 * expands table factors with the static TableFactors walk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    ///     Describes the data sources needed to implement WEEK function operands,
    ///     attached as a profile to the enclosing result-producing statement.
    /// </summary>
    [Export("PreProcessContract", typeof (IExtensibleAstDelegate))]
    public class TdWeekSourcePreProcess : BaseSearchAstDelegate<SqlFunctionExpr, T12PreProcessContext>
    {
        /// <summary>
        ///     Applies only to calls of the WEEK function.
        /// </summary>
        protected override bool IsApplicable(SqlFunctionExpr node, T12PreProcessContext ctx)
        {
            // The name is compared case-insensitively, so week(...) and WEEK(...) both qualify;
            // any other function is skipped before Visit runs.
            return FunctionArgumentUtils.GetFunctionName(node, NameFormat.DelimitedName)
                .Equals("WEEK", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        ///     Visits each WEEK call, describing source availability and attaching the
        ///     shared profile to the nearest enclosing result-producing statement.
        /// </summary>
        /// <param name="node">The WEEK call being inspected.</param>
        /// <param name="ctx">The preprocessing context supplying parents and instance state.</param>
        protected override void Visit(SqlFunctionExpr node, T12PreProcessContext ctx)
        {
            // A call with no operand still gets a source profile below; only the operand profile
            // is skipped.
            var operand = TdWeekOperandProfile.GetOperand(node);
            if (operand != null)
                TdDecorations.SetWeekOperandProfile(node, ctx.ItemInstance, DescribeOperand(operand));

            // Collected in the order GetParents yields them; statements[0] is the one that carries
            // the shared profile, and all of them feed ProfileBuilder.
            var statements = new List<Compound>();
            foreach (var parent in ctx.GetParents())
                if (parent is SqlSelectBody or TdDelete or TdUpdateStatement or SqlMergeStatement
                    or SqlWithCte or SqlForStatement)
                    statements.Add(parent);

            if (statements.Count > 0)
            {
                // Reuse a profile already attached to the nearest enclosing statement.
                var available = TdDecorations.GetWeekSourceProfile(statements[0], ctx.ItemInstance);
                // Reuse makes every WEEK call under the same first statement hold the very same
                // profile object, so the builder runs once per statement.
                if (available is not null)
                {
                    TdDecorations.SetWeekSourceProfile(node, ctx.ItemInstance, available);
                    return;
                }
            }

            // With no enclosing statement, the builder still runs on an empty list and yields an
            // empty profile that is stored on the call alone.
            var builder = new ProfileBuilder(statements);
            TdDecorations.SetWeekSourceProfile(node, ctx.ItemInstance, builder.Profile);
            // Storing the new profile on the statement is what lets the reuse branch above find it
            // for later WEEK calls.
            if (statements.Count > 0)
                TdDecorations.SetWeekSourceProfile(statements[0], ctx.ItemInstance, builder.Profile);
        }

        /// <summary>
        ///     Captures the names found in the WEEK operand.
        /// </summary>
        private static TdWeekOperandProfile DescribeOperand(SqlExpr operand)
        {
            var result = new TdWeekOperandProfile();
            // Compares by reference, so a name node counts as a callee only if it is the very
            // object some visited function holds as Name, not merely an equal name.
            var functionNames = new HashSet<object>(ReferenceEqualityComparer.Instance);
            // Pairs carry whether each node sits below a name node. The operand
            // itself starts outside any name.
            var pending = new Stack<(Compound Node, bool ExtendsOperand)>();
            // The walk is depth-first. Each node is handled before its children are pushed, so a
            // function's callee is registered before its Name child is popped and checked.
            pending.Push((operand, false));
            while (pending.Count > 0)
            {
                var (current, extendsOperand) = pending.Pop();
                // The operand itself is excluded, so if the operand is a call, its own callee name
                // is not marked as a function name.
                if (current is SqlFunctionExpr function)
                {
                    // `SqlFunctionExpr.Name` is the callee.
                    if (!ReferenceEquals(function, operand))
                        functionNames.Add(function.Name);
                }
                else if (current is SqlExprName name)
                {
                    // IsWhole is true for any name not nested under another name, not only when
                    // the name is the entire operand; in a + b, both a and b are whole.
                    result.Names.Add(new TdWeekOperandProfile.OperandName
                    {
                        FullName = name.GetName(NameFormat.ExactNames),
                        IsWhole = !extendsOperand,
                        IsFunctionName = functionNames.Contains(name)
                    });
                    // Parts are appended after the entry is added, to the last entry, which is the
                    // one just created.
                    result.Names[result.Names.Count - 1].Parts.AddRange(name.Names);
                }

                // Nodes below a name are not the whole operand.
                var childExtendsOperand = extendsOperand || current is SqlExprName;
                // Children are pushed in order and popped in reverse, so names are recorded in
                // reverse child order within each node.
                foreach (var child in current.Children())
                    pending.Push((child, childExtendsOperand));
            }

            return result;
        }

        /// <summary>
        ///     Collects the table factors reachable from a source, reporting each WITH clause met.
        /// </summary>
        private static List<SqlTableReference> TableFactors(
            object? source, Action<SqlWithCte> addWith)
        {
            var result = new List<SqlTableReference>();
            var pending = new Stack<object?>();
            // A null source matches no case below, so the walk simply returns an empty list.
            pending.Push(source);
            while (pending.Count > 0)
                switch (pending.Pop())
                {
                    case SqlFromClause fromClause:
                        foreach (var element in fromClause.Tables)
                            pending.Push(element);
                        break;
                    case SqlJoinedTable joined:
                        pending.Push(joined.TableReference);
                        // The join is pushed last, so the right-hand side is popped before the
                        // left table reference.
                        pending.Push(joined.Join);
                        break;
                    // A join element without a second table reference falls through to no case and
                    // contributes nothing.
                    case SqlJoinElement join when join.TableReference2.HasValue:
                        pending.Push(join.TableReference2.Value);
                        break;
                    case SqlParenthesizedJoinedTable parenthesized:
                        pending.Push(parenthesized.Element);
                        break;
                    // Table factors and table functions are leaves: the walk stops here and never
                    // descends into them, leaving derived tables and CTE names to the callers.
                    case SqlTableFactor factor:
                        result.Add(factor);
                        break;
                    case TdTableFunction tableFunction:
                        result.Add(tableFunction);
                        break;
                    case SqlSubQuery subQuery:
                        pending.Push(subQuery.QueryExpression);
                        break;
                    // A SELECT with no FROM clause matches no case and contributes nothing.
                    case SqlSelect { SelectBody: { FromClause: { } from } }:
                        pending.Push(from);
                        break;
                    case SqlSetOperation setOperation:
                        pending.Push(setOperation.Left);
                        foreach (var part in setOperation.Parts)
                            pending.Push(part);
                        break;
                    case SqlSetOperationPart part:
                        pending.Push(part.Query);
                        break;
                    // The callback fires before the WITH body is walked, so callers see the
                    // bindings before any factor that may name them.
                    case SqlWithCte withCte:
                        addWith(withCte);
                        pending.Push(withCte.Statement);
                        break;
                }

            // Nodes of any type not listed are silently skipped; order follows stack popping, not
            // source order.
            return result;
        }

        /// <summary>
        ///     Records each CTE of a WITH clause by name, keeping earlier bindings.
        /// </summary>
        private static void AddCommonTableExpressions(
            SqlWithCte with, Dictionary<string, SqlCommonTableExpression> commonTableExpressions)
        {
            // TryAdd keeps the first binding for a name, so a binding registered earlier wins over
            // a later WITH using the same stripped name.
            foreach (var element in with.CTEs)
                if (element is SqlCommonTableExpression cte)
                    commonTableExpressions.TryAdd(
                        CommonUtils.StripIdentifierDelimiters(cte.GetName()), cte);
        }

        private static string SimpleName(ISqlName? name)
        {
            // A null name yields an empty string, so it still occupies an entry in the name sets
            // it is added to.
            return name is null ? string.Empty : CommonUtils.StripIdentifierDelimiters(name.GetName(NameFormat.DelimitedName));
        }

        private static ISqlName? CorrelationOrTableName(SqlTableReference factor)
        {
            // Priority: a table function's AS name, then a correlation name, then the base table
            // name, else null. For FROM t AS x, this gives x, not t.
            if (factor is TdTableFunction { AsClause: var asClause } && asClause.HasValue)
                return asClause.Value.Name;

            if (factor is SqlTableFactor tableFactor)
            {
                var name = tableFactor.GetOption<SqlAsCorrelationName>()
                    ?.CorrelationName.Value;
                if (name is not null)
                    return name;
            }

            return factor is ISqlSingleTableReference reference ? reference.GetBaseTableName() : null;
        }

        /// <summary>Records each simple declared source-column name.</summary>
        private static void AddNames(HashSet<string> names, SqlColumnNameList columnList)
        {
            foreach (var columnName in columnList.ColumnNames)
                names.Add(SimpleName(columnName));
        }

        /// <summary>
        /// All work happens in the constructor; Profile is complete once construction returns.
        /// </summary>
        private sealed class ProfileBuilder
        {
            private readonly List<SqlFromClause> fromClauses = new();
            private readonly List<TdMergeUsingValuesExpression> mergeSources = new();
            private readonly List<SqlWithCte> withClauses = new();
            /// <summary>
            /// Keys are case-insensitive and delimiter-stripped, so "Cte" and cte share one
            /// binding.
            /// </summary>
            private readonly Dictionary<string, SqlCommonTableExpression>
                commonTableExpressions = new(StringComparer.OrdinalIgnoreCase);

            public TdWeekSourceProfile Profile { get; } = new();

            public ProfileBuilder(List<Compound> statements)
            {
                foreach (var statement in statements)
                    AddStatement(statement);

                // Runs only after every statement is added, so statement-level WITH bindings are
                // registered before nested WITHs met while walking FROM clauses, and win under
                // TryAdd.
                var factors = new List<SqlTableReference>();
                foreach (var fromClause in fromClauses)
                    factors.AddRange(TableFactors(
                        fromClause, with => { AddCommonTableExpressions(with, commonTableExpressions); }));

                // Factors are described only after all FROM clauses are walked, so each
                // description's scope copy holds every binding collected so far.
                foreach (var factor in factors)
                    Profile.Factors.Add(DescribeFactor(factor));

                // Must follow AddStatement, which fills fromClauses, mergeSources and withClauses
                // that this pass walks.
                AddColumnListRenames();
            }

            private void AddStatement(Compound statement)
            {
                switch (statement)
                {
                    case SqlSelectBody { FromClause: { } from }:
                        fromClauses.Add(from);
                        break;

                    case TdDelete { From: { HasValue: true } from }:
                        fromClauses.Add(from.Value);
                        break;

                    case TdUpdateStatement { FromNode: { HasValue: true } from }:
                        fromClauses.Add(from.Value);
                        break;

                    // The flag is OR-ed in, so one ambiguous MERGE among the statements keeps it
                    // true.
                    case SqlMergeStatement { MergeUsing: TdMergeUsingValuesExpression mergeValues }:
                        mergeSources.Add(mergeValues);
                        // Either VALUES or USING column names make the SOURCE
                        // relation ambiguous, as does any USING source other than a plain name.
                        Profile.ReadsUnwalkedMergeSource |=
                            mergeValues.Values.HasValue || mergeValues.ColumNames.HasValue ||
                            mergeValues.Expression is not ISqlName;
                        // The source is named by the USING alias when present, else by the table;
                        // its TableNames keeps the exact table name.
                        var usingTable = mergeValues.GetUsingTable();
                        if (usingTable is not null)
                        {
                            var source = new TdWeekSourceProfile.TableSource
                            {
                                Name = SimpleName(mergeValues.GetUsingAlias() ?? usingTable)
                            };
                            source.TableNames.Add(usingTable.GetName(NameFormat.ExactNames));
                            Profile.MergeSources.Add(source);
                        }
                        break;

                    // Any other MERGE form has no walkable source description, so the profile is
                    // marked as reading an unwalked source.
                    case SqlMergeStatement:
                        Profile.ReadsUnwalkedMergeSource = true;
                        break;

                    case SqlWithCte withCte:
                        withClauses.Add(withCte);
                        AddCommonTableExpressions(withCte, commonTableExpressions);
                        break;

                    // Only the first loop name is recorded, and only when the name list has one.
                    case SqlForStatement { NameList.Names.First: { } loopName }:
                        Profile.LoopNames.Add(SimpleName(loopName));
                        break;
                }
            }

            private TdWeekSourceProfile.TableSource DescribeFactor(SqlTableReference source)
            {
                var result = new TdWeekSourceProfile.TableSource
                {
                    Name = SimpleName(CorrelationOrTableName(source))
                };

                // Each factor gets its own copy, so WITH bindings found inside one derived table
                // or CTE do not leak into other factors.
                var scope = new Dictionary<string, SqlCommonTableExpression>(
                    commonTableExpressions, StringComparer.OrdinalIgnoreCase);
                var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);
                var pending = new Stack<SqlTableReference>();
                pending.Push(source);
                while (pending.Count > 0)
                {
                    var factor = pending.Pop();
                    // Visited is by reference, so a CTE that names itself yields the same factor
                    // objects again and is cut off here rather than looping.
                    if (!visited.Add(factor))
                        continue;

                    switch (factor)
                    {
                        case SqlDerivedTableFactor derived:
                        {
                            foreach (var nested in TableFactors(
                                derived.DerivedTable, with =>
                                {
                                    AddCommonTableExpressions(with, scope);
                                }))
                                pending.Push(nested);
                            break;
                        }
                        // A single-table reference is expanded when its name matches a CTE in
                        // scope; otherwise it counts as a real table. Example: FROM c x with c
                        // defined as SELECT ... FROM base gives Name x and TableNames [base].
                        case ISqlSingleTableReference singleReference
                            when singleReference.GetBaseTableName() is { } tableName:
                        {
                            var name = tableName.GetName(NameFormat.ExactNames);
                            if (scope.TryGetValue(
                                    CommonUtils.StripIdentifierDelimiters(name), out var commonTableExpression))
                            {
                                foreach (var nested in TableFactors(
                                        commonTableExpression.Query, with =>
                                        {
                                            AddCommonTableExpressions(with, scope);
                                        }))
                                    pending.Push(nested);
                            }
                            else
                            {
                                result.TableNames.Add(name);
                            }
                            break;
                        }
                        // Any other factor, such as a table function or a reference without a base
                        // name, ends the walk at once; IsWalked is false and names gathered so far
                        // stay in the result.
                        default:
                            result.IsWalked = false;
                            return result;
                    }
                }

                return result;
            }

            /// <summary>
            ///     Records declared column renames reachable from the collected sources.
            /// </summary>
            private void AddColumnListRenames()
            {
                // Starts from every collected FROM clause; merge expressions and CTE queries are
                // added below before the walk begins.
                var pending = new Stack<object>(fromClauses);
                foreach (var merge in mergeSources)
                {
                    if (merge.ColumNames.HasValue)
                        AddMergeColumnList(merge);

                    // The expression is walked even without a column list, since renames can sit
                    // on tables inside it.
                    pending.Push(merge.Expression);
                }

                // Top-level CTE column lists are recorded here; nested WITHs reached during the
                // walk are handled by the callback below.
                foreach (var with in withClauses)
                    AddCteColumnLists(with, pending);

                // Track visited source nodes so each is walked once.
                var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);
                while (pending.Count > 0)
                {
                    var source = pending.Pop();
                    // Prevents walking a source twice when several statements or CTEs reach the
                    // same node.
                    if (!visited.Add(source))
                        continue;

                    foreach (var factor in TableFactors(source, with => { AddCteColumnLists(with, pending); }))
                    {
                        // Only factors that declare a column name list count as renamed; the rest
                        // add nothing.
                        if (factor is SqlTableFactor { } tableFactor
                            && tableFactor.HasOptionType<SqlColumnNameList>())
                            AddColumnList(tableFactor);

                        // TableFactors does not descend into derived tables, so their queries are
                        // queued here to find renames nested inside them.
                        if (factor is SqlDerivedTableFactor derived)
                            pending.Push(derived.DerivedTable);
                    }
                }
            }

            private void AddColumnList(SqlTableFactor factor)
            {
                // A factor with no name still contributes its columns, only no renamed table.
                var name = CorrelationOrTableName(factor);
                if (name is not null)
                    Profile.RenamedTables.Add(SimpleName(name));

                var columnList = factor.GetOption<SqlColumnNameList>();
                AddNames(Profile.RenamedColumns, columnList);
            }

            private void AddCteColumnLists(SqlWithCte with, Stack<object> pending)
            {
                foreach (var element in with.CTEs)
                    if (element is SqlCommonTableExpression cte)
                    {
                        if (cte.WithColumnNameList.HasValue)
                            AddNames(Profile.CteColumns, cte.WithColumnNameList.Value);

                        // The CTE query is queued so renames inside it are found by the walk, even
                        // when the CTE declares no column list.
                        pending.Push(cte.Query);
                    }
            }

            /// <summary>
            /// Reads ColumNames.Value without checking, so it relies on the caller having checked
            /// HasValue.
            /// </summary>
            private void AddMergeColumnList(TdMergeUsingValuesExpression mergeValues)
            {
                var alias = mergeValues.GetUsingAlias();
                if (alias is not null)
                    Profile.RenamedTables.Add(SimpleName(alias));

                // A single column name stands as the node itself, so it is checked directly as
                // well as through its descendants.
                if (mergeValues.ColumNames.Value is SqlExprName columnName)
                    Profile.RenamedColumns.Add(SimpleName(columnName));

                foreach (var value in mergeValues.ColumNames.Value.Descendants(false))
                    if (value is SqlExprName exprName)
                        Profile.RenamedColumns.Add(SimpleName(exprName));
            }
        }
    }
}
