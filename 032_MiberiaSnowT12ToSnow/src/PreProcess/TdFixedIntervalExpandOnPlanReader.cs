using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Reads an EXPAND ON clause whose step is a fixed day-time interval literal and, when the
    /// query qualifies, decorates the select body with a fixed-interval expansion plan.
    ///
    /// A query qualifies only when its clauses are FROM, WHERE and EXPAND ON, it reads a single
    /// table, and every column it returns is computed from one input row: a select-all, a
    /// windowed or cumulative function, a column of another qualifier, or a function not known
    /// to be deterministic disqualifies it.
    /// </summary>
    [Export(typeof(ITdFixedIntervalExpandOnPlanReader))]
    public class TdFixedIntervalExpandOnPlanReader : ITdFixedIntervalExpandOnPlanReader
    {
        /// <summary>
        /// Compared without regard to case against the expanded expression's function name.
        /// </summary>
        private const string TdPeriodConstructorName = "PERIOD";

        /// <summary>
        /// The most digits the leading field of the literal may carry.
        /// </summary>
        private const int LeadingFieldMaxDigits = 4;

        /// <summary>
        /// Every field after the leading one takes at most two digits, as in "10 05:30".
        /// </summary>
        private const int TrailingFieldMaxDigits = 2;

        /// <summary>
        /// Names are compared by identifier rules, not as plain strings.
        /// </summary>
        private static readonly IdentifierNameComparer NameComparer = new IdentifierNameComparer(SqlSymbolKeyFactory.Instance);

        /// <summary>
        /// BEGIN and END of a period are allowed in returned columns even when the mappings do not
        /// list them as deterministic.
        /// </summary>
        private static readonly HashSet<string> PeriodBoundFunctionNames =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "BEGIN", "END" };

        /// <summary>
        /// The day-time field words T12 accepts, in order of precedence, each carrying its
        /// field value's width in microseconds.
        /// </summary>
        private static readonly (Keyword Kind, string Name, long MicrosecondsPerUnit)[] DayTimeFields =
        {
            (Keyword.Day, "DAY", 24L * 60 * 60 * 1_000_000),
            (Keyword.Hour, "HOUR", 60L * 60 * 1_000_000),
            (Keyword.Minute, "MINUTE", 60L * 1_000_000),
            (Keyword.Second, "SECOND", 1_000_000L),
        };

        private readonly ILanguageMappings mappings;

        [ImportingConstructor]
        public TdFixedIntervalExpandOnPlanReader([Import("Teradata")] ILanguageMappings mappings)
        {
            this.mappings = mappings;
        }

        public void Decorate(SqlSelectBody node, T12PreProcessContext ctx)
        {
            TdFixedIntervalExpansionPlan plan = this.Read(node, ctx);
            if (plan is null) return;

            TdDecorations.SetFixedIntervalExpansionPlan(node, ctx.ItemInstance, plan);
        }

        /// <summary>
        /// Every check that fails returns null, so the node is left undecorated and keeps its usual
        /// handling.
        /// </summary>
        private TdFixedIntervalExpansionPlan Read(SqlSelectBody owner, T12PreProcessContext ctx)
        {
            var on = owner.SelectBodyClauses.OfType<TdExpandOn>().FirstOrDefault();
            if (on is null || on.Interval.HasValue is false) return null;

            // Any other clause, such as GROUP BY, HAVING or QUALIFY, disqualifies the query.
            if (owner.SelectBodyClauses.All(
                    clause => clause is SqlFromClause || clause is SqlWhereClause || clause is TdExpandOn) is false)
                return null;

            // Only set quantifiers such as DISTINCT are allowed before the select list.
            if (owner.StartOptions.All(option => option is SqlSetQuantifier) is false) return null;

            if (TryReadStep(
                    on.Interval.Value, out string datePart, out long amount, out long microseconds) is false)
                return null;

            if (TryReadQualifier(owner.FromClause, out string qualifier) is false)
                return null;

            if (this.IsComputedPerExpandedRow(owner.Columns, qualifier) is false)
                return null;

            // A common table expression has no table symbol whose columns could be read, so it is
            // refused.
            if (NamesCommonTableExpression(owner.FromClause.Tables[0], ctx))
                return null;

            if (TryReadInputColumns(
                    owner.FromClause.Tables[0], ctx, out HashSet<string> inputColumns) is false)
                return null;

            //The input must not already hold a column named like the expansion's own output.
            const string migratedOutputColumn = "EXPAND_ON_PERIOD";
            if (inputColumns.Contains(migratedOutputColumn)) return null;

            // The alias is compared without any qualifier it carries.
            string expandedName = NamingUtils.GetNonTopLevelObjectName(on.ColumnAlias);
            bool isPassThrough = inputColumns.Contains(expandedName);
            if (isPassThrough)
            {
                //When the alias names an input column, the expanded expression must be that
                //same column.
                if (!(on.Expression is SqlExprName source
                      && NameComparer.Equals(source.GetName(NameFormat.Original), expandedName)))
                    return null;
            }

            // The precision is -1 when it cannot be read.
            return new TdFixedIntervalExpansionPlan(
                qualifier,
                expandedName,
                isPassThrough,
                datePart,
                amount,
                microseconds,
                ReadElementPrecision(on.Expression, ctx));
        }

        /// <summary>
        /// Reads the fractional-second precision of the expanded period's bounds, either from
        /// the period's solved type or, for a PERIOD constructor, from its first argument.
        /// Every miss, including a failed symbol lookup, yields -1.
        /// </summary>
        private static int ReadElementPrecision(SqlExpr expanded, T12PreProcessContext ctx)
        {
            SqlSymbolType type = null;
            if (TdTypeSolver.Instance.GetType(expanded, key => ctx.SymbolResolver.GetSymbol(key)) is TdPeriodSymbolType period)
            {
                type = period.DateTime;
            }
            //A PERIOD constructor's precision is read from its first argument.
            else if (expanded is SqlFunctionExpr { } constructor
                && FunctionArgumentUtils.GetFunctionName(constructor, NameFormat.Original)
                    .Equals(TdPeriodConstructorName, StringComparison.OrdinalIgnoreCase)
                && constructor.ArgumentList.Arguments.FirstOrDefault()
                    is { } argument
                && FunctionArgumentUtils.GetExpression(argument) is { } bound)
            {
                type = TdTypeSolver.Instance.GetType(bound, key => ctx.SymbolResolver.GetSymbol(key));
            }

            // Only time-bearing types carry a fractional-second precision; a DATE bound, for
            // example, yields -1.
            return type is { Value: SqlType.Time or SqlType.Timestamp or SqlType.Timestamp_LTZ }
                   && type.Size is { HasPrecision: true } size
                       ? (int)size.Precision
                       : -1;
        }

        /// <summary>
        /// The step as a date part and an amount: the day-time field the interval ends in,
        /// its width in that field, and that width in microseconds.
        /// </summary>
        private static bool TryReadStep(
            TdExpandInterval interval, out string datePart, out long amount, out long microseconds)
        {
            datePart = string.Empty;
            amount = 0;
            microseconds = 0;

            //Only an unsigned interval literal with a qualifier, and without FOR or a period
            //expression, gives a fixed step.
            if (interval.For.HasValue
                || interval.PeriodExpr.HasValue
                || interval.ExpandIntervalExpression is not TdExpandIntervalLiteral
                    {
                        // A signed literal, such as a negative step, is refused.
                        IntervalLiteral.Sign.HasValue: false,
                        IntervalLiteral.IntervalQualifier.HasValue: true,
                    })
                return false;

            SqlIntervalLiteral literal = ((TdExpandIntervalLiteral)interval.ExpandIntervalExpression).IntervalLiteral;
            SqlIntervalQualifier qualifier = literal.IntervalQualifier.Value;

            // The qualifier's start and end must both be day-time fields, start before end, for
            // example DAY TO SECOND but not SECOND TO DAY or any YEAR or MONTH field.
            int first = FieldIndex(qualifier.Start);
            int last = first;
            if (qualifier.End.HasValue) last = FieldIndex(qualifier.End.Value);

            if (first < 0 || last < first) return false;

            // The quotes of the literal are dropped, along with any blanks around its value.
            string text = literal.GetStringRepresentation().Trim('\'').Trim();
            // A zero step, such as '0' DAY, is refused, so the expansion always advances.
            if (TryReadFieldValues(text, first, last, out microseconds) is false || microseconds <= 0)
                return false;

            // The amount counts whole units of the last field, and any remainder is dropped. '1
            // 12' DAY TO HOUR gives 129,600,000,000 microseconds, which is 36 HOUR.
            datePart = DayTimeFields[last].Name;
            amount = microseconds / DayTimeFields[last].MicrosecondsPerUnit;
            return true;
        }

        private static int FieldIndex(SqlSingleDateTimeField field)
        {
            if (field.Keyword.HasValue is false) return -1;
            return Array.FindIndex(
                DayTimeFields, dayTimeField => dayTimeField.Kind == field.Keyword.Value.Kind);
        }

        /// <summary>
        /// The fields' values, in order, separated by ':' between time fields and by a run of
        /// blanks after the day field.
        /// </summary>
        private static bool TryReadFieldValues(string text, int first, int last, out long microseconds)
        {
            microseconds = 0;
            int position = 0;
            for (int field = first; field <= last; field++)
            {
                if (field > first && TrySkipSeparator(text, ref position, field - 1) is false) return false;

                // The leading field may take up to four digits, so '1000' DAY is read but '10000'
                // DAY is not.
                int maximumDigits = field == first ? LeadingFieldMaxDigits : TrailingFieldMaxDigits;
                int start = position;
                long value = 0;
                while (position < text.Length
                       && position - start < maximumDigits
                       && char.IsAsciiDigit(text[position]))
                {
                    // At most four digits times a day's microseconds keeps the sum far from
                    // overflowing a long.
                    value = (value * 10) + (text[position] - '0');
                    position++;
                }

                // Every field needs at least one digit.
                if (position == start) return false;
                microseconds += value * DayTimeFields[field].MicrosecondsPerUnit;
            }

            // Any text left over after the last field, such as fractional seconds, refuses the
            // literal.
            return position == text.Length;
        }

        /// <summary>
        /// After the day field one or more blanks separate the next field; after any other
        /// field a single ':' does.
        /// </summary>
        private static bool TrySkipSeparator(string text, ref int position, int previousField)
        {
            // Between time fields exactly one ':' must follow, as in '05:30' HOUR TO MINUTE.
            if (DayTimeFields[previousField].Kind != Keyword.Day)
            {
                if (position >= text.Length) return false;
                bool colon = text[position] == ':';
                position++;
                return colon;
            }

            int blanks = position;
            while (position < text.Length && text[position] == ' ') position++;
            // At least one blank must follow the day field, so '1 12' is accepted but '112' is
            // not.
            return position > blanks;
        }

        /// <summary>
        /// The name the single input table is referred to by: its correlation name, or the
        /// table's own name when it has none. A derived table needs a correlation name.
        /// </summary>
        private static bool TryReadQualifier(SqlFromClause fromClause, out string qualifier)
        {
            qualifier = string.Empty;
            // A join or a list of several tables is refused.
            if (fromClause is null || fromClause.Tables.Count != 1) return false;

            SqlFromElement table = fromClause.Tables[0];
            if (table is SqlDerivedTableFactor derived)
            {
                if (derived.HasOptionType<SqlAsCorrelationName>() is false) return false;

                qualifier = derived.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Original);
                return true;
            }

            // A table reference that failed to parse is refused.
            if (table is SqlTableOrQueryFactor tableOrQuery && tableOrQuery.IsError is false)
            {
                if (tableOrQuery.HasOptionType<SqlAsCorrelationName>())
                {
                    qualifier = tableOrQuery.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Original);
                    return true;
                }

                qualifier = tableOrQuery.TableOrQuery.GetName(NameFormat.Original);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the input table is a common table expression of an enclosing WITH.
        /// </summary>
        private static bool NamesCommonTableExpression(SqlFromElement element, T12PreProcessContext ctx)
        {
            if (!(element is SqlTableOrQueryFactor table)) return false;

            string name = table.TableOrQuery.GetName(NameFormat.Original);
            // Every enclosing WITH is searched, not just the nearest one.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is SqlWithCte withCte
                    && withCte.CTEs.OfType<SqlCommonTableExpression>()
                        .Any(cte => NameComparer.Equals(cte.QueryName.GetName(NameFormat.Original), name)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The names of the columns the input table provides, read from a derived table's
        /// column list or select list, or from a table's symbol when its columns were never
        /// added to or altered.
        /// </summary>
        private static bool TryReadInputColumns(
            SqlFromElement element, T12PreProcessContext ctx, out HashSet<string> columns)
        {
            columns = new HashSet<string>(NameComparer);

            if (element is SqlDerivedTableFactor derived)
            {
                if (derived.HasOptionType<SqlColumnNameList>())
                {
                    columns.UnionWith(derived.GetOption<SqlColumnNameList>().ColumnNames
                        .Select(name => name.GetName(NameFormat.Original)));
                    return true;
                }

                // Without a column list, the names come from the subquery's select list, and only
                // a plain SELECT is read; a set operation is refused.
                if (derived.DerivedTable is SqlSubQuery { QueryExpression: SqlSelect select })
                {
                    foreach (SqlExpr column in select.SelectBody.Columns)
                    {
                        // One unnamed column, such as an expression with no alias, makes the whole
                        // column set unknown.
                        if (TryReadOutputName(column, out string outputName) is false) return false;
                        columns.Add(outputName);
                    }

                    return true;
                }

                return false;
            }

            if (element is SqlTableOrQueryFactor table)
            {
                ITableSymbol symbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(
                    table.TableOrQuery.GetName(NameFormat.Normalized));
                // Columns that were added or altered may not match the symbol, so they are
                // refused.
                if (symbol != null && !symbol.HasAddedColumns && !symbol.HasAlteredColumns)
                {
                    columns.UnionWith(symbol.Symbols.OfType<IColumnSymbol>()
                        .Select(column => column.Name));
                    // A table whose symbol lists no columns is refused.
                    return columns.Count > 0;
                }
            }

            return false;
        }

        /// <summary>
        /// The name a select-list column is output under: its alias, or its own name when it
        /// is a plain column reference.
        /// </summary>
        private static bool TryReadOutputName(SqlExpr column, out string name)
        {
            if (column is SqlExprAliasBase alias)
            {
                string aliasName = alias.GetAliasName();
                if (string.IsNullOrEmpty(aliasName))
                {
                    name = string.Empty;
                    return false;
                }

                name = aliasName;
                return true;
            }

            // A bare asterisk has no single name.
            if (column is SqlExprName exprName && !(column is ISqlSelectAllColumns { HasAsterisk: true }))
            {
                name = exprName.Names.Last();
                return true;
            }

            name = string.Empty;
            return false;
        }

        /// <summary>
        /// Whether every returned column is computed from one row of the input named by the
        /// qualifier.
        /// </summary>
        private bool IsComputedPerExpandedRow(Sequence<SqlExpr, SqlComma> columns, string qualifier)
        {
            // Each column and all of its nested nodes are checked, so a window function inside an
            // expression also disqualifies.
            foreach (IAst node in columns.SelectMany(column => column.Descendants(false).Prepend(column)))
            {
                if (node is ISqlSelectAllColumns { HasAsterisk: true }
                    || IsComputedOverInputRows(node)
                    || this.IsUnknownToBeDeterministic(node))
                    return false;

                // Every qualified reference must take the form qualifier.column with the single
                // input's qualifier; t.c is accepted when the qualifier is t, while s.c or a.t.c
                // is refused.
                if (node is SqlQualifiedNameExpr qualified
                    && (qualified.Names.Count() != 2
                        || !NameComparer.Equals(qualified.Names.First(), qualifier)))
                    return false;
            }

            return true;
        }

        private static bool IsComputedOverInputRows(IAst node)
        {
            return node is SqlWindowFunctionExpr
                   || node is SqlOverExpression
                   || node is SqlWindowNameOrSpecification
                   || node is TdWindowUDF
                   || node is TdCSumFunction
                   || node is TdMovingFunction
                   || node is TdRankFunction
                   || node is TdQuantileFunction;
        }

        private bool IsUnknownToBeDeterministic(IAst node)
        {
            if (!(node is SqlFunctionExpr function)) return false;

            string functionName = FunctionArgumentUtils.GetFunctionName(function, NameFormat.Original);
            if (PeriodBoundFunctionNames.Contains(functionName)) return false;

            // A function the mappings do not know is treated as not deterministic.
            if (this.mappings.ValueFunctions.TryGetValue(functionName, out ValueFunction valueFunction) is false)
                return true;

            return valueFunction.Class != ValueFunctionClass.DeterministicScalar;
        }
    }
}
