using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Tsql = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites an inlinable T-SQL function apply: the admitted <c>CROSS APPLY</c> over a single-row
    /// <c>(VALUES …) AS alias(cols)</c> is removed, and every cell expression is substituted, with its column
    /// references rewritten, for each of its reads.
    /// </summary>
    public static class TSqlUdfApplyInliner
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>Column-name comparer for <c>alias(column)</c> references, following the Transact symbol key rules.</summary>
        private static readonly IdentifierNameComparer NameComparer =
            new IdentifierNameComparer(Miberia.Transact.SymbolTable.TSqlSymbolKeyFactory.Instance);

        /// <summary>Functions without a mapping that are still treated as deterministic.</summary>
        private static readonly HashSet<string> DeterministicMathFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "ACOS", "ASIN", "ATAN", "COS", "DEGREES", "EXP",
            "LOG10", "POWER", "RADIANS", "SIGN", "SIN", "SQRT",
            "SQUARE", "TAN"
        };

        /// <summary>Whether <paramref name="sourceApply"/> is one of the applies admitted for inlining in <paramref name="sourceBody"/>.</summary>
        public static bool IsInlinedApply(Tsql.TSqlCrossOuterApplyClause sourceApply, Tsql.TSqlSelectBody sourceBody, TSqlToSnowContext context)
        {
            // Any apply that is not a single-row named values source is never inlined.
            if (sourceApply?.TableReference2.HasValue != true || sourceBody == null
                || !TryReadApply(sourceApply, out string alias, out _, out _))
                return false;

            // Matching is by alias, so the admitted list is looked up, or computed and recorded,
            // for the whole body first.
            return FindAdmittedAliases(sourceBody, context, out _).Contains(alias, NameComparer);
        }

        /// <summary>Inlines the admitted applies of <paramref name="source"/> into the converted body <paramref name="result"/>: the
        /// lateral factor of each apply is removed and every cell expression is substituted for the apply's reads.</summary>
        /// <param name="result">The converted select body whose applies are removed.</param>
        /// <param name="source">The preprocessed T-SQL body, carrying the decoration.</param>
        public static Tsql.TSqlSelectBody Inline(Tsql.TSqlSelectBody result, Tsql.TSqlSelectBody source, TSqlToSnowContext context)
        {
            if (result?.FromClause == null)
                return result;

            // Any admitted apply whose lateral cannot be matched leaves the body unchanged.
            var applies = FindInlinedApplies(source, context);
            if (applies.Count == 0)
                return result;

            var laterals = new System.Collections.Generic.Dictionary<string, SqlLateralTableFactor>(NameComparer);
            foreach (var lateral in TSqlUdfApplyDecorations.GetInlinedLaterals(source, context.ItemInstance) ?? new())
            {
                if (lateral.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is SqlName name)
                    laterals[Name(name)] = lateral;
            }

            var substitution = new Substitution(context);
            foreach (var apply in applies)
            {
                // Inlining is all or nothing: a missing lateral, a lateral that is not a single
                // select, or a column count that differs from the apply's aborts with the original
                // body, before any apply has been substituted.
                if (!laterals.TryGetValue(apply.Alias, out var lateral)
                    || lateral.DerivedTable is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } rowBody } }
                    || rowBody.Columns.Count != apply.Columns.Count)
                    return result;

                // Each select-list column of the row body becomes a parenthesized cell, with the earlier applies' cells substituted.
                var cells = new List<SqlExpr>(rowBody.Columns.Count);
                foreach (var column in rowBody.Columns)
                    cells.Add(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(new[] { substitution.Apply((column is SqlExprAliasBase alias ? alias.GetExpression() : column)) })));

                // Added only after this apply's own cells are rewritten, so a cell never resolves
                // against its own apply.
                substitution.Add(apply, cells);
            }

            // Drop the lateral factor of every admitted apply, then rewrite the references to its columns.
            var stripped = result;
            var searcher = new ReplaceSearcher
            {
                Spec = RSpec<ReplaceState>.New<SqlJoinedTable, ReplaceState, SqlTableReference>((joined, _) => RemoveLateral(joined, substitution))
            };
            // Laterals are dropped before names are substituted, so the whole stripped tree,
            // including the remaining joins, is rewritten in one pass.
            searcher.Execute(ref stripped, Traversal.PreOrder, new ReplaceState { CopyTracker = context });
            // An unqualified column shared by two inlined applies is left as is here;
            // FindSubstitutableApplies rejects bodies that read such a column outside the cells.
            return substitution.Apply(stripped);
        }

        /// <summary>
        /// Whether the context places the body inside a function body: a scalar or table-valued definition body, an inline
        /// SQL UDF body, or an embedded function context whose pattern is an inline SQL function.
        /// </summary>
        public static bool IsInSqlFunctionBody(TSqlToSnowContext context)
        {
            return context.IsInsideFunction || context.IsInTableValuedFunction || context.ShouldEmitInlineSqlUdfBody
                || (context is TSqlEmbeddedInFunctionContext && context.FunctionPattern?.Pattern == FunctionTargetTransformation.ToSqlInlineFunction);
        }

        /// <summary>
        /// The <c>CROSS APPLY</c>s of a body's <c>FROM</c> whose argument is one single-row <c>(VALUES …) AS alias(cols)</c>
        /// and that can be substituted. A body with an asterisk output column is rejected whole, as is one whose column
        /// references could be ambiguous; an apply whose columns are read by a division outside the apply cells is left out.
        /// </summary>
        public static List<Tsql.TSqlCrossOuterApplyClause> FindSubstitutableApplies(Tsql.TSqlSelectBody source)
        {
            var result = new List<Tsql.TSqlCrossOuterApplyClause>();
            if (source?.FromClause == null)
                return result;

            var applies = CollectApplies(source, out var baseRows);
            // A star in the select list would expand to the apply columns, which cannot be
            // substituted one by one, so the whole body is rejected.
            if (applies.Count == 0 || source.Columns.Any(column => column is ISqlSelectAllColumns all && all.HasAsterisk))
                return result;

            var valueApplies = new List<(Tsql.TSqlCrossOuterApplyClause Apply, InlinedApply Params)>();
            var aliases = new HashSet<string>(NameComparer);
            var columns = new HashSet<string>(NameComparer);
            var inCells = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            foreach (var apply in applies)
            {
                // Every node under any apply, not only the values applies, counts as inside the
                // cells for the ambiguity and division checks.
                inCells.UnionWith(apply.DescendentCompounds());
                if (TryReadApply(apply, out var alias, out var applyColumns, out _))
                {
                    valueApplies.Add((apply, new InlinedApply(alias, applyColumns)));
                    foreach (var column in applyColumns)
                    {
                        // A column seen under an earlier apply lands in the columns set, which
                        // marks it as shared; the first sighting only lands in the aliases set, so
                        // that set holds every apply column name, not the apply aliases.
                        if (!aliases.Add(column))
                            columns.Add(column);
                    }
                }
            }

            if (!HasUnambiguousColumnReferences(source, aliases, columns, inCells))
                return result;

            var unaddedDivisions = FindNamesDividedOutsideCells(source, inCells);
            // Names read by any division outside the cells rule out every apply they may read,
            // whether by qualifier or by a bare column name.
            foreach (var (apply, admitted) in valueApplies)
            {
                // An apply read by a division outside the apply cells stays as itself.
                if (!unaddedDivisions.Any(admitted.IsReadBy))
                    result.Add(apply);
            }

            return result;
        }

        /// <summary>The deterministic subqueries found in the cells of the body's values bases and applies, each with the
        /// aliases of the row sources it reads.
        /// </summary>
        public static List<(SqlSubQuery Cell, List<string> ReadAliases)> FindCellSubQueryReads(Tsql.TSqlSelectBody source, ILanguageMappings mappings)
        {
            var result = new List<(SqlSubQuery, List<string>)>();
            if (source?.FromClause == null)
                return result;

            var applyRows = new List<(InlinedApply Params, List<List<SqlExpr>> Rows)>();
            var applies = CollectApplies(source, out var baseRows);
            foreach (var baseRow in baseRows)
            {
                if (TryReadValues(baseRow, out var alias, out var columns, out var rows))
                    applyRows.Add((new InlinedApply(alias, columns), rows));
            }
            foreach (var apply in applies)
            {
                if (TryReadApply(apply, out var alias, out var columns, out var cells))
                    applyRows.Add((new InlinedApply(alias, columns), new List<List<SqlExpr>> { cells }));
            }

            var subQueries = new List<SqlSubQuery>();
            foreach (var cell in applyRows.SelectMany(rowSource => rowSource.Rows).SelectMany(row => row))
                CollectCellSubQueries(cell, subQueries);
            foreach (var subQuery in subQueries)
            {
                var names = new List<SqlExprName>();
                var deterministic = true;
                foreach (var node in subQuery.DescendentCompounds())
                {
                    // One nondeterministic call drops the subquery entirely; its names are not
                    // needed.
                    if (node is SqlFunctionExpr function && !IsDeterministic(function, mappings, true, out _))
                    {
                        deterministic = false;
                        break;
                    }
                    if (node is SqlExprName name)
                        names.Add(name);
                }
                if (!deterministic)
                    continue;

                // Each subquery is paired with every values base or apply it may read, by
                // qualifier or by one of the source's column names.
                result.Add((subQuery, applyRows.Where(rowSource => names.Any(rowSource.Params.IsReadBy))
                    .Select(rowSource => rowSource.Params.Alias).ToList()));
            }
            return result;
        }

        /// <summary>
        /// The body's admitted applies, each with its alias and columns, in <c>FROM</c> order; empty when none is admitted.
        /// </summary>
        private static List<InlinedApply> FindInlinedApplies(Tsql.TSqlSelectBody source, TSqlToSnowContext context)
        {
            var result = new List<InlinedApply>();
            var admitted = FindAdmittedAliases(source, context, out var foundCandidates);
            if (admitted.Count == 0)
                return result;

            // Candidates are collected again only when the admitted list came from the recorded
            // decoration.
            foundCandidates ??= CollectApplies(source, out _);
            foreach (var candidate in foundCandidates)
            {
                if (TryReadApply(candidate, out var alias, out var columns, out _) && admitted.Contains(alias, NameComparer))
                    result.Add(new InlinedApply(alias, columns));
            }

            return result;
        }

        /// <summary>
        /// The aliases a body inlines, computed once and recorded under its select body.
        /// </summary>
        private static List<string> FindAdmittedAliases(Tsql.TSqlSelectBody source, TSqlToSnowContext context, out List<Tsql.TSqlCrossOuterApplyClause> candidates)
        {
            candidates = null;
            if (!IsInSqlFunctionBody(context) || source?.FromClause == null)
                return new List<string>();

            // The result is cached under the source body for this item, so later calls for the
            // same body reuse it, including an empty list.
            var recorded = TSqlUdfApplyDecorations.GetInlinedApplyAliases(source, context.ItemInstance);
            if (recorded == null)
            {
                candidates = CollectApplies(source, out var baseRows);
                recorded = AdmitApplies(candidates, baseRows, context);
                TSqlUdfApplyDecorations.SetInlinedApplyAliases(source, context.ItemInstance, recorded);
            }
            return recorded;
        }

        /// <summary>
        /// The aliases of the substitutable candidates whose every cell is admitted. Values bases whose cells are all admitted,
        /// and each admitted apply, are added to the set later cells are checked against.
        /// </summary>
        private static List<string> AdmitApplies(List<Tsql.TSqlCrossOuterApplyClause> candidates, List<SqlParenthesizedJoinedTable> baseRows, TSqlToSnowContext context)
        {
            var aliases = new List<string>();
            // When the decoration marks no candidate as substitutable, nothing is checked and no
            // values base is admitted.
            if (!candidates.Any(candidate => TSqlUdfApplyDecorations.IsSubstitutableApply(candidate, context.ItemInstance)))
                return aliases;

            var admitted = new AdmittedApplySet();
            foreach (var baseRow in baseRows)
            {
                if (TryReadValues(baseRow, out var alias, out var columns, out var rows)
                    && rows.All(row => row.All(cell => IsAdmittedCell(cell, admitted, context, false))))
                    admitted.Add(new InlinedApply(alias, columns));
            }

            foreach (var apply in candidates)
            {
                if (!TSqlUdfApplyDecorations.IsSubstitutableApply(apply, context.ItemInstance) || !TryReadApply(apply, out var alias, out var columns, out var cells))
                    continue;

                // Equivalent to every cell being admitted; an apply with no cells is admitted too.
                if (!cells.Any(cell => !IsAdmittedCell(cell, admitted, context, false)))
                {
                    aliases.Add(alias);
                    // Added after its own cells are checked, so a cell may read only values bases
                    // and earlier admitted applies, never its own apply.
                    admitted.Add(new InlinedApply(alias, columns));
                }
            }

            return aliases;
        }

        /// <summary>The names read inside a division or modulo that is not part of an apply's cells.</summary>
        private static List<SqlExprName> FindNamesDividedOutsideCells(Tsql.TSqlSelectBody source, HashSet<Compound> inCells)
        {
            return source.DescendentCompounds()
                .Where(node => (node is SqlDiv || node is SqlMod) && !inCells.Contains(node))
                .SelectMany(division => division.DescendentCompounds().OfType<SqlExprName>())
                .ToList();
        }

        /// <summary>Collects the outermost subqueries of <paramref name="node"/>.</summary>
        private static void CollectCellSubQueries(Compound node, List<SqlSubQuery> subQueries)
        {
            // Only the outermost subquery is collected; nested ones are inside it and are checked
            // along with it.
            if (node is SqlSubQuery subQuery)
            {
                subQueries.Add(subQuery);
                return;
            }

            foreach (var child in node.Children())
                CollectCellSubQueries(child, subQueries);
        }

        /// <summary>The <c>CROSS APPLY</c>s of the body's <c>FROM</c>, and the values bases its joins start from.</summary>
        private static List<Tsql.TSqlCrossOuterApplyClause> CollectApplies(Tsql.TSqlSelectBody source, out List<SqlParenthesizedJoinedTable> baseRows)
        {
            var applies = new List<Tsql.TSqlCrossOuterApplyClause>();
            baseRows = new List<SqlParenthesizedJoinedTable>();
            foreach (var table in source.FromClause.Tables)
                CollectApplies(table as SqlTableReference, applies, baseRows);
            return applies;
        }

        private static void CollectApplies(SqlTableReference table, List<Tsql.TSqlCrossOuterApplyClause> applies, List<SqlParenthesizedJoinedTable> baseRows)
        {
            // A parenthesized values constructor ends the walk on that branch: it is a base row,
            // not a join.
            if (table is SqlParenthesizedJoinedTable { Element: Tsql.TSqlTableValueConstructorTableFactor } valuesBase)
            {
                baseRows.Add(valuesBase);
                return;
            }

            if (table is not SqlJoinedTable joined)
                return;

            // The left operand is walked first, so applies come out in FROM order, innermost join
            // first.
            CollectApplies(joined.TableReference, applies, baseRows);
            // Only CROSS applies qualify; OUTER APPLY may produce nulls where the values row would
            // not.
            if (joined.Join is Tsql.TSqlCrossOuterApplyClause apply
                && string.Equals("Cross", apply.CrossOuter.Text, StringComparison.OrdinalIgnoreCase))
                applies.Add(apply);
        }

        /// <summary>Reads an apply whose argument is a named values row source with exactly one row.</summary>
        private static bool TryReadApply(Tsql.TSqlCrossOuterApplyClause apply, out string alias, out List<string> columns, out List<SqlExpr> cells)
        {
            alias = null;
            columns = new List<string>();
            cells = new List<SqlExpr>();
            if (!apply.TableReference2.HasValue
                || !TryReadValues(apply.TableReference2.Value, out var valuesAlias, out var valuesColumns, out var rows)
                || rows.Count != 1)
                return false;

            alias = valuesAlias;
            columns = valuesColumns;
            cells = rows[0];
            return true;
        }

        /// <summary>Reads a named <c>(VALUES …) AS alias(cols)</c> row source: its alias, column names and row cells.</summary>
        private static bool TryReadValues(SqlTableReference table, out string alias, out List<string> columns, out List<List<SqlExpr>> rows)
        {
            alias = null;
            columns = new List<string>();
            rows = new List<List<SqlExpr>>();
            var rowSource = ApplyValuesRowSourceHelper.TryReadNamedRowSource(table);
            if (rowSource == null)
                return false;

            // Names are printed forms, compared through NameComparer elsewhere, so case follows
            // the Transact key rules.
            alias = Name(rowSource.Correlation.CorrelationName.Value);
            columns = rowSource.ColumnNames.Select(column => Name(column)).ToList();
            rows = rowSource.Rows.Select(row => row.Expr.ToList()).ToList();
            return true;
        }

        /// <summary>
        /// Whether the body's column references stay unambiguous once the applies are inlined: no <c>@variable</c> is named like
        /// an apply column, no unqualified read outside the cells names a column shared by several applies, and no subquery reads
        /// an apply column by an unqualified name.
        /// </summary>
        private static bool HasUnambiguousColumnReferences(Tsql.TSqlSelectBody source, HashSet<string> applyColumns, HashSet<string> sharedColumns, HashSet<Compound> inCells)
        {
            var nested = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            foreach (var node in source.DescendentCompounds())
            {
                if (node is SqlQualifiedNameExprBase qualified)
                    nested.UnionWith(qualified.DescendentCompounds());

                // The leading @ is removed so that, for example, @rate conflicts with an apply
                // column named rate.
                if (node is Tsql.TSqlAtNameExpr variable && applyColumns.Contains(Name(variable).TrimStart('@')))
                    return false;

                if (node is ISqlSingleNameExpr and SqlExprName singleName && !nested.Contains(node) && !inCells.Contains(node) && sharedColumns.Contains(Name(singleName)))
                    return false;
                // Any bare name in a subquery that matches an apply column rejects the body, even
                // inside the cells.
                if (node is SqlSubQuery innerSubQuery && innerSubQuery.DescendentCompounds().OfType<ISqlSingleNameExpr>().Any(name => applyColumns.Contains(name.GetName(NameFormat.GetPrintedName))))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Whether a cell expression may be inlined: literals, typed names (a read of an admitted apply is accepted as is, except
        /// inside a division), deterministic calls, typed subqueries that read no admitted apply, casts, and operators, <c>CASE</c>
        /// and parentheses over admitted cells.
        /// </summary>
        private static bool IsAdmittedCell(SqlExpr expression, AdmittedApplySet admitted, TSqlToSnowContext context, bool insideDivision)
        {
            return expression switch
            {
                null => false,
                SqlLiteralExpr => true,
                SqlExprName name => (!insideDivision && admitted.Reads(name)) || IsTyped(name, context),
                SqlFunctionExpr function => IsAdmittedCall(function, admitted, context, insideDivision),
                SqlSubQuery subQuery => TSqlUdfApplyDecorations.GetCellSubQueryReadAliases(subQuery, context.ItemInstance) is { } reads
                    && !reads.Any(admitted.Contains) && IsTyped(subQuery, context),
                SqlCastSpecification { CastOperand.Operand.Value1: { } operand } => IsAdmittedCell(operand, admitted, context, insideDivision),
                _ when expression is SqlDiv || expression is SqlMod => AreAdmittedChildren(expression, admitted, context, true),
                _ when expression is SqlBinaryOperation || expression is SqlUnaryExpr || expression is SqlParenthesizedExpr
                    || expression is SqlCaseExpr => AreAdmittedChildren(expression, admitted, context, insideDivision),
                _ => false
            };
        }

        /// <summary>Every expression child of <paramref name="node"/> is an admitted cell; other children are checked through their own children.</summary>
        private static bool AreAdmittedChildren(Compound node, AdmittedApplySet admitted, TSqlToSnowContext context, bool insideDivision)
        {
            foreach (var child in node.Children())
            {
                if (child is SqlExpr expression)
                {
                    if (!IsAdmittedCell(expression, admitted, context, insideDivision))
                        return false;
                }
                else if (!AreAdmittedChildren(child, admitted, context, insideDivision))
                    return false;
            }

            return true;
        }

        /// <summary>A deterministic non-aggregate function whose arguments, except its type argument, are all admitted cells.</summary>
        private static bool IsAdmittedCall(SqlFunctionExpr function, AdmittedApplySet admitted, TSqlToSnowContext context, bool insideDivision)
        {
            if (!IsDeterministic(function, context.Mappings, false, out var typeArgument))
                return false;

            // The type argument is not a cell and is skipped.
            var arguments = function.ArgumentList?.Arguments;
            // A call with no argument list is rejected, not treated as having no arguments.
            if (arguments == null)
                return false;
            for (var position = 0; position < arguments.Count; position++)
            {
                // The type argument, such as the target type of a conversion, is not an expression
                // and is skipped; every other argument must be a regular one.
                if (position == typeArgument)
                    continue;
                var argument = FunctionArgumentUtils.ToRegularArgument(arguments[position])?.Expr;
                if (argument == null || !IsAdmittedCell(argument, admitted, context, insideDivision))
                    return false;
            }

            return true;
        }

        /// <summary>A mapped function is deterministic when it is non-aggregate (or aggregate, when allowed), and reports its type
        /// argument; an unmapped one only when it is a known math function.</summary>
        private static bool IsDeterministic(SqlFunctionExpr function, ILanguageMappings mappings, bool allowAggregate, out int? typeArgument)
        {
            typeArgument = null;
            var name = function.GetNodeName();
            if (mappings.ValueFunctions.TryGetValue(name, out var mapped))
            {
                typeArgument = mapped.TypeArgument;
                // Aggregates count only when allowed: FindCellSubQueryReads allows them inside
                // subqueries, while cells themselves never do.
                return mapped.Class == ValueFunctionClass.DeterministicScalar || allowAggregate && mapped.Class == ValueFunctionClass.Aggregate;
            }
            // Unmapped names count only when they are in the math list; any other unmapped
            // function is not deterministic.
            return DeterministicMathFunctions.Contains(name);
        }

        /// <summary>Whether the type solver resolves a type for <paramref name="expression"/>.</summary>
        private static bool IsTyped(SqlExpr expression, TSqlToSnowContext context)
        {
            return context.TypeSolver.GetType(expression, key => context.SymbolResolver.GetSymbol(key), null, true) != null;
        }

        /// <summary>
        /// Removes the joined pair of an inlined apply's lateral factor, returning its left operand; any other joined pair is
        /// returned unchanged.
        /// </summary>
        private static SqlTableReference RemoveLateral(SqlJoinedTable joined, Substitution substitution)
        {
            if (joined.Join is SqlNaturalQualifiedJoin { TableReference2: { HasValue: true, Value: SqlLateralTableFactor lateral } }
                && lateral.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value is SqlName name
                && substitution.Inlines(Name(name)))
                return joined.TableReference;

            return joined;
        }

        private static string Name(ISqlName name) => name.GetName(NameFormat.GetPrintedName);

        /// <summary>Reads a qualified column reference <c>qualifier.column</c> whose qualifier is a single name.</summary>
        private static bool TryReadQualifiedReference(SqlExprName name, out string qualifier, out string column)
        {
            qualifier = null;
            column = null;
            if (name is SqlQualifiedNameExprBase qualifiedName && qualifiedName.GetLeftPart() is { } left
                && left is not SqlQualifiedNameExprBase && qualifiedName.GetRightPart() is { } right)
            {
                qualifier = Name(left);
                column = Name(right);
                return true;
            }

            return false;
        }

        private sealed record InlinedApply(string Alias, IReadOnlyList<string> Columns)
        {
            /// <summary>Whether a name reads this apply: a reference qualified by its alias, or a single name that is one of its columns.</summary>
            public bool IsReadBy(SqlExprName name)
            {
                if (TryReadQualifiedReference(name, out var qualifier, out _))
                    return NameComparer.Equals(qualifier, Alias);

                // A bare name reads this apply when it matches one of its columns, even if another
                // source has the same column.
                return name is ISqlSingleNameExpr && Columns.Contains(Name(name), NameComparer);
            }
        }

        /// <summary>
        /// The aliases and columns of the row sources admitted so far.
        /// </summary>
        private sealed class AdmittedApplySet
        {
            private readonly HashSet<string> aliases = new(NameComparer);
            private readonly HashSet<string> columns = new(NameComparer);

            public void Add(InlinedApply apply)
            {
                aliases.Add(apply.Alias);
                columns.UnionWith(apply.Columns);
            }

            /// <summary>Whether the alias is admitted.</summary>
            public bool Contains(string alias) => aliases.Contains(alias);

            public bool Reads(SqlExprName name)
            {
                if (TryReadQualifiedReference(name, out var qualifier, out _))
                    return aliases.Contains(qualifier);

                return name is ISqlSingleNameExpr && columns.Contains(Name(name));
            }
        }

        /// <summary>
        /// Replaces reads of inlined apply columns by their cells: a qualified reference by its alias and column, an unqualified
        /// one by its column when only one inlined apply has it.
        /// </summary>
        private sealed class Substitution
        {
            /// <summary>The cells of each inlined apply, by alias and column.</summary>
            private readonly Dictionary<string, Dictionary<string, SqlExpr>> qualified = new(NameComparer);

            /// <summary>The cells by column, for columns that belong to a single inlined apply.</summary>
            private readonly Dictionary<string, SqlExpr> unqualified = new(NameComparer);
            private readonly HashSet<string> ambiguous = new(NameComparer);
            private readonly ICopyTrackerTokenSource copyTracker;

            public Substitution(ICopyTrackerTokenSource copyTracker)
            {
                this.copyTracker = copyTracker;
            }

            /// <summary>Whether the alias belongs to an inlined apply.</summary>
            public bool Inlines(string alias) => qualified.ContainsKey(alias);

            public void Add(InlinedApply apply, IReadOnlyList<SqlExpr> cells)
            {
                var byColumn = new Dictionary<string, SqlExpr>(NameComparer);
                qualified[apply.Alias] = byColumn;
                for (var position = 0; position < cells.Count; position++)
                {
                    var column = apply.Columns[position];
                    byColumn[column] = cells[position];
                    // Once a column is ambiguous it stays so: a third apply with the same column
                    // must not re-add it to the unqualified map after the second removed it.
                    if (!ambiguous.Contains(column) && !unqualified.TryAdd(column, cells[position]))
                        {
                            unqualified.Remove(column);
                            ambiguous.Add(column);
                        }
                }
            }

            public TNode Apply<TNode>(TNode node) where TNode : Compound
            {
                var searcher = new ReplaceSearcher
                {
                    Spec = RSpec<ReplaceState>.New<SqlExprName, ReplaceState, SqlExpr>((name, state) => Replace(name, state))
                };
                var result = node;
                searcher.Execute(ref result, Traversal.PreOrder, new ReplaceState { CopyTracker = copyTracker });
                return result;
            }

            private SqlExpr Replace(SqlExprName name, ReplaceState state)
            {
                // Names that are parts of a larger name, table factor names, function names and
                // @variables are never column reads and are kept.
                if (name is Tsql.TSqlAtNameExpr
                    || state.Parent is SqlExprName or SqlTableFactor
                    || state.Parent is SqlFunctionExpr function && ReferenceEquals(function.Name, name)
                    || !TryResolveCell(name, out var column, out var cell))
                    return name;

                // A select-list column keeps its column name as an alias.
                if (state.Parent is Tsql.TSqlSelectBody)
                    return Sql.ExprAlias(cell, Sql.AsClause(Sql.SimpleName(column), true));
                return cell;
            }

            private bool TryResolveCell(SqlExprName name, out string column, out SqlExpr cell)
            {
                cell = null;
                if (TryReadQualifiedReference(name, out var qualifier, out column))
                    return qualified.TryGetValue(qualifier, out var columns) && columns.TryGetValue(column, out cell);

                if (name is not ISqlSingleNameExpr)
                    return false;

                column = Name(name);
                return unqualified.TryGetValue(column, out cell);
            }
        }
    }
}
