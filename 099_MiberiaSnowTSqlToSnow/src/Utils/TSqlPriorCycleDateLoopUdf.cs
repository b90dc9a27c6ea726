#nullable enable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using FunctionArgumentUtils = Miberia.Snow.Common.FunctionArgumentUtils;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Recognizes a T-SQL scalar function that walks back one day at a time from
    /// a date parameter until it reaches a weekday that has no row in a holiday
    /// lookup. Its body is replaced by one Snowflake expression that computes the
    /// same date without a loop.
    ///
    /// The function is recognized by the structure of its body, not by its name:
    /// <list type="bullet">
    /// <item><description>two declarations, a bit flag set to 0 and the walked
    /// date set to a day offset of a date parameter;</description></item>
    /// <item><description>a guard that returns <c>NULL</c> when a call over the
    /// parameters compares unequal to an integer;</description></item>
    /// <item><description>a <c>WHILE</c> loop on the flag whose <c>IF</c> sets the
    /// flag when the walked date is a weekday that is not in the holiday lookup,
    /// and otherwise steps the walked date back one day;</description></item>
    /// <item><description>a final <c>RETURN</c> of the walked date.</description></item>
    /// </list>
    /// </summary>
    public static class TSqlPriorCycleDateLoopUdf
    {
        private const string SystemVariablePrefix = "@@";

        private const string PriorAliasSuffix = "2";

        private const char SnowflakeQuote = '"';

        private const string SaturdayName = "'Saturday'";

        private const string SundayName = "'Sunday'";

        private const string NullKeyword = "NULL";

        private const int JoinConditionConjuncts = 3;

        private const int GuardFromEnd = 3;

        private const int LoopFromEnd = 2;

        private const int LastIsoWeekday = 5;

        private const int FirstIsoWeekendDay = 6;

        private const int DaysPerWeek = 7;

        private const int WeekdaysPerWeek = 5;

        private const int WeekendDaysPerWeek = 2;

        private const int EpochYear = 1900;

        private const int EpochMonth = 1;

        private const int EpochDay = 1;

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private static readonly HashSet<string> DayDateParts =
            new(StringComparer.OrdinalIgnoreCase) { "DAY", "DD", "D" };

        private static readonly HashSet<string> WeekdayDateParts =
            new(StringComparer.OrdinalIgnoreCase) { "WEEKDAY", "DW", "W" };

        private static readonly IdentifierNameComparer TransactNames =
            new(TSqlSymbolKeyFactory.Instance);

        /// <summary>
        /// Recognizes the source routine's shape, or <c>null</c> when the body is
        /// not the one the rule mirrors.
        /// </summary>
        public static TSqlPriorCycleDateLoopShape? RecognizeSource(SqlCreateFunction node)
        {
            // A routine with any function options is left alone, so only a bare scalar function is
            // rewritten.
            if (node.Specs.Any())
            {
                return null;
            }

            // The rewrite emits a date expression in place of a DATETIME result, so any other
            // return type, a missing body or an empty parameter list rejects the routine.
            if (node.ReturnsClause is not { HasValue: true, Value.ReturnsType: SqlReturnsDataType { DataType.Value: SqlType.Datetime } }
                || node.Body is not { HasValue: true, Value: TSqlRoutineBody sourceBody }
                || node.ParameterList is not { HasValue: true } parameters)
            {
                return null;
            }

            // Parameter names compare case-insensitively, as T-SQL names do, so two parameters
            // that differ only in case count as a duplicate and reject the routine.
            var parameterTypes = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
            foreach (SqlParameterDeclaration parameter in parameters.Value.ParametersDeclarionList)
            {
                if (parameter is not TSqlProcedureParameter tsqlParameter
                    || !parameterTypes.TryAdd(tsqlParameter.GetParameterName(),
                        tsqlParameter.DataType.Value))
                {
                    return null;
                }
            }

            // The walked date must start from a DATETIME parameter; an offset from a parameter of
            // another type is not rewritten.
            if (Recognize(sourceBody, parameterTypes) is not { ProcessDate: { } processDate } shape
                || !parameterTypes.TryGetValue(NameOf(processDate), out SqlType processDateType)
                || processDateType != SqlType.Datetime)
            {
                return null;
            }

            return shape;
        }

        /// <summary>
        /// Builds the Snowflake body that replaces the recognized walk: <c>NULL</c>
        /// when the guard holds; otherwise the start date moved back to a weekday,
        /// or, when that day is in the holiday lookup, the weekday before the run
        /// of consecutive weekday holidays it belongs to.
        /// </summary>
        public static SqlRoutineBody? BuildBody(
            TSqlPriorCycleDateLoopShape shape,
            TSqlRoutineBody convertedBody,
            Func<ISqlName, string> parameterName,
            IDecorable itemInstance)
        {
            // The converted body is matched again because the emitted guard and the issues on each
            // conjunct come from it. The guard and the loop are found by position from the end,
            // the same positions Recognize used on the source.
            if (shape?.ClientType is not { } clientType
                || shape.ProcessDate is not { } processDate
                || TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatementsFromSf(convertedBody) is not { } convertedSequence
                || ConvertedStatements(convertedSequence) is not { Count: >= GuardFromEnd } convertedStatements
                || convertedStatements[^GuardFromEnd] is not SqlBaseIf { Else.HasValue: false } guardEmitted
                || convertedStatements[^LoopFromEnd] is not SqlWhile loopEmitted
                || ConvertedStatements(loopEmitted.Body.Statements) is not { Count: 1 } loopBody
                || loopBody[0] is not SqlBaseIf walkEmitted
                || Unwrap(walkEmitted.ConditionalExpression) is not SqlAnd cycleDateTest
                || Unwrap(LookupSide(cycleDateTest, shape.LookupOnRight)) is not SqlNot { Expr: var holidayLookup }
                || Unwrap(holidayLookup) is not SqlExistsPredicate holidayExists
                || holidayExists.TableSubQuery is not { QueryExpression: SqlSelect holidaySelect }
                || holidaySelect.SelectBody.FromClause is not { Tables: [SqlJoinedTable fromJoin] }
                || fromJoin.TableReference is not SqlTableOrQueryFactor firstTable
                || fromJoin.Join is not SqlNaturalQualifiedJoin
                    {
                        // Only the ON form of the join is read; the conjunct positions recorded in
                        // the shape index into this condition.
                        TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor secondTable },
                        Specification: { HasValue: true, Value: SqlOnCondition joinCondition }
                    }
                || Alias(firstTable) is not { } firstAlias
                || Alias(secondTable) is not { } secondAlias
                || PriorAlias(firstAlias) is not { } firstPriorAlias
                || PriorAlias(secondAlias) is not { } secondPriorAlias
                || !AreDistinctAliases(firstAlias, secondAlias, firstPriorAlias, secondPriorAlias)
                || Conjuncts(joinCondition.Condition) is not { Count: JoinConditionConjuncts } joinConjuncts
                || joinConjuncts[shape.JoinConjunct] is not SqlEql joinConjunct
                || joinConjuncts[shape.TypeConjunct] is not SqlEql typeConjunct
                || joinConjuncts[shape.DateConjunct] is not SqlEql dateConjunct
                || ColumnName(joinConjunct.Left) is not { } joinLeftColumn
                || ColumnName(joinConjunct.Right) is not { } joinRightColumn
                || ColumnName(ColumnSide(typeConjunct, shape.TypeColumnOnLeft)) is not { } typeColumnOperand
                || ColumnName(ColumnSide(dateConjunct, shape.DateColumnOnLeft)) is not { } dateColumnOperand)
            {
                return null;
            }

            SqlExprName firstColumn;
            SqlExprName secondColumn;
            // The join equality may name the second table's column first; this puts each column
            // with the table it belongs to.
            if (shape.JoinLeftOnFirstTable)
            {
                firstColumn = joinLeftColumn;
                secondColumn = joinRightColumn;
            }
            else
            {
                firstColumn = joinRightColumn;
                secondColumn = joinLeftColumn;
            }

            HolidayJoin holidayJoin = new(
                firstTable.TableOrQuery,
                secondTable.TableOrQuery,
                firstColumn,
                secondColumn,
                new LookupColumn(typeColumnOperand, shape.TypeColumnOnFirstTable),
                new LookupColumn(dateColumnOperand, shape.DateColumnOnFirstTable));

            var lookup = new JoinAliases(firstAlias, secondAlias);
            JoinAliases prior = new(firstPriorAlias, secondPriorAlias);

            // The type test compares against the parameter found in the source's type conjunct,
            // under the name it has in the converted routine.
            var processedDate = Sql.SingleNameExpr((SqlIdent)parameterName.Invoke(clientType));

            // The loop first tests the start date moved back to a weekday. For example, with a
            // start offset of -1 from a Monday, the start is Sunday, which becomes the Friday
            // before it.
            SqlExpr isHoliday = LastWeekdayOnOrBefore(DayAdd(
                Sql.SignedNumericLiteral((SqlLiteral)shape.StartOffset, null),
                Sql.SingleNameExpr((SqlIdent)parameterName.Invoke(processDate))));

            SqlExpr typeTest = Comparison(
                holidayJoin.Type.Read(lookup), processedDate, shape.TypeColumnOnLeft);
            SqlExpr dateTest = Comparison(
                holidayJoin.Date.Read(lookup), isHoliday, shape.DateColumnOnLeft);
            // The conversion issues on each source conjunct are copied to the expression that
            // replaces it, so warnings stay with the condition they were raised on.
            CarryIssues(typeConjunct, typeTest, itemInstance);
            CarryIssues(dateConjunct, dateTest, itemInstance);

            SqlExpr onCondition = holidayJoin.JoinCondition(lookup);
            CarryIssues(joinConjunct, onCondition, itemInstance);

            SqlJoinedTable join = holidayJoin.Join(lookup, onCondition);

            // When the first weekday is not a holiday, the loop would stop on its first pass and
            // return that day.
            SqlNot isNotHoliday = Sql.Not(
                Sql.ExistsPredicate(Query(
                    Sql.SignedNumericLiteral((SqlLiteral)1, null),
                    join,
                    Sql.And(typeTest, dateTest))));

            SqlExprName candidate = holidayJoin.Date.Read(lookup);
            SqlExprName previous = holidayJoin.Date.Read(prior);
            // This tests whether a holiday of the same type falls on the weekday just before the
            // candidate. A candidate with no such holiday starts a run of consecutive weekday
            // holidays. For example, with holidays on Friday and Monday, Monday has an older
            // holiday on Friday, so only Friday starts the run.
            SqlExistsPredicate hasOlderHoliday = Sql.ExistsPredicate(Query(
                Sql.SignedNumericLiteral((SqlLiteral)1, null),
                holidayJoin.Join(prior, holidayJoin.JoinCondition(prior)),
                Sql.And(
                    Sql.And(
                        Sql.Eql(holidayJoin.Type.Read(prior), holidayJoin.Type.Read(lookup)),
                        IsMidnightWeekday(previous)),
                    Sql.Eql(
                        WeekdayNumber(previous),
                        Sql.Minus(WeekdayNumber(candidate), Sql.SignedNumericLiteral((SqlLiteral)1, null))))));

            // Among the run starts on or before the first weekday, the latest one is the start of
            // the run that contains it, because that day is a holiday.
            SqlExpr maximum = Function(
                "MAX", WeekdayNumber(candidate));
            // weeksOfExcluded is the weekday number of the day before the run start, minus one:
            // max - 1 for the previous weekday and a further -1 because weekday 1 is the epoch
            // itself.
            SqlExpr weeksOfExcluded = Sql.Minus(
                maximum,
                Sql.SignedNumericLiteral((SqlLiteral)WeekendDaysPerWeek, null));
            // This turns a zero-based weekday index x back into a day count by adding two weekend
            // days for every five weekdays: days = x + 2 * FLOOR(x / 5). For example, a run
            // starting Monday 8 January 1900 has number 6; x = 4 and days = 4, which gives Friday
            // 5 January.
            SqlSubQuery query = Query(
                DayAdd(
                    Sql.Plus(
                        weeksOfExcluded,
                        Sql.Mult(
                            Sql.SignedNumericLiteral((SqlLiteral)WeekendDaysPerWeek, null),
                            Function("FLOOR", Sql.Div(Parenthesized(weeksOfExcluded),
                                Sql.SignedNumericLiteral((SqlLiteral)WeekdaysPerWeek, null))))),
                    Epoch()),
                holidayJoin.Join(lookup, holidayJoin.JoinCondition(lookup)),
                Sql.And(Sql.And(
                    Sql.And(
                        Comparison(holidayJoin.Type.Read(lookup), processedDate, shape.TypeColumnOnLeft),
                        IsMidnightWeekday(candidate)),
                    Sql.LtEq(holidayJoin.Date.Read(lookup), isHoliday)),
                    Sql.Not(hasOlderHoliday)));

            SqlExpr result = Function(
                "IFF", isNotHoliday, isHoliday, query);

            // The source guard's condition is reused as emitted, so the result is NULL whenever
            // the guard would have returned NULL before the walk began.
            return SfEmit.Instance.RoutineBody(SfEmit.Instance.DoubleDollarSignBody(Sequence.Create<ISqlStatement>(
                Function("IFF", guardEmitted.ConditionalExpression,
                    Sql.LiteralExpr(Sql.Literal(NullKeyword, LiteralKind.Null)),
                    result))));
        }

        /// <summary>
        /// Moves a Saturday or Sunday back to the preceding Friday; a weekday is
        /// returned unchanged.
        /// </summary>
        private static SqlExpr LastWeekdayOnOrBefore(SqlExpr date)
        {
            // DAYOFWEEKISO gives 1 for Monday to 7 for Sunday, so Saturday (6) moves back 1 day
            // and Sunday (7) moves back 2.
            SqlExpr dayOfWeek = Function("DAYOFWEEKISO", date);
            SqlExpr backUpToFriday = Function("IFF",
                Sql.Gt(dayOfWeek, Sql.SignedNumericLiteral((SqlLiteral)LastIsoWeekday, null)),
                Sql.Minus(Function("DAYOFWEEKISO", date),
                    Sql.SignedNumericLiteral((SqlLiteral)LastIsoWeekday, null)),
                Sql.SignedNumericLiteral((SqlLiteral)0, null));
            return DayAdd(Sql.Negate(backUpToFriday), date);
        }

        /// <summary>
        /// Numbers weekdays consecutively from the epoch, five per week, so that
        /// adjacent weekdays differ by one. A Saturday or Sunday gets the number of
        /// the Friday before it.
        /// </summary>
        private static SqlExpr WeekdayNumber(SqlExpr date)
        {
            // The epoch is a Monday, so whole weeks counted from it begin on Mondays. FLOOR keeps
            // dates before the epoch in the correct week.
            SqlExpr weeksSinceMonday = Function("FLOOR",
                Sql.Div(
                    Function("DATEDIFF", Sql.SingleNameExpr((SqlIdent)"DAY"), Epoch(), date),
                    Sql.SignedNumericLiteral((SqlLiteral)DaysPerWeek, null)));
            // The number is 5 * weeks + ISO weekday, with the weekday capped at 5. For example,
            // Monday 1 January 1900 is 1, Friday 5 January is 5, Monday 8 January is 6, and
            // Saturday 6 January is also 5.
            return Sql.Plus(
                Sql.Mult(Sql.SignedNumericLiteral((SqlLiteral)WeekdaysPerWeek, null), weeksSinceMonday),
                Function("LEAST", Function("DAYOFWEEKISO", date),
                    Sql.SignedNumericLiteral((SqlLiteral)WeekdaysPerWeek, null)));
        }

        /// <summary>
        /// True when the holiday falls on a weekday and carries no time of day.
        /// </summary>
        private static SqlExpr IsMidnightWeekday(SqlExpr holiday)
        {
            // A row with a time of day never equals a date the walk reaches in whole days from
            // midnight, and a weekend row is skipped by the weekday test, so neither may start or
            // extend a run.
            return Sql.And(
                Sql.Lt(Function("DAYOFWEEKISO", holiday),
                    Sql.SignedNumericLiteral((SqlLiteral)FirstIsoWeekendDay, null)),
                Sql.Eql(holiday, Sql.ExplicitCast(holiday, Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(SqlTypeAlias.Date), null))));
        }

        private static SqlExpr DayAdd(SqlExpr days, SqlExpr date)
        {
            return Function("DATEADD", Sql.SingleNameExpr((SqlIdent)"DAY"), days, date);
        }

        /// <summary>
        /// 1 January 1900, a Monday, from which the weekday numbers are counted.
        /// </summary>
        private static SqlExpr Epoch()
        {
            return Function("DATE_FROM_PARTS",
                Sql.SignedNumericLiteral((SqlLiteral)EpochYear, null),
                Sql.SignedNumericLiteral((SqlLiteral)EpochMonth, null),
                Sql.SignedNumericLiteral((SqlLiteral)EpochDay, null));
        }

        private static SqlSubQuery Query(SqlExpr column, SqlTableReference from, SqlExpr condition)
        {
            List<SqlFromElement> tables = [from];
            List<SqlSelectBodyClause> clauses =
            [
                Sql.FromClause(true, (Sequence<SqlFromElement, SqlComma>)tables),
                Sql.WhereClause(condition),
            ];
            List<SqlExpr> columns = [column];

            return Sql.SubQuery(
                Sql.Select(
                    Sql.SelectBody(null, (Sequence<SqlExpr, SqlComma>)columns, (Sequence<SqlSelectBodyClause>)clauses),
                    null,
                    null,
                    null),
                true,
                true);
        }

        private static SqlExpr Parenthesized(SqlExpr expr)
        {
            List<SqlExpr> expressions = [expr];
            return Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)expressions);
        }

        private static SqlExpr Function(string name, params SqlExpr[] arguments)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)name),
                Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)arguments
                    .Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument, null))
                    .ToList()));
        }

        private static SqlExpr Comparison(SqlExpr column, SqlExpr value, bool columnOnLeft)
        {
            return columnOnLeft ? Sql.Eql(column, value) : Sql.Eql(value, column);
        }

        private static SqlExpr ColumnSide(SqlEql conjunct, bool columnOnLeft)
        {
            return columnOnLeft ? conjunct.Left : conjunct.Right;
        }

        private static SqlExpr LookupSide(SqlAnd cycleDateTest, bool lookupOnRight)
        {
            return lookupOnRight ? cycleDateTest.Right : cycleDateTest.Left;
        }

        private static void CarryIssues(ICompound converted, ICompound emitted, IDecorable itemInstance)
        {
            foreach (Ewi issue in converted.GetDecorationEwis(itemInstance))
            {
                emitted.SetDecorationEwi(itemInstance, issue);
            }
        }

        private static SqlExprName? ColumnName(SqlExpr column)
        {
            if (Unwrap(column) is SqlQualifiedNameExprBase qualified)
            {
                return qualified.GetRightPart() as SqlExprName;
            }

            return null;
        }

        private static string? Alias(SqlTableOrQueryFactor table)
        {
            // Only a table with exactly one option, an AS alias, is accepted, because the rewrite
            // re-emits the tables with their aliases alone.
            if (table.Options is not { Count: 1 } options
                || options[0] is not SqlAsCorrelationName { CorrelationName: { HasValue: true, Value: var alias } }
                || alias.GetName(NameFormat.Canonical) is not { Length: > 0 } name)
            {
                return null;
            }

            return name;
        }

        /// <summary>
        /// The second copy of the join uses each alias with "2" appended. For a quoted alias the
        /// suffix goes inside the closing quote, so "h" becomes "h2". A quoted alias without a
        /// closing quote yields null and stops the rewrite.
        /// </summary>
        private static string? PriorAlias(string alias)
        {
            if (!alias.StartsWith(SnowflakeQuote))
            {
                return alias + PriorAliasSuffix;
            }

            return alias.Length >= 2 && alias.EndsWith(SnowflakeQuote)
                ? $"{alias[..^1]}{PriorAliasSuffix}{SnowflakeQuote}"
                : null;
        }

        /// <summary>
        /// This is true when alias equals other with "2" appended, compared under T-SQL name rules.
        /// Such a pair would collide with the aliases generated for the second copy.
        /// </summary>
        private static bool IsPriorAliasOf(string alias, string other)
        {
            return TransactNames.Equals(TransactNames.Canonicalize(other) + PriorAliasSuffix, alias);
        }

        private static bool AreDistinctAliases(params string[] aliases)
        {
            // Quotes are trimmed and case is ignored, so a quoted and an unquoted spelling of the
            // same name count as a duplicate.
            var canonical = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var alias in aliases)
            {
                if (!canonical.Add(alias.Trim(SnowflakeQuote)))
                {
                    return false;
                }
            }

            return true;
        }

        private static List<ISqlStatement> ConvertedStatements(IEnumerable<ISqlStatement> statements)
        {
            var result = new List<ISqlStatement>();
            foreach (var statement in statements)
            {
                // Converted statements can be wrapped for either dialect, and compound blocks are
                // flattened, so positions counted from the end match the flattened source list.
                var recognized = statement switch
                {
                    SfStat sfStat => sfStat.Stat,
                    TSqlStat tsqlStat => tsqlStat.Stat,
                    _ => statement,
                };

                if (recognized is SqlCompoundStat compound)
                {
                    result.AddRange(ConvertedStatements(compound.Statements));
                }
                else
                {
                    result.Add(recognized);
                }
            }

            return result;
        }

        private static List<SqlExpr>? Conjuncts(SqlExpr condition)
        {
            var result = new List<SqlExpr>();
            // The right operand is pushed before the left, so conjuncts come out in source order
            // and their indices stay the same between the source and the converted condition.
            var pending = new Stack<SqlExpr>();
            pending.Push(condition);
            while (pending.Count > 0)
            {
                SqlExpr expr = Unwrap(pending.Pop());
                if (expr is SqlAnd and)
                {
                    pending.Push(and.Right);
                    pending.Push(and.Left);
                }
                else
                {
                    result.Add(expr);
                }
            }

            return result;
        }

        private static TSqlPriorCycleDateLoopShape? Recognize(
            TSqlRoutineBody body, Dictionary<string, SqlType> parameterTypes)
        {
            if (TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { } tree)
            {
                return null;
            }

            List<ISqlStatement> statements =
                tree.FlattenBlocks().ToList();
            // Source positions from the end: RETURN last, the WHILE loop before it, and a guard IF
            // with no ELSE IF and no ELSE before that.
            if (statements.Count < 4
                || statements[^1] is not SqlReturnStatement { ReturnValue.HasValue: true } returnStatement
                || statements[^2] is not SqlWhile loop
                || statements[^3] is not SqlBaseIf { ElseIf.Count: 0, Else.HasValue: false } guard)
            {
                return null;
            }

            // Everything before the guard must be a declaration.
            var locals = new Dictionary<string, (SqlType Type, SqlExpr Initial)>(StringComparer.OrdinalIgnoreCase);
            // At least one statement comes before the guard, and ReadLocals later requires that
            // those statements declare exactly two variables.
            foreach (ISqlStatement statement in statements.Take(statements.Count - GuardFromEnd))
            {
                if (statement is not SqlDeclareStatement declare || !ReadDeclarations(declare, locals))
                {
                    return null;
                }
            }

            // No local may share a parameter's name.
            if (locals.Keys.Any(parameterTypes.ContainsKey)
                || ReadLocals(locals, parameterTypes) is not { } walkLocals
                || !IsGuard(guard, parameterTypes)
                || returnStatement.ReturnValue.Value is not SqlExpr returned
                || Unwrap(returned) is not TSqlAtNameExpr result
                || !SameName(NameOf(result), walkLocals.Walked)
                || Unwrap(loop.Condition) is not SqlEql { Left: TSqlAtNameExpr loopFlag } loopComparison
                || !SameName(NameOf(loopFlag), walkLocals.Flag)
                || !IsInteger(loopComparison.Right, 0)
                || loop.Body.Statements.FlattenBlocks().ToList() is not { Count: 1 } loopStatements
                || loopStatements[0] is not SqlBaseIf { ElseIf.Count: 0, Else: { HasValue: true, Value: var walkElse } } walk
                || !IsAssignment(walk.Statements, walkLocals.Flag, value => IsInteger(value, 1))
                || !IsAssignment(walkElse.Statements, walkLocals.Walked,
                    value => DayStep(value, walkLocals.Walked) == -1)
                || Unwrap(walk.ConditionalExpression) is not SqlAnd cycleDateTest)
            {
                return null;
            }

            bool lookupOnRight;
            SqlExpr holidayLookup;
            // The weekday test and the holiday lookup may come in either order within the AND. The
            // order is recorded so that BuildBody finds the lookup on the same side in the
            // converted condition.
            if (IsWeekdayTest(cycleDateTest.Left, walkLocals.Walked))
            {
                lookupOnRight = true;
                holidayLookup = cycleDateTest.Right;
            }
            else if (IsWeekdayTest(cycleDateTest.Right, walkLocals.Walked))
            {
                lookupOnRight = false;
                holidayLookup = cycleDateTest.Left;
            }
            else
            {
                return null;
            }

            if (Unwrap(holidayLookup) is not SqlNot { Expr: var notOperand }
                || Unwrap(notOperand) is not SqlExistsPredicate exists
                || ReadHolidayJoin(exists.TableSubQuery, walkLocals.Walked, parameterTypes) is not { } holidayJoin)
            {
                return null;
            }

            holidayJoin.ProcessDate = walkLocals.ProcessDate;
            holidayJoin.StartOffset = walkLocals.StartOffset;
            holidayJoin.LookupOnRight = lookupOnRight;
            return holidayJoin;
        }

        /// <summary>
        /// Records each declared variable with its type and initial value. Fails
        /// on a declaration of more than one variable, one without a data type or
        /// an initial expression, and on a repeated name.
        /// </summary>
        private static bool ReadDeclarations(
            SqlDeclareStatement declare, Dictionary<string, (SqlType Type, SqlExpr Initial)> locals)
        {
            if (declare.Value is not { HasValue: true } body)
            {
                return false;
            }

            foreach (ISqlDeclarationItem item in body.Value.GetDeclarationItems())
            {
                // A declaration item may be wrapped with its semicolon; the inner item is read.
                if ((item is SqlDeclarationItemWithSemiColon { Item: var inner } ? inner : item)
                    is not SqlLocalVariableDeclare
                    {
                        DataType: { HasValue: true, Value: SqlDataTypeAttribute { DataType: { } dataType } },
                        AssignExpression: { HasValue: true, Value: var assign }
                    } variable
                    || variable.VariablesNames.Names.ToList() is not { Count: 1 } names
                    || assign.Value is not SqlExpr initial
                    || !locals.TryAdd(names[0].GetName(NameFormat.BestMatch), (dataType.Value, initial)))
                {
                    return false;
                }
            }

            return true;
        }

        private static TSqlPriorCycleDateLoopUdf.WalkLocals? ReadLocals(
            Dictionary<string, (SqlType Type, SqlExpr Initial)> locals,
            Dictionary<string, SqlType> parameterTypes)
        {
            // Exactly two variables: the flag and the walked date.
            if (locals.Count != 2)
            {
                return null;
            }

            string? flag = null;
            string? walked = null;
            TSqlAtNameExpr? processDate = null;
            int startOffset = 0;
            foreach ((string name, (SqlType type, SqlExpr initial)) in locals)
            {
                // The flag is the BIT variable initialised to 0. The walked date is the DATETIME
                // variable initialised to a day offset of a parameter. Any third kind of variable
                // rejects the routine.
                if (type == SqlType.Bit && IsInteger(initial, 0))
                {
                    flag = name;
                    continue;
                }

                if (type == SqlType.Datetime && ReadDayOffset(initial) is { } offset
                    && parameterTypes.ContainsKey(NameOf(offset.Date)))
                {
                    walked = name;
                    processDate = offset.Date;
                    startOffset = offset.Days;
                    continue;
                }

                return null;
            }

            return flag is not null && walked is not null && processDate is not null
                ? new WalkLocals(flag, walked, processDate, startOffset)
                : null;
        }

        /// <summary>
        /// The guard returns <c>NULL</c> when a call to a qualified function over
        /// the parameters compares unequal to an integer.
        /// </summary>
        private static bool IsGuard(SqlBaseIf guard, Dictionary<string, SqlType> parameterTypes)
        {
            // The guard body must be a single RETURN of NULL. Its condition must be a not-equal
            // comparison of an integer with a call whose name has one plain qualifier, and whose
            // arguments are parameters or day offsets of parameters.
            return guard.Statements.FlattenBlocks().ToList() is [SqlReturnStatement { ReturnValue: { HasValue: true, Value: SqlExpr value } }]
                && Miberia.Snow.Common.ExpressionUtils.IsNullExpression(value)
                && Unwrap(guard.ConditionalExpression) is SqlComparisonOperation comparison and (SqlNotEq or SqlDifferent)
                && ReadInteger(comparison.Right).HasValue
                && Unwrap(comparison.Left) is SqlFunctionExpr aggregate
                && Unwrap(aggregate.Name) is TSqlQualifiedNameExpr { Left: not TSqlAtNameExpr and not SqlQualifiedNameExprBase }
                && aggregate.ArgumentList.Arguments.All(
                    argument => FunctionArgumentUtils.ToRegularArgument(argument)?.Expr is { } regularArgument
                        && IsParameterArgument(regularArgument, parameterTypes));
        }

        private static bool IsParameterArgument(SqlExpr expr, Dictionary<string, SqlType> parameterTypes)
        {
            TSqlAtNameExpr? variable = Unwrap(expr) as TSqlAtNameExpr;
            // A day offset of a parameter counts as the parameter itself.
            if (ReadDayOffset(expr) is { } offset)
            {
                variable = offset.Date;
            }

            return variable is not null && parameterTypes.ContainsKey(NameOf(variable));
        }

        /// <summary>
        /// Reads <c>DATEADD(DAY, n, @variable)</c> as the variable and the number
        /// of days it adds.
        /// </summary>
        private static TSqlPriorCycleDateLoopUdf.DayOffset? ReadDayOffset(SqlExpr value)
        {
            if (Unwrap(value) is not SqlFunctionExpr function || !IsBuiltIn(function, "DATEADD"))
            {
                return null;
            }

            // The first argument is compared as text against DAY, DD and D, ignoring case.
            if (Arguments(function) is not { Count: 3 } arguments
                || !DayDateParts.Contains(FunctionArgumentUtils.GetArgumentText(function.ArgumentList.Arguments[0])))
            {
                return null;
            }

            // The date must be a bare variable, not a nested expression, so that its name can be
            // matched to a parameter or to the walked variable.
            return ReadInteger(arguments[1]) is { } days
                && arguments[2] is TSqlAtNameExpr date
                    ? new DayOffset(date, days)
                    : null;
        }

        /// <summary>
        /// The number of days a value steps the walked variable by, or
        /// <c>null</c> when it is something else.
        /// </summary>
        private static int? DayStep(SqlExpr value, string walked)
        {
            return ReadDayOffset(value) is { } offset && SameName(NameOf(offset.Date), walked)
                ? offset.Days
                : null;
        }

        private static bool IsAssignment(
            IEnumerable<ISqlStatement> statements, string variable, Func<SqlExpr, bool> isValue)
        {
            // A compound assignment operator such as += rejects the statement; only a plain = or
            // no operator is accepted.
            return statements.FlattenBlocks().ToList() is
                [TSqlSetLocalVariableStatement
                {
                    Expr: { HasValue: true, Value: var value },
                    Operator: { HasValue: false } or { Value.Kind: Operator.Assignment },
                    VariableName: var assigned
                }]
                && SameName(assigned.GetName(NameFormat.BestMatch), variable)
                && isValue(value);
        }

        /// <summary>
        /// Recognizes <c>DATENAME(WEEKDAY, walked) NOT IN ('Saturday', 'Sunday')</c>,
        /// with the two names in either order.
        /// </summary>
        private static bool IsWeekdayTest(SqlExpr expr, string walked)
        {
            // The test must be NOT IN. The names are compared with their quotes, so only the exact
            // literals 'Saturday' and 'Sunday' match.
            if (Unwrap(expr) is not SqlInPredicate { Not.HasValue: true } inPredicate
                || Unwrap(inPredicate.RowValuePredicand) is not SqlFunctionExpr weekdayName
                || !IsBuiltIn(weekdayName, "DATENAME")
                || Arguments(weekdayName) is not { Count: 2 } arguments
                || !WeekdayDateParts.Contains(FunctionArgumentUtils.GetArgumentText(weekdayName.ArgumentList.Arguments[0]))
                || arguments[1] is not TSqlAtNameExpr argument
                || !SameName(NameOf(argument), walked)
                || Unwrap(inPredicate.InPredicateValue) is not SqlParenthesizedExpr { Expr: { Count: 2 } days }
                || DayName(days[0]) is not { } firstDay
                || DayName(days[1]) is not { } secondDay)
            {
                return false;
            }

            return firstDay == SaturdayName && secondDay == SundayName
                || firstDay == SundayName && secondDay == SaturdayName;
        }

        private static string? DayName(SqlExpr expr)
        {
            SqlLiteral? literal = Unwrap(expr) is SqlLiteralExpr
                { Literal: SqlLiteral { Kind: LiteralKind.NationalString or LiteralKind.String } innerLiteral }
                ? innerLiteral
                : null;
            return literal is not null
                ? literal.Text
                : null;
        }

        /// <summary>
        /// Reads the holiday lookup: a select over two aliased tables inner-joined
        /// on three equalities, one between the two tables, one between a column
        /// and the walked date, and one between a column and another parameter.
        /// </summary>
        private static TSqlPriorCycleDateLoopShape? ReadHolidayJoin(
            SqlSubQuery lookup, string walked, Dictionary<string, SqlType> parameterTypes)
        {
            if (lookup.QueryExpression is not SqlSelect
                {
                    OrderBy.HasValue: false,
                    ResultOffset.HasValue: false,
                    FetchFirstClause.HasValue: false,
                    SelectBody: { StartOptions.Count: 0, SelectBodyClauses.Count: 1 } selectBody
                }
                || !selectBody.Columns.All(IsRowPreservingColumn)
                || selectBody.FromClause is not { Tables: [SqlJoinedTable { TableReference: SqlTableOrQueryFactor firstTable, Join: SqlNaturalQualifiedJoin join }] }
                || join is not
                {
                    PartitionBy.HasValue: false,
                    Natural.HasValue: false,
                    PartitionBy2.HasValue: false,
                    TableReference2: { HasValue: true, Value: SqlTableOrQueryFactor secondTable },
                    Specification: { HasValue: true, Value: SqlOnCondition { Condition: var joinCondition } }
                }
                || join.Type is { HasValue: true, Value: not SqlInner }
                || Alias(firstTable) is not { } @alias
                || Alias(secondTable) is not { } secondAlias
                || TransactNames.Equals(@alias, secondAlias)
                || IsPriorAliasOf(@alias, secondAlias)
                || IsPriorAliasOf(secondAlias, @alias)
                || Conjuncts(joinCondition) is not { Count: JoinConditionConjuncts } joinConjuncts)
            {
                return null;
            }

            var shape = new TSqlPriorCycleDateLoopShape();
            var filled = new HashSet<int>();
            for (int sideIndex = 0; sideIndex < joinConjuncts.Count; sideIndex++)
            {
                if (joinConjuncts[sideIndex] is not SqlEql conjunct)
                {
                    return null;
                }

                bool? leftTable = TableOf(conjunct.Left, @alias, secondAlias);
                bool? rightTable = TableOf(conjunct.Right, @alias, secondAlias);
                // A conjunct whose two sides name different tables is the join equality. The
                // filled slots 0, 1 and 2 let each role be taken only once.
                if (leftTable is { } leftSide && rightTable is { } rightSide
                    && leftSide != rightSide && filled.Add(0))
                {
                    shape.JoinConjunct = sideIndex;
                    shape.JoinLeftOnFirstTable = leftSide;
                    continue;
                }

                bool columnOnLeft = true;
                SqlExpr columnOperand = conjunct.Right;
                bool? columnTable = leftTable;
                if (!columnTable.HasValue)
                {
                    columnOnLeft = false;
                    columnOperand = conjunct.Left;
                    columnTable = rightTable;
                }

                // A conjunct that is not the join equality must compare a column of one table with
                // a bare variable.
                if (columnTable is not { } columnOnFirstTable
                    || Unwrap(columnOperand) is not TSqlAtNameExpr operand)
                {
                    return null;
                }

                // The walked variable is checked before the parameters. A system variable (@@) is
                // never taken as the type parameter, even if a parameter happens to share its
                // name.
                if (SameName(NameOf(operand), walked) && filled.Add(1))
                {
                    shape.DateConjunct = sideIndex;
                    shape.DateColumnOnLeft = columnOnLeft;
                    shape.DateColumnOnFirstTable = columnOnFirstTable;
                }
                else if (!NameOf(operand).StartsWith(SystemVariablePrefix, StringComparison.OrdinalIgnoreCase)
                    && parameterTypes.ContainsKey(NameOf(operand))
                    && filled.Add(2))
                {
                    shape.TypeConjunct = sideIndex;
                    shape.TypeColumnOnLeft = columnOnLeft;
                    shape.TypeColumnOnFirstTable = columnOnFirstTable;
                    shape.ClientType = operand;
                }
                else
                {
                    return null;
                }
            }

            return shape;
        }

        /// <summary>
        /// Accepts only a select-all, a plain name or a literal as a column of the
        /// lookup.
        /// </summary>
        private static bool IsRowPreservingColumn(SqlExpr column)
        {
            return column is ISqlSelectAllColumns or SqlExprName or SqlLiteralExpr;
        }

        /// <summary>
        /// The side of the join a qualified column names, or <c>null</c> when it
        /// names neither.
        /// </summary>
        private static bool? TableOf(SqlExpr expr, string firstAlias, string secondAlias)
        {
            // Only a name qualified by a single plain identifier counts as a column of one of the
            // tables.
            if (Unwrap(expr) is not TSqlQualifiedNameExpr { Left: var name, Dot.Kind: Operator.Dot }
                || name is TSqlAtNameExpr or SqlQualifiedNameExprBase)
            {
                return null;
            }

            var canonical = name.GetName(NameFormat.Canonical);
            if (TransactNames.Equals(canonical, firstAlias))
            {
                return true;
            }

            return TransactNames.Equals(canonical, secondAlias) ? false : null;
        }

        private static bool IsBuiltIn(SqlFunctionExpr function, string name)
        {
            return string.Equals(FunctionArgumentUtils.GetFunctionName(function, NameFormat.BestMatch), name, StringComparison.OrdinalIgnoreCase);
        }

        private static List<SqlExpr?> Arguments(SqlFunctionExpr function)
        {
            var result = new List<SqlExpr?>();
            foreach (var argument in function.ArgumentList.Arguments)
            {
                SqlExpr? expr = null;
                if (FunctionArgumentUtils.ToRegularArgument(argument)?.Expr is { } regularArgument)
                {
                    expr = Unwrap(regularArgument);
                }

                result.Add(expr);
            }

            return result;
        }

        private static bool IsInteger(SqlExpr expr, int expected)
        {
            return ReadInteger(expr) == expected;
        }

        private static int? ReadInteger(SqlExpr? expr)
        {
            if (expr is null)
            {
                return null;
            }

            SqlExpr value = Unwrap(expr);
            bool negative = false;
            if (value is SqlNegate { Expr: var operand })
            {
                value = Unwrap(operand);
                negative = !negative;
            }

            // NumberStyles.None accepts digits only, so the sign must come from the literal's sign
            // or from a negation around it. Two minus signs cancel out. A value that overflows int
            // yields null.
            if (value is not SqlSignedNumericLiteral
                { Literal: { Text: var digits }, Sign: var sign }
                || !int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out int magnitude))
            {
                return null;
            }

            if (sign is { HasValue: true, Value: SqlMinusOperator })
            {
                negative = !negative;
            }

            return negative ? -magnitude : magnitude;
        }

        private static SqlExpr Unwrap(SqlExpr expr)
        {
            while (true)
            {
                // Redundant parentheses are removed at every level, so a parenthesized form
                // matches the same as the bare one.
                if (expr is SqlParenthesizedExpr { Expr: { Count: 1 } inner })
                {
                    expr = inner[0];
                    continue;
                }

                if (expr is SqlParenthesizedBooleanValueExpression { BooleanValueExpression: var value })
                {
                    expr = value;
                    continue;
                }

                return expr;
            }
        }

        private static string NameOf(ISqlName name)
        {
            return name.GetName(NameFormat.BestMatch);
        }

        private static bool SameName(string left, string right)
        {
            return string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        private sealed record WalkLocals(string Flag, string Walked, TSqlAtNameExpr ProcessDate, int StartOffset);

        private sealed record DayOffset(TSqlAtNameExpr Date, int Days);

        private sealed record JoinAliases(string First, string Second);

        /// <summary>
        /// A column the holiday lookup reads, and whether it belongs to the first
        /// or the second of the two joined tables.
        /// </summary>
        private sealed record LookupColumn(SqlExprName Name, bool OnFirstTable)
        {
            public SqlExprName Read(JoinAliases aliases)
            {
                return OnFirstTable
                    ? Sql.QualifiedNameExpr(Sql.SingleNameExpr((SqlIdent)aliases.First), Name)
                    : Sql.QualifiedNameExpr(Sql.SingleNameExpr((SqlIdent)aliases.Second), Name);
            }
        }

        /// <summary>
        /// The two joined tables of the holiday lookup, the columns they are
        /// joined on, and the type and date columns the lookup compares.
        /// </summary>
        private sealed record HolidayJoin(
            SqlName FirstTable,
            SqlName SecondTable,
            SqlExprName FirstJoinColumn,
            SqlExprName SecondJoinColumn,
            LookupColumn Type,
            LookupColumn Date)
        {
            public SqlExpr JoinCondition(JoinAliases aliases)
            {
                return Sql.Eql(Sql.QualifiedNameExpr(Sql.SingleNameExpr((SqlIdent)aliases.First), FirstJoinColumn),
                    Sql.QualifiedNameExpr(Sql.SingleNameExpr((SqlIdent)aliases.Second), SecondJoinColumn));
            }

            public SqlJoinedTable Join(JoinAliases aliases, SqlExpr condition)
            {
                return Sql.JoinedTable(
                    Sql.TableOrQueryFactor(FirstTable, AliasOption(aliases.First)),
                    Sql.NaturalQualifiedJoin(null, null, Sql.Inner(), Sql.TableOrQueryFactor(SecondTable, AliasOption(aliases.Second)),
                        null, Sql.OnCondition(condition)));
            }

            private static Sequence<ISqlTableFactorOption> AliasOption(string name)
            {
                return Common.TableFactorOptionEmitter.CreateSequence(
                    Sql.AsCorrelationName(false, Sql.SimpleName((SqlIdent)name)));
            }
        }
    }
}
