namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.ValueExpressions;

/// <summary>
/// Reads the structured <c>EmbeddedSqlCommand</c> text that an Execute SQL Task (SSIS) or an Execute
/// Statement Task (SQL Script Task) carries. Every read is a function of the parse, so nothing here
/// depends on layout, keyword spacing, or quote style.
/// </summary>
internal static class EtlEmbeddedSqlReader
{
    /// <summary>
    /// How far a carried column is followed through a chain of value-preserving conversions.
    /// <see cref="UnchangedType"/> follows only groupings, so the column keeps its type.
    /// <see cref="JoinKey"/> also follows any type conversion and the unwrappers around one column:
    /// the fold that resolves a join key the SQL may have wrapped. <see cref="CarriedValue"/> follows
    /// a conversion to text or a number and the functions that pass their subject through.
    /// </summary>
    private enum PassThroughRules
    {
        UnchangedType,
        JoinKey,
        CarriedValue,
    }

    private const string FragmentWrapperTable = "T";
    private static readonly System.Text.RegularExpressions.Regex FromTokenPattern = new(
        @"\bFROM\s+([A-Za-z0-9_.\[\]""]+)",
        System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

    /// <summary>
    /// Generic unwrapping functions that return their first argument unchanged in value and type,
    /// so a reference reached through one of them is still an output of the call argument list.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> ValuePreservingSqlFunctions =
        new(StringComparer.OrdinalIgnoreCase)
        {
            "TRIM",
            "LTRIM",
            "RTRIM",
        };

    /// <summary>
    /// Conversions whose first argument is a target type name and whose second argument is the value
    /// being converted. Only a type whose values are text or a number passes the value through
    /// unchanged; a date, boolean, or other type rearranges the values, and no carried unit is known.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> TypeFirstSqlConversions =
        new(StringComparer.OrdinalIgnoreCase) { "CONVERT", "TRY_CONVERT" };

    /// <summary>
    /// Generic variadic functions that return the first non-<c>NULL</c> argument, so the result is
    /// one of its arguments. Whether the fallback argument is a zero literal is recorded separately.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> NullReplacingSqlFunctions =
        new(StringComparer.OrdinalIgnoreCase) { "ISNULL", "COALESCE" };

    private static Miberia.AnsiSql.AST.SqlEmit Sql => Miberia.AnsiSql.AST.SqlEmit.Instance;

    /// <summary>
    /// The table an embedded SQL command reads from: the first table of the first top-level select,
    /// declarations and set operations seen through. Every reference is a single table, so the first
    /// travels with what the command returns. Returns <c>null</c> only when the command has no
    /// select; text the grammar does not cover falls back to its first <c>FROM</c> token.
    /// </summary>
    internal static string ReferenceTableFromSqlCommand(
        string sqlCommand,
        IEtlEmbeddedSqlParser parser,
        SqlSymbolKeyFactory keyFactory = null)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return null;
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            // Text the grammar rejects falls back to a regex that takes the first FROM token as
            // written, with any brackets or quotes left in.
            return FirstFromToken(sqlCommand);
        }

