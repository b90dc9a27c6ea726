/*
 * Rewrites Oracle date arithmetic in which a date or timestamp has an interval added or subtracted
 * into Snowflake forms. IsApplicable resolves the date operand's type through OraTypeSolver and
 * accepts five interval shapes on the right, or for addition also on the left. Some of those
 * checks mark the interval function with a should-transform decoration set to false as a side
 * effect. NewNode then picks the interval side, preferring the right, and turns other
 * interval-valued function calls, single-field interval literals and "n * INTERVAL '1' unit"
 * products into DATEADD calls. TO_*INTERVAL calls with a parseable literal become date ± Snowflake
 * interval literal, with a warning when a year-month shift may land on a day the target month
 * lacks; anything else is returned unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Functions;
using Miberia.SnowFlake.Sql.Ast;
using Operator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.Snow.OraToSnow.Operators;

/// <summary>
/// Exported under the "Ora-&gt;Snow" contract as an extensible AST delegate; each
/// SqlBinaryOperation accepted by IsApplicable is replaced by whatever NewNode returns, which may
/// be the same node.
/// </summary>
[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraAdditionOrSubtractionWithNumToIntervalReplacer:OraSingleReplaceAstDelegate<SqlBinaryOperation, SqlExpr, OraToSnowContext>
{
    /// <summary>
    /// Reports High priority to the replacer framework.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Types allowed on the date side of the operation. An operand whose type cannot be resolved
    /// gives null, which this set never contains, so such operations are rejected.
    /// </summary>
    static HashSet<SqlType?> ApplicableDatesArithmeticTypes { get; } = new HashSet<SqlType?>()
    {
        SqlType.Date,
        SqlType.Timestamp,
        SqlType.Timestamp_LTZ,
    };

    /// <summary>
    /// Compared against upper-cased function names in IsNumToIntervalFunction, so lowercase
    /// spellings also match.
    /// </summary>
    private readonly HashSet<string> numToIntervalFunctions = new()
        {"NUMTODSINTERVAL", "NUMTOYMINTERVAL"};
    /// <summary>
    /// Each Is* check takes (date operand, interval operand). Because || short-circuits, only the
    /// checks run up to the first match apply their decoration side effects, so reordering them
    /// changes which nodes get decorated.
    /// </summary>
    protected override bool IsApplicable(SqlBinaryOperation node, OraToSnowContext context)
        {
            if (node.Operator.Kind != Operator.Plus && node.Operator.Kind != Operator.Minus)
            {
                return false;
            }

            var leftNumToInterval = IsNumToIntervalSupportedOperation(node.Left, node.Right, context) ||
                                    IsToIntervalLiteralOperation(node.Left, node.Right, context) ||
                                    IsUnparsedToIntervalLiteralOperation(node.Left, node.Right, context) ||
                                    IsIntervalLiteralSupportedOperation(node.Left, node.Right, context) ||
                                    IsScaledIntervalLiteralSupportedOperation(node.Left, node.Right, context);
            // The swapped order is tried only for +, since interval - date is not rewritten; for
            // INTERVAL '1' DAY + d the right operand is the date.
            var rightNumToInterval = node.Operator.Kind == Operator.Plus && (
                                    IsNumToIntervalSupportedOperation(node.Right, node.Left, context) ||
                                    IsToIntervalLiteralOperation(node.Right, node.Left, context) ||
                                    IsUnparsedToIntervalLiteralOperation(node.Right, node.Left, context) ||
                                    IsIntervalLiteralSupportedOperation(node.Right, node.Left, context) ||
                                    IsScaledIntervalLiteralSupportedOperation(node.Right, node.Left, context));

            return leftNumToInterval || rightNumToInterval;
        }

        protected override SqlExpr NewNode(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            // Parentheses are stripped here only for the shape tests below; the type lookups and
            // the chosen nodes still use the original operands.
            var right = ExtractExprFromParenthesis(node.Right);
            var left = ExtractExprFromParenthesis(node.Left);
            var scaledRightIntervalLiteral = TryExtractScaledUnitIntervalOperand(right, out _, out _);
            var scaledLeftIntervalLiteral = node.Operator.Kind == Operator.Plus &&
                                            TryExtractScaledUnitIntervalOperand(left, out _, out _);
            // True when the right operand looks like an interval by resolved type or by shape. It
            // is tested before intervalIsLeft, so when both sides qualify the right one is treated
            // as the interval.
            var isNumToInterval = (OraTypeSolver.Instance.GetType(node.Right, key => ctx.SymbolResolver.GetSymbol(key)) == SqlType.Interval ||
                                   right is SqlIntervalLiteral ||
                                   scaledRightIntervalLiteral ||
                                   IsToIntervalLiteralFunction(right));
            var intervalIsLeft = node.Operator.Kind == Operator.Plus &&
                                 (OraTypeSolver.Instance.GetType(node.Left, key => ctx.SymbolResolver.GetSymbol(key)) == SqlType.Interval ||
                                  left is SqlIntervalLiteral ||
                                  scaledLeftIntervalLiteral ||
                                  IsToIntervalLiteralFunction(left));

            // For INTERVAL '1' DAY + d, isNumToInterval is false and intervalIsLeft is true, so
            // intervalNode is the literal and dateAddNode is d.
            var intervalNode = isNumToInterval ? node.Right : intervalIsLeft ? node.Left : node.Right;
            var dateAddNode = isNumToInterval ? node.Left : intervalIsLeft ? node.Right : node.Left;
            // Neither side is an interval, for example interval - date, so there is nothing to
            // rewrite.
            if (!isNumToInterval && !intervalIsLeft)
            {
                return node;
            }

            var intervalExpression = ExtractExprFromParenthesis(intervalNode);
            // A parseable TO_*INTERVAL literal keeps the arithmetic as date ± interval literal
            // instead of becoming DATEADD.
            if (IsToIntervalLiteralFunction(intervalExpression))
            {
                return BuildDatePlusToIntervalLiteral(
                    node,
                    dateAddNode,
                    intervalExpression,
                    node.Operator.Kind == Operator.Minus,
                    ctx);
            }

            // Any other function call, such as NUMTODSINTERVAL(5, 'DAY'), becomes DATEADD(unit,
            // amount, date) using the call's second argument as the unit and its first as the
            // amount; d - NUMTODSINTERVAL(5, 'DAY') gives DATEADD('DAY', -(5), d). A TO_*INTERVAL
            // call with an unparseable literal skips this block.
            if (intervalExpression is SqlFunctionExpr intervalFunction &&
                !TryGetToIntervalLiteral(intervalFunction, out _, out _))
            {
                List<SqlArgumentBase> dateAddArguments = new();
                var intervalArguments = intervalFunction.ArgumentList!.Arguments;
                // Without a plain first argument there is no amount to move, so the operation is
                // left as it was.
                if (FunctionArgumentUtils.GetArgumentAt(intervalArguments, 0) is not SqlArgument firstArg)
                {
                    return node;
                }
                var amountExpr = firstArg.Expr;
                if (node.Operator.Kind == Operator.Minus)
                {
                    // Parenthesizing before negating keeps a compound amount intact: a + b becomes
                    // -(a + b), not -a + b.
                    amountExpr = Sql.Negate(Sql.ParenthesizedExpr(new List<SqlExpr>() { amountExpr }));
                }

                // The unit argument is copied as given and is not checked here.
                dateAddArguments.Add(FunctionArgumentUtils.GetArgumentAt(intervalArguments, 1));
                dateAddArguments.Add(Sql.Argument(amountExpr));
                dateAddArguments.Add(Sql.Argument(dateAddNode));

                var argumentList = Sql.ArgumentList(dateAddArguments);
                return Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), argumentList);
            }

            // Single-field literals such as INTERVAL '3' MONTH use the literal's own text as the
            // amount.
            if (intervalExpression is SqlIntervalLiteral literalInterval &&
                TryBuildDateAddFromIntervalLiteral(literalInterval, dateAddNode, node.Operator.Kind == Operator.Minus,
                    out var literalAlteration))
            {
                return literalAlteration;
            }

            // Products such as n * INTERVAL '1' DAY pass n as the amount, overriding the literal's
            // text.
            if (TryExtractScaledUnitIntervalOperand(intervalExpression, out var scaledAmountExpression,
                    out var scaledLiteralInterval) &&
                TryBuildDateAddFromIntervalLiteral(scaledLiteralInterval, dateAddNode,
                    node.Operator.Kind == Operator.Minus,
                    out var scaledAlteration, scaledAmountExpression))
            {
                return scaledAlteration;
            }

            // Reached, for example, for a TO_*INTERVAL call whose literal could not be parsed,
            // which IsApplicable still accepts; the node is returned unchanged.
            return node;
        }

        /// <summary>
        /// Recognises a bare INTERVAL '1' unit (amount becomes the literal 1) or left * INTERVAL
        /// '1' unit (amount is the left factor, with any parentheses kept). Outputs are null
        /// whenever it returns false.
        /// </summary>
        private static bool TryExtractScaledUnitIntervalOperand(SqlExpr expr, out SqlExpr scaledAmount,
            out SqlIntervalLiteral unitIntervalLiteral)
        {
            scaledAmount = null!;
            unitIntervalLiteral = null!;

            expr = UnwrapParentheses(expr);
            if (expr is SqlIntervalLiteral unitInterval && IsUnitOneIntervalLiteral(unitInterval))
            {
                scaledAmount = Sql.LiteralExpr(1);
                unitIntervalLiteral = unitInterval;
                return true;
            }

            // Only the right factor is examined, so INTERVAL '1' DAY * n does not match.
            if (expr is not SqlBinaryOperation multiply || multiply.Operator?.Kind != Operator.Multiply)
            {
                return false;
            }

            if (UnwrapParentheses(multiply.Right) is not SqlIntervalLiteral intervalRight ||
                !IsUnitOneIntervalLiteral(intervalRight))
            {
                return false;
            }

            scaledAmount = multiply.Left;
            unitIntervalLiteral = intervalRight;
            return true;
        }

        /// <summary>
        /// Accepts only single-field qualifiers (no TO part) whose text, once quotes are trimmed,
        /// is exactly "1" or "+1"; "01", "1.0" or " 1" are rejected.
        /// </summary>
        private static bool IsUnitOneIntervalLiteral(SqlIntervalLiteral intervalLiteral)
        {
            if (intervalLiteral.IntervalQualifier.Value is not { To: { HasValue: false } })
            {
                return false;
            }

            var literalText = intervalLiteral.Literal.Text.Trim('\'');
            return string.Equals(literalText, "1", System.StringComparison.Ordinal) ||
                   string.Equals(literalText, "+1", System.StringComparison.Ordinal);
        }

        private static SqlExpr UnwrapParentheses(SqlExpr expr)
        {
            // Only the first expression of each parenthesized list is kept, and nesting is
            // unwound: ((x)) yields x.
            while (expr is SqlParenthesizedExpr parenthesized)
            {
                expr = parenthesized.Expr.First;
            }

            return expr;
        }

        /// <summary>
        /// Builds DATEADD(unit, amount, date) from a single-field interval literal, or fails when
        /// the qualifier has a TO part or lacks a start keyword. For INTERVAL '2' month the unit is
        /// MONTH and the amount 2.
        /// </summary>
        private static bool TryBuildDateAddFromIntervalLiteral(SqlIntervalLiteral intervalLiteral,
            SqlExpr dateExpr, bool negateAmount, out SqlExpr dateAdd, SqlExpr? amountOverride = null)
        {
            dateAdd = null!;
            var qualifier = intervalLiteral.IntervalQualifier.Value;
            if (qualifier is not { To: { HasValue: false } } ||
                qualifier.Start.Keyword is not { HasValue: true } ||
                qualifier.Start.Keyword.Value is not { } startKeyword)
            {
                return false;
            }

            var dayTimeUnit = startKeyword.Text.ToUpperInvariant();
            SqlExpr amountExpr;
            if (amountOverride is not null)
            {
                amountExpr = amountOverride;
            }
            else
            {
                var amountText = intervalLiteral.Literal.Text.Trim('\'');
                // NumberStyles.Integer allows surrounding whitespace and a leading sign, so '5'
                // becomes the number 5, while '1.5' or '2-3' are not integers and are passed on as
                // text.
                amountExpr = int.TryParse(amountText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var intAmount)
                    ? Sql.LiteralExpr(intAmount)
                    : Sql.LiteralExpr(amountText);
            }
            // XOR of subtraction and the literal's own minus sign: either one alone negates the
            // amount, while subtracting a minus-signed literal leaves it positive.
            if (negateAmount ^ (intervalLiteral.Sign.HasValue && intervalLiteral.Sign.Value is SqlMinusOperator))
            {
                amountExpr = Sql.Negate(Sql.ParenthesizedExpr(new List<SqlExpr>() { amountExpr }));
            }

            // Argument order is unit, amount, date, matching the DATEADD built in NewNode.
            var argList = Sql.ArgumentList(new List<SqlArgumentBase>()
            {
                Sql.Argument(Sql.LiteralExpr(dayTimeUnit)),
                Sql.Argument(amountExpr),
                Sql.Argument(dateExpr)
            });
            dateAdd = Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), argList);
            return true;
        }

        /// <summary>
        /// Matches a date-typed operand combined with a NUMTODSINTERVAL or NUMTOYMINTERVAL call,
        /// and on a match sets the call's should-transform-function decoration to false.
        /// </summary>
        bool IsNumToIntervalSupportedOperation(SqlExpr firstOperand, SqlExpr secondOperand, OraToSnowContext context)
        {
            var firstOp = OraTypeSolver.Instance.GetType(ExtractExprFromParenthesis(firstOperand), key => context.SymbolResolver.GetSymbol(key))?.Value;
            var secondOp = ExtractExprFromParenthesis(secondOperand);
            
            if (ApplicableDatesArithmeticTypes.Contains(firstOp) && IsNumToIntervalFunction(secondOp))
            {
                Decorations.SetDecorationShouldTransformFunction(secondOp, context.ItemInstance, false);
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Any single-field interval literal qualifies here, not only unit-one literals; no
        /// decoration is set.
        /// </summary>
        bool IsIntervalLiteralSupportedOperation(SqlExpr firstOperand, SqlExpr secondOperand, OraToSnowContext context)
            {
                var firstOp = OraTypeSolver.Instance.GetType(ExtractExprFromParenthesis(firstOperand), key => context.SymbolResolver.GetSymbol(key))?.Value;
                var secondOp = ExtractExprFromParenthesis(secondOperand);

                if (!ApplicableDatesArithmeticTypes.Contains(firstOp)) return false;
                
                if (secondOp is SqlIntervalLiteral oraIntvLit &&  
                    oraIntvLit.IntervalQualifier.Value?.To is { HasValue: false })
                    return true;
                
                return false;
            }

        /// <summary>
        /// Matches a date-typed operand with a bare unit-one literal or a product whose right
        /// factor is one.
        /// </summary>
        private bool IsScaledIntervalLiteralSupportedOperation(SqlExpr firstOperand, SqlExpr secondOperand, OraToSnowContext context)
        {
            var firstOp = OraTypeSolver.Instance.GetType(ExtractExprFromParenthesis(firstOperand), key => context.SymbolResolver.GetSymbol(key))?.Value;
            if (!ApplicableDatesArithmeticTypes.Contains(firstOp))
            {
                return false;
            }

            return TryExtractScaledUnitIntervalOperand(ExtractExprFromParenthesis(secondOperand), out _, out _);
        }

        /// <summary>
        /// Matches a date-typed operand with a TO_*INTERVAL call whose literal parses, and sets
        /// that call's should-transform-function decoration to false.
        /// </summary>
        private bool IsToIntervalLiteralOperation(SqlExpr dateOperand, SqlExpr intervalOperand, OraToSnowContext context)
        {
            var firstOp = OraTypeSolver.Instance.GetType(ExtractExprFromParenthesis(dateOperand), key => context.SymbolResolver.GetSymbol(key))?.Value;
            var secondOp = ExtractExprFromParenthesis(intervalOperand);
            if (!ApplicableDatesArithmeticTypes.Contains(firstOp) || !IsToIntervalLiteralFunction(secondOp))
            {
                return false;
            }

            Decorations.SetDecorationShouldTransformFunction(secondOp, context.ItemInstance, false);
            return true;
        }

        /// <summary>
        /// Matches a date-typed operand with a TO_*INTERVAL call that has a literal argument which
        /// does not parse; NewNode then returns such nodes unchanged.
        /// </summary>
        private bool IsUnparsedToIntervalLiteralOperation(SqlExpr dateOperand, SqlExpr intervalOperand, OraToSnowContext context)
        {
            var firstOp = OraTypeSolver.Instance.GetType(ExtractExprFromParenthesis(dateOperand), key => context.SymbolResolver.GetSymbol(key))?.Value;
            if (!ApplicableDatesArithmeticTypes.Contains(firstOp))
            {
                return false;
            }

            if (!TryGetToIntervalLiteral(ExtractExprFromParenthesis(intervalOperand), out var intervalFunction, out var literalText))
            {
                return false;
            }

            return !OraToIntervalLiteralText.TryParse(
                intervalFunction.GetFunctionName(),
                literalText,
                out _,
                out _);
        }

        /// <summary>
        /// True only for a TO_*INTERVAL call with a literal argument that OraToIntervalLiteralText
        /// can parse.
        /// </summary>
        private bool IsToIntervalLiteralFunction(SqlExpr expr)
        {
            if (!TryGetToIntervalLiteral(expr, out var intervalFunction, out var literalText))
            {
                return false;
            }

            return OraToIntervalLiteralText.TryParse(
                intervalFunction.GetFunctionName(),
                literalText,
                out _,
                out _);
        }

        /// <summary>
        /// Succeeds when expr is a call that OraToIntervalLiteralText recognises as a TO_*INTERVAL
        /// function and whose literal argument can be read; function is non-null exactly when it
        /// returns true.
        /// </summary>
        private static bool TryGetToIntervalLiteral(
            SqlExpr expr,
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlFunctionExpr? function,
            out string literalText)
        {
            function = null;
            literalText = string.Empty;

            if (expr is not SqlFunctionExpr intervalFunction ||
                !OraToIntervalLiteralText.IsToIntervalFunction(intervalFunction.GetFunctionName()) ||
                !OraToIntervalLiteralText.TryReadLiteralArgument(intervalFunction, out _, out literalText))
            {
                return false;
            }

            function = intervalFunction;
            return true;
        }

        /// <summary>
        /// Requires the call's first argument to be a literal that parses into a Snowflake interval
        /// literal; otherwise the original node is kept. The operator is preserved, so subtraction
        /// stays date - interval rather than a negated amount.
        /// </summary>
        private SqlExpr BuildDatePlusToIntervalLiteral(
            SqlBinaryOperation originalNode,
            SqlExpr dateNode,
            SqlExpr intervalOperand,
            bool negate,
            OraToSnowContext context)
        {
            if (intervalOperand is not SqlFunctionExpr intervalFunction ||
                intervalFunction.ArgumentList?.Arguments is not { } arguments ||
                FunctionArgumentUtils.GetArgumentAt(arguments, 0) is not SqlArgument firstArgument ||
                firstArgument.Expr is not SqlLiteralExpr literalExpr ||
                literalExpr.Literal is null ||
                !OraToIntervalLiteralText.TryParse(
                    intervalFunction.GetFunctionName(),
                    literalExpr.Literal.Text,
                    out var isNull,
                    out var snowflakeIntervalLiteral))
            {
                return originalNode;
            }

            // An empty TO_*INTERVAL literal is NULL in Oracle, so the whole date arithmetic is
            // replaced by a NULL literal.
            if (isNull)
            {
                return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            }

            // Both branches may attach the clamp warning before the new operation.
            var intervalLiteral = Sql.IntervalLiteral(snowflakeIntervalLiteral);
            if (negate)
            {
                var minus = Sql.Minus(dateNode, intervalLiteral);
                AddYearMonthClampNorvevex(minus, dateNode, intervalFunction, literalExpr.Literal.Text, negate, context);
                return minus;
            }

            var plus = Sql.Plus(dateNode, intervalLiteral);
            AddYearMonthClampNorvevex(plus, dateNode, intervalFunction, literalExpr.Literal.Text, negate, context);
            return plus;
        }

        /// <summary>
        /// Adds the YearMonthIntervalAdditionClampsInvalidDate issue before the result only when
        /// WouldClampYearMonthDate says the shifted day may not exist.
        /// </summary>
        private void AddYearMonthClampNorvevex(
            SqlBinaryOperation result,
            SqlExpr dateNode,
            SqlFunctionExpr intervalFunction,
            string literalText,
            bool negate,
            OraToSnowContext context)
        {
            if (!WouldClampYearMonthDate(
                    dateNode,
                    intervalFunction,
                    literalText,
                    negate))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(
                result,
                context,
                IssueName.YearMonthIntervalAdditionClampsInvalidDate,
                Zenletia.Common.AST.CommentPos.Before);
        }

        /// <summary>
        /// Returns false for intervals without a year-month count, and true for any date that
        /// cannot be evaluated statically. For a known date it shifts the month and checks whether
        /// the day still fits.
        /// </summary>
        private static bool WouldClampYearMonthDate(
            SqlExpr dateNode,
            SqlFunctionExpr intervalFunction,
            string literalText,
            bool negate)
        {
            dateNode = UnwrapParentheses(dateNode);
            if (!OraToIntervalLiteralText.TryGetYearMonthCount(
                    intervalFunction.GetFunctionName(),
                    literalText,
                    out var years))
            {
                return false;
            }

            if (!TryGetStaticDate(dateNode, out var date))
            {
                // A non-static date expression (column, parameter, expression)
                // could be invalid for the computed month, so flag it to stay
                // conservative.
                return true;
            }

            if (negate)
            {
                years = -years;
            }

            // The count is added to a zero-based month index, so each unit moves one month.
            // Example: DATE '2024-01-31' plus a count of 1 gives 2024*12 + 0 + 1 = 24289, which is
            // February 2024 with 29 days, and 31 > 29 returns true.
            var monthNumber = date.Year * 12L + date.Month - 1 + years;
            // Results before year 1 or from year 10000 on are outside DateTime's range and are not
            // flagged.
            if (monthNumber < 12 || monthNumber >= 12 * 10_000L)
            {
                return false;
            }

            var addedYear = (int)(monthNumber / 12);
            var addedMonth = (int)(monthNumber % 12) + 1;
            return date.Day > System.DateTime.DaysInMonth(addedYear, addedMonth);
        }

        /// <summary>
        /// Evaluates date expressions with a known value: DATE literals in yyyy-MM-dd, TIMESTAMP
        /// literals parsed with the invariant culture, LAST_DAY of such a value, and TO_DATE of a
        /// literal with a YYYYMMDD or YYYY-MM-DD format. Everything else returns false with date
        /// set to default.
        /// </summary>
        private static bool TryGetStaticDate(SqlExpr dateExpression, out System.DateTime date)
        {
            if (dateExpression is SqlDateLiteral dateLiteral && dateLiteral.Literal is not null)
            {
                return System.DateTime.TryParseExact(
                    dateLiteral.Literal.Text.Trim('\''),
                    "yyyy-MM-dd",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out date);
            }

            if (dateExpression is SqlTimestampLiteral timestampLiteral && timestampLiteral.Literal is not null)
            {
                return System.DateTime.TryParse(
                    timestampLiteral.Literal.Text.Trim('\''),
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out date);
            }

            if (dateExpression is not SqlFunctionExpr functionExpr)
            {
                date = default;
                return false;
            }

            var functionName = functionExpr.GetFunctionName();
            var arguments = functionExpr.ArgumentList?.Arguments;
            // LAST_DAY recurses into its single argument; LAST_DAY(DATE '2023-02-10') gives
            // 2023-02-28, and adding one month then lands in March with 31 days, so no warning.
            if (functionName.Equals("LAST_DAY", System.StringComparison.OrdinalIgnoreCase))
            {
                if (arguments is null || arguments.Count != 1 ||
                    FunctionArgumentUtils.GetArgumentAt(arguments, 0) is not SqlArgument { Expr: { } sourceExpression } ||
                    !TryGetStaticDate(sourceExpression, out var sourceDate))
                {
                    date = default;
                    return false;
                }

                date = new System.DateTime(
                    sourceDate.Year,
                    sourceDate.Month,
                    System.DateTime.DaysInMonth(sourceDate.Year, sourceDate.Month));
                return true;
            }

            if (!functionName.Equals("TO_DATE", System.StringComparison.OrdinalIgnoreCase) ||
                arguments is null || arguments.Count != 2 ||
                FunctionArgumentUtils.GetArgumentAt(arguments, 0) is not SqlArgument { Expr: SqlLiteralExpr dateLiteralExpr } ||
                FunctionArgumentUtils.GetArgumentAt(arguments, 1) is not SqlArgument { Expr: SqlLiteralExpr formatLiteralExpr } ||
                dateLiteralExpr.Literal is null || formatLiteralExpr.Literal is null)
            {
                date = default;
                return false;
            }

            // Only these two format strings are mapped, compared case-insensitively after trimming
            // quotes; other formats make the date non-static.
            var format = formatLiteralExpr.Literal.Text.Trim('\'').ToUpperInvariant() switch
            {
                "YYYYMMDD" => "yyyyMMdd",
                "YYYY-MM-DD" => "yyyy-MM-dd",
                _ => null,
            };
            if (format is null)
            {
                date = default;
                return false;
            }

            return System.DateTime.TryParseExact(
                dateLiteralExpr.Literal.Text.Trim('\''),
                format,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None,
                out date);
        }

        /// <summary>
        /// Checks only the call's name, not its arguments.
        /// </summary>
        private bool IsNumToIntervalFunction(SqlExpr expr)
        {
            return expr is SqlFunctionExpr func && 
                   numToIntervalFunctions.Contains(func.GetFunctionName().ToUpper());
        }

        /// <summary>
        /// Behaves the same as UnwrapParentheses, keeping only the first expression of each nested
        /// parenthesized list.
        /// </summary>
        private SqlExpr ExtractExprFromParenthesis(SqlExpr expr)
        {
            while (expr is SqlParenthesizedExpr parenthesized)
            {
                expr = parenthesized.Expr.First;
            }
            return expr;
        }
}
