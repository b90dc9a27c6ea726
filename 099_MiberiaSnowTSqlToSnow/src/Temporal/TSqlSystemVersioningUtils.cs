/*
 * Predicates that let the temporal replacers recognise system-versioning column definitions,
 * period definitions and ALTER TABLE actions, plus builders for the DEFAULT expressions that
 * replace GENERATED ALWAYS AS ROW START/END. The detection checks compose: added elements are
 * unwrapped through GetAddedElement, and IsVersioningMaintenanceOnly combines the set, drop and
 * period-add checks action by action. ResolvePeriodPrecision feeds both builders, so a START and
 * END pair on the same column type get the same fractional-second precision. No state is kept
 * beyond the emitter instance and the fallback precision.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Temporal;

/// <summary>
/// Detection and default-building helpers for SQL Server temporal tables.
/// </summary>
public static class TSqlSystemVersioningUtils
{
    /// <summary>
    /// Fallback fractional-second precision used whenever the column's type yields none.
    /// </summary>
    public const int DefaultPeriodPrecision = 7;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static bool IsSystemTimePeriod(SqlTablePeriodDefinition period)
        => period.PeriodSpecification is SqlPeriodSystemTime;

    public static bool IsHiddenRowPeriodColumn(SqlColumnDefinition column)
    {
        // HIDDEN counts only when present, so a GENERATED ALWAYS AS ROW column without it returns
        // false.
        return column.ColumnOptions.Any(option
            => option is SqlGeneratedClause generated
            && generated.Value is TSqlGeneratedAsRow row
            && row.Hidden is { HasValue: true });
    }

    /// <summary>
    /// Only the keyword after GENERATED ALWAYS AS is checked; whether it is START or END is not
    /// inspected here.
    /// </summary>
    public static bool IsRowPeriodAddClause(TSqlGeneratedAlwaysAddClause clause)
        => clause.ColumnData.GeneratedAlwaysAssKeyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Row;

    public static bool IsSystemVersioningSetAction(SqlAlterTableAction action)
        => action is TSqlSetAlterTableAction { AlterOption: TSqlTableOptionSystemVersioning };

    /// <summary>
    /// One system-time period among the dropped elements is enough; other dropped columns in the
    /// same action do not change the result.
    /// </summary>
    public static bool IsSystemTimePeriodDropAction(SqlAlterTableAction action)
        => action is SqlDropTableAction drop
            && drop.ColumnName.Any(element =>
                element is SqlDropTablePeriodDefinition
                {
                    PeriodSpecification: SqlPeriodSystemTime
                });

    /// <summary>
    /// True for 'ALTER TABLE ... ADD PERIOD FOR SYSTEM_TIME (...)' and
    /// 'ALTER TABLE ... ADD COLUMN x GENERATED ALWAYS AS ROW START/END'.
    /// </summary>
    public static bool IsTemporalAddAction(SqlAlterTableAction action)
        => action is SqlAddTableElement add && add.Elements.Any(IsTemporalAddElement);

    /// <summary>
    /// True when 'ALTER TABLE' adds temporal elements or drops the system-time period.
    /// </summary>
    public static bool IsVersioningSplitBlocked(SqlAlterTableStatement alterTable)
        => alterTable.AlterTableAction.Any(action =>
            IsTemporalAddAction(action) || IsSystemTimePeriodDropAction(action));

    public static bool IsPeriodOnlyAddAction(SqlAlterTableAction action)
    {
        // An empty ADD returns false here because All over no elements would otherwise be true.
        if (action is not SqlAddTableElement add || !add.Elements.Any())
            return false;
        // A mixed ADD, such as a period together with an ordinary column, returns false and so
        // keeps the whole statement from being treated as maintenance only.
        return add.Elements.All(element =>
            GetAddedElement(element) is SqlTablePeriodDefinition period
            && IsSystemTimePeriod(period));
    }

    /// <summary>
    /// True when every action of a non-empty 'ALTER TABLE' statement is system-versioning
    /// maintenance: setting SYSTEM_VERSIONING, dropping the system time period, or adding
    /// only system time period definitions.
    /// </summary>
    public static bool IsVersioningMaintenanceOnly(SqlAlterTableStatement alterTable)
        => alterTable.AlterTableAction.Any()
        && alterTable.AlterTableAction.All(action =>
            IsSystemVersioningSetAction(action)
            || IsSystemTimePeriodDropAction(action)
            || IsPeriodOnlyAddAction(action));

    /// <summary>
    /// Null for anything that does not wrap a table element, which the pattern checks in the
    /// callers treat as non-temporal.
    /// </summary>
    public static SqlTableElement? GetAddedElement(SqlAddColumnElement element)
        => (element as SqlAddColumnTableElement)?.Element;

    /// <summary>
    /// Unlike IsPeriodOnlyAddAction, this also accepts ROW START/END add clauses.
    /// </summary>
    private static bool IsTemporalAddElement(SqlAddColumnElement element)
    {
        var added = GetAddedElement(element);
        return added switch
        {
            TSqlGeneratedAlwaysAddClause rowPeriod => IsRowPeriodAddClause(rowPeriod),
            SqlTablePeriodDefinition period => IsSystemTimePeriod(period),
            _ => false
        };
    }

    public static SqlExpr BuildRowStartDefault(int precision)
        => TSqlConvertGetDateUtility.ToSysdateFunction(precision);

    public static SqlExpr BuildRowEndDefault(int precision)
    {
        // Example: precision 3 gives '9999-12-31 23:59:59.999' cast to TIMESTAMP_NTZ(3); precision
        // 0 leaves no fractional part and no dot.
        string beginOfTime = "9999-12-31 23:59:59";
        if (precision > 0)
            beginOfTime += "." + new string('9', precision);
        var type = Sql.DateTimeType(Sql.TimestampNTZ(Sql.DataTypeSize(Sql.LiteralPrecision((SqlLiteral)precision))));
        return Sql.ExplicitCast(Sql.LiteralExpr((SqlLiteral)beginOfTime), type);
    }

    public static int ResolvePeriodPrecision(SqlDataType? columnType)
    {
        // Null and non-T-SQL date types fall back to the default precision.
        if (columnType is not TSqlDateTimeType tType)
            return DefaultPeriodPrecision;

        // An explicit precision wins, so a type declared with (3) yields 3.
        var size = tType.GetSize();
        if (size is not null && size.HasPrecision)
            return (int)size.Precision;

        // Otherwise the type alias is looked up in the datetime replacer's table; an entry without
        // a precision falls through to the default.
        if (tType.DateTime is TSqlDateTimes dateTimes
            && TSqlDateTimeTypeReplacer.SupportedTypes.TryGetValue(dateTimes.Alias.Kind.ToString(), out var defaultPrecision)
            && defaultPrecision.HasValue)
            return defaultPrecision.Value;

        return DefaultPeriodPrecision;
    }
}