        return ReferenceTableFromParsedSql(parsed, parser, keyFactory ?? SqlSymbolKeyFactory.Instance);
    }

    /// <summary>
    /// The table an embedded SQL command reads <paramref name="outputColumn" /> from, resolved against
    /// the same parse as <see cref="ReferenceTableFromSqlCommand" />. Returns <c>null</c> when the
    /// column does not select a table column, or cannot be tied to one table.
    /// </summary>
    internal static string ColumnSourceTableFromSqlCommand(
        string sqlCommand,
        string outputColumn,
        IEtlEmbeddedSqlParser parser,
        SqlSymbolKeyFactory keyFactory)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return null;
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            // The regex fallback here does not look at the column, so it returns the first FROM
            // table whatever column was asked for.
            return FirstFromToken(sqlCommand);
        }

        return ColumnSourceTableFromParsedSql(parsed, outputColumn, keyFactory);
    }

    /// <summary>
    /// The <c>WHERE</c> search condition filtering the rows an embedded SQL command returns, as the
    /// parse tree. Returns <c>null</c> when the command has no recoverable query or no filter, so
    /// text the grammar does not cover is read as having none.
    /// </summary>
    internal static SqlExpr SourceFilterFromSqlCommand(string sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return null;
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            // Unparseable text yields no filter and gets no regex fallback, so an unrecognised
            // filter is never reported.
            return null;
        }

        return WhereConditionFromParsedSql(parsed, parser);
    }

    /// <summary>
    /// Every <c>WHERE</c> search condition filtering the rows an embedded SQL command returns, one
    /// per set-operation arm, each with the qualified table the arm's filtered rows emit. An arm of a
    /// set operation only filters its own rows, so a filter on another arm's columns would silently
    /// mislabel the rows. Empty when the command has no recoverable query.
    /// </summary>
    internal static IReadOnlyList<(string ReferenceTable, SqlExpr Condition, IReadOnlySet<string> Columns)>
        SourceFiltersFromSqlCommand(string sqlCommand, IEtlEmbeddedSqlParser parser, SqlSymbolKeyFactory keyFactory = null)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return [];
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            return [];
        }

        var profile = parser.ProfileOf(parsed);
        var factory = keyFactory ?? SqlSymbolKeyFactory.Instance;
        var ctes = CommonTableExpressionsOf(profile, factory);

        if (!profile.HasOwnSetOperation)
        {
            // A command without its own set operation yields at most one filter, taken from the
            // outermost select.
            return ArmFilter(profile, profile.OutermostSelect, profile.StatementSelects, ctes, factory) is var only
                   && only.HasValue
                ? [only.Value]
                : [];
        }

        var filters = new List<(string, SqlExpr, IReadOnlySet<string>)>();
        // Each arm contributes its own filter, and an arm with no filter is skipped, so the list
        // can be shorter than the number of arms.
        foreach (var arm in profile.SetOperationArms)
        {
            if (ArmFilter(profile, arm.Body, arm.Selects, ctes, factory) is { } filter)
            {
                filters.Add(filter);
            }
        }

        return filters;
    }

    /// <summary>
    /// The filter a set-operation arm places over its own rows, with the qualified table those rows
    /// emit; an arm with no filter contributes nothing.
    /// </summary>
    private static (string ReferenceTable, SqlExpr Condition, IReadOnlySet<string> Columns)? ArmFilter(
        StatementProfile profile,
        SqlSelectBody body,
        System.Collections.Generic.IEnumerable<SqlSelectBody> candidates,
        System.Collections.Generic.IReadOnlyDictionary<string, SqlWithElement> ctes,
        SqlSymbolKeyFactory keyFactory)
    {
        if (body is null)
        {
            return null;
        }

        // A filter inherited through the arm's common table expressions applies to the arm's own
        // rows just as one written on the arm itself does, and stacking applies every one of them.
        var inherited = CteConditionsUnder(profile, body, ctes, keyFactory);
        // Inherited conditions come first and the arm's own filter last, so the folded condition
        // reads from innermost to outermost.
        var condition = Conjunction([..inherited.Conditions, body.WhereClause?.Condition]);
        if (condition is null)
        {
            return null;
        }

        // When the arm reads one table directly, the columns are those its own filter reads from
        // that table.
        var columns = inherited.Columns;
        // A direct single-table read replaces the inherited column set with the columns of the
        // arm's own filter, because no CTE sits between that filter and the table.
        if (ReadsOneTableDirectly(body, ctes, keyFactory))
        {
            columns = WhereColumnsOf(profile, body, keyFactory);
        }

        // The table is resolved from the candidate selects, so for a plain query it is the first
        // one any statement select reaches, not necessarily the outermost.
        return (ReferenceTableIn(profile, candidates, ctes, keyFactory), condition, columns);
    }

    /// <summary>
    /// Whether a select names exactly one table directly, rather than a common table expression.
    /// </summary>
    private static bool ReadsOneTableDirectly(
        SqlSelectBody body,
        System.Collections.Generic.IReadOnlyDictionary<string, SqlWithElement> ctes,
        SqlSymbolKeyFactory keyFactory)
    {
        if (SingleTableNameOf(body) is not { } tableName)
        {
            return false;
        }

        // A table name with no normalised key cannot match a CTE, so it is taken as a direct table
        // read.
        return IdentifierKey(tableName, keyFactory) is not { } tableKey || !ctes.ContainsKey(tableKey);
    }

    /// <summary>
    /// The table columns the select's own <c>WHERE</c> condition reads.
    /// </summary>
    private static HashSet<string> WhereColumnsOf(
        StatementProfile profile, SqlSelectBody body, SqlSymbolKeyFactory keyFactory)
    {
        var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var condition = body.WhereClause?.Condition;
        if (condition is null)
        {
            return columns;
        }

        columns.UnionWith(ColumnsReadBy(profile, condition, profile.RelationsOf(body), keyFactory));
        return columns;
    }

    /// <summary>
    /// Every table column an expression reads, by its unbracketed name.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<string> ColumnsReadBy(
        StatementProfile profile,
        SqlExpr expression,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory)
    {
        foreach (var name in profile.OperandNamesOf(expression))
        {
            if (TableColumnOf(profile, name, relations, keyFactory) is { } column)
            {
                yield return column;
            }
        }
    }

    /// <summary>
    /// The unbracketed table column a single or qualified name resolves to, or <c>null</c>.
    /// </summary>
    private static string TableColumnOf(
        StatementProfile profile,
        SqlExprName name,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory)
    {
        if (name is not (ISqlSingleNameExpr or ISqlQualifiedName))
        {
            return null;
        }

        return RelationOf(profile, name, relations, keyFactory)
                ?.Resolve(name.GetName(NameFormat.DoubleQuotes) ?? string.Empty) is { } resolved
            ? resolved.Item2.StripIdentifierDelimiters()
            : null;
    }

    /// <summary>
    /// The search condition a bare predicate fragment reads as, parsed as the filter of a select over
    /// <paramref name="table"/>, or over a placeholder table when none is given.
    /// </summary>
    internal static SqlExpr ConditionFromPredicateFragment(string fragment, string table, IEtlEmbeddedSqlParser parser)
    {
        if (string.IsNullOrWhiteSpace(fragment))
        {
            return null;
        }

        var wrapper = FragmentWrapperTable;
        if (!string.IsNullOrWhiteSpace(table))
        {
            wrapper = table.Trim();
        }

        // The fragment is read as the WHERE of a one-table select, so bare column names in it
        // resolve against that single table. The placeholder table stands in when no table is
        // given.
        return SourceFilterFromSqlCommand("SELECT 1 FROM " + wrapper + " WHERE " + fragment.Trim(), parser);
    }

    /// <summary>
    /// Every join of the command that has a join condition, with its declared join type.
    /// </summary>
    internal static IReadOnlyList<(string JoinType, SqlExpr Condition)> JoinsFromSqlCommand(
        string sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        var structure = parser.ParseStructure(sqlCommand);
        if (structure is null)
        {
            return [];
        }

        var joins = new List<(string JoinType, SqlExpr Condition)>();
        foreach (var joined in parser.ProfileOf(structure).Joins)
        {
            if (joined.GetJoinCondition() is { } condition)
            {
                joins.Add((joined.GetDeclaredJoinType()?.GetJoinTypeName(), condition));
            }
        }

        return joins;
    }

    /// <summary>
    /// The conjuncts of the outermost inner joins' conditions that bind a column to a literal; such a
    /// conjunct filters the rows just as a <c>WHERE</c> condition would.
    /// </summary>
    internal static IReadOnlyList<SqlExpr> JoinLiteralFiltersFromSqlCommand(string sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return [];
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            return [];
        }

        var profile = parser.ProfileOf(parsed);
        // Only the outermost select of a plain query is considered; a set operation gives none,
        // because a join filter there would belong to a single arm.
        if (profile.OutermostSelect?.FromClause is null || profile.HasOwnSetOperation)
        {
            return [];
        }

        var filters = new List<SqlExpr>();
        foreach (var joined in profile.RowPreservedOutermostJoins)
        {
            // Outer joins are skipped, because a literal in their join condition limits matching
            // rather than dropping rows.
            if (!IsInnerJoin(joined) || joined.GetJoinCondition() is not { } condition)
            {
                continue;
            }

            // Only the literal-binding conjuncts are kept, and they are re-folded, so any
            // column-to-column equality in the same join is left out.
            if (Conjunction(ConjunctsOf(condition).Where(BindsLiteral)) is { } filter)
            {
                filters.Add(filter);
            }
        }

        return filters;
    }

    /// <summary>Whether a join is an inner join, which a join without a declared type is.</summary>
    private static bool IsInnerJoin(SqlJoinedTable joined) =>
        string.Equals(joined.GetDeclaredJoinType()?.GetJoinTypeName() ?? "inner", "inner", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The conjuncts of a condition, seen through <c>AND</c> and parentheses.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<SqlExpr> ConjunctsOf(SqlExpr condition) =>
        condition.GetExpr() switch
        {
            SqlAnd and => ConjunctsOf(and.Left).Concat(ConjunctsOf(and.Right)),
            SqlParenthesizedBooleanValueExpression grouped => ConjunctsOf(grouped.BooleanValueExpression),
            _ => [condition],
        };

    /// <summary>Whether a conjunct binds a column to a literal.</summary>
    private static bool BindsLiteral(SqlExpr conjunct) =>
        SqlWhereFilterPredicate.BindsLiteralColumnAtom(
            EtlBranchPredicate.DecomposeBare(conjunct, NodePrinter.PrettyPrint(conjunct)?.Trim() ?? string.Empty));

    /// <summary>
    /// The aliases the command declares, keyed by alias name: a derived table's alias exposes its
    /// select list, and a base table's alias exposes the table itself.
    /// </summary>
    internal static IReadOnlyDictionary<string, EtlEmbeddedTableAlias> TableAliasesFromSqlCommand(
        string sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        var aliases = new Dictionary<string, EtlEmbeddedTableAlias>(StringComparer.OrdinalIgnoreCase);
        var structure = parser.ParseStructure(sqlCommand);
        if (structure is null)
        {
            return aliases;
        }

        var profile = parser.ProfileOf(structure);
        foreach (var derived in profile.DerivedTables)
        {
            var name = derived.GetName()?.GetName(NameFormat.DoubleQuotes);
            if (!string.IsNullOrEmpty(name))
            {
                // Derived tables are added before base-table aliases, and TryAdd keeps the first
                // entry, so a derived table's alias wins over a base table with the same alias. An
                // unresolvable derived table still reserves the name with an empty alias.
                aliases.TryAdd(name, DerivedTableAlias(profile, derived, 0) ?? new EtlEmbeddedTableAlias(null, null, null));
            }
        }

        foreach (var table in profile.Tables)
        {
            var alias = table.GetTableAlias()?.GetName(NameFormat.DoubleQuotes);
            var baseTable = BaseTableOf(table);
            // Only aliased base tables are added; an unaliased table is reached by its own name
            // elsewhere.
            if (!string.IsNullOrEmpty(alias) && baseTable is not null)
            {
                aliases.TryAdd(alias, EtlEmbeddedTableAlias.Table(baseTable));
            }
        }

        return aliases;
    }

    /// <summary>
    /// Every distinct base table the command reads, in order of appearance.
    /// </summary>
    internal static IReadOnlyList<string> TablesFromSqlCommand(string sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        var structure = parser.ParseStructure(sqlCommand);
        if (structure is null)
        {
            return [];
        }

        var tables = new List<string>();
        foreach (var table in parser.ProfileOf(structure).Tables)
        {
            var name = BaseTableOf(table);
            // Duplicates are compared ignoring case, and the first spelling seen is kept.
            if (name is not null && !tables.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                tables.Add(name);
            }
        }

        return tables;
    }

    /// <summary>
    /// The tables a joined outermost select reads and the correlation names each is addressed by,
    /// or <c>null</c> when the select does not read several relations.
    /// </summary>
    internal static EtlEmbeddedJoinedFilter JoinedFilterFromSqlCommand(string sqlCommand, IEtlEmbeddedSqlParser parser)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return null;
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            return null;
        }

        var profile = parser.ProfileOf(parsed);
        var select = profile.OutermostSelect;
        if (select is null || profile.HasOwnSetOperation)
        {
            return null;
        }

        var relations = profile.RelationsOf(select);
        // Fewer than two relations is not a join, so null is returned.
        if (relations.Count < 2)
        {
            return null;
        }

        var tables = new List<string>();
        var correlations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in relations.OfType<SqlTableOrQueryFactor>())
        {
            if (BaseTableOf(table) is not { } tableName)
            {
                continue;
            }

            if (!tables.Contains(tableName, StringComparer.OrdinalIgnoreCase))
            {
                tables.Add(tableName);
            }

            if (CorrelationName(table) is { Length: > 0 } correlation)
            {
                // Correlation names are stored without delimiters and trimmed, and the first table
                // for a repeated correlation wins.
                correlations.TryAdd(correlation.StripIdentifierDelimiters().Trim(), tableName);
            }
        }

        return new EtlEmbeddedJoinedFilter(tables, correlations);
    }

    /// <summary>
    /// Every distinct divisor the outermost select's items divide by. A select through <c>*</c> or
    /// an arm of a set operation yields none.
    /// </summary>
    internal static IReadOnlyList<EtlEmbeddedDivisor> DivisorsFromSqlCommand(
        string sqlCommand, IEtlEmbeddedSqlParser parser, SqlSymbolKeyFactory keyFactory)
    {
        var structure = parser.ParseStructure(sqlCommand);
        if (structure is null)
        {
            return [];
        }

        var profile = parser.ProfileOf(structure);
        var select = profile.OutermostSelect;
        if (select is null || profile.OutermostSelectIsSetOperationArm)
        {
            return [];
        }

        var relations = profile.RelationsOf(select);
        var divisors = new List<EtlEmbeddedDivisor>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in select.Columns)
        {
            // One star item discards every divisor already collected, consistent with the
            // select-item reading.
            if (item is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return [];
            }

            if (ExpressionOf(item) is not { } expression)
            {
                continue;
            }

            var outputName = OutputName(item);
            foreach (var division in profile.DivisionsOf(expression))
            {
                // Only the right-hand side of each division is examined, because that is the
                // divisor.
                if (DivisorOf(profile, division.Right, relations, keyFactory, outputName) is { } divisor
                    && seen.Add(string.Join('\u001f', outputName, divisor.Column, string.Join('.', divisor.Tables))))
                {
                    divisors.Add(divisor);
                }
            }
        }

        return divisors;
    }

    /// <summary>
    /// Where each item of the outermost select comes from: the table column it passes on, or, for a
    /// computed item, its text, the columns it reads, its structured value, and the column it carries.
    /// A select through <c>*</c> or an arm of a set operation yields none.
    /// </summary>
    internal static IReadOnlyList<EtlEmbeddedSelectItem> SelectItemOriginsFromSqlCommand(
        string sqlCommand,
        IEtlEmbeddedSqlParser parser,
        SqlSymbolKeyFactory keyFactory,
        bool requireUnchangedType = false)
    {
        var structure = parser.ParseStructure(sqlCommand);
        if (structure is null)
        {
            return [];
        }

        var profile = parser.ProfileOf(structure);
        var select = profile.OutermostSelect;
        if (select is null || profile.OutermostSelectIsSetOperationArm)
        {
            return [];
        }

        var relations = profile.RelationsOf(select);
        var items = new List<EtlEmbeddedSelectItem>();
        // JoinKey is the default so an item under a conversion or trim still maps to its column.
        // When the caller requires an unchanged type, only groupings are seen through.
        var rules = PassThroughRules.JoinKey;
        if (requireUnchangedType)
        {
            rules = PassThroughRules.UnchangedType;
        }

        foreach (var item in select.Columns)
        {
            // A star item makes the output list unknowable from the items alone, so the whole
            // result is dropped rather than returned as a partial list.
            if (item is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return [];
            }

            var outputName = OutputName(item);
            // The rules chosen above decide whether a converted column still counts as a
            // passed-through column or falls to the computed-item branch below.
            var columnRef = PassedColumnOf(ExpressionOf(item), rules, out _);
            if (columnRef is null)
            {
                // Computed items keep the aliased expression when there is one, so the alias name
                // itself never appears in the printed text or in the operands.
                var expression = item is ISqlColumnAlias alias ? alias.GetExpression() : item;
                var text = (expression is null ? null : NodePrinter.PrettyPrint(expression)?.Trim()) ?? string.Empty;
                items.Add(new EtlEmbeddedSelectItem(outputName, null, null, text)
                {
                    Operands = expression is null
                        ? []
                        : OperandColumns(profile, expression, relations, keyFactory)
                            .Select(operand => operand.Resolved)
                            .GroupBy(column => column.Table + "\u0001" + column.Column, StringComparer.OrdinalIgnoreCase)
                            .Select(group => group.First())
                            .ToList(),
                    ValueExpression = expression is null ? null : StructuredValue(profile, expression, relations, keyFactory),
                    CarriedColumn = CarriedColumnOf(profile, expression, relations, keyFactory),
                });
            }
            else
            {
                // The same rules are passed on, so a derived-table output is resolved under the
                // same pass-through reading as the outer item.
                var resolved = RelationOf(profile, columnRef, relations, keyFactory, 0, rules)
                    ?.Resolve(columnRef.GetName(NameFormat.DoubleQuotes) ?? string.Empty);
                // An item whose column cannot be tied to one relation is still emitted with only
                // its output name, so the item count always matches the select list.
                items.Add(resolved is { } origin
                    ? new EtlEmbeddedSelectItem(outputName, origin.Item1, origin.Item2, null)
                    : new EtlEmbeddedSelectItem(outputName, null, null, null));
            }
        }

        return items;
    }

    /// <summary>
    /// The table a plain <c>SELECT *</c> over one table reads, or <c>null</c> for any other command.
    /// </summary>
    internal static string SelectAllTableFromSqlCommand(
        string sqlCommand, IEtlEmbeddedSqlParser parser, SqlSymbolKeyFactory keyFactory)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return null;
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            return null;
        }

        var profile = parser.ProfileOf(parsed);
        var select = profile.OutermostSelect;
        // Only exactly one star item counts; a star beside other items, or a star over a CTE or a
        // join, returns null.
        if (select is null
            || profile.HasOwnSetOperation
            || profile.OutermostSelectIsSetOperationArm
            || select.Columns.Count != 1
            || select.Columns.First() is not ISqlSelectAllColumns { HasAsterisk: true }
            || !ReadsOneTableDirectly(select, CommonTableExpressionsOf(profile, keyFactory), keyFactory))
        {
            return null;
        }

        return SingleTableNameOf(select);
    }

    /// <summary>
    /// Every column of its one table that a single-table select reads, in its items or its filter,
    /// with the output name of an item that passes the column on unchanged in type, and the literal
    /// the filter compares the column to.
    /// </summary>
    internal static IReadOnlyList<EtlEmbeddedReadColumn> ReadColumnsFromSqlCommand(
        string sqlCommand, IEtlEmbeddedSqlParser parser, SqlSymbolKeyFactory keyFactory)
    {
        if (string.IsNullOrWhiteSpace(sqlCommand))
        {
            return [];
        }

        var parsed = parser.Parse(sqlCommand);
        if (parsed is null)
        {
            return [];
        }

        var profile = parser.ProfileOf(parsed);
        var select = profile.OutermostSelect;
        if (select is null
            || profile.HasOwnSetOperation
            || !ReadsOneTableDirectly(select, CommonTableExpressionsOf(profile, keyFactory), keyFactory))
        {
            return [];
        }

        var relations = profile.RelationsOf(select);
        var condition = select.WhereClause?.Condition;
        var collector = new ReadColumnCollector(ComparedLiterals(condition));
        foreach (var item in select.Columns)
        {
            // A star anywhere means the read columns cannot be listed, so none are returned.
            if (item is ISqlSelectAllColumns { HasAsterisk: true })
            {
                return [];
            }

            if (ColumnRefOf(item, out var keepsType) is { } columnRef)
            {
                string outputName = null;
                // The output name is attached only when no conversion stood on the path, so a
                // converted column is still listed but is not mapped to an output.
                if (keepsType)
                {
                    outputName = (OutputName(item) ?? string.Empty).StripIdentifierDelimiters();
                }

                collector.Add(TableColumnOf(profile, columnRef, relations, keyFactory), outputName);
            }
            else if (ExpressionOf(item) is { } expression)
            {
                foreach (var column in ColumnsReadBy(profile, expression, relations, keyFactory))
                {
                    collector.Add(column, null);
                }
            }
        }

        if (condition is not null)
        {
            foreach (var column in ColumnsReadBy(profile, condition, relations, keyFactory))
            {
                collector.Add(column, null);
            }
        }

        return collector.Columns;
    }

    /// <summary>The expression a select item carries: its aliased expression, or the item itself.</summary>
    private static SqlExpr ExpressionOf(SqlExpr item) =>
        item is ISqlColumnAlias alias ? alias.GetExpression() : item;

    /// <summary>
    /// The literal each single column of a condition is compared to, keyed by unbracketed column.
    /// </summary>
    private static Dictionary<string, string> ComparedLiterals(SqlExpr condition)
    {
        var literals = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (condition is not null)
        {
            CollectComparedLiterals(
                EtlBranchPredicate.DecomposeBare(condition, NodePrinter.PrettyPrint(condition)?.Trim() ?? string.Empty),
                literals);
        }

        return literals;
    }

    /// <summary>
    /// Records, for every atom over exactly one column, the first literal it compares the column to;
    /// the first literal found for a column wins.
    /// </summary>
    private static void CollectComparedLiterals(PredicateNode node, Dictionary<string, string> literals)
    {
        if (node is null)
        {
            return;
        }

        // Only atoms over exactly one column are considered. TryAdd keeps the first literal seen
        // in a depth-first walk, so for a = 1 OR a = 2 the column maps to 1.
        if (node.Kind == "atom"
            && node.Columns?.FirstOrDefault() is { } column
            && !node.Columns.Skip(1).Any()
            && column.StripIdentifierDelimiters() is { } name
            && node.Operands?.FirstOrDefault(operand => operand.Kind == "literal") is { Text: { } text })
        {
            literals.TryAdd(name, text);
        }

        foreach (var child in node.Children ?? Array.Empty<PredicateNode>())
        {
            CollectComparedLiterals(child, literals);
        }
    }

    /// <summary>
    /// The own <c>WHERE</c> condition of every common table expression the <paramref name="body"/>
    /// reads directly or transitively, innermost first. Each body is the level's own: HAVING,
    /// GROUP BY, ORDER BY, and column lists are left where they are, and a level whose body is a set
    /// operation stops the walk. The columns the conditions read are the level's own only when the
    /// body names one single table, and only when every level passes the column through unchanged;
    /// the stack pass stages each condition at the level that declares it, under that level's own
    /// name of the column, so any other name would leave the deeper conditions reading columns the
    /// level never carries.
    /// </summary>
    private static (System.Collections.Generic.IReadOnlyList<SqlExpr> Conditions,
        System.Collections.Generic.IReadOnlySet<string> Columns) CteConditionsUnder(
        StatementProfile profile,
        SqlSelectBody body,
        System.Collections.Generic.IReadOnlyDictionary<string, SqlWithElement> ctes,
        SqlSymbolKeyFactory keyFactory)
    {
        var levels = new List<(SqlWithElement Cte, SqlSelectBody Own)>();
        var bodies = new List<SqlSelectBody> { body };
        var visited = new HashSet<string>(StringComparer.Ordinal);
        var current = body;
        var singleTable = true;
        // The walk follows a single-table select into each CTE it names, level by level, and stops
        // at the first name that is not a CTE, which is the base table.
        while (SingleTableNameOf(current) is { } tableName
               && IdentifierKey(tableName, keyFactory) is { } tableKey
               && ctes.TryGetValue(tableKey, out var cte))
        {
            // A CTE seen before means a cycle. A set-operation body or a CTE without its own
            // select also ends the walk. Each of these marks the column set as unusable, while the
            // conditions gathered so far are kept.
            if (!visited.Add(tableKey) || profile.IsSetOperation(cte)
                                       || profile.OwnSelectOf(cte) is not { } own)
            {
                singleTable = false;
                break;
            }

            levels.Add((cte, own));
            bodies.Add(own);
            current = own;
        }

        // Conditions are reversed so the innermost CTE's filter comes first, matching the order
        // the stacked filters apply in.
        var conditions = levels.Select(level => level.Own.WhereClause?.Condition)
            .OfType<SqlExpr>()
            .Reverse()
            .ToList();
        var singleTableColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // With no CTE levels, a broken walk, or a chain that does not end on one named table, no
        // columns are offered, though the conditions still are.
        if (levels.Count == 0 || !singleTable || SingleTableNameOf(current) is null)
        {
            return (conditions, singleTableColumns);
        }

        // The columns every condition predicates; the ones no level carries are left out of the
        // set rather than widening the shape of the body that is reported.
        var unoffered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Index 0 is the arm body itself, and index i+1 is levels[i]'s own select. Skip(index)
        // therefore checks the levels from the one beneath the predicate's select down to the
        // base.
        for (var index = 0; index < bodies.Count; index++)
        {
            if (bodies[index].WhereClause?.Condition is not { } predicate)
            {
                continue;
            }

            foreach (var column in EtlSourceFilterPredicates.ReferencedColumns(predicate))
            {
                if (column.StripIdentifierDelimiters() is not { } name)
                {
                    continue;
                }

                // A column read by one predicate is offered only when every level below that
                // predicate carries it under the same name.
                if (levels.Skip(index).All(level => PassesColumnThrough(level.Cte, level.Own, column, keyFactory)))
                {
                    singleTableColumns.Add(name);
                }
                else
                {
                    unoffered.Add(name);
                }
            }
        }

        // A column refused at any level is removed even if another predicate offered it, so one
        // failing path excludes the name entirely.
        singleTableColumns.ExceptWith(unoffered);
        return (conditions, singleTableColumns);
    }

    /// <summary>
    /// Whether a common table expression passes <paramref name="column"/> through unchanged: the
    /// level selects it under the same name from a column of that name, or through <c>*</c>, and the
    /// level declares no column list of its own over its rows, because the stack pass stages each
    /// condition under that level's own name of the column.
    /// </summary>
    private static bool PassesColumnThrough(
        SqlWithElement cte, SqlSelectBody own, string column, SqlSymbolKeyFactory keyFactory)
    {
        // A CTE with an explicit column list renames its outputs, so none is treated as passed
        // through.
        if (cte is not SqlCommonTableExpression { WithColumnNameList.HasValue: false })
        {
            return false;
        }

        var passesAll = false;
        foreach (var item in own.Columns)
        {
            if (item is ISqlSelectAllColumns { HasAsterisk: true })
            {
                passesAll = true;
            }
            else if (SameIdentifier(OutputName(item), column, keyFactory))
            {
                return (item is ISqlColumnAlias alias
                           ? alias.GetExpression()
                           : item) is SqlExprName name
                       && SameIdentifier(name.GetName(NameFormat.DoubleQuotes), column, keyFactory);
            }
        }

        // With no named item, a star item alone carries the column through.
        return passesAll;
    }

    /// <summary>
    /// The conditions folded into one search condition; an <c>OR</c> condition is wrapped in its own
    /// parentheses so the conjunction does not rebind it.
    /// </summary>
    private static SqlExpr Conjunction(System.Collections.Generic.IEnumerable<SqlExpr> conditions)
    {
        SqlExpr combined = null;
        // Nulls are skipped, so an arm without its own WHERE clause still yields the inherited
        // conditions, and all nulls yield null.
        foreach (var condition in conditions.OfType<SqlExpr>())
        {
            // Each side is parenthesised when it is an OR, so the result reads as one AND chain;
            // an unwrapped OR would bind wrongly once folded into AND.
            combined = combined is null ? condition : Sql.And(Grouped(combined), Grouped(condition));
        }

        return combined;
    }

    /// <summary>
    /// Wraps an <c>OR</c> condition in parentheses, so the reading it settles is the one the folded
    /// condition still carries.
    /// </summary>
    private static SqlExpr Grouped(SqlExpr condition) =>
        condition is SqlOr ? Sql.ParenthesizedExpr(new SqlExpr[] { condition }) : condition;

    /// <summary>
    /// The authored common table expressions of the statement, keyed by normalised name; when
    /// a name is declared more than once the first wins, as the first declaration shadows the rest.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, SqlWithElement> CommonTableExpressionsOf(
        StatementProfile profile, SqlSymbolKeyFactory keyFactory)
    {
        var ctes = new Dictionary<string, SqlWithElement>(StringComparer.Ordinal);
        foreach (var cte in profile.Ctes)
        {
            // TryAdd keeps the first declaration of a duplicated name.
            if (IdentifierKey(cte.GetName(), keyFactory) is { } key)
            {
                ctes.TryAdd(key, cte);
            }
        }

        return ctes;
    }

    /// <summary>
    /// The reference table of a parsed command: the first one any of its statement selects reaches.
    /// </summary>
    private static string ReferenceTableFromParsedSql(
        AstSource parsed, IEtlEmbeddedSqlParser parser, SqlSymbolKeyFactory keyFactory)
    {
        var profile = parser.ProfileOf(parsed);
        return ReferenceTableIn(profile, profile.StatementSelects, CommonTableExpressionsOf(profile, keyFactory), keyFactory);
    }

    /// <summary>
    /// The first reference table any of the candidate selects reaches, or <c>null</c>.
    /// </summary>
    private static string ReferenceTableIn(
        StatementProfile profile,
        System.Collections.Generic.IEnumerable<SqlSelectBody> candidates,
        System.Collections.Generic.IReadOnlyDictionary<string, SqlWithElement> ctes,
        SqlSymbolKeyFactory keyFactory)
    {
        foreach (var candidate in candidates)
        {
            if (ReferenceTableOf(profile, candidate, ctes, keyFactory, new HashSet<string>(StringComparer.Ordinal)) is { } table)
            {
                return table;
            }
        }

        return null;
    }

    /// <summary>
    /// The single table a select reads, followed through common table expressions down to a base
    /// table; a cycle or a set-operation declaration yields <c>null</c>.
    /// </summary>
    private static string ReferenceTableOf(
        StatementProfile profile,
        SqlSelectBody body,
        System.Collections.Generic.IReadOnlyDictionary<string, SqlWithElement> ctes,
        SqlSymbolKeyFactory keyFactory,
        HashSet<string> visited)
    {
        if (SingleTableNameOf(body) is not { } tableName)
        {
            return null;
        }

        // A name that is not a declared CTE is the base table and is returned as written.
        if (IdentifierKey(tableName, keyFactory) is not { } tableKey || !ctes.TryGetValue(tableKey, out var cte))
        {
            return tableName;
        }

        // Each candidate starts from a fresh visited set, so a cycle in one chain does not block
        // other candidates. A revisited name returns null rather than recursing forever.
        return visited.Add(tableKey) && !profile.IsSetOperation(cte) && profile.OwnSelectOf(cte) is { } own
            ? ReferenceTableOf(profile, own, ctes, keyFactory, visited)
            : null;
    }

    /// <summary>
    /// The <c>WHERE</c> search condition of the outermost select, or <c>null</c> when there is none.
    /// </summary>
    private static SqlExpr WhereConditionFromParsedSql(AstSource parsed, IEtlEmbeddedSqlParser parser)
    {
        return parser.ProfileOf(parsed).OutermostSelect?.WhereClause?.Condition;
    }

    /// <summary>
    /// The table the output column comes from: its expression's qualifier names the table directly,
    /// including through an alias of a declared table; an unqualified column of a single-table select
    /// belongs to that table. Expressions (a literal, a function call) carry no table column.
    /// </summary>
    private static string ColumnSourceTableFromParsedSql(AstSource parsed, string outputColumn,
        SqlSymbolKeyFactory keyFactory)
    {
        // The profile is built straight from the parse root, not through the parser, unlike the
        // other readers.
        var profile = StatementProfile.Collect(parsed.Root);
        var select = profile.OutermostSelect;
        if (select?.FromClause is null)
        {
            return null;
        }

        // The output column is matched through identifier normalisation, so bracketed or
        // differently cased names agree; only the first match is used.
        var column = select.Columns.FirstOrDefault(item => SameIdentifier(OutputName(item), outputColumn, keyFactory));
        var expressionName = column switch
        {
            ISqlColumnAlias alias => alias.GetExpression() as SqlExprName,
            SqlExprName name => name,
            _ => null,
        };
        if (expressionName is null)
        {
            return null;
        }

        var tables = profile.RelationsOf(select).OfType<SqlTableOrQueryFactor>().ToList();
        var qualifier = (expressionName as ISqlQualifiedName)?.GetLeftPart()?.GetName(NameFormat.DoubleQuotes);
        // An unqualified column is attributed only when the select reads exactly one table.
        if (string.IsNullOrEmpty(qualifier))
        {
            return tables.Count == 1 ? BaseTableOf(tables[0]) : null;
        }

        var matches = tables
            .Where(table => SameIdentifier(
                table.GetTableAlias()?.GetName(NameFormat.DoubleQuotes)
                ?? table.GetBaseTableName()?.GetName(NameFormat.DoubleQuotes),
                qualifier,
                keyFactory))
            .ToList();
        // A qualifier matching several tables is ambiguous, so null is returned.
        return matches.Count == 1 ? BaseTableOf(matches[0]) : null;
    }

    /// <summary>The column name a select item emits: its alias, or the rendered source itself.</summary>
    private static string OutputName(SqlExpr column) => column switch
    {
        ISqlColumnAlias alias => alias.GetAliasName(),
        SqlExprName name => name.GetName(NameFormat.DoubleQuotes),
        _ => null,
    };

    /// <summary>
    /// The single table column an output select item reads, possibly through a chain of
    /// value-preserving conversions, or <c>null</c> when its value is computed rather than copied.
    /// </summary>
    private static SqlExprName ColumnRefOf(SqlExpr column) => ColumnRefOf(column, out _);

    /// <summary>
    /// The column an output select item reads and whether its value reaches it unchanged: an
    /// unwrapper hides the same values behind a function, a conversion keeps them but may turn them
    /// into a different kind; either keeps the reference. Conditionals, row-derived values, and
    /// arithmetic give up so the derivation is left to a human. Keeping their value and keeping the
    /// column's unit are separate questions, so the type is returned rather than folded away.
    /// </summary>
    private static SqlExprName ColumnRefOf(SqlExpr column, out bool keepsType)
    {
        // JoinKey rules are used here so a column wrapped in any conversion is still found.
        // keepsType is then false whenever a conversion lay on the path, because the unit may no
        // longer be the column's own.
        var reference = PassedColumnOf(ExpressionOf(column), PassThroughRules.JoinKey, out var passedCast);
        keepsType = !passedCast;
        return reference;
    }

    /// <summary>
    /// Every table column an expression reads, each with its source text as authored, resolved
    /// through table aliases per statement scope, including inside subqueries, set-operation arms,
    /// and common-table declarations.
    /// </summary>
    private static System.Collections.Generic.IReadOnlyList<(
        string Expression,
        (string Table, string Column) Resolved)> OperandColumns(
        StatementProfile profile,
        SqlExpr expression,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory)
    {
        var operands = new List<(string Expression, (string Table, string Column) Resolved)>();
        foreach (var columnRef in profile.OperandNamesOf(expression))
        {
            if (RelationOf(
                    profile,
                    columnRef,
                    relations,
                    keyFactory)?.Resolve(columnRef.GetName(NameFormat.DoubleQuotes) ?? string.Empty)
                is { } resolved)
            {
                operands.Add((
                    columnRef.RenderSource().StripIdentifierDelimiters().Trim(),
                    resolved));
            }
        }

        return operands;
    }

    /// <summary>
    /// The output expression as a structured value: a visitor turns the parsed operators into
    /// nodes, and every resolvable column reference is rewritten to its table and column while
    /// keeping the authored text. Returns <c>null</c> when the expression cannot be visited.
    /// </summary>
    private static ValueNode StructuredValue(StatementProfile profile,
        SqlExpr expression,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory)
    {
        ValueNode node;
        try
        {
            node = expression.Accept(new EtlValueNodeVisitor());
        }
        catch (Exception)
        {
            return null;
        }

        var resolved = new Dictionary<string, (string Table, string Column)>(StringComparer.OrdinalIgnoreCase);
        // Two references rendered the same may resolve to different tables; the first wins.
        foreach (var (text, value) in OperandColumns(profile, expression, relations, keyFactory))
        {
            resolved.TryAdd(text, value);
        }

        // Leaves whose text resolved are rewritten to table-qualified references while keeping
        // their authored text; every other leaf is left unchanged.
        return new ValueNodeColumnRewriter().Rewrite(node, leaf =>
            leaf.Column is { } name && resolved.TryGetValue(name, out var value)
                ? ValueNode.ColumnRef($"{value.Table}.{value.Column}", leaf.Text)
                : leaf);
    }

    /// <summary>
    /// The query column an expression carries unchanged, which may be under a rename.
    /// </summary>
    private static (string Table, string Column)? CarriedColumnOf(
        StatementProfile profile,
        SqlExpr expression,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory)
    {
        if (CarriedColumnRefOf(expression) is not { } columnRef)
        {
            return null;
        }

        var columnName = columnRef.GetName(NameFormat.DoubleQuotes) ?? string.Empty;
        return RelationOf(profile, columnRef, relations, keyFactory)?.Resolve(columnName);
    }

    /// <summary>
    /// The column reference an expression carries unchanged, unwrapping value-preserving conversions.
    /// </summary>
    private static SqlExprName CarriedColumnRefOf(SqlExpr expression) =>
        PassedColumnOf(expression, PassThroughRules.CarriedValue, out _);

    /// <summary>
    /// The column reference an expression passes on under <paramref name="rules"/>, reached by
    /// recognising shapes rather than printed text: a grouping, a rule's conversion, or a value-
    /// preserving unwrapping function. Conditionals are opaque leaves, and arithmetic is a binary
    /// expression, so neither is seen through. A step the rules do not name yields <c>null</c>.
    /// <paramref name="passedCast"/> is whether anything on the path was a type conversion.
    /// </summary>
    private static SqlExprName PassedColumnOf(SqlExpr expression, PassThroughRules rules, out bool passedCast)
    {
        IValueExpressionShape current = expression;
        var shape = new PassThroughShape(rules);
        // The loop ends as soon as a step names a column, or when a step returns null because the
        // rules do not accept that shape; an argument wrapper is crossed without a visit, so it
        // never counts as a step.
        while (current is not null && shape.Reached is null)
        {
            // A SqlArgument is only a wrapper around the written expression, so it is unwrapped
            // directly rather than sent through the visitor, which would not count it as a shape.
            current = current is SqlArgument argument
                ? argument.Expr
                : shape.Step(current);
        }

        passedCast = shape.PassedCast;
        return shape.Reached;
    }

    /// <summary>
    /// The divisor an arithmetic expression divides by, accepted when it is one table column,
    /// optionally under a function that replaces only its null; whether that fallback is a zero
    /// literal is recorded. A column no relation binds is taken, when unqualified, from every table
    /// the select reads.
    /// </summary>
    private static EtlEmbeddedDivisor DivisorOf(
        StatementProfile profile,
        SqlExpr divisor,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory,
        string item)
    {
        var zerosNulls = false;
        var operand = divisor;
        // The null-replacing wrapper is seen through only with at least two arguments. The last
        // argument is the fallback that is checked for zero, and the first is the divided value.
        if (Unwrapped(operand) is SqlFunctionExpr function &&
            NullReplacingSqlFunctions.Contains(function.GetNodeName() ?? string.Empty) &&
            function.GetArguments().ToList() is { Count: >= 2 } functionArguments)
        {
            // For example, ISNULL(q, 0) records zerosNulls as true, and COALESCE(q, r, 1) records
            // false; only the final argument counts.
            zerosNulls = IsZeroLiteral(functionArguments[^1]);
            operand = functionArguments[0];
        }

        if (CarriedColumnRefOf(operand) is not { } columnRef)
        {
            return null;
        }

        var columnName = columnRef.GetName(NameFormat.DoubleQuotes) ?? string.Empty;
        if (RelationOf(profile, columnRef, relations, keyFactory)?.Resolve(columnName)
            is { } resolved)
        {
            return new EtlEmbeddedDivisor([resolved.Item1], resolved.Item2, zerosNulls, item);
        }

        // No FROM relation binds the column's alias. An unqualified column has no alias to bind, so
        // its source is taken as every select's FROM relation; a qualified column names its table in
        // its own alias, which the lookup above already matched against every relation.
        if (columnRef is ISqlQualifiedName)
        {
            return null;
        }

        // An unqualified column in a multi-table select is attributed to every distinct base
        // table, so several tables may appear; derived tables add nothing, because BaseTableOf
        // returns null for them.
        var tables = relations
            .OfType<SqlTableOrQueryFactor>()
            .Select(BaseTableOf)
            .OfType<string>()
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        return tables.Count == 0 ? null : new EtlEmbeddedDivisor(tables, columnName.StripIdentifierDelimiters().Trim(), zerosNulls, item);
    }

    /// <summary>
    /// An expression seen through argument wrappers and single-expression parentheses.
    /// </summary>
    private static SqlExpr Unwrapped(SqlExpr expression)
    {
        var current = expression;
        while (current is not null)
        {
            if (current is SqlArgument argument)
            {
                current = argument.Expr;
            }
            else if (current is SqlParenthesizedExpr { Expr: { Count: 1 } inner })
            {
                current = inner[0];
            }
            else
            {
                return current;
            }
        }

        return current;
    }

    /// <summary>Whether an argument is a numeric literal equal to zero.</summary>
    private static bool IsZeroLiteral(SqlExpr argument)
    {
        // Parsing uses the invariant culture with Float styles, so 0, 0.0 and 0e0 all count as
        // zero, while a quoted '0' or a non-numeric token does not.
        var text = Unwrapped(argument) is { } literal ? NodePrinter.PrettyPrint(literal)?.Trim() : null;
        return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) && value == decimal.Zero;
    }

    /// <summary>
    /// The columns a select has read, each once in order of first appearance, with the output name
    /// of the item that passes it on and the literal the filter compares it to.
    /// </summary>
    private sealed class ReadColumnCollector(System.Collections.Generic.IReadOnlyDictionary<string, string> literals)
    {
        private readonly Dictionary<string, int> positions = new(StringComparer.OrdinalIgnoreCase);
        private readonly List<EtlEmbeddedReadColumn> columns = [];

        public System.Collections.Generic.IReadOnlyList<EtlEmbeddedReadColumn> Columns => columns;

        public void Add(string column, string outputName)
        {
            if (column is null)
            {
                return;
            }

            if (positions.TryGetValue(column, out var position))
            {
                // A later sighting only fills in a missing output name and never replaces one, so
                // the first type-keeping item's name sticks while the position stays at first
                // appearance.
                if (columns[position].OutputName is null && outputName is not null)
                {
                    columns[position] = columns[position] with { OutputName = outputName };
                }

                return;
            }

            positions[column] = columns.Count;
            // The literal is looked up by unbracketed column name, matching the keys collected
            // from the filter.
            columns.Add(new EtlEmbeddedReadColumn(column, outputName, literals.GetValueOrDefault(column)));
        }
    }

    /// <summary>
    /// One visit to an expression shape under a pass rule: <see cref="Reached"/> the column named, and
    /// <see cref="Step"/> returns the sub-expression to keep following, or <c>null</c> when the shape
    /// is not value-preserving under the rules.
    /// </summary>
    private sealed class PassThroughShape(PassThroughRules rules) : IValueExpressionVisitor
    {
        // The value every visit returns; only what the visit records matters.
        private static readonly ValueNode Placeholder = ValueNode.Opaque(string.Empty);

        private IValueExpressionShape next;
        private SqlExprName named;
        private bool cast;
        private int calls;

        public SqlExprName Reached { get; private set; }

        public bool PassedCast { get; private set; }

        /// <summary>
        /// The value-preserving continuation of the shape, or <c>null</c> when this step is not one
        /// the rules accept.
        /// </summary>
        public IValueExpressionShape Step(IValueExpressionShape node)
        {
            // Every per-step field is reset first, because one shape instance is reused across the
            // whole chain and a value left from the previous step would leak into this one.
            next = null;
            named = null;
            cast = false;
            calls = 0;
            try
            {
                node.Accept(this);
            }
            catch (Exception)
            {
                return null;
            }

            // A well-formed shape makes exactly one visitor call; none or several means the node
            // did not resolve to a single recognised shape, so the walk stops rather than
            // following a partial reading.
            if (calls != 1)
            {
                return null;
            }

            // Reached is set even when the name is null, so a name visit ends the walk on the next
            // loop test, and a non-name step leaves it null so the walk goes on.
            Reached = named;
            // PassedCast is sticky across steps: once any step on the path was a conversion, it
            // stays true for the rest of the walk.
            if (cast)
            {
                PassedCast = true;
            }

            return next;
        }

        public ValueNode Name(IValueExpressionShape node)
        {
            named = node as SqlExprName;
            return Called();
        }

        public ValueNode Grouping(IValueExpressionShape inner)
        {
            next = inner;
            return Called();
        }

        public ValueNode Cast(IValueExpressionShape value, string typeName)
        {
            // A conversion is recorded as cast even when the rules refuse to follow it, so a
            // caller can still tell that a conversion stood on the path.
            cast = true;
            // JoinKey follows any conversion. CarriedValue follows one only to a text or numeric
            // type. UnchangedType follows none, so next stays null and the walk ends there.
            if (rules == PassThroughRules.JoinKey
                || (rules == PassThroughRules.CarriedValue && EtlValuePassThrough.IsTextOrNumber(typeName)))
            {
                next = value;
            }

            return Called();
        }

        public ValueNode Call(string name, System.Collections.Generic.IEnumerable<IValueExpressionShape> arguments)
        {
            var written = arguments.ToList();
            // Which argument of a call is followed depends on the rules; UnchangedType never
            // follows into a call.
            next = PassedArgument(rules, name, written);
            return Called();
        }

        public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right)
        {
            return Called();
        }

        public ValueNode Unary(string token, IValueExpressionShape operand)
        {
            return Called();
        }

        public ValueNode Conditional(
            IValueExpressionShape condition,
            IValueExpressionShape whenTrue,
            IValueExpressionShape whenFalse)
        {
            return Called();
        }

        public ValueNode Literal(string token, bool isStringLiteral)
        {
            return Called();
        }

        public ValueNode Column(string name, string text)
        {
            return Called();
        }

        public ValueNode Parameter(string name) => Called();

        public ValueNode Opaque(IValueExpressionShape node)
        {
            return Called();
        }

        private ValueNode Called()
        {
            calls++;
            return Placeholder;
        }

        private static IValueExpressionShape PassedArgument(
            PassThroughRules rules,
            string name,
            System.Collections.Generic.List<IValueExpressionShape> written) => rules switch
        {
            PassThroughRules.UnchangedType => null,
            PassThroughRules.JoinKey => JoinKeyArgument(name, written),
            _ => CarriedArgument(name, written),
        };

        private static IValueExpressionShape JoinKeyArgument(
            string name,
            System.Collections.Generic.List<IValueExpressionShape> written) =>
            ValuePreservingSqlFunctions.Contains(name) && written.Count == 1 ? written[0] : null;

        private static IValueExpressionShape CarriedArgument(
            string name,
            System.Collections.Generic.List<IValueExpressionShape> written)
        {
            // For CONVERT or TRY_CONVERT the target type comes first and the value second. For
            // example, CONVERT(VARCHAR(10), x) follows x only because the first argument names a
            // text type.
            if (TypeFirstSqlConversions.Contains(name) && written.Count >= 2 &&
                EtlValuePassThrough.IsTextOrNumber(written[0].RenderSource()))
            {
                return written[1];
            }

            // Any other function passes its subject through only when the named subject function
            // is written with exactly one argument.
            return EtlValuePassThrough.IsSubjectFunction(name) && written.Count == 1 ? written[0] : null;
        }
    }

    /// <summary>
    /// The relation a column reference is qualified by, resolved against the relations of its own
    /// select. An unqualified reference binds to the single relation when the select names exactly
    /// one; with several, or with no single match for a qualifier, <c>null</c> is returned.
    /// </summary>
    private static EtlEmbeddedTableAlias RelationOf(
        StatementProfile profile,
        SqlExprName columnRef,
        System.Collections.Generic.IReadOnlyList<SqlTableReference> relations,
        SqlSymbolKeyFactory keyFactory,
        int depth = 0,
        PassThroughRules passThroughRules = PassThroughRules.JoinKey)
    {
        var qualifier = (columnRef as ISqlQualifiedName)?.GetLeftPart()?.GetName(NameFormat.DoubleQuotes);
        if (string.IsNullOrEmpty(qualifier))
        {
            // An unqualified reference binds only when exactly one relation exists, so a join
            // makes it unresolvable.
            return relations.Count == 1 ? AliasOf(profile, relations[0], depth, passThroughRules) : null;
        }

        var matches = relations
            .Where(relation => SameIdentifier(CorrelationName(relation), qualifier, keyFactory))
            .ToList();
        return matches.Count == 1 ? AliasOf(profile, matches[0], depth, passThroughRules) : null;
    }

    /// <summary>
    /// The qualification of a FROM relation: a table's alias or, for an unaliased table, its name,
    /// or the name of a derived table; <c>null</c> when the relation is neither.
    /// </summary>
    private static string CorrelationName(SqlTableReference relation) => relation switch
    {
        SqlTableOrQueryFactor table => table.GetTableAlias()?.GetName(NameFormat.DoubleQuotes)
                                       ?? table.GetBaseTableName()?.GetName(NameFormat.DoubleQuotes),
        SqlDerivedTableFactor derived => derived.GetName()?.GetName(NameFormat.DoubleQuotes),
        _ => null,
    };

    /// <summary>
    /// The table alias a FROM relation exposes columns under: a base table's own columns, or a
    /// derived table's select list, which is what a column of it is qualified by.
    /// </summary>
    private static EtlEmbeddedTableAlias AliasOf(
        StatementProfile profile,
        SqlTableReference relation,
        int depth = 0,
        PassThroughRules passThroughRules = PassThroughRules.JoinKey) => relation switch
    {
        SqlTableOrQueryFactor table => BaseTableOf(table) is { } name ? EtlEmbeddedTableAlias.Table(name) : null,
        SqlDerivedTableFactor derived => DerivedTableAlias(profile, derived, depth, passThroughRules),
        _ => null,
    };

    /// <summary>
    /// The alias a derived subquery source exposes: each name it emits, keyed by its normalised
    /// name, with null for an output column the subquery computes rather than copies. Beside the
    /// names, the alias of what the subquery's asterisk expands to, when its FROM relations expand to
    /// one alias. Outputs not known as table columns are null entries, because a mapped column source
    /// also resolves through a bare column name, and a qualified name equal to some surrounding
    /// column must not fall through to that column.
    /// </summary>
    private static EtlEmbeddedTableAlias DerivedTableAlias(
        StatementProfile profile,
        SqlDerivedTableFactor factor,
        int depth,
        PassThroughRules passThroughRules = PassThroughRules.JoinKey)
    {
        // Nesting deeper than eight derived levels returns null, which bounds recursion through
        // self-similar subqueries; only a plain subquery is followed.
        if (depth > 8 || factor.DerivedTable is not SqlSubQuery)
        {
            return null;
        }

        var (select, isSetOperation) = profile.FirstSelectOf(factor);
        // A set-operation subquery cannot map each output to one column, so no alias is built for
        // it.
        if (select?.FromClause is null || isSetOperation)
        {
            return null;
        }

        var nestedRelations = profile.RelationsOf(select);
        EtlEmbeddedTableAlias starAlias = null;
        var outputs = new Dictionary<string, (string Table, string Column)?>(EtlEmbeddedTableAlias.ColumnComparer);
        foreach (var item in select.Columns)
        {
            if (item is ISqlSelectAllColumns { HasAsterisk: true })
            {
                // A star expands to an alias only over one nested relation; with several, the
                // expansion is left unknown.
                starAlias = nestedRelations.Count == 1
                    ? NestedAliasOf(profile, nestedRelations[0], depth, passThroughRules)
                    : null;

                continue;
            }

            if (OutputName(item) is { Length: > 0 } outputName)
            {
                // Computed outputs are stored as null entries, so a qualified name on them stops
                // at this alias rather than falling through to an outer column.
                outputs.TryAdd(
                    outputName,
                    PassedColumnOf(ExpressionOf(item), passThroughRules, out _) is { } columnRef
                        ? RelationOf(profile, columnRef, nestedRelations, SqlSymbolKeyFactory.Instance, depth + 1, passThroughRules)
                            ?.Resolve(columnRef.GetName(NameFormat.DoubleQuotes) ?? string.Empty)
                        : null);
            }
        }

        return new EtlEmbeddedTableAlias(outputs, starAlias);
    }

    /// <summary>
    /// The alias a table-valued relation of a subquery's FROM clause exposes. A base table exposes
    /// its own columns; a nested derived table exposes its own alias, recursively; join clauses
    /// do not expose columns directly, and one of several relations expands the asterisk to none.
    /// </summary>
    private static EtlEmbeddedTableAlias NestedAliasOf(
        StatementProfile profile,
        SqlTableReference relation,
        int depth,
        PassThroughRules passThroughRules) =>
        relation is SqlDerivedTableFactor derived
            ? DerivedTableAlias(profile, derived, depth + 1, passThroughRules)
            : AliasOf(profile, relation, 0, passThroughRules);

    /// <summary>
    /// The table a FROM relation reads its rows from, or <c>null</c> when it reads a subquery. A
    /// common table expression source stays named: the working table becomes the model's own source.
    /// </summary>
    private static string BaseTableOf(SqlTableOrQueryFactor table) =>
        table.GetBaseTableName()?.GetName(NameFormat.SchemaName) is { Length: > 0 } tableName ? tableName : null;

    /// <summary>
    /// The single table name an unambiguous single-table select reads, or <c>null</c> when the select
    /// does not name exactly one table directly.
    /// </summary>
    private static string SingleTableNameOf(SqlSelectBody body) =>
        body.FromClause is { Tables: [{ } table] } && table is ISqlSingleTableReference singleTable &&
        singleTable.GetBaseTableName()?.GetName(NameFormat.SchemaName) is { Length: > 0 } tableName
            ? tableName
            : null;

    /// <summary>
    /// Whether two SQL identifiers name the same one under the symbol table's normalisation, so bare,
    /// delimited, differently cased, and accent-differing spellings all agree.
    /// </summary>
    private static bool SameIdentifier(string left, string right, SqlSymbolKeyFactory keyFactory) =>
        IdentifierKey(left, keyFactory) is { } key
        && string.Equals(key, IdentifierKey(right, keyFactory), StringComparison.Ordinal);

    /// <summary>The key a SQL identifier normalises to, or <c>null</c> when it has none.</summary>
    internal static string IdentifierKey(string identifier, SqlSymbolKeyFactory keyFactory) =>
        string.IsNullOrEmpty(identifier) ? null : keyFactory.CreateKey(identifier)?.Key is { Length: > 0 } key ? key : null;

    /// <summary>
    /// The first <c>FROM</c> table token in the text, or <c>null</c> when there is none.
    /// </summary>
    private static string FirstFromToken(string sqlCommand)
    {
        // The pattern is case-insensitive and takes a dotted, bracketed or quoted name. It can
        // match FROM inside a comment or a string literal.
        var match = FromTokenPattern.Match(sqlCommand);
        return match.Success ? match.Groups[1].Value : null;
    }
}
