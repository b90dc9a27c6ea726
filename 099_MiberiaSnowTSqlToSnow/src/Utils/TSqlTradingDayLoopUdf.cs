/*
 * Matches a Transact-SQL scalar function that walks a date forward or backward one day at a time,
 * counting only weekdays that are not holidays, and replaces its body with one Snowflake
 * expression that computes the same date by arithmetic. RecognizeSource runs first, on the source
 * function. Recognize and its reader helpers check the DECLARE, WHILE and RETURN statements piece
 * by piece. They record which parameters play the date, day-count and country roles, and on which
 * side of each lookup equality the columns sit. BuildBody then takes that shape and the already
 * converted body, finds the holiday lookup SELECT in it, and passes its table and columns to
 * BuildTradingDay. Every check that fails returns null rather than a partial result.
 */
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using SfEmit = Miberia.SnowFlake.Sql.Ast.SfEmit;
using TSqlSymbolKeyFactory = Miberia.Transact.SymbolTable.TSqlSymbolKeyFactory;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes a SQL Server routine that moves a date one day at a time and
/// counts down the remaining days only on weekdays
/// (<c>(datepart(weekday, d) + @@DATEFIRST) % 7 not in (0, 1)</c>) that are
/// not in a holiday lookup. The routine is rebuilt as a single Snowflake
/// expression that gives the same date.
/// </summary>
public static class TSqlTradingDayLoopUdf
{
    private const string SystemVariablePrefix = "@@";
    private const string AllRows = "*";
    private const string HolidayAlias = "holiday";
    private const string EarlierHolidayAlias = "earlier_holiday";
    private const string NumberedHolidayAlias = "numbered_holiday";
    private const string PassedHolidayAlias = "passed_holiday";
    private const string HolidayNumberColumn = "holiday_number";
    private const string BusinessDaysBeforeColumn = "business_days_before";
    private const int WeekdayModulus = 7;
    private const int SaturdayResidue = 0;
    private const int SundayResidue = 1;
    /// <summary>
    /// DAYOFWEEKISO numbers Monday as 1 through Sunday as 7, so values below 6 are weekdays.
    /// </summary>
    private const int FirstIsoWeekendDay = 6;
    private const int DaysPerWeek = 7;
    private const int WeekdaysPerWeek = 5;
    private const int WeekendDaysPerWeek = 2;
    /// <summary>
    /// The emitted arithmetic counts weekdays from 1900-01-01, which was a Monday. Whole weeks
    /// counted from it therefore start on Monday and line up with DAYOFWEEKISO.
    /// </summary>
    private const int EpochYear = 1900;
    private const int EpochMonth = 1;
    private const int EpochDay = 1;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// These are the datepart spellings accepted as the first DATEADD argument of the advance step,
    /// compared case-insensitively.
    /// </summary>
    private static readonly HashSet<string> DayDateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "DAY",
        "DD",
        "D"
    };
    /// <summary>
    /// These are the datepart spellings accepted for the weekday DATEPART in the weekend test.
    /// </summary>
    private static readonly HashSet<string> WeekdayDateParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "WEEKDAY",
        "DW",
        "W"
    };
    /// <summary>
    /// These integer types are allowed for the day-count parameter and for the step and remaining
    /// locals.
    /// </summary>
    private static readonly HashSet<SqlType> SignedIntegerTypes =
    [
        SqlType.Int,
        SqlType.Bigint,
        SqlType.Smallint,
        SqlType.Tinyint
    ];
    /// <summary>
    /// Compares identifiers by the Transact-SQL symbol-key rules. It is used for the lookup's table
    /// qualifier and column names.
    /// </summary>
    private static readonly IdentifierNameComparer TransactNames = new(TSqlSymbolKeyFactory.Instance);
    /// <summary>
    /// The generated numbered-holiday derived table adds these columns next to the lookup's own
    /// country and date columns. A lookup column with one of these names is rejected by
    /// IsQualifiedColumn, because the derived table would then expose two columns with that name.
    /// </summary>
    private static readonly HashSet<string> EmittedColumnNames =
        new(TransactNames) { HolidayNumberColumn, BusinessDaysBeforeColumn };

    /// <summary>
    /// Recognizes the Transact-SQL function before conversion. It must return
    /// DATE and take a DATE parameter, a signed integer day count and a
    /// separate country parameter used by the holiday lookup.
    /// </summary>
    public static TSqlTradingDayLoopShape? RecognizeSource(SqlCreateFunction node)
    {
        // Any of these conditions rejects the function: a routine option outside the allowed set,
        // a return type other than DATE, a body that is not the loop, a role left unfilled, or no
        // parameter list. An empty option list passes, because All is true when there are no
        // items.
        if (!node.Specs.All(IsResultNeutralOptionList) ||
            !node.ReturnsClause.HasValue ||
            node.ReturnsClause.Value.ReturnsType is not SqlReturnsDataType { DataType.Value: SqlType.Date } ||
            !node.Body.HasValue ||
            node.Body.Value is not TSqlRoutineBody body ||
            Recognize(body) is not { } shape ||
            shape.Country is not { } ||
            shape.Date is not { } ||
            shape.Days is not { } ||
            !node.ParameterList.HasValue)
        {
            return null;
        }

        // Parameter names are keyed case-insensitively. A second parameter with the same name, or
        // any declaration that is not a procedure parameter, rejects the function.
        Dictionary<string, SqlType> parameters = new(StringComparer.OrdinalIgnoreCase);
        foreach (SqlParameterDeclaration declaration in node.ParameterList.Value.ParametersDeclarionList)
        {
            if (declaration is not TSqlProcedureParameter parameter ||
                !parameters.TryAdd(parameter.GetParameterName(), parameter.DataType.Value))
            {
                return null;
            }
        }

        // The roles come from the body. Date initializes the result local, Days feeds both the
        // step CASE and ABS, and Country is the other variable in the holiday lookup. Each of them
        // must be a declared parameter here.
        string countryName = NameOf(shape.Country);
        string dateName = NameOf(shape.Date);
        string daysName = NameOf(shape.Days);
        // Country must differ from the date and the count parameters. For example, a lookup that
        // matches its country column against the date parameter is refused.
        if (!parameters.TryGetValue(dateName, out SqlType dateType) ||
            dateType != SqlType.Date ||
            !parameters.TryGetValue(daysName, out SqlType daysType) ||
            !SignedIntegerTypes.Contains(daysType) ||
            !parameters.ContainsKey(countryName) ||
            SameName(countryName, dateName) ||
            SameName(countryName, daysName))
        {
            return null;
        }

        return shape;
    }

    /// <summary>
    /// Accepts a characteristic only when it is a WITH option list in which every option is a
    /// null-call clause with its value present, SCHEMABINDING, ENCRYPTION or INLINE. Any other
    /// characteristic kind, or any other option, fails the whole function.
    /// </summary>
    private static bool IsResultNeutralOptionList(ISqlRoutineCharacteristic characteristic)
    {
        return characteristic is TSqlWithProcedureOption option &&
            option.ProcedureOption.All(static option =>
                option is SqlNullCallClause { ReturnsNullOrCalled.HasValue2: true } or
                    TSqlSchemaBindingOption or
                    TSqlEncryptionOption or
                    TSqlInlineOption);
    }

    /// <summary>
    /// Produces the Snowflake body from a shape given by RecognizeSource and from the converted
    /// routine body. parameterName maps each source parameter to the name used in the converted
    /// routine. Returns null when the shape is null or incomplete, or when the converted body does
    /// not hold the holiday lookup in the recorded form.
    /// </summary>
    public static SqlRoutineBody? BuildBody(
        TSqlTradingDayLoopShape? shape,
        ICompound convertedBody,
        Func<ISqlName, string> parameterName)
    {
        // The converted body must contain exactly one SELECT, the lookup from the NOT EXISTS. That
        // SELECT needs a single table source and a WHERE that is an AND of two equalities. A
        // second SELECT or another condition shape returns null.
        if (shape is not
            {
                Country: { } country,
                Date: { } date,
                Days: { } days
            } ||
            convertedBody.DescendentCompounds(false).OfType<SqlSelect>().ToList() is not [{ } lookupSelect] ||
            lookupSelect.SelectBody.FromClause?.SingleTableSource is not SqlTableOrQueryFactor lookupTable ||
            lookupSelect.SelectBody.SelectBodyClauses.OfType<SqlWhereClause>().FirstOrDefault() is not { } lookupWhere ||
            Unwrap(lookupWhere.Condition) is not SqlAnd lookupConjunction ||
            Unwrap(lookupConjunction.Left) is not SqlEql firstConjunct ||
            Unwrap(lookupConjunction.Right) is not SqlEql secondConjunct)
        {
            return null;
        }

        // The conjunct order and column sides were recorded from the source lookup and are read
        // here against the converted WHERE. This relies on conversion keeping both the conjunct
        // order and the operand sides.
        SqlEql countryConjunct = shape.CountryConjunctFirst ? firstConjunct : secondConjunct;
        SqlEql dateConjunct = shape.CountryConjunctFirst ? secondConjunct : firstConjunct;
        // ColumnName keeps only the last part of a qualified name and drops the alias. The emitted
        // subqueries can then qualify the column with their own aliases.
        if (ColumnName(ColumnSide(countryConjunct, shape.CountryColumnOnLeft)) is not { } countryColumn ||
            ColumnName(ColumnSide(dateConjunct, shape.DateColumnOnLeft)) is not { } dateColumn)
        {
            return null;
        }

        // CountryColumnOnLeft is passed on so that every country comparison in the output puts the
        // column on the same side as in the source.
        HolidayColumns holidays = new(lookupTable.TableOrQuery, countryColumn, dateColumn, shape.CountryColumnOnLeft);
        SqlExpr countryParameter = Sql.SingleNameExpr(parameterName(country));
        SqlExpr dateParameter = Sql.SingleNameExpr(parameterName(date));
        SqlExpr daysParameter = Sql.SingleNameExpr(parameterName(days));
        SqlExpr countdownResult = BuildTradingDay(holidays, countryParameter, dateParameter, daysParameter);
        // A null or zero day count never enters the source loop, so the
        // input date is returned unchanged.
        SqlExpr nullCountOrResult = Sql.Or(
            Sql.NullPredicate(daysParameter, Sql.NullPredicateIsNotNull()),
            Sql.Eql(daysParameter, Sql.SignedNumericLiteral(0)));
        // The countdown alone would not give back the input date for a zero count. From Saturday
        // 1900-01-06 it yields candidates 5 and extraDays 4, which is Friday 1900-01-05, while the
        // source loop returns the Saturday.
        SqlExpr result = Function("IFF", nullCountOrResult, dateParameter, countdownResult);

        // The single expression becomes the only statement of a $$-delimited routine body.
        return SfEmit.Instance.RoutineBody(
            SfEmit.Instance.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(result)));
    }

    /// <summary>
    /// Computes the target date without a loop. It numbers weekdays from the epoch with
    /// WeekdayNumber and turns the day count into a target number. It then corrects that number
    /// with counts drawn from the country's holidays and maps the resulting weekday index back to a
    /// calendar date. Every holiday count considers weekday holidays only, since the source loop
    /// never counts weekend dates anyway.
    /// </summary>
    private static SqlExpr BuildTradingDay(
        HolidayColumns holidays,
        SqlExpr country,
        SqlExpr date,
        SqlExpr days)
    {
        // The starting point is the input date for a forward count and the day before it for a
        // backward count. Weekend days share the preceding Friday's number, so from Saturday
        // 1900-01-06 with days -1, the number 5 - 1 would land on Thursday. Starting from Friday
        // instead (number 5) and adding the +1 below gives 5, the Friday the loop reaches.
        SqlExpr currentDate = Function(
            "IFF",
            SqlEmit.Instance.Gt(days, SqlEmit.Instance.SignedNumericLiteral(0)),
            date,
            Function(
                "DATEADD",
                SqlEmit.Instance.SingleNameExpr("DAY"),
                SqlEmit.Instance.SignedNumericLiteral(-1),
                date));
        // candidates is the weekday number the result would have if there were no holidays. It is
        // WeekdayNumber(currentDate) + days, plus 1 when days is negative to undo the one-day
        // shift. For example, Monday 1900-01-01 (number 1) with days 3 gives 4, which is Thursday
        // 1900-01-04.
        SqlPlus candidates = SqlEmit.Instance.Plus(
            SqlEmit.Instance.Plus(WeekdayNumber(currentDate), days),
            Function(
                "IFF",
                SqlEmit.Instance.Lt(days, SqlEmit.Instance.SignedNumericLiteral(0)),
                SqlEmit.Instance.SignedNumericLiteral(1),
                SqlEmit.Instance.SignedNumericLiteral(0)));
        // Counts the distinct weekday holiday dates of the country on or before currentDate.
        // DISTINCT keeps duplicate lookup rows for one date from being counted twice.
        SqlExpr daysBeforePassedHolidays = CountSubQuery(
            SqlEmit.Instance.TableOrQueryFactor(holidays.Table, Alias(PassedHolidayAlias)),
            SqlEmit.Instance.And(
                SqlEmit.Instance.And(
                    holidays.CountryMatch(PassedHolidayAlias, country),
                    IsWeekday(holidays.Date(PassedHolidayAlias))),
                SqlEmit.Instance.LtEq(holidays.Date(PassedHolidayAlias), currentDate)),
            DistinctCount(holidays.Date(PassedHolidayAlias)));
        // Counts the country's numbered holidays whose business_days_before is below candidates.
        // This count is added back in extraDays.
        SqlExpr numberedHolidayCount = CountSubQuery(
            NumberedHolidays(holidays, NumberedHolidayAlias),
            SqlEmit.Instance.And(
                holidays.CountryMatch(NumberedHolidayAlias, country),
                SqlEmit.Instance.Lt(
                    Column(NumberedHolidayAlias, BusinessDaysBeforeColumn),
                    candidates)));
        // Pairs every numbered holiday with every numbered holiday of the same country, with the
        // second copy aliased as passed_holiday. skippedHolidays can then add one holiday's
        // business_days_before to another's holiday_number.
        SqlTableReference catchUpJoin = SqlEmit.Instance.JoinedTable(
            NumberedHolidays(holidays, NumberedHolidayAlias),
            SqlEmit.Instance.NaturalQualifiedJoin(
                null,
                null,
                SqlEmit.Instance.Inner(),
                NumberedHolidays(holidays, PassedHolidayAlias),
                null,
                SqlEmit.Instance.OnCondition(
                    SqlEmit.Instance.Eql(
                        holidays.Country(PassedHolidayAlias),
                        holidays.Country(NumberedHolidayAlias)))));
        // Counts the pairs where the passed holiday lies on or before currentDate and the sum
        // equals candidates. Take holidays on Wednesday 1900-01-03 and Thursday 1900-01-04 (both
        // with business_days_before 2) and a start on Thursday with days -1. Then candidates is 3,
        // passed is 1, numbered is 2, and skipped is 2, since 2 + 1 = 3 for both pairs using
        // Wednesday. extraDays is 1, Tuesday 1900-01-02, which is where the loop stops.
        SqlExpr skippedHolidays = CountSubQuery(
            catchUpJoin,
            SqlEmit.Instance.And(
                SqlEmit.Instance.And(
                    holidays.CountryMatch(NumberedHolidayAlias, country),
                    SqlEmit.Instance.LtEq(
                        holidays.Date(PassedHolidayAlias),
                        currentDate)),
                SqlEmit.Instance.Eql(
                    SqlEmit.Instance.Plus(
                        Column(NumberedHolidayAlias, BusinessDaysBeforeColumn),
                        Column(PassedHolidayAlias, HolidayNumberColumn)),
                    candidates)));
        // extraDays is the zero-based weekday index of the result, with Monday 1900-01-01 as index
        // 0. Take one holiday on Wednesday 1900-01-03 (holiday_number 1, business_days_before 2),
        // starting Monday 1900-01-01 with days 3. That gives candidates 4, passed 0, numbered 1
        // and skipped 0, so 4 - 0 + 1 - 0 - 1 = 4, which is Friday, because the loop skips
        // Wednesday.
        SqlMinus extraDays = SqlEmit.Instance.Minus(
            SqlEmit.Instance.Minus(
                SqlEmit.Instance.Plus(
                    SqlEmit.Instance.Minus(candidates, daysBeforePassedHolidays),
                    numberedHolidayCount),
                skippedHolidays),
            SqlEmit.Instance.SignedNumericLiteral(1));
        // Turns the weekday index back into a day offset by adding two weekend days for every five
        // weekdays. Index 4 gives 4 + 2·0 = 4 (Friday 1900-01-05), and index 5 gives 5 + 2·1 = 7
        // (Monday 1900-01-08). The parentheses make the whole difference the dividend, not only
        // its last term.
        SqlPlus updatedToday = SqlEmit.Instance.Plus(
            extraDays,
            SqlEmit.Instance.Mult(
                SqlEmit.Instance.SignedNumericLiteral(2),
                Function(
                    "FLOOR",
                    SqlEmit.Instance.Div(
                        Parenthesized(extraDays),
                        SqlEmit.Instance.SignedNumericLiteral(5)))));

        return Function(
            "DATEADD",
            SqlEmit.Instance.SingleNameExpr("DAY"),
            updatedToday,
            Epoch());
    }

    /// <summary>
    /// Builds a derived table with one row per weekday holiday for each country and date.
    /// holiday_number counts the distinct weekday holiday dates of that country on or before it, so
    /// the earliest is 1. business_days_before is the date's weekday number minus that count. A
    /// first holiday on Wednesday 1900-01-03 gets number 1 and business_days_before 3 - 1 = 2. The
    /// alias parameter lets the same table appear twice in one query.
    /// </summary>
    private static SqlTableReference NumberedHolidays(
        HolidayColumns holidays,
        string alias)
    {
        SqlExpr holidaysEarlierOrEqual = DistinctCount(holidays.Date(EarlierHolidayAlias));

        // The self-join keeps weekend dates out on both sides. Grouping by country and date
        // collapses the joined rows, so each date appears once even if the lookup lists it several
        // times.
        return SqlEmit.Instance.DerivedTableFactor(
            SqlEmit.Instance.SubQuery(
                SqlEmit.Instance.Select(
                    SqlEmit.Instance.SelectBody(
                        null,
                        new List<SqlExpr>
                        {
                            holidays.Country(HolidayAlias),
                            holidays.Date(HolidayAlias),
                            Named(holidaysEarlierOrEqual, HolidayNumberColumn),
                            Named(
                                SqlEmit.Instance.Minus(
                                    WeekdayNumber(holidays.Date(HolidayAlias)),
                                    holidaysEarlierOrEqual),
                                BusinessDaysBeforeColumn)
                        },
                        new List<SqlSelectBodyClause>
                        {
                            SqlEmit.Instance.FromClause(
                                true,
                                new List<SqlFromElement>
                                {
                                    SqlEmit.Instance.JoinedTable(
                                        SqlEmit.Instance.TableOrQueryFactor(holidays.Table, Alias(HolidayAlias)),
                                        SqlEmit.Instance.NaturalQualifiedJoin(
                                            null,
                                            null,
                                            SqlEmit.Instance.Inner(),
                                            SqlEmit.Instance.TableOrQueryFactor(holidays.Table, Alias(EarlierHolidayAlias)),
                                            null,
                                            SqlEmit.Instance.OnCondition(
                                                SqlEmit.Instance.And(
                                                    SqlEmit.Instance.And(
                                                        SqlEmit.Instance.Eql(
                                                            holidays.Country(EarlierHolidayAlias),
                                                            holidays.Country(HolidayAlias)),
                                                        SqlEmit.Instance.LtEq(
                                                            holidays.Date(EarlierHolidayAlias),
                                                            holidays.Date(HolidayAlias))),
                                                    IsWeekday(holidays.Date(EarlierHolidayAlias))))))
                                }),
                            SqlEmit.Instance.WhereClause(
                                IsWeekday(holidays.Date(HolidayAlias))),
                            SqlEmit.Instance.GroupBy(
                                new List<SqlGroupingElement>
                                {
                                    SqlEmit.Instance.GroupingExpr(
                                        holidays.Country(HolidayAlias)),
                                    SqlEmit.Instance.GroupingExpr(
                                        holidays.Date(HolidayAlias))
                                },
                                null)
                        })),
                true,
                true),
            Alias(alias));
    }

    /// <summary>
    /// Adds five for each whole week since the epoch to the ISO weekday capped at 5, so Saturday
    /// and Sunday share Friday's number. Monday 1900-01-01 gives 1, Friday 1900-01-05 and Sunday
    /// 1900-01-07 give 5, and Monday 1900-01-08 gives 6. FLOOR rounds a negative day difference
    /// down, which keeps dates before the epoch in the right week.
    /// </summary>
    private static SqlExpr WeekdayNumber(SqlExpr date)
    {
        SqlExpr weeksBeforeDate = Function(
            "FLOOR",
            SqlEmit.Instance.Div(
                Function(
                    "DATEDIFF",
                    SqlEmit.Instance.SingleNameExpr("DAY"),
                    Epoch(),
                    date),
                SqlEmit.Instance.SignedNumericLiteral(DaysPerWeek)));

        return SqlEmit.Instance.Plus(
            SqlEmit.Instance.Mult(
                SqlEmit.Instance.SignedNumericLiteral(WeekdaysPerWeek),
                weeksBeforeDate),
            Function(
                "LEAST",
                Function("DAYOFWEEKISO", date),
                SqlEmit.Instance.SignedNumericLiteral(WeekdaysPerWeek)));
    }

    /// <summary>
    /// Is true for Monday through Friday, the same days the source NOT IN (0, 1) test lets through.
    /// </summary>
    private static SqlExpr IsWeekday(SqlExpr date)
    {
        return SqlEmit.Instance.Lt(
            Function("DAYOFWEEKISO", date),
            SqlEmit.Instance.SignedNumericLiteral(FirstIsoWeekendDay));
    }

    /// <summary>
    /// Builds 1900-01-01 from its parts, so no date string has to be parsed.
    /// </summary>
    private static SqlExpr Epoch()
    {
        return Function(
            "DATE_FROM_PARTS",
            SqlEmit.Instance.SignedNumericLiteral(EpochYear),
            SqlEmit.Instance.SignedNumericLiteral(EpochMonth),
            SqlEmit.Instance.SignedNumericLiteral(EpochDay));
    }

    /// <summary>
    /// Wraps SELECT count FROM from WHERE condition as a scalar subquery, selecting COUNT(*) when
    /// no count is given. Both forms aggregate without GROUP BY, so each subquery yields one row,
    /// with 0 when nothing matches.
    /// </summary>
    private static SqlExpr CountSubQuery(
        SqlTableReference from,
        SqlExpr condition,
        SqlExpr? count = null)
    {
        List<SqlSelectBodyClause> clauses =
        [
            SqlEmit.Instance.FromClause(true, new List<SqlFromElement> { from }),
            SqlEmit.Instance.WhereClause(condition)
        ];
        count ??= Function("COUNT", SqlEmit.Instance.SingleNameExpr(AllRows));
        return SqlEmit.Instance.SubQuery(
            SqlEmit.Instance.Select(
                SqlEmit.Instance.SelectBody(
                    null,
                    new List<SqlExpr> { count },
                    clauses)),
            true,
            true);
    }

    /// <summary>
    /// Emits COUNT(DISTINCT expr), so each holiday date is counted once even when the lookup or a
    /// join repeats it.
    /// </summary>
    private static SqlExpr DistinctCount(SqlExpr expr)
    {
        SqlCompositeArgument argument = SqlEmit.Instance.CompositeArgument(
            Sequence.Create<ISqlPreArgument>(SqlEmit.Instance.SetQuantifierDistinct()),
            SqlEmit.Instance.Argument(expr),
            null);

        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr("COUNT"),
            SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase> { argument }));
    }

    private static SqlExpr Parenthesized(SqlExpr expr)
    {
        return SqlEmit.Instance.ParenthesizedExpr(new List<SqlExpr> { expr });
    }

    /// <summary>
    /// Returns the column part of an alias-qualified name such as alias.column. Returns null for an
    /// unqualified name or for an expression that is not a name.
    /// </summary>
    private static SqlExprName? ColumnName(SqlExpr column)
    {
        return Unwrap(column) is SqlQualifiedNameExprBase { } qualified
            ? qualified.GetRightPart() as SqlExprName
            : null;
    }

    /// <summary>
    /// Emits name(arg, …) with each expression as a plain argument. It is used for IFF, DATEADD,
    /// DATEDIFF, FLOOR, LEAST, DAYOFWEEKISO, DATE_FROM_PARTS and COUNT(*).
    /// </summary>
    private static SqlExpr Function(string name, params SqlExpr[] arguments)
    {
        return SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr(name),
            SqlEmit.Instance.ArgumentList(arguments.Select<SqlExpr, SqlArgumentBase>(argument => SqlEmit.Instance.Argument(argument)).ToList()));
    }

    /// <summary>
    /// Emits expr AS name, which gives the derived-table columns the names that the outer queries
    /// reference.
    /// </summary>
    private static SqlExpr Named(SqlExpr expr, string name)
    {
        return SqlEmit.Instance.ExprAlias(
            expr,
            SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName(name), true));
    }

    /// <summary>
    /// Emits a table alias as an AS correlation-name option, in the sequence form the table factors
    /// take.
    /// </summary>
    private static Sequence<ISqlTableFactorOption> Alias(string name)
    {
        return TableFactorOptionEmitter.CreateSequence(
            SqlEmit.Instance.AsCorrelationName(
                false,
                SqlEmit.Instance.SimpleName(name)));
    }

    private static SqlExprName Column(string alias, string column)
    {
        return Column(alias, SqlEmit.Instance.SingleNameExpr(column));
    }

    /// <summary>
    /// Emits alias.column.
    /// </summary>
    private static SqlExprName Column(string alias, SqlExprName column)
    {
        return SqlEmit.Instance.QualifiedNameExpr(
            SqlEmit.Instance.SingleNameExpr(alias),
            column);
    }

    /// <summary>
    /// Picks the operand of a lookup equality that holds the column, by the side recorded from the
    /// source.
    /// </summary>
    private static SqlExpr ColumnSide(SqlEql conjunct, bool columnOnLeft)
    {
        return columnOnLeft ? conjunct.Left : conjunct.Right;
    }

    /// <summary>
    /// Emits column = value or value = column, keeping the operand order recorded from the source.
    /// </summary>
    private static SqlExpr Comparison(SqlExpr column, SqlExpr value, bool columnOnLeft)
    {
        return columnOnLeft
            ? SqlEmit.Instance.Eql(column, value)
            : SqlEmit.Instance.Eql(value, column);
    }

    private static TSqlTradingDayLoopShape? Recognize(TSqlRoutineBody body)
    {
        if (TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { } parsedStatements)
        {
            return null;
        }

        // Blocks are flattened so that BEGIN…END wrappers do not shift the statement positions
        // checked below.
        List<ISqlStatement> statements = parsedStatements.FlattenBlocks().ToList();
        // Three is the smallest valid count: one DECLARE, the WHILE and the RETURN.
        if (statements.Count < 3)
        {
            return null;
        }

        if (statements[^1] is not SqlReturnStatement { ReturnValue.HasValue: true } returnStatement)
        {
            return null;
        }

        if (statements[^2] is not SqlWhile loop)
        {
            return null;
        }

        Dictionary<string, (SqlType Type, SqlExpr Value)> locals = new(StringComparer.OrdinalIgnoreCase);
        // Everything before the loop must be a DECLARE of initialized locals. Any other statement,
        // such as a SET or a SELECT, rejects the body.
        foreach (ISqlStatement statement in statements.Take(statements.Count - 2))
        {
            if (statement is not SqlDeclareStatement declare ||
                !ReadDeclarations(declare, locals))
            {
                return null;
            }
        }

        // The RETURN must name the result local itself, not an expression built on it.
        if (ReadLocals(locals) is not { } selectedLocals ||
            returnStatement.ReturnValue.Value is not TSqlAtNameExpr returnedValue ||
            !SameName(NameOf(returnedValue), selectedLocals.Result))
        {
            return null;
        }

        // Only @remaining > 0 with the variable on the left is accepted. A reversed form such as 0
        // < @remaining does not match.
        if (Unwrap(loop.Condition) is not SqlGt loopCondition ||
            loopCondition.Left is not TSqlAtNameExpr loopRemaining ||
            !SameName(NameOf(loopRemaining), selectedLocals.Remaining) ||
            !IsInteger(loopCondition.Right, 0))
        {
            return null;
        }

        List<ISqlStatement> loopStatements = loop.Body.Statements.FlattenBlocks().ToList();
        // The loop must contain exactly the advance followed by an IF with no ELSE IF and no ELSE.
        // The IF body must only decrement remaining, and its condition must be an AND. Because the
        // advance comes first, the test always sees the date after it has moved.
        if (loopStatements.Count != 2 ||
            loopStatements[0] is not TSqlSetLocalVariableStatement advance ||
            !IsAdvance(advance, selectedLocals.Result, selectedLocals.Step) ||
            loopStatements[1] is not SqlBaseIf { ElseIf: { Count: 0 }, Else.HasValue: false } test ||
            !IsCountdown(test.Statements, selectedLocals.Remaining) ||
            Unwrap(test.ConditionalExpression) is not SqlAnd testConjunction)
        {
            return null;
        }

        // The weekday test and the NOT EXISTS may appear in either order within the AND. Whichever
        // side is the weekday test, the other side must be the NOT EXISTS.
        SqlExpr existsPredicate;
        if (IsWeekdayTest(testConjunction.Left, selectedLocals.Result))
        {
            existsPredicate = testConjunction.Right;
        }
        else if (IsWeekdayTest(testConjunction.Right, selectedLocals.Result))
        {
            existsPredicate = testConjunction.Left;
        }
        else
        {
            return null;
        }

        if (Unwrap(existsPredicate) is not SqlNot { Expr: { } notExpr } ||
            Unwrap(notExpr) is not SqlExistsPredicate { TableSubQuery: { } lookup } ||
            ReadHolidayLookup(lookup, selectedLocals.Result) is not { } holidayLookup)
        {
            return null;
        }

        // CountryConjunctFirst and the two column-side flags describe the lookup's WHERE, so that
        // BuildBody can find the same columns in the converted lookup.
        return new TSqlTradingDayLoopShape
        {
            Country = holidayLookup.Country,
            Date = selectedLocals.Date,
            Days = selectedLocals.Days,
            CountryConjunctFirst = holidayLookup.CountryConjunctFirst,
            CountryColumnOnLeft = holidayLookup.CountryColumnOnLeft,
            DateColumnOnLeft = holidayLookup.DateColumnOnLeft
        };
    }

    /// <summary>
    /// Reads every item of one DECLARE into locals. Each item must declare a single variable with a
    /// type and an initializer. A name that is already present, even from an earlier DECLARE, makes
    /// TryAdd fail and rejects the body.
    /// </summary>
    private static bool ReadDeclarations(
        SqlDeclareStatement declare,
        IDictionary<string, (SqlType Type, SqlExpr Value)> locals)
    {
        // A DECLARE without items returns false.
        if (!declare.Value.HasValue)
        {
            return false;
        }

        foreach (ISqlDeclarationItem item in declare.Value.Value.GetDeclarationItems())
        {
            ISqlTopLevelStatement? statement = item is SqlDeclarationItemWithSemiColon semicolon
                ? semicolon.Item
                : item;
            if (statement is not SqlLocalVariableDeclare
                {
                    DataType.HasValue: true,
                    AssignExpression.HasValue: true
                } declaration ||
                declaration.DataType.Value is not SqlDataTypeAttribute { DataType: { } type } ||
                declaration.VariablesNames.Names.ToList() is not [{ } name] ||
                declaration.AssignExpression.Value.Value is not SqlExpr value ||
                !locals.TryAdd(name.GetName(), (type.Value, value)))
            {
                return false;
            }
        }

        return true;
    }

    private static Roles? ReadLocals(IDictionary<string, (SqlType Type, SqlExpr Value)> locals)
    {
        // This matches a generic trading-day body: date, step, remaining. More
        // locals would require proving extra state does not affect the result.
        if (locals.Count != 3)
        {
            return null;
        }

        string? result = null;
        string? step = null;
        string? remaining = null;
        TSqlAtNameExpr? resultSelection = null;
        TSqlAtNameExpr? stepSelection = null;
        TSqlAtNameExpr? selectionSign = null;

        // A local that matches no role rejects the set. If two locals match the same role, one
        // role stays empty because there are exactly three locals, and the check below then fails.
        foreach ((string variable, (SqlType type, SqlExpr value)) in locals)
        {
            if (type == SqlType.Date &&
                Unwrap(value) is TSqlAtNameExpr variableSource)
            {
                result = variable;
                resultSelection = variableSource;
            }
            else if (SignedIntegerTypes.Contains(type) &&
                ReadStepSelection(value) is { } selectedStep)
            {
                step = variable;
                stepSelection = selectedStep;
            }
            else if (SignedIntegerTypes.Contains(type) &&
                ReadAbsoluteValue(value) is { } remainingValue)
            {
                remaining = variable;
                selectionSign = remainingValue;
            }
            else
            {
                return null;
            }
        }

        // The CASE must test the same variable that ABS reads, as in CASE WHEN @n < 0 THEN -1 ELSE
        // 1 END alongside ABS(@n). The result and step sources must not be locals themselves.
        if (result is null ||
            step is null ||
            remaining is null ||
            resultSelection is null ||
            stepSelection is null ||
            selectionSign is null ||
            !SameName(NameOf(stepSelection), NameOf(selectionSign)) ||
            locals.ContainsKey(NameOf(resultSelection)) ||
            locals.ContainsKey(NameOf(stepSelection)))
        {
            return null;
        }

        return new Roles(result, step, remaining, resultSelection, stepSelection);
    }

    private static TSqlAtNameExpr? ReadStepSelection(SqlExpr value)
    {
        if (Unwrap(value) is not SqlCaseExpr
            {
                Expr.HasValue: false,
                CaseOption: { Count: 2 } options
            } ||
            options[0] is not SqlCaseWhen condition ||
            options[1] is not SqlCaseElse elseResult ||
            Unwrap(condition.Condition) is not SqlLt
            {
                Left: TSqlAtNameExpr sign
            } sortSelection ||
            !IsInteger(sortSelection.Right, SaturdayResidue) ||
            !IsInteger(condition.Expr, -1) ||
            !IsInteger(elseResult.Expr, 1))
        {
            return null;
        }

        return sign;
    }

    /// <summary>
    /// Accepts ABS with exactly one argument that is a plain variable, and returns that variable.
    /// </summary>
    private static TSqlAtNameExpr? ReadAbsoluteValue(SqlExpr value)
    {
        return Unwrap(value) is SqlFunctionExpr function &&
            IsBuiltIn(function, "ABS") &&
            Arguments(function) is [{ } argument] &&
            argument is TSqlAtNameExpr absoluteArgument
            ? absoluteArgument
            : null;
    }

    private static bool IsAdvance(
        TSqlSetLocalVariableStatement set,
        string result,
        string step)
    {
        return IsPlainAssignment(set) &&
            SameName(set.VariableName.GetName(), result) &&
            Unwrap(set.Expr.Value) is SqlFunctionExpr { } function &&
            IsBuiltIn(function, "DATEADD") &&
            Arguments(function) is [_, TSqlAtNameExpr stepValue, TSqlAtNameExpr dateValue] &&
            DayDateParts.Contains(FunctionArgumentUtils.GetArgumentText(function.ArgumentList.Arguments[0])) &&
            SameName(NameOf(stepValue), step) &&
            SameName(NameOf(dateValue), result);
    }

    private static bool IsCountdown(IEnumerable<ISqlStatement> statements, string remaining)
    {
        List<ISqlStatement> list = statements.FlattenBlocks().ToList();
        return list.Count == 1 &&
            list[0] is TSqlSetLocalVariableStatement set &&
            IsPlainAssignment(set) &&
            SameName(set.VariableName.GetName(), remaining) &&
            Unwrap(set.Expr.Value) is SqlMinus minus &&
            minus.Left is TSqlAtNameExpr variable &&
            SameName(NameOf(variable), remaining) &&
            IsInteger(minus.Right, 1);
    }

    private static bool IsWeekdayTest(SqlExpr expr, string result)
    {
        return Unwrap(expr) is SqlInPredicate { Not.HasValue: true } inPredicate &&
            Unwrap(inPredicate.RowValuePredicand) is SqlMod
            {
                Left: { } weekdayExpr,
                Right: { } divisor
            } &&
            IsInteger(divisor, WeekdayModulus) &&
            Unwrap(weekdayExpr) is SqlPlus
            {
                Left: { } weekdayPart,
                Right: { } zeroWhenDateFirst
            } &&
            Unwrap(inPredicate.InPredicateValue) is SqlParenthesizedExpr { Expr: { Count: 2 } values } &&
            ((IsWeekdayNumber(weekdayPart, result) && IsDateFirst(zeroWhenDateFirst)) ||
                (IsWeekdayNumber(zeroWhenDateFirst, result) && IsDateFirst(weekdayPart))) &&
            ((IsInteger(values[0], SaturdayResidue) && IsInteger(values[1], SundayResidue)) ||
                (IsInteger(values[0], SundayResidue) && IsInteger(values[1], SaturdayResidue)));
    }

    /// <summary>
    /// Requires DATEPART with exactly two arguments: a weekday part name and the result local.
    /// </summary>
    private static bool IsWeekdayNumber(SqlExpr expr, string result)
    {
        return Unwrap(expr) is SqlFunctionExpr function &&
            IsBuiltIn(function, "DATEPART") &&
            Arguments(function) is [_, TSqlAtNameExpr date] &&
            WeekdayDateParts.Contains(FunctionArgumentUtils.GetArgumentText(function.ArgumentList.Arguments[0])) &&
            SameName(NameOf(date), result);
    }

    private static bool IsDateFirst(SqlExpr expr)
    {
        return Unwrap(expr) is TSqlAtNameExpr variable &&
            string.Equals(
                variable.Name.Text,
                "@@DATEFIRST",
                StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reads the NOT EXISTS body: a SELECT of one literal from one table, filtered by an AND of two
    /// equalities. ORDER BY, OFFSET, FETCH or start options reject it. Exactly two body clauses are
    /// allowed, so any clause beyond FROM and WHERE also rejects it.
    /// </summary>
    private static HolidayLookup? ReadHolidayLookup(SqlSubQuery lookup, string result)
    {
        if (lookup.QueryExpression is not SqlSelect
            {
                OrderBy.HasValue: false,
                ResultOffset.HasValue: false,
                FetchFirstClause.HasValue: false,
                SelectBody: { } holidayLookup
            } ||
            holidayLookup.StartOptions is not { Count: 0 } ||
            holidayLookup.Columns is not { Count: 1 } ||
            holidayLookup.SelectBodyClauses is not { Count: 2 } ||
            holidayLookup.Columns[0] is not SqlLiteralExpr ||
            holidayLookup.FromClause?.SingleTableSource is not SqlTableOrQueryFactor lookupTable ||
            Qualifier(lookupTable) is not { } qualifier ||
            holidayLookup.SelectBodyClauses.OfType<SqlWhereClause>().FirstOrDefault() is not { } lookupWhere ||
            Unwrap(lookupWhere.Condition) is not SqlAnd lookupConjunction)
        {
            return null;
        }

        if (ReadEquality(lookupConjunction.Left, qualifier) is not { } first ||
            ReadEquality(lookupConjunction.Right, qualifier) is not { } second)
        {
            return null;
        }

        // Exactly one equality must compare a column with the result local. That one is the date
        // conjunct and the other is the country conjunct. If both or neither use the result local,
        // the method returns null.
        bool firstIsResult = SameName(NameOf(first.Variable), result);
        bool secondIsResult = SameName(NameOf(second.Variable), result);
        if (firstIsResult == secondIsResult)
        {
            return null;
        }

        Equality countryConjunct = firstIsResult ? second : first;
        Equality dateConjunct = firstIsResult ? first : second;
        // A @@ system variable cannot serve as the country value.
        if (NameOf(countryConjunct.Variable).StartsWith(SystemVariablePrefix, StringComparison.Ordinal))
        {
            return null;
        }

        // The second argument is true when the country equality is the left operand of the AND.
        return new HolidayLookup(
            countryConjunct.Variable,
            !firstIsResult,
            countryConjunct.ColumnOnLeft,
            dateConjunct.ColumnOnLeft);
    }

    /// <summary>
    /// Columns must be qualified with the table's alias when it has a single AS alias, and
    /// otherwise with its simple table name. Any other option, more than one option, or an empty
    /// name gives null.
    /// </summary>
    private static string? Qualifier(SqlTableOrQueryFactor table)
    {
        string qualifier = table.TableOrQuery.GetName(NameFormat.Simple);
        if (table.Options.Count > 1)
        {
            return null;
        }

        if (table.Options.Count == 1)
        {
            if (table.Options[0] is not SqlAsCorrelationName { CorrelationName: { HasValue: true } alias })
            {
                return null;
            }

            qualifier = alias.Value.GetName(NameFormat.Simple);
        }

        return string.IsNullOrEmpty(qualifier) ? null : qualifier;
    }

    private static Equality? ReadEquality(SqlExpr? expr, string qualifier)
    {
        if (Unwrap(expr) is not SqlEql { Left: { } left, Right: { } right })
        {
            return null;
        }

        if (IsQualifiedColumn(left, qualifier) && Unwrap(right) is TSqlAtNameExpr leftValue)
        {
            return new Equality(leftValue, true);
        }

        if (IsQualifiedColumn(right, qualifier) && Unwrap(left) is TSqlAtNameExpr rightValue)
        {
            return new Equality(rightValue, false);
        }

        return null;
    }

    private static bool IsQualifiedColumn(SqlExpr expr, string qualifier)
    {
        return Unwrap(expr) is TSqlQualifiedNameExpr
            {
                Left: { } qualifierPart,
                Dot: { } dot
            } qualified &&
            dot.Kind == Operator.Dot &&
            qualifierPart is not TSqlAtNameExpr and not SqlQualifiedNameExprBase &&
            TransactNames.Equals(qualifierPart.GetName(NameFormat.Simple), qualifier) &&
            !EmittedColumnNames.Contains(qualified.GetRightPart().GetName(NameFormat.Simple));
    }

    /// <summary>
    /// Accepts a SET with no operator or with a plain =. Compound forms such as += are refused.
    /// </summary>
    private static bool IsPlainAssignment(TSqlSetLocalVariableStatement set)
    {
        return set.Expr.HasValue &&
            (!set.Operator.HasValue || set.Operator.Value.Kind == Operator.Assignment);
    }

    private static bool IsBuiltIn(SqlFunctionExpr function, string name)
    {
        return string.Equals(
            FunctionArgumentUtils.GetFunctionName(function),
            name,
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the unwrapped argument expressions in order. An argument that is not a regular
    /// expression argument is stored as null, which the typed list patterns of the callers then
    /// reject.
    /// </summary>
    private static List<SqlExpr>? Arguments(SqlFunctionExpr function)
    {
        List<SqlExpr> result = [];
        foreach (SqlArgumentBase argument in function.ArgumentList.Arguments)
        {
            SqlExpr? expr = null;
            if (FunctionArgumentUtils.ToRegularArgument(argument)?.Expr is { } value)
            {
                expr = Unwrap(value);
            }

            result.Add(expr!);
        }

        return result;
    }

    /// <summary>
    /// Is true when expr is the expected integer literal, allowing parentheses, one unary minus
    /// node and a sign on the literal, each of which flips the sign. NumberStyles.None accepts
    /// digits only, so 1.0, 1e0 and values beyond the int range return false.
    /// </summary>
    private static bool IsInteger(SqlExpr? expr, int expected)
    {
        if (expr is null)
        {
            return false;
        }

        expr = Unwrap(expr);
        bool negated = false;
        if (expr is SqlNegate { Expr: { } negatedExpr })
        {
            negated = true;
            expr = Unwrap(negatedExpr);
        }

        if (expr is not SqlSignedNumericLiteral numeric ||
            !int.TryParse(
                numeric.Literal.Text,
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out int value))
        {
            return false;
        }

        if (numeric.Sign is { HasValue: true } sign &&
            sign.Value is SqlMinusOperator)
        {
            negated = !negated;
        }

        if (negated)
        {
            value = -value;
        }

        return value == expected;
    }

    /// <summary>
    /// Strips any depth of single-expression parentheses and parenthesized boolean expressions, so
    /// ((x)) matches the same patterns as x. A parenthesized list of two or more items, such as the
    /// IN list, is left as it is.
    /// </summary>
    private static SqlExpr Unwrap(SqlExpr expr)
    {
        SqlExpr current = expr;
        while (true)
        {
            if (current is SqlParenthesizedExpr { Expr: { Count: 1 } inner })
            {
                current = inner[0];
            }
            else if (current is SqlParenthesizedBooleanValueExpression booleanValue)
            {
                current = booleanValue.BooleanValueExpression;
            }
            else
            {
                return current;
            }
        }
    }

    private static string NameOf(ISqlName name)
    {
        return name.GetName();
    }

    private static bool SameName(string left, string right)
    {
        return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Result, Step and Remaining are local names. Date and Days are the variables that initialize
    /// the result and the step and remaining locals.
    /// </summary>
    private sealed record Roles(
        string Result,
        string Step,
        string Remaining,
        TSqlAtNameExpr Date,
        TSqlAtNameExpr Days);

    /// <summary>
    /// Holds the lookup's country variable, whether its equality is the left operand of the AND,
    /// and which side of each equality holds the column.
    /// </summary>
    private sealed record HolidayLookup(
        TSqlAtNameExpr Country,
        bool CountryConjunctFirst,
        bool CountryColumnOnLeft,
        bool DateColumnOnLeft);

    private sealed record Equality(
        TSqlAtNameExpr Variable,
        bool ColumnOnLeft);

    /// <summary>
    /// Holds the lookup table and its country and date columns. Every emitted holiday subquery
    /// builds its alias-qualified references from these.
    /// </summary>
    private sealed record HolidayColumns(
        SqlName Table,
        SqlExprName CountryColumn,
        SqlExprName DateColumn,
        bool CountryColumnOnLeft)
    {
        public SqlExprName Country(string alias)
        {
            return Column(alias, CountryColumn);
        }

        public SqlExprName Date(string alias)
        {
            return Column(alias, DateColumn);
        }

        /// <summary>
        /// Builds the country comparison with the column on the side recorded from the source.
        /// </summary>
        public SqlExpr CountryMatch(string alias, SqlExpr country)
        {
            return Comparison(Country(alias), country, CountryColumnOnLeft);
        }
    }
}
