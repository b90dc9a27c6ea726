using System.Collections.Frozen;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;

/// <summary>
/// Reads a scalar T-SQL function whose body is made of declarations, assignments, SELECTs, IFs and
/// RETURNs, hoisting each query it holds and tracking the value every variable takes along each path
/// to a RETURN.
/// </summary>
public static partial class TSqlIfConversionReader
{
    /// <summary>
    /// The name of SQL Server's row count indicator.
    /// </summary>
    public const string RowCountName = "@@ROWCOUNT";

    /// <summary>
    /// The largest value tree a path condition or stored value may grow to, so deeply nested
    /// conditions do not blow up the translation.
    /// </summary>
    private const long MaxValueNodes = 4096;

    /// <summary>
    /// The largest precision of a T-SQL FLOAT that is single precision.
    /// </summary>
    private const int SinglePrecisionFloatBits = 24;

    /// <summary>
    /// The name a select list's `*` reads as.
    /// </summary>
    internal const string AllRows = "*";

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

    // Aggregates that fit in one row.
    private static readonly FrozenSet<string> OneRowAggregateNames = FrozenSet.ToFrozenSet(
        ["AVG", "COUNT", "COUNT_BIG", "MAX", "MIN", "SUM"],
        StringComparer.OrdinalIgnoreCase);
    private static readonly FrozenSet<string> NumberAggregateNames = FrozenSet.ToFrozenSet(
        ["AVG", "COUNT", "COUNT_BIG", "SUM"],
        StringComparer.OrdinalIgnoreCase);
    private static readonly FrozenSet<string> IntegerAggregateNames = FrozenSet.ToFrozenSet(
        ["COUNT", "COUNT_BIG"],
        StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Reads the shape from a scalar function definition, or null when it has none.
    /// </summary>
    public static TSqlIfConversionProgram? Read(SqlCreateFunction function)
    {
        // A function with no body, a parameter that is not a plain data type, or no scalar return
        // type is not read.
        if (!function.Body.HasValue || function.Body.Value is not TSqlRoutineBody body
            || ParameterTypes(function) is not { } parameterTypes
            || ReturnType(function) is not { } returnType)
        {
            return null;
        }

        return Read(body, parameterTypes, returnType);
    }

    /// <summary>
    /// Reads the shape from a scalar function body.
    /// </summary>
    public static TSqlIfConversionProgram? Read(
        TSqlRoutineBody body,
        IReadOnlyDictionary<string, SqlDataType> parameterTypes,
        SqlDataType returnType)
    {
        // A return type outside the admitted set stops the read before any statement is walked.
        if (TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is not { } statements || !IsAdmittedType(returnType))
        {
            return null;
        }

        var walker = new Walker(parameterTypes, returnType);
        var ended = walker.Run(statements, TSqlIfConversionState.Initial);
        /// <remarks>
        /// There must be a RETURN on every path, and a query to hoist.
        /// </remarks>
        if (ended is not { HasEnded: true } || walker.Returns.Count == 0 || walker.Queries.Count == 0)
        {
            return null;
        }

        return new TSqlIfConversionProgram(walker.Queries, walker.Returns, walker.Stores, returnType);
    }

    /// <summary>
    /// Reads the parameter types, or null when any parameter's type is not a plain data type.
    /// </summary>
    public static Dictionary<string, SqlDataType>? ParameterTypes(SqlCreateFunction function)
    {
        // Parameter names are matched without regard to case, as in T-SQL.
        var types = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
        if (!function.ParameterList.HasValue)
        {
            return types;
        }
        foreach (var parameter in function.ParameterList.Value.ParametersDeclarionList)
        {
            // One parameter of an unsupported kind rejects the whole function.
            if (parameter.GetParameterType() is not SqlDataType type)
            {
                return null;
            }
            types[parameter.GetParameterName()] = type;
        }

        return types;
    }

    /// <summary>
    /// Reads the declared return type, or null when the function has none to convert.
    /// </summary>
    public static SqlDataType? ReturnType(SqlCreateFunction function)
    {
        if (function.ReturnsClause.HasValue
            && function.ReturnsClause.Value.ReturnsType is SqlReturnsDataType { DataType: { } type })
        {
            return type;
        }

        return null;
    }

    /// <summary>
    /// Whether a type is T-SQL's bit.
    /// </summary>
    public static bool IsBitType(SqlDataType type) => IsBitType(type.Value);

    /// <summary>
    /// Whether a type is T-SQL's bit.
    /// </summary>
    public static bool IsBitType(SqlType type) => type == SqlType.Bit;

    /// <summary>
    /// Whether a type is T-SQL's date.
    /// </summary>
    public static bool IsDateType(SqlDataType type) => type.Value == SqlType.Date;

    /// <summary>
    /// Whether a type is T-SQL's double-precision FLOAT.
    /// </summary>
    public static bool IsFloatType(SqlDataType type)
    {
        /// <remarks>
        /// A FLOAT whose declared precision is at most 24 bits is single precision; one without a
        /// declared precision, or with a higher one, is double precision.
        /// </remarks>
        return type.Value == SqlType.Float
            && type.GetSize() is not { HasPrecision: true, Precision: <= SinglePrecisionFloatBits };
    }

    /// <summary>
    /// Whether a type is T-SQL's datetime.
    /// </summary>
    public static bool IsDateTimeType(SqlDataType type) => type.Value == SqlType.Datetime;

    /// <summary>
    /// Whether a type is any of T-SQL's whole-number types.
    /// </summary>
    public static bool IsIntegerType(SqlDataType type) => type.Value switch
    {
        SqlType.Bigint or SqlType.Int or SqlType.Smallint or SqlType.Tinyint
            or SqlType.Integer => true,
        _ => false,
    };

    /// <summary>
    /// Whether a literal is a number, rather than text or NULL.
    /// </summary>
    public static bool IsNumericLiteral(SqlLiteralExpr literal) => literal.Literal.Kind switch
    {
        LiteralKind.Number or LiteralKind.Integer or LiteralKind.Float or LiteralKind.Decimal
            or LiteralKind.Money => true,
        _ => false,
    };

    /// <summary>
    /// The length of a character string type, or null for one with no fixed length.
    /// </summary>
    public static long? StringLength(SqlDataType type)
    {
        return type.Value switch
        {
            SqlType.Char or SqlType.Varchar => DeclaredLength(type),
            _ => null,
        };
    }

    /// <summary>
    /// The expression without any parentheses around it.
    /// </summary>
    public static SqlExpr Unparenthesized(SqlExpr expr)
    {
        // Only parentheses around a single expression are removed; a list keeps its parentheses.
        while (expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            expr = parenthesized.Expr.First;
        }

        return expr;
    }

    private static bool IsNumericType(SqlDataType type) => IsIntegerType(type) || IsFloatType(type) || IsExactNumericType(type);

    // Written from their callers: the exact numeric types, the types a converted variable may have, text
    // operands, and a FROM that reads only derived tables.
    private static bool IsExactNumericType(SqlDataType type)
        => type.Value is SqlType.Decimal or SqlType.Numeric or SqlType.Dec or SqlType.Money or SqlType.SmallMoney;

    private static bool IsAdmittedType(SqlDataType type)
        => IsNumericType(type) || IsBitType(type) || IsDateType(type) || IsDateTimeType(type) || StringLength(type) is not null;

    private static bool IsText(SqlExpr expr, IReadOnlyDictionary<string, SqlDataType> types)
    {
        switch (Unparenthesized(expr))
        {
            case TSqlAtNameExpr variable:
                return types.TryGetValue(variable.GetName(NameFormat.FullyQualified), out var type)
                    && StringLength(type) is not null;
            case SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.Char }:
                return true;
            case var operand:
                return ArithmeticOperands(operand).ToList() is { Count: > 0 } operands
                    && operands.All(arithmeticOperand => IsText(arithmeticOperand, types));
        }
    }

    private static bool HoldsOnlyDerivedTables(SqlSelect select, TSqlIfConversionQueryKind kind)
        => select.SelectBody.FromClause is not { } from || from.Tables.All(table => table is SqlDerivedTableFactor);

    private static long? DeclaredLength(SqlDataType type)
    {
        // A declared precision of zero or less counts as no length.
        return type.GetSize() is { HasPrecision: true } size && size.Precision > 0 ? size.Precision : null;
    }

    /// <summary>
    /// Whether the node's own tree holds a subquery, an EXISTS predicate or a SELECT.
    /// </summary>
    public static bool HoldsQuery(ICompound node)
    {
        return TSqlOpenQueryUnwrapUtils.SelfAndDescendants(node).Any(
            descendant => descendant is SqlSubQuery or SqlExistsPredicate or SqlSelect);
    }

    /// <summary>
    /// The variable reads a query's expressions that may raise depend on, or null when the query holds
    /// an expression that may raise on a column's value.
    /// </summary>
    /// <param name="assumesNumericColumns">
    /// Whether a converted column is assumed to be numeric.
    /// </param>
    private static HashSet<TSqlAtNameExpr>? RaisingReads(
        ICompound node,
        IReadOnlyDictionary<string, SqlDataType> types,
        IReadOnlySet<IAst> lifted,
        out bool assumesNumericColumns)
    {
        assumesNumericColumns = false;
        // Nodes under lifted expressions are left out of every check.
        var nodes = TSqlOpenQueryUnwrapUtils.SelfAndDescendants(node).Where(descendant => !lifted.Contains(descendant)).ToList();
        var aggregateArguments = new HashSet<ICompound>(
            nodes.OfType<SqlFunctionExpr>()
                .Where(function => IsAggregate(function) || IsColumnDefault(function))
                .SelectMany(function => function.GetArguments()),
            ReferenceEqualityComparer.Instance);
        var numberArguments = new HashSet<ICompound>(
            nodes.OfType<SqlFunctionExpr>()
                .Where(IsNumberProvingAggregate)
                .SelectMany(function => function.GetArguments())
                .Where(argument => argument is SqlArgument { Expr: var expr } && IsNullReplacedColumn(expr)),
            ReferenceEqualityComparer.Instance);
        var aggregateFunctions = new HashSet<ICompound>(
            nodes.OfType<SqlFunctionExpr>().Select(function => function.Name),
            ReferenceEqualityComparer.Instance);
        var skipped = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
        // Pass one: any column read under a conversion. Such a query is admitted only when it
        // projects one column that converts only numbers.
        if (ReadsConvertedColumn(node, false, aggregateFunctions, skipped, lifted))
        {
            // Only a one-column SELECT can have its projection cleared.
            if (node is not SqlSelect { SelectBody.Columns: [var column] }
                || Projected(column) is not { } projected
                || !ConvertsOnlyNumbers(projected, false, ref assumesNumericColumns))
            {
                return null;
            }

            // The projected expression converts only numbers, so its own columns are not counted.
            skipped.UnionWith(TSqlOpenQueryUnwrapUtils.SelfAndDescendants(projected).OfType<ICompound>());
            // Pass two: with the projected expression skipped, any other converted column read
            // still rejects the query.
            if (ReadsConvertedColumn(node, false, aggregateFunctions, skipped, lifted))
            {
                return null;
            }
        }

        /// <remarks>
        /// Integers cast to text long enough for their digits cannot raise.
        /// </remarks>
        var integerAsText = new HashSet<ICompound>(
            TSqlOpenQueryUnwrapUtils.SelfAndDescendants(node).OfType<SqlCastSpecification>()
                .Where(cast => CastsIntegerToText(cast, types)).Select(cast => cast.CastOperand),
            ReferenceEqualityComparer.Instance);
        var guarded = new HashSet<TSqlAtNameExpr>(ReferenceEqualityComparer.Instance);
        foreach (var descendant in nodes)
        {
            // Aggregate and column-default arguments, and nodes already cleared, are not checked
            // again.
            if (skipped.Contains<IAst>(descendant) || aggregateArguments.Contains<IAst>(descendant))
            {
                continue;
            }
            if (descendant is SqlArgument { Expr: var operand })
            {
                // An argument of SUM or AVG that replaces a NULL column with a number may read
                // columns.
                if (AddOperandReads(operand, numberArguments.Contains<IAst>(descendant), guarded))
                {
                    continue;
                }
                return null;
            }
            if (descendant is SqlCastOperand { Operand.HasValue1: true } castOperand)
            {
                // A cast from an integer to text long enough for its digits needs no check.
                if (integerAsText.Contains(castOperand) || AddOperandReads(castOperand.Operand.Value1, false, guarded))
                {
                    continue;
                }
                return null;
            }
            if (!AddArithmeticReads(descendant, types, guarded))
            {
                return null;
            }
            /// <remarks>
            /// A divisor that is not a non-zero number may be zero for a row, so the variables it reads
            /// guard the division.
            /// </remarks>
            if (descendant is SqlBinaryOperation { Right: var denominator } and (SqlDiv or SqlMod)
                && !IsNonZeroNumber(denominator))
            {
                var nulls = new List<TSqlAtNameExpr>();
                // A divisor must be arithmetic that reads at least one variable, so a variable's
                // guard can keep it from running on a zero.
                if (!CarriesNull(denominator, nulls) || nulls.Count == 0)
                {
                    return null;
                }
                guarded.UnionWith(nulls);
            }
        }
        return guarded;
    }

    /// <summary>
    /// Whether a CAST or CONVERT takes an integer variable to a string type long enough for all its
    /// digits, which cannot raise.
    /// </summary>
    private static bool CastsIntegerToText(
        SqlCastSpecification cast,
        IReadOnlyDictionary<string, SqlDataType> types)
    {
        // Only a lone integer variable is covered; a column or an expression is not.
        if (cast.CastOperand.Operand is { HasValue1: true, Value1: { } operand }
            && Unparenthesized(operand) is TSqlAtNameExpr variable
            && types.TryGetValue(variable.GetName(NameFormat.FullyQualified), out var type)
            && IntegerTextLength(type) is { } digits
            && CastTargetType(cast) is { } target
            && StringLength(target) is { } length)
        {
            // For example INT needs 11 characters, as in -2147483648, so CAST(@i AS VARCHAR(11))
            // passes and VARCHAR(10) does not.
            return length >= digits;
        }

        return false;
    }

    /// <summary>
    /// The length of the longest text a whole number type's digits can take, or null for a non-integer
    /// type.
    /// </summary>
    private static long? IntegerTextLength(SqlDataType type) => type.Value switch
    {
        SqlType.Tinyint => 3,
        SqlType.Smallint => 6,
        SqlType.Int or SqlType.Integer => 11,
        SqlType.Bigint => 20,
        _ => null,
    };

    /// <summary>
    /// Whether the node reads a column under a conversion, not looking into skipped nodes, function
    /// names, or ROW_NUMBER windows.
    /// </summary>
    private static bool ReadsConvertedColumn(
        IAst node,
        bool converted,
        HashSet<ICompound> functionNames,
        HashSet<ICompound> skipped,
        IReadOnlySet<IAst> lifted)
    {
        if (node is ICompound compound && (skipped.Contains(compound) || functionNames.Contains(compound)))
        {
            return false;
        }
        // A column read counts only once a conversion above it applies, and `*` never counts.
        if (converted && node is SqlExprName name && node is not TSqlAtNameExpr && !functionNames.Contains(name)
            && name.GetName(NameFormat.FullyQualified) != AllRows)
        {
            return true;
        }
        if (node is not ICompound parent || functionNames.Contains(parent)
            || node is SqlExpr expression && IsRowNumbering(expression))
        {
            return false;
        }
        // Once a conversion applies it reaches every child; a node that keeps columns does not
        // start one.
        var convertsChildren = converted || node is SqlExpr operand && !KeepsColumns(operand);
        return parent.Children(false).Any(
            child => !lifted.Contains(child) && ReadsConvertedColumn(
                child,
                convertsChildren,
                functionNames,
                skipped,
                lifted));
    }

    /// <summary>
    /// Whether the expression converts only numbers: numeric literals, columns, aggregates over them,
    /// numeric NULL replacements, roundings, arithmetic and CASE arms of those.
    /// </summary>
    private static bool ConvertsOnlyNumbers(SqlExpr expr, bool converts, ref bool assumesNumericColumns)
    {
        switch (Unparenthesized(expr))
        {
            case SqlLiteralExpr expression:
                return IsNumericLiteral(expression);
            case TSqlAtNameExpr:
                return false;
            case SqlExprName:
                // A column counts as a number only when a conversion reads it, and then the query
                // relies on numeric columns.
                assumesNumericColumns |= converts;
                return true;
            case SqlFunctionExpr function:
            {
                if (IsAggregate(function))
                {
                    // An aggregate is admitted only with one argument.
                    if (function.GetArguments().Count() != 1
                        || function.GetArgumentAt<SqlArgument>(0)?.Expr is not { } argument)
                    {
                        return false;
                    }
                    // A bare column, or a column SUM or AVG reads through a numeric NULL replacement,
                    // needs nothing more.
                    if (Unparenthesized(argument) is SqlExprName name && name is not TSqlAtNameExpr
                        || IsNumberProvingAggregate(function) && IsNullReplacedColumn(argument))
                    {
                        return true;
                    }
                    return ConvertsOnlyNumbers(argument, true, ref assumesNumericColumns);
                }
                if (TryReadNullReplacement(function, out var replaced))
                {
                    return ConvertsOnlyNumbers(replaced, true, ref assumesNumericColumns);
                }
                if (TSqlFunctionIdentity.HasDirectAsciiName(function, "ROUND"))
                {
                    var arguments = function.GetArguments().ToList();
                    // ROUND's length and function arguments must be whole number literals, so only
                    // its first argument is checked.
                    if (arguments.Count is 2 or 3 && arguments.Skip(1).All(
                            digits => digits is SqlArgument { Expr: SqlLiteralExpr
                            {
                                Literal.Kind: LiteralKind.Number or LiteralKind.Integer,
                            } })
                        && arguments[0] is SqlArgument { Expr: var rounded })
                    {
                        return ConvertsOnlyNumbers(rounded, true, ref assumesNumericColumns);
                    }
                }
                return false;
            }
            case SqlBinaryOperation { Left: var operand, Right: var arithmeticOperand } and (SqlPlus or SqlMinus or SqlMult):
                return ConvertsOnlyNumbers(operand, true, ref assumesNumericColumns)
                    && ConvertsOnlyNumbers(arithmeticOperand, true, ref assumesNumericColumns);
            case SqlUnaryExpr { Expr: var operand2 } and (SqlNegate or SqlPositive):
                return ConvertsOnlyNumbers(operand2, true, ref assumesNumericColumns);
            case SqlCaseExpr { Expr.HasValue: false } caseExpr:
                foreach (var option in caseExpr.CaseOption)
                {
                    bool arm;
                    if (option is SqlCaseWhen whenArm)
                    {
                        // A WHEN arm is admitted only where it tests a column for NULL.
                        arm = Unparenthesized(whenArm.Condition) is ISqlNullCheck nullCheck
                            && Unparenthesized(nullCheck.GetNullCheckOperand()) is SqlExprName nullChecked
                            && nullChecked is not TSqlAtNameExpr
                            && ConvertsOnlyNumbers(whenArm.Expr, true, ref assumesNumericColumns);
                    }
                    else if (option is SqlCaseElse elseArm)
                    {
                        arm = ConvertsOnlyNumbers(elseArm.Expr, true, ref assumesNumericColumns);
                    }
                    else
                    {
                        arm = false;
                    }
                    if (!arm)
                    {
                        return false;
                    }
                }

                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Whether the aggregate is SUM or AVG.
    /// </summary>
    private static bool IsNumberProvingAggregate(SqlFunctionExpr aggregate)
    {
        return TSqlFunctionIdentity.HasDirectAsciiName(aggregate, "SUM")
            || TSqlFunctionIdentity.HasDirectAsciiName(aggregate, "AVG");
    }

    /// <summary>
    /// Whether the expression is an ISNULL that replaces a column with a number.
    /// </summary>
    private static bool IsNullReplacedColumn(SqlExpr expr)
    {
        return Unparenthesized(expr) is SqlFunctionExpr function
            && TryReadNullReplacement(function, out var replaced)
            && Unparenthesized(replaced) is SqlExprName name && name is not TSqlAtNameExpr;
    }

    /// <summary>
    /// Reads an ISNULL whose replacement is a number, returning the expression it replaces.
    /// </summary>
    private static bool TryReadNullReplacement(SqlFunctionExpr function, [NotNullWhen(true)] out SqlExpr? replaced)
    {
        replaced = null;
        if (!TSqlFunctionIdentity.HasDirectAsciiName(function, "ISNULL")
            || function.GetArguments().Count() != 2
            || function.GetArgumentAt<SqlArgument>(1)?.Expr is not SqlLiteralExpr literal
            || !IsNumericLiteral(literal))
        {
            return false;
        }

        replaced = function.GetArgumentAt<SqlArgument>(0)?.Expr;
        return replaced is not null;
    }

    /// <summary>
    /// The expression a select item projects, with its alias and parentheses removed.
    /// </summary>
    private static SqlExpr Projected(SqlExpr column)
    {
        if (column is SqlExprAlias { Expr: { } aliased })
        {
            return Unparenthesized(aliased);
        }

        return Unparenthesized(column);
    }

    /// <summary>
    /// Whether a conversion over the expression does not reach its columns: names, parentheses,
    /// arguments, assignments, aliases, subqueries, predicates, aggregates, column defaults and CASEs
    /// choosing literals pass them through.
    /// </summary>
    private static bool KeepsColumns(SqlExpr expr)
    {
        return expr is SqlExprName or SqlParenthesizedExpr or SqlArgument or TSqlLocalVariableAssignExpression
            or SqlExprAliasBase or SqlSubQuery or SqlBooleanOperation or SqlNot or SqlComparisonOperation
            or ISqlNullCheck or SqlInPredicate or SqlBetweenPredicate or SqlLikeExpression
            || IsAggregate(expr) || IsColumnDefault(expr)
            || ChoosesLiterals(expr);
    }

    /// <summary>
    /// Whether the expression is a CASE over no operand whose every arm is a literal.
    /// </summary>
    private static bool ChoosesLiterals(SqlExpr expr)
    {
        return expr is SqlCaseExpr { Expr: { HasValue: false }, CaseOption: var options }
            && options.All(option => option switch
            {
                SqlCaseWhen { Expr: SqlLiteralExpr } => true,
                SqlCaseElse { Expr: SqlLiteralExpr } => true,
                _ => false,
            });
    }

    /// <summary>
    /// Whether the expression is a ROW_NUMBER window function with no arguments.
    /// </summary>
    private static bool IsRowNumbering(SqlExpr expr)
    {
        return expr is SqlFunctionExpr function
            && IsWindowFunction(function)
            && string.Equals(function.GetFunctionName(NameFormat.Qualified), "ROW_NUMBER", StringComparison.OrdinalIgnoreCase)
            && !function.GetArguments().Any();
    }

    /// <summary>
    /// Whether the function is an ISNULL of a column with a literal that is not NULL.
    /// </summary>
    private static bool IsColumnDefault(SqlExpr expr)
    {
        if (expr is not SqlFunctionExpr function
            || !string.Equals(function.GetFunctionName(NameFormat.Qualified), "ISNULL", StringComparison.OrdinalIgnoreCase)
            || function.GetArguments().Select(ArgumentValue).ToList() is not [{ } read, { } replacement])
        {
            return false;
        }
        return Unparenthesized(read) is SqlExprName name && name is not TSqlAtNameExpr
            && Unparenthesized(replacement) is SqlLiteralExpr literal
            && !ExpressionUtils.IsNullExpression(literal);
    }

    /// <summary>
    /// Adds the variables an operand reads, returning whether the operand cannot raise on a column's
    /// value: it is arithmetic over variables, columns and literals that reads a variable, it reads no
    /// name at all, or, where columns are allowed, it is a column or a CASE choosing literals.
    /// </summary>
    private static bool AddOperandReads(SqlExpr operand, bool allowsColumns, HashSet<TSqlAtNameExpr> reads)
    {
        var carried = new List<TSqlAtNameExpr>();
        // An operand built only from arithmetic on names and literals that reads at least one
        // variable admits it, with its variables added.
        if (CarriesNull(operand, carried) && carried.Count > 0)
        {
            reads.UnionWith(carried);
            return true;
        }
        var names = ReadNames(operand);
        if (names.Any(name => name is TSqlAtNameExpr))
        {
            return false;
        }
        // An operand reading no name, such as a literal, cannot raise on a column.
        if (names.Count == 0)
        {
            return true;
        }
        // A column reading through a cast or function, for example, is rejected even where columns
        // are allowed.
        if (allowsColumns)
        {
            var unparenthesized = Unparenthesized(operand);
            return unparenthesized is SqlExprName || ChoosesLiterals(unparenthesized);
        }
        return false;
    }

    /// <summary>
    /// Adds the variables an arithmetic operand reads, returning false when it reads a column or is
    /// not arithmetic over variables and literals while reading a variable.
    /// </summary>
    private static bool AddArithmeticOperandReads(SqlExpr operand, HashSet<TSqlAtNameExpr> reads)
    {
        var operandReads = ReadNames(operand);
        // Any column read rejects the operand here, unlike AddOperandReads.
        if (operandReads.Any(name => name is not TSqlAtNameExpr))
        {
            return false;
        }
        var operandCarried = new List<TSqlAtNameExpr>();
        if (CarriesNull(operand, operandCarried))
        {
            reads.UnionWith(operandCarried);
            return true;
        }
        // An operand that is not plain arithmetic is admitted only when it reads no name.
        return operandReads.Count == 0;
    }

    /// <summary>
    /// Adds the reads of an arithmetic node whose operands are neither all numbers nor all text,
    /// returning false when one of its operands cannot be admitted.
    /// </summary>
    private static bool AddArithmeticReads(IAst node, IReadOnlyDictionary<string, SqlDataType> types, HashSet<TSqlAtNameExpr> reads)
    {
        var operands = ArithmeticOperands(node).ToList();
        // An arithmetic node over all numbers or all text is admitted without further checks.
        if (operands.Count == 0
            || node is not SqlExpr expr || IsNumber(expr, types) || IsText(expr, types))
        {
            return true;
        }
        return operands.All(operand => AddArithmeticOperandReads(operand, reads));
    }

    /// <summary>
    /// Whether the expression's result is a number in T-SQL: a numeric literal, a numeric or bit
    /// variable, or arithmetic over numbers.
    /// </summary>
    private static bool IsNumber(SqlExpr expr, IReadOnlyDictionary<string, SqlDataType> types)
    {
        switch (Unparenthesized(expr))
        {
            case TSqlAtNameExpr variable:
                // An unknown variable is not a number.
                return types.TryGetValue(variable.GetName(NameFormat.FullyQualified), out var type)
                    && (IsNumericType(type) || IsBitType(type));
            case SqlLiteralExpr { Literal.Kind: LiteralKind.Number or LiteralKind.Integer or LiteralKind.Float or LiteralKind.Decimal or LiteralKind.Money }:
                return true;
            case var operand:
                return ArithmeticOperands(operand).ToList() is { Count: > 0 } operands
                    && operands.All(arithmeticOperand => IsNumber(arithmeticOperand, types));
        }
    }

    /// <summary>
    /// Whether the operation is addition, subtraction, multiplication, division or modulo.
    /// </summary>
    private static bool IsArithmetic(SqlBinaryOperation operation) =>
        operation is SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod;

    /// <summary>
    /// The operands of an arithmetic node, and none otherwise.
    /// </summary>
    private static IEnumerable<SqlExpr> ArithmeticOperands(IAst node) => node switch
    {
        SqlBinaryOperation { Left: var left, Right: var right } and (SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod)
            => [left, right],
        SqlUnaryExpr { Expr: var operand } and (SqlNegate or SqlPositive) => [operand],
        _ => [],
    };

    /// <summary>
    /// The names an expression reads, other than function names and `*`.
    /// </summary>
    private static List<SqlExprName> ReadNames(SqlExpr expr)
    {
        var nodes = TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr).ToList();
        var functionNames = new HashSet<IAst>(
            nodes.OfType<SqlFunctionExpr>().SelectMany(function => TSqlOpenQueryUnwrapUtils.SelfAndDescendants(function.Name)),
            ReferenceEqualityComparer.Instance);
        // Names under function names, such as a schema and function pair, are not column reads.
        return nodes.OfType<SqlExprName>().Where(name => !functionNames.Contains(name) && name.GetName(NameFormat.FullyQualified) != AllRows).ToList();
    }

    /// <summary>
    /// The expression an argument wraps, or the argument itself when it wraps none.
    /// </summary>
    private static SqlExpr ArgumentValue(SqlExpr argument)
    {
        return argument is SqlArgument argument2 ? Unparenthesized(argument2.Expr) : Unparenthesized(argument);
    }

    /// <summary>
    /// Whether the expression reads any variable.
    /// </summary>
    private static bool ReadsVariable(SqlExpr expr)
    {
        return TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr).Any(node => node is TSqlAtNameExpr);
    }

    /// <summary>
    /// Whether an expression is a number not equal to zero, and so never raises where it is divided
    /// by.
    /// </summary>
    private static bool IsNonZeroNumber(SqlExpr expr)
    {
        var operand = Unparenthesized(expr);
        if (operand is SqlUnaryExpr unary and (SqlNegate or SqlPositive))
        {
            operand = Unparenthesized(unary.Expr);
        }

        // For example `-0.0` parses to zero and is rejected, while `2` or `-1.5` pass.
        return operand is SqlLiteralExpr { Literal: { Kind: LiteralKind.Number or LiteralKind.Integer or LiteralKind.Float or LiteralKind.Decimal or LiteralKind.Money } literal }
            && decimal.TryParse(literal.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number)
            && number != decimal.Zero;
    }

    /// <summary>
    /// Whether an expression is arithmetic over variables, columns and literals only, which carries a
    /// NULL operand to its result, adding the variables it reads.
    /// </summary>
    private static bool CarriesNull(SqlExpr expr, List<TSqlAtNameExpr> reads)
    {
        switch (Unparenthesized(expr))
        {
            case TSqlAtNameExpr variable:
                // Columns and literals carry NULL too but are not variable reads, so only
                // variables are added.
                reads.Add(variable);
                return true;
            case SqlExprName or SqlLiteralExpr:
                return true;
            case SqlBinaryOperation { Left: var left, Right: var right } operation when IsArithmetic(operation):
                return CarriesNull(left, reads) && CarriesNull(right, reads);
            case SqlUnaryExpr { Expr: var operand } and (SqlNegate or SqlPositive):
                return CarriesNull(operand, reads);
            default:
                return false;
        }
    }

    /// <summary>
    /// Whether the expression's own tree holds an aggregate or window function.
    /// </summary>
    private static bool HoldsAggregateOrWindow(SqlExpr expr)
    {
        return TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr).Any(node => node is SqlFunctionExpr function
            && (TSqlAggregateFunctionNames.All.Contains(function.GetFunctionName(NameFormat.Qualified)) || IsWindowFunction(function)));
    }

    /// <summary>
    /// Whether a function is a window function, like a ROW_NUMBER OVER ordering.
    /// </summary>
    private static bool IsWindowFunction(SqlFunctionExpr function)
    {
        return function is SqlCompositeFunction { PostFunctions: { } clauses } && clauses.Any(clause => clause is ISqlOverWindowClause);
    }

    /// <summary>
    /// Whether the expression is a call to AVG, COUNT, COUNT_BIG, MAX, MIN or SUM.
    /// </summary>
    private static bool IsAggregate(SqlExpr expr)
    {
        return expr is SqlFunctionExpr function
            && OneRowAggregateNames.Contains(function.GetFunctionName(NameFormat.Qualified));
    }

    /// <summary>
    /// Whether the node is a subquery, an EXISTS predicate or a SELECT.
    /// </summary>
    private static bool IsQuery(IAst node) =>
        node is SqlSubQuery or SqlExistsPredicate or SqlSelect;

    /// <summary>
    /// Whether the lookup is a SELECT over one derived table, filtered to the first row of a
    /// ROW_NUMBER whose every partition column the derived table's own filter fixes, so it finds at
    /// most one row.
    /// </summary>
    public static bool FindsAtMostOneRow(ICompound lookup)
    {
        // Only a SELECT over exactly one derived table with its own WHERE is considered.
        if (lookup is not SqlSelect
            {
                SelectBody:
                {
                    FromClause.Tables: [SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect
                    {
                        SelectBody: var body,
                    } } } derived],
                    WhereClause: { } where,
                },
            })
        {
            return false;
        }
        var filter = where.Condition;
        // Columns the derived table's WHERE equates to variable-only expressions are the fixed
        // ones.
        var fixedColumns = Conjuncts(body.WhereClause?.Condition)
            .Select(FixedColumn)
            .OfType<SqlExprName>()
            .ToList();
        return body.Columns.OfType<SqlExprAliasBase>().Any(
            column => IsRowNumbering(column.GetExpression())
                && Conjuncts(filter).Any(conjunct => KeepsFirstRow(conjunct, column.GetAliasName(), derived)) && PartitionColumns(column.GetExpression()) is { } numberingKeys
                                   && numberingKeys.All(key => fixedColumns.Any(fixedColumn => IsSameName(fixedColumn, key))));
    }

    /// <summary>
    /// The conjuncts of a condition, splitting nested ANDs.
    /// </summary>
    public static IEnumerable<SqlExpr> Conjuncts(SqlExpr? condition)
    {
        if (condition == null)
        {
            yield break;
        }

        if (Unparenthesized(condition) is SqlAnd { Left: var left, Right: var right })
        {
            foreach (var conjunct in Conjuncts(left))
            {
                yield return conjunct;
            }

            foreach (var conjunct in Conjuncts(right))
            {
                yield return conjunct;
            }
        }
        else
        {
            yield return Unparenthesized(condition);
        }
    }

    /// <summary>
    /// The column an equality conjunct fixes to an expression that reads only variables and holds no
    /// query, or null.
    /// </summary>
    private static SqlExprName? FixedColumn(SqlExpr conjunct)
    {
        SqlExpr left, right;
        if (conjunct is SqlEql { Left: var equated1, Right: var equated2 })
        {
            left = equated1;
            right = equated2;
        }
        else
        {
            return null;
        }
        foreach (var (side, other) in new[] { (left, right), (right, left) })
        {
            // Either side may be the column; the other must read only variables and hold no query.
            if (Unparenthesized(side) is SqlExprName { } column && column is not TSqlAtNameExpr
                && !TSqlOpenQueryUnwrapUtils.SelfAndDescendants(other).Any(IsQuery)
                && ReadNames(other).All(read => read is TSqlAtNameExpr))
            {
                return column;
            }
        }

        return null;
    }

    /// <summary>
    /// Whether the conjunct keeps only the rows where the derived table's numbering is one.
    /// </summary>
    private static bool KeepsFirstRow(SqlExpr conjunct, string alias, SqlDerivedTableFactor derived)
    {
        SqlExpr left, right;
        if (conjunct is SqlEql { Left: var equated1, Right: var equated2 })
        {
            left = equated1;
            right = equated2;
        }
        else
        {
            return false;
        }
        return IsNumberingColumn(left, alias, derived) && IsOne(right)
               || IsNumberingColumn(right, alias, derived) && IsOne(left);
    }

    /// <summary>
    /// Whether the expression reads the derived table's own column of that name.
    /// </summary>
    private static bool IsNumberingColumn(SqlExpr expr, string alias, SqlDerivedTableFactor derived)
    {
        if (Unparenthesized(expr) is not SqlExprName { } column || column is TSqlAtNameExpr)
        {
            return false;
        }
        var comparer = TSqlSystemTablesUtilities.IdentifierComparer;
        var parts = column.Names.ToList();
        // Names with three or more parts are never the numbering column.
        switch (parts.Count)
        {
            case 1:
                return comparer.Equals(parts[0], alias);
            case 2:
                return derived.GetName() is { } derivedName
                       && comparer.Equals(parts[0], derivedName.GetName(NameFormat.Qualified))
                       && comparer.Equals(parts[1], alias);
        }

        return false;
    }

    /// <summary>
    /// Whether the expression is a one.
    /// </summary>
    private static bool IsOne(SqlExpr expr)
    {
        return Unparenthesized(expr) is SqlLiteralExpr
            {
                Literal: { Kind: LiteralKind.Integer or LiteralKind.Number } literal,
            }
            && long.TryParse(literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var value) && value
            == 1;
    }

    /// <summary>
    /// The columns a ROW_NUMBER OVER clause partitions by, or null when the clause holds an element
    /// that is not a single column.
    /// </summary>
    private static List<SqlExprName>? PartitionColumns(SqlExpr numbering)
    {
        var columns = new List<SqlExprName>();
        foreach (var element in numbering.Descendants(false).OfType<SqlWindowPartitionClause>()
                     .SelectMany(partition => partition.GetPartitionElements()))
        {
            // Any element that is not a plain column, such as an expression or a variable, rejects
            // the numbering.
            if (Unparenthesized(element) is not SqlExprName { } column || column is TSqlAtNameExpr)
            {
                return null;
            }
            columns.Add(column);
        }

        return columns;
    }

    /// <summary>
    /// Whether two names refer to the same column.
    /// </summary>
    private static bool IsSameName(SqlExprName first, SqlExprName second)
    {
        return first.Names.SequenceEqual(second.Names, TSqlSystemTablesUtilities.IdentifierComparer);
    }

    /// <summary>
    /// Whether the select nests a query anywhere in its own tree.
    /// </summary>
    private static bool NestsQuery(SqlSelect select)
    {
        return select.Descendants(false).Any(
            descendant => descendant is SqlSubQuery or SqlExistsPredicate or SqlSelect);
    }

    /// <summary>
    /// Whether every query a select nests is a one-column subquery that an IN predicate in its WHERE
    /// clause compares against.
    /// </summary>
    private static bool NestsOnlyMembershipTests(SqlSelect select)
    {
        if (select.SelectBody.WhereClause is not { } where)
        {
            return false;
        }
        // The IN subquery and its inner SELECT are both recorded, since the check below visits
        // both.
        var membershipOnly = new HashSet<object>(ReferenceEqualityComparer.Instance);
        foreach (var predicate in where.Descendants(false).OfType<SqlInPredicate>())
        {
            if (Unparenthesized(predicate.InPredicateValue) is SqlSubQuery
                {
                    QueryExpression: SqlSelect listed,
                } subQuery && ListsOneColumn(listed))
            {
                membershipOnly.Add(subQuery);
                membershipOnly.Add(listed);
            }
        }
        // An EXISTS or any other subquery outside an IN list rejects the select.
        return select.Descendants(false).Where(
                descendant => descendant is SqlSubQuery or SqlExistsPredicate or SqlSelect)
            .All(membershipOnly.Contains);
    }

    /// <summary>
    /// Whether a query lists one column of one table, with no row limiting clauses, no clauses beyond
    /// FROM and WHERE, and no nested query.
    /// </summary>
    private static bool ListsOneColumn(SqlSelect listed)
    {
        var body = listed.SelectBody;
        if (HasNoRowLimitingClauses(listed) && body.Columns.Count == 1
            && body.Columns.First is SqlExprName compared && compared is not TSqlAtNameExpr
            && compared.GetName(NameFormat.FullyQualified) != AllRows
            && body.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause)
            && body.FromClause is { } from
            && from.DescendentCompounds(false).OfType<SqlFromElement>().ToList() is [ISqlTableReference and not SqlDerivedTableFactor])
        {
            return !NestsQuery(listed);
        }

        return false;
    }

    /// <summary>
    /// For a SELECT whose one column computes over derived tables that each aggregate one table into
    /// one row, that column's expression, the expression rebuilt over the derived tables' subqueries,
    /// and the derived selects; or null for any SELECT that is not that shape.
    /// </summary>
    private static (SqlExpr Expression, SqlExpr Rebuilt, List<SqlSelect> Derived)? ReadOverAggregateRows(
        SqlSelect select,
        SqlDataType storeType)
    {
        var body = select.SelectBody;
        // The outer select must have one column, only a FROM, and no row limits.
        if (!HasNoRowLimitingClauses(select) || body.Columns.Count != 1
            || body.SelectBodyClauses is not [SqlFromClause { Tables: var tables }])
        {
            return null;
        }
        var rows = new Dictionary<string, (string Aggregate, SqlSubQuery SubQuery, SqlSelect Derived)>(
            StringComparer.Ordinal);
        foreach (var table in tables)
        {
            // A derived table without an alias, one not aggregating one row, or an alias repeated
            // after canonicalizing rejects the select.
            if (table is not SqlDerivedTableFactor { DerivedTable: SqlSubQuery subQuery } derived
                || subQuery.QueryExpression is not SqlSelect { } inner
                || derived.GetName()?.GetName(NameFormat.FullyQualified) is not { } alias
                || AggregateRowColumn(inner) is not { } aggregated
                || !rows.TryAdd(NameComparer.Canonicalize(alias), (NameComparer.Canonicalize(aggregated), subQuery, inner)))
            {
                return null;
            }
        }
        var item = body.Columns.First;
        var expression = item is SqlExprAlias aliasedItem ? aliasedItem.Expr : item;
        // An integer store also needs the expression to stay whole; for example a division rejects
        // it even when cast.
        if (IsIntegerType(storeType) && !IsNumberOverAggregateRows(expression, rows, integer: true)
            || RebuiltOverAggregateRows(expression, rows) is not { } rebuilt)
        {
            return null;
        }
        return (expression, rebuilt, rows.Values.Select(row => row.Derived).ToList());
    }

    /// <summary>
    /// The alias of a derived select's one column, an aggregate over a single table, or null for any
    /// other select.
    /// </summary>
    private static string? AggregateRowColumn(SqlSelect derived)
    {
        var body = derived.SelectBody;
        if (HasNoRowLimitingClauses(derived) && body.Columns is [SqlExprAlias { Expr: { } defined } column]
                                             && IsAggregate(Unparenthesized(defined))
                                             && body.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause)
                                             && body.FromClause is { } from
                                             && from.DescendentCompounds(false).OfType<SqlFromElement>().ToList() is
                                                 [ISqlTableReference and not SqlDerivedTableFactor])
        {
            return column.GetAliasName();
        }

        return null;
    }

    /// <summary>
    /// The expression with each read of a derived table's aggregate column replaced by that derived
    /// table's subquery, or null for an expression that cannot be rebuilt that way.
    /// </summary>
    private static SqlExpr? RebuiltOverAggregateRows(SqlExpr expr, Dictionary<string, (string Aggregate, SqlSubQuery SubQuery, SqlSelect Derived)> rows) =>
        expr switch
        {
            TSqlAtNameExpr => null,
            SqlExprName { } name => NameComparer.TrySplitTwoPart(name.GetName(NameFormat.FullyQualified), out var alias, out var column)
                                   && rows.TryGetValue(alias, out var row) && string.Equals(row.Aggregate, column, StringComparison.Ordinal) ? row.SubQuery : null,
            SqlLiteralExpr => expr,
            SqlParenthesizedExpr { Expr: [var inner] } => RebuiltOverAggregateRows(inner, rows) is { } innerRebuilt
                ? Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(innerRebuilt))
                : null,
            SqlCastSpecification { CastOperand.Operand.HasValue1: true, CastOperand.Operand.Value1: var operand } cast
            when IsNumberOverAggregateRows(cast, rows, integer: false) && RebuiltOverAggregateRows(operand, rows) is
                { } rebuilt => Sql.CastSpecification(Sql.CastOperand(rebuilt), cast.Target, default),
            SqlBinaryOperation { Left: var left, Right: var right } operation
            when IsArithmetic(operation)
                 && IsNumberOverAggregateRows(operation, rows, integer: false)
                 && RebuiltOverAggregateRows(left, rows) is { } leftRebuilt
                 && RebuiltOverAggregateRows(right, rows) is { } rightRebuilt => operation switch
                 {
                     SqlPlus => Sql.Plus(leftRebuilt, rightRebuilt),
                     SqlMinus => Sql.Minus(leftRebuilt, rightRebuilt),
                     SqlMult => Sql.Mult(leftRebuilt, rightRebuilt),
                     _ => Sql.Div(leftRebuilt, rightRebuilt),
                 },
            _ => null,
        };

    /// <summary>
    /// Whether the expression is a number over the derived tables' aggregates, a whole number where
    /// `integer` is set: numeric literals, numeric casts, COUNT, COUNT_BIG, SUM and AVG columns, and
    /// sums, differences, products and double-precision quotients of those.
    /// </summary>
    private static bool IsNumberOverAggregateRows(SqlExpr expr, Dictionary<string, (string Aggregate, SqlSubQuery SubQuery, SqlSelect Derived)> rows, bool integer) =>
        Unparenthesized(expr) switch
        {
            SqlLiteralExpr { Literal.Kind: LiteralKind.Number or LiteralKind.Integer } => true,
            SqlLiteralExpr { Literal.Kind: LiteralKind.Float or LiteralKind.Decimal or LiteralKind.Money } when !integer => true,
            SqlCastSpecification { CastOperand.Operand.HasValue1: true, CastOperand.Operand.Value1: var operand } cast when CastTargetType(cast) is { } target && (IsIntegerType(target) || !integer && IsNumericType(target)) =>
                IsNumberOverAggregateRows(operand, rows, IsIntegerType(target)),
            TSqlAtNameExpr => false,
            SqlExprName { } name when NameComparer.TrySplitTwoPart(name.GetName(NameFormat.FullyQualified), out var alias, out var column)
                                      && rows.TryGetValue(alias, out var row) && string.Equals(row.Aggregate, column, StringComparison.Ordinal)
                                      && row.Derived.SelectBody.Columns.First is SqlExprAlias { Expr: var defined }
                                      && Unparenthesized(defined) is SqlFunctionExpr defining =>
                IntegerAggregateNames.Contains(defining.GetFunctionName(NameFormat.Qualified)) || !integer && NumberAggregateNames.Contains(defining.GetFunctionName(NameFormat.Qualified)),
            SqlBinaryOperation { Left: var left, Right: var right } operation
            when operation is SqlPlus or SqlMinus or SqlMult || !integer && operation is SqlDiv && DividesAsDoublePrecision(left, right) => IsNumberOverAggregateRows(left, rows, integer)
                                                                                                                                           && IsNumberOverAggregateRows(right, rows, integer),
            _ => false,
        };

    /// <summary>
    /// Whether either operand of the division is cast to a double-precision float.
    /// </summary>
    private static bool DividesAsDoublePrecision(SqlExpr left, SqlExpr right) =>
        new[] { left, right }.Any(operand => Unparenthesized(operand) is SqlCastSpecification cast
            && CastTargetType(cast) is { } target && IsFloatType(target));

    /// <summary>
    /// The type a cast converts its operand to, or null when the target names no type of its own.
    /// </summary>
    private static SqlDataType? CastTargetType(SqlCastSpecification cast) =>
        cast.Target.DescendentCompounds(false).OfType<SqlDataType>().FirstOrDefault();

    /// <summary>
    /// Whether a SELECT has no ORDER BY, OFFSET, FETCH FIRST or start options of its own.
    /// </summary>
    private static bool HasNoRowLimitingClauses(SqlSelect select) => !select.OrderBy.HasValue && !select.ResultOffset.HasValue
                                                                     && !select.FetchFirstClause.HasValue && !select.SelectBody.StartOptions.Any();

    /// <summary>
    /// Reads a function body, hoisting each query it holds, or returns null as soon as it reads one it
    /// can neither track nor hoist.
    /// </summary>
    private sealed class Walker
    {
        private readonly Dictionary<string, SqlDataType> types = new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> parameters = new(StringComparer.OrdinalIgnoreCase);
        private readonly SqlDataType returnType;
        private readonly HashSet<string> locals = new(StringComparer.OrdinalIgnoreCase);

        public Walker(IReadOnlyDictionary<string, SqlDataType> parameterTypes, SqlDataType returnType)
        {
            foreach (var (name, type) in parameterTypes)
            {
                parameters.Add(name);
                types[name] = type;
            }
            this.returnType = returnType;
        }

        public List<TSqlIfConversionQuery> Queries { get; } = [];

        /// <summary>
        /// Each expression stored into a variable or returned, with the type it is stored as.
        /// </summary>
        public List<(SqlExpr Expr, SqlDataType Type)> Stores { get; } = [];

        public List<(TSqlIfConversionValue? Condition, TSqlIfConversionValue Result)> Returns { get; } = [];

        /// <summary>
        /// Walks the statements in order, or returns null as soon as one reads something it can
        /// neither track nor hoist.
        /// </summary>
        public TSqlIfConversionState? Run(IEnumerable<ISqlStatement> statements, TSqlIfConversionState state)
        {
            var current = state;
            foreach (var statement in statements.FlattenBlocks().ToList())
            {
                // Once a path has returned or a statement could not be read, any further statement
                // makes the whole walk fail, so a RETURN that is not last in its block is
                // rejected.
                if (current is not { HasEnded: false })
                {
                    return null;
                }

                // Any statement kind not listed here yields null and stops the walk; the function
                // is then not converted.
                current = statement switch
                {
                    SqlDeclareStatement declare => Declare(declare, current),
                    TSqlSetLocalVariableStatement set => Set(set, current),
                    SqlSelect select => Select(select, current),
                    SqlBaseIf branch => Branch(branch, current),
                    SqlReturnStatement @return => Return(@return, current),
                    _ => null,
                };
            }

            return current;
        }

        /// <summary>
        /// Declares variables of admitted types, each NULL or the value its declaration assigns.
        /// </summary>
        private TSqlIfConversionState? Declare(SqlDeclareStatement declare, TSqlIfConversionState state)
        {
            if (declare.Value is not { HasValue: true, Value: var body })
            {
                return null;
            }

            var current = state;
            foreach (var item in body.GetDeclarationItems())
            {
                var statement = item is SqlDeclarationItemWithSemiColon wrapped ? wrapped.Item : item;
                if (statement is not SqlLocalVariableDeclare
                    {
                        DataType.HasValue: true,
                        DataType.Value: SqlDataTypeAttribute { DataType: { } type },
                    } declared
                    || !IsAdmittedType(type))
                {
                    return null;
                }

                var nameList = declared.VariablesNames.Names.Select(name => name.GetName(NameFormat.FullyQualified)).ToList();
                foreach (var name in nameList)
                {
                    // A name that shadows a parameter or is declared twice is not tracked.
                    if (parameters.Contains(name) || !locals.Add(name))
                    {
                        return null;
                    }
                    types[name] = type;
                }

                if (!declared.AssignExpression.HasValue)
                {
                    // Names declared without a value start as NULL.
                    foreach (var name in nameList)
                    {
                        current = current.With(name, TSqlIfConversionValue.Null);
                    }

                    // Declaring without a value leaves @@ROWCOUNT unknown.
                    current = current.WithRowCount(null);
                }
                else
                {
                    // A declaration that assigns a value must name exactly one variable.
                    if (nameList.Count != 1 || declared.AssignExpression.Value.Value is not SqlExpr value
                        || SourceValue(value, current, type) is not { } stored)
                    {
                        return null;
                    }
                    Stores.Add((value, type));
                    // An assignment sets @@ROWCOUNT to 1, as a SET does.
                    current = current.With(nameList[0], stored).WithRowCount(TSqlIfConversionValue.Integer(1));
                }
            }

            return current;
        }

        /// <summary>
        /// Assigns a variable an expression, or a subquery the walk can hoist.
        /// </summary>
        private TSqlIfConversionState? Set(TSqlSetLocalVariableStatement set, TSqlIfConversionState state)
        {
            // Compound assignments such as `+=` are not read; only a plain `=` is.
            if (!set.Expr.HasValue || set.Operator.HasValue && set.Operator.Value.Kind != Operator.Assignment ||
                StoreTarget(set.VariableName.GetName(NameFormat.FullyQualified), state) is not { } target)
            {
                return null;
            }

            var (name, type) = target;
            TSqlIfConversionValue? stored = null;
            if (Unparenthesized(set.Expr.Value) is SqlSubQuery { QueryExpression: SqlSelect query } subQuery)
            {
                // A single or grouped aggregate hoists as one query.
                if (OneRowQuery(query) is (var queryKind, var aggregate)
                    && Hoist(queryKind, subQuery, [], FrozenSet<SqlExpr>.Empty, state, [(aggregate, type)]) is { } lookup)
                {
                    stored = TSqlIfConversionValue.QueryValue(lookup, type);
                    Stores.Add((Projected(query.SelectBody.Columns.First), type));
                }
                /// <remarks>
                /// An expression over derived tables that each aggregate into one row hoists as a
                /// scalar query over them.
                /// </remarks>
                else if (ReadOverAggregateRows(query, type) is (var expression, var rebuilt, var derived)
                         && HoistSelects(
                             TSqlIfConversionQueryKind.Scalar,
                             rebuilt,
                             derived,
                             [],
                             FrozenSet<SqlExpr>.Empty,
                             state) is { } inner)
                {
                    stored = TSqlIfConversionValue.QueryValue(inner, type);
                    Stores.Add((expression, type));
                }
            }
            else if (SourceValue(set.Expr.Value, state, type) is { } stored2)
            {
                stored = stored2;
                Stores.Add((set.Expr.Value, type));
            }
            // A plain SET leaves @@ROWCOUNT at 1.
            return stored is null ? null : state.With(name, stored).WithRowCount(TSqlIfConversionValue.Integer(1));
        }

        /// <summary>
        /// Hoists a SELECT that assigns variables from one query, either as a lone aggregate or as a
        /// lookup whose columns the assigned variables take.
        /// </summary>
        private TSqlIfConversionState? Select(SqlSelect select, TSqlIfConversionState state)
        {
            /// <remarks>
            /// Only FROM and WHERE clauses, and at most a TOP without PERCENT or WITH TIES, are read.
            /// </remarks>
            if (select.SelectBody is not { } body
                || !KeepsSomeMatchingRows(body) || body.FromClause is null
                || body.SelectBodyClauses.Any(clause => clause is not (SqlFromClause or SqlWhereClause))
                || Assignments(body, state) is not { Count: > 0 } assignments)
            {
                return null;
            }
            /// <remarks>
            /// A variable the SELECT both reads and assigns would read a value an earlier row assigned.
            /// </remarks>
            var targets = assignments.Select(assignment => assignment.Target).ToHashSet(ReferenceEqualityComparer.Instance);
            // A read that is not one of the assignment targets but names an assigned variable is
            // rejected.
            if (select.Descendants(false).OfType<TSqlAtNameExpr>().Any(
                read => !targets.Contains(read) && assignments.Any(
                    assignment => string.Equals(read.GetName(NameFormat.FullyQualified), assignment.Name, StringComparison.OrdinalIgnoreCase))))
            {
                return null;
            }

            // A TOP keeps the lookup to its first rows, so afterwards @@ROWCOUNT is left unknown.
            var keepsOneRow = body.StartOptions.Any();
            if (assignments.Any(assignment => IsAggregate(assignment.Expression)))
            {
                // An aggregate is hoisted only when it is the only assignment and has no TOP; any
                // other mix with an aggregate falls through to null.
                var simple = assignments.Count == 1 && !keepsOneRow;
                if (simple && assignments is [
                        { Name: var aggregateName, Type: var aggregateType, Expression: var aggregate },
                    ] && !ReadsVariable(aggregate)
                    && Hoist(TSqlIfConversionQueryKind.Aggregate, select, [aggregateName],
                        FrozenSet<SqlExpr>.Empty, state, [(AggregatedColumn(aggregate), aggregateType)]) is
                        { } aggregateQuery)
                {
                    Stores.Add((aggregate, aggregateType));
                    return state.With(aggregateName, TSqlIfConversionValue.QueryValue(aggregateQuery, aggregateType)).WithRowCount(TSqlIfConversionValue.Integer(1));
                }
            }
            else
            {
                var keys = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
                foreach (var (_, _, _, expression) in assignments)
                {
                    if (ReadsVariable(expression))
                    {
                        // An expression over variables must read no column.
                        if (ReadNames(expression).Any(read => read is not TSqlAtNameExpr))
                        {
                            return null;
                        }
                        // Expressions over variables alone become keys: their value is computed
                        // from the state, not from the query's row.
                        keys.Add(expression);
                    }
                }

                var lookup = Hoist(TSqlIfConversionQueryKind.Lookup, select, [.. assignments.Select(assignment => assignment.Name)], keys, state,
                    [.. assignments.Select(assignment => (assignment.Expression, assignment.Type))]);
                if (lookup is not null)
                {
                    var store = state;
                    var stored = 0;
                    foreach (var (_, name, type, expression) in assignments)
                    {
                        // Every assigned variable must already hold a value in the state; that
                        // value is kept for when the lookup finds no row.
                        if (!state.TryGetValue(name, out var previous))
                        {
                            return null;
                        }
                        var foundBefore = keys.Contains(expression) ? SourceValue(expression, state, type) : null;
                        if (keys.Contains(expression) && foundBefore is null)
                        {
                            return null;
                        }
                        // `stored` is the position of this assignment among the lookup's columns,
                        // starting from zero.
                        var value = TSqlIfConversionValue.Lookup(lookup, previous, type, stored, foundBefore);
                        if (value.Size > MaxValueNodes)
                        {
                            return null;
                        }
                        Stores.Add((expression, type));
                        store = store.With(name, value);
                        stored++;
                    }
                    return keepsOneRow
                        ? store.WithRowCount(null)
                        : store.WithRowCount(TSqlIfConversionValue.QueryCount(lookup));
                }
            }

            return null;
        }

        /// <summary>
        /// The select's assignments to admitted scalars, or null if it holds anything else.
        /// </summary>
        private List<(TSqlAtNameExpr Target, string Name, SqlDataType Type, SqlExpr Expression)>? Assignments(
            SqlSelectBody body,
            TSqlIfConversionState state)
        {
            var assignments = new List<(TSqlAtNameExpr, string, SqlDataType, SqlExpr)>();
            foreach (var column in body.Columns)
            {
                if (column is not TSqlLocalVariableAssignExpression
                    {
                        Variable: TSqlAtNameExpr target,
                        Operator: { } arithmetic,
                    } assignment
                    || arithmetic.Kind != Operator.Assignment
                    || StoreTarget(target.GetName(NameFormat.FullyQualified), state) is not { } arm
                    || assignments.Any(other => string.Equals(other.Item2, arm.Item1, StringComparison.OrdinalIgnoreCase)))
                {
                    return null;
                }
                assignments.Add((target, arm.Item1, arm.Item2, assignment.Expression));
            }

            return assignments;
        }

        /// <summary>
        /// Whether a body has no start options, or only a TOP of a positive whole number without
        /// PERCENT or WITH TIES.
        /// </summary>
        private static bool KeepsSomeMatchingRows(SqlSelectBody body)
        {
            // For example `TOP 1` or `TOP (5)` passes; `TOP 0`, `TOP @n` or `TOP 10 PERCENT` do
            // not.
            return !body.StartOptions.Any() || body.StartOptions.Count() == 1
                   && body.StartOptions.First() is TSqlTopClause { Percent.HasValue: false, WithTies.HasValue: false } top
                   && Unparenthesized(top.Expression) is SqlLiteralExpr
                   {
                       Literal: { Kind: LiteralKind.Number or LiteralKind.Integer } literal,
                   }
                   && long.TryParse(literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var count)
                   && count > 0;
        }

        /// <summary>
        /// Reads an IF with its ELSE IF and ELSE arms.
        /// </summary>
        private TSqlIfConversionState? Branch(SqlBaseIf branch, TSqlIfConversionState state)
        {
            return Arms(branch.ConditionalExpression, branch.Statements, branch.ElseIf.ToList(), 0, branch.Else,
                state);
        }

        /// <summary>
        /// Evaluates one arm in turn, each ELSE IF entered only where the conditions before it did not
        /// hold.
        /// </summary>
        private TSqlIfConversionState? Arms(
            SqlExpr conditionalExpression,
            IEnumerable<ISqlStatement> statements,
            List<SqlElseIf> elseIfs,
            int nextElseIf,
            Option<SqlElse> otherwiseArm,
            TSqlIfConversionState state)
        {
            if (Condition(conditionalExpression, state) is not { } condition)
            {
                return null;
            }
            /// <remarks>
            /// A condition without a query leaves @@ROWCOUNT at zero; one with a query leaves it unknown.
            /// </remarks>
            TSqlIfConversionValue? rowCount = null;
            if (!HoldsQuery(conditionalExpression))
            {
                rowCount = TSqlIfConversionValue.Integer(0);
            }
            // Both arm entries start from the same row count, since evaluating the condition is
            // the last statement before either arm.
            var whenTrueEntry = state.Entering(condition).WithRowCount(rowCount);
            var whenFalseEntry = state.Entering(TSqlIfConversionValue.NotTrue(condition)).WithRowCount(rowCount);
            /// <remarks>
            /// A path condition this large is not walked further.
            /// </remarks>
            if (whenTrueEntry.Path is not { Size: <= MaxValueNodes } || whenFalseEntry.Path is not { Size: <= MaxValueNodes })
            {
                return null;
            }

            // The returns recorded from here on are the ones reached inside this IF's arms.
            var returnsBefore = Returns.Count;
            var whenTrue = Run(statements, whenTrueEntry);

            var whenFalse = whenFalseEntry;
            if (nextElseIf < elseIfs.Count)
            {
                var elseIf = elseIfs[nextElseIf];
                // Each ELSE IF is read as a nested IF in the false arm, so its entry path already
                // holds the negation of every earlier condition.
                whenFalse = Arms(elseIf.ConditionalExpression, elseIf.Statements, elseIfs, nextElseIf + 1,
                    otherwiseArm, whenFalseEntry);
            }
            else if (otherwiseArm.HasValue)
            {
                whenFalse = Run(otherwiseArm.Value.Statements, whenFalseEntry);
            }
            if (whenTrue is null || whenFalse is null)
            {
                return null;
            }
            // Returns with no condition come from outside any IF and are dropped.
            var arms = Returns.Skip(returnsBefore).Select(reached => reached.Condition).OfType<TSqlIfConversionValue>().ToList();
            var joined = Join(condition, state, whenTrue, whenTrueEntry, whenFalse, whenFalseEntry, arms);
            /// <remarks>
            /// An IF with no other arm that returns when @@ROWCOUNT shows the lookup found no row leaves
            /// the lookup's values found after it.
            /// </remarks>
            if (whenTrue.HasEnded
                && nextElseIf >= elseIfs.Count
                && !otherwiseArm.HasValue
                && state.RowCount is { Kind: TSqlIfConversionValueKind.QueryCount, Query: { } lookup }
                && HoldsOnlyWithoutRow(conditionalExpression))
            {
                joined = WithRowFound(joined, lookup);
            }

            // The joined state is dropped when any variable, the row count or the path grows past
            // the size limit.
            return !joined.Variables.Values.Any(value => value.Size > MaxValueNodes)
                   && joined.RowCount is not { Size: > MaxValueNodes }
                   && joined.Path is not { Size: > MaxValueNodes }
                ? joined
                : null;
        }

        /// <summary>
        /// Whether the condition holds only when @@ROWCOUNT shows no row was found: `&lt;&gt; 1`,
        /// `= 0` or `&lt; 1`.
        /// </summary>
        private static bool HoldsOnlyWithoutRow(SqlExpr condition)
        {
            if (Unparenthesized(condition) is not SqlComparisonOperation { Left: var read, Right: var count } comparison
                || Unparenthesized(read) is not TSqlAtNameExpr readVariable || !string.Equals(
                    readVariable.GetName(NameFormat.FullyQualified),
                    RowCountName,
                    StringComparison.OrdinalIgnoreCase)
                || Unparenthesized(count) is not SqlLiteralExpr
                {
                    Literal: { Kind: LiteralKind.Number or LiteralKind.Integer } miss,
                }
                || !long.TryParse(miss.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var value))
            {
                return false;
            }
            // The three shapes are `<> 1`, `= 0` and `< 1`; for example `@@ROWCOUNT = 1` is not
            // counted, since it holds when a row was found.
            return comparison is SqlDifferent or SqlNotEq ? value == 1
                   : comparison is SqlEql ? value == 0
                   : comparison is SqlLt ? value == 1
                   : false;
        }

        /// <summary>
        /// Marks the values the lookup assigned as found.
        /// </summary>
        private static TSqlIfConversionState WithRowFound(TSqlIfConversionState state, TSqlIfConversionQuery lookup)
        {
            var result = state;
            foreach (var (name, value) in state.Variables)
            {
                // Only values from this same lookup that are not yet marked found are changed.
                if (value is { Kind: TSqlIfConversionValueKind.Lookup, IsFound: false } && ReferenceEquals(value.Query, lookup))
                {
                    result = result.With(name, TSqlIfConversionValue.Found(value));
                }
            }

            return result;
        }

        /// <summary>
        /// Records the value returned on the current path and ends the path.
        /// </summary>
        private TSqlIfConversionState? Return(SqlReturnStatement return_, TSqlIfConversionState state)
        {
            if (return_.ReturnValue is not { HasValue: true, Value: SqlExpr returned }
                || StoresFloatIntoAnotherType(returned, returnType)
                || SourceValue(returned, state, null) is not { } value)
            {
                return null;
            }
            Stores.Add((returned, returnType));
            // The path condition held when the return is reached is recorded with it; null means
            // no IF encloses it.
            Returns.Add((state.Path, value));
            return state.Ended();
        }

        /// <summary>
        /// Joins the two arms' states, choosing each variable's value by the condition where the arms
        /// left different ones.
        /// </summary>
        private TSqlIfConversionState Join(
            TSqlIfConversionValue condition,
            TSqlIfConversionState before,
            TSqlIfConversionState whenTrue,
            TSqlIfConversionState whenTrueEntry,
            TSqlIfConversionState otherwise,
            TSqlIfConversionState otherwiseEntry,
            IReadOnlyList<TSqlIfConversionValue> armReturns)
        {
            // When both arms returned, the joined state is ended, and either one carries that.
            if (whenTrue.HasEnded && otherwise.HasEnded)
            {
                return whenTrue;
            }
            if (whenTrue.HasEnded)
            {
                return otherwise;
            }
            if (otherwise.HasEnded)
            {
                return whenTrue;
            }
            var variables = TSqlIfConversionState.CreateVariables();
            foreach (var name in whenTrue.Variables.Keys.Union(otherwise.Variables.Keys, StringComparer.OrdinalIgnoreCase))
            {
                variables[name] = Chosen(condition, ValueOf(whenTrue, before, name), ValueOf(otherwise, before, name));
            }
            TSqlIfConversionValue? rowCount = null;
            // @@ROWCOUNT stays known after the IF only when both arms left it known.
            if (whenTrue.RowCount is { } whenTrueCount && otherwise.RowCount is { } otherwiseCount)
            {
                rowCount = Chosen(condition, whenTrueCount, otherwiseCount);
            }
            /// <remarks>
            /// Paths that returned inside an arm are excluded from the path after the IF.
            /// </remarks>
            var path = before.Path;
            // The returned paths are subtracted only when an arm's path changed, which a RETURN
            // inside it causes through a nested IF.
            if (!ReferenceEquals(whenTrue.Path, whenTrueEntry.Path) || !ReferenceEquals(otherwise.Path, otherwiseEntry.Path))
            {
                foreach (var reached in armReturns)
                {
                    var notReached = TSqlIfConversionValue.NotTrue(reached);
                    // Each return reached in an arm adds NOT(condition) to the path, so code after
                    // the IF only covers paths that did not return.
                    path = path is null ? notReached : TSqlIfConversionValue.And(path, notReached);
                }
            }
            return TSqlIfConversionState.Joined(variables.ToImmutable(), rowCount, path);
        }

        /// <summary>
        /// A variable's value in a state, a parameter's own read where the state never assigned it, or
        /// NULL.
        /// </summary>
        private TSqlIfConversionValue ValueOf(TSqlIfConversionState state, TSqlIfConversionState before, string name)
        {
            if (state.TryGetValue(name, out var value))
            {
                return value;
            }

            // A parameter never assigned in the state is read as passed; a local that was never
            // assigned is NULL.
            return parameters.Contains(name)
                ? TSqlIfConversionValue.Source(TSqlEmit.Instance.AtNameExpr(name), before, null, 1, false, false)
                : TSqlIfConversionValue.Null;
        }

        /// <summary>
        /// The value both arms left, or one chosen by the condition.
        /// </summary>
        private static TSqlIfConversionValue Chosen(
            TSqlIfConversionValue condition,
            TSqlIfConversionValue whenTrue,
            TSqlIfConversionValue otherwise)
        {
            // Equal integers are kept as one value instead of a CASE, so joining two arms that
            // both set @@ROWCOUNT to 1 keeps the tree small.
            if (ReferenceEquals(whenTrue, otherwise)
                || whenTrue is { Kind: TSqlIfConversionValueKind.Integer }
                && otherwise.Kind == TSqlIfConversionValueKind.Integer && whenTrue.Number == otherwise.Number)
            {
                return whenTrue;
            }

            return TSqlIfConversionValue.Case(condition, whenTrue, otherwise);
        }

        /// <summary>
        /// Reads an IF condition into a value, hoisting an EXISTS or NOT EXISTS subquery.
        /// </summary>
        private TSqlIfConversionValue? Condition(SqlExpr condition, TSqlIfConversionState state)
        {
            switch (Unparenthesized(condition))
            {
                case SqlExistsPredicate exists:
                    return Exists(exists, state);
                case SqlNot { Expr: var operand }:
                {
                    // Only NOT EXISTS is hoisted here; any other NOT falls through to a plain
                    // value read.
                    if (Unparenthesized(operand) is SqlExistsPredicate negatedExists
                        && Exists(negatedExists, state) is { } boolean)
                    {
                        return TSqlIfConversionValue.Not(boolean);
                    }

                    break;
                }
            }

            return SourceValue(condition, state, null);
        }

        /// <summary>
        /// Hoists an `EXISTS` subquery, read back as whether it found a row.
        /// </summary>
        private TSqlIfConversionValue? Exists(SqlExistsPredicate exists, TSqlIfConversionState state)
        {
            return Hoist(TSqlIfConversionQueryKind.Exists, exists, [], FrozenSet<SqlExpr>.Empty, state) is { } lookup
                ? TSqlIfConversionValue.QueryValue(lookup, null)
                : null;
        }

        /// <summary>
        /// Whether one of a SELECT's top-level WHERE conjuncts equates a column to a guarded variable
        /// read.
        /// </summary>
        private static bool FiltersOnAGuardedRead(SqlSelect select, HashSet<TSqlAtNameExpr> guarded)
        {
            var conjuncts = new Stack<SqlExpr>();
            if (select.SelectBody.WhereClause?.Condition is { } filter)
            {
                conjuncts.Push(filter);
            }

            // The WHERE tree is split through ANDs only, so an equality under OR or NOT is not
            // counted.
            while (conjuncts.Count > 0
                   && Unparenthesized(conjuncts.Pop()) is var conjunct)
            {
                switch (conjunct)
                {
                    case SqlAnd { Left: var left, Right: var right }:
                        conjuncts.Push(left);
                        conjuncts.Push(right);
                        continue;
                    case SqlEql { Left: var left, Right: var right }
                        when IsColumnAgainstGuardedRead(left, right, guarded)
                             || IsColumnAgainstGuardedRead(right, left, guarded):
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Whether an expression is a column compared against a guarded variable read.
        /// </summary>
        private static bool IsColumnAgainstGuardedRead(SqlExpr column, SqlExpr read, HashSet<TSqlAtNameExpr> guarded) => Unparenthesized(column) is SqlExprName { } name
                                                                                                                          && name is not TSqlAtNameExpr
                                                                                                                          && Unparenthesized(read) is TSqlAtNameExpr write
                                                                                                                          && guarded.Contains(write);

        /// <summary>
        /// Whether a SELECT projects one aggregate, with no start options and only FROM and WHERE
        /// clauses.
        /// </summary>
        private static bool IsSingleAggregate(SqlSelect select)
        {
            var body = select.SelectBody;
            return body.Columns.Count == 1 && IsAggregate(Projected(body.Columns.First)) && !body.StartOptions.Any()
                   && body.SelectBodyClauses.All(clause => clause is SqlFromClause or SqlWhereClause);
        }

        /// <summary>
        /// The kind a one-column aggregate SELECT hoists as, with its lone aggregate's argument, or null
        /// for any other SELECT.
        /// </summary>
        private static (TSqlIfConversionQueryKind Kind, SqlExpr? Aggregate)? OneRowQuery(SqlSelect select)
        {
            if (IsSingleAggregate(select) &&
                Projected(select.SelectBody.Columns.First) is SqlFunctionExpr aggregate)
            {
                return (TSqlIfConversionQueryKind.Scalar, aggregate.GetArgumentAt<SqlArgument>(0)?.Expr);
            }

            return IsGroupedAggregate(select) ? (TSqlIfConversionQueryKind.Grouped, null) : null;
        }

        /// <summary>
        /// Whether a SELECT projects one expression over aggregates and the columns it groups by, with no
        /// start options and only FROM, WHERE and GROUP BY clauses.
        /// </summary>
        private static bool IsGroupedAggregate(SqlSelect select)
        {
            var body = select.SelectBody;
            if (body.Columns.Count != 1 || body.StartOptions.Any() || body.FromClause is null
                || body.GroupByClause is not { Strategy.HasValue: false } groupBy
                || body.SelectBodyClauses.Any(clause => clause is not (SqlFromClause or SqlWhereClause or SqlGroupBy)))
            {
                return false;
            }
            var keys = new List<string>();
            foreach (var element in groupBy.Columns)
            {
                if (element is not SqlGroupingExpr { Expr: var key }
                    || Unparenthesized(key) is not SqlExprName { } name
                    || name is TSqlAtNameExpr)
                {
                    return false;
                }
                keys.Add(name.GetName(NameFormat.FullyQualified));
            }

            var defined = Projected(body.Columns.First);
            var functions = TSqlOpenQueryUnwrapUtils.SelfAndDescendants(defined).OfType<SqlFunctionExpr>().ToList();
            var functionNames = new HashSet<ICompound>(
                functions.Select(function => function.Name), ReferenceEqualityComparer.Instance);
            // The projection must use at least one aggregate and no window function.
            if (functions.Exists(function => IsAggregate(function)) && !functions.Exists(function => IsWindowFunction(function)))
            {
                return ReadsOnlyKeysOutsideAggregates(defined, keys, functionNames);
            }

            return false;
        }

        /// <summary>
        /// Whether every column an expression reads outside its aggregates is one of the grouping keys.
        /// </summary>
        private static bool ReadsOnlyKeysOutsideAggregates(ICompound node, List<string> keys, HashSet<ICompound> functionNames)
        {
            // Columns under an aggregate are not checked against the keys.
            if (node is SqlExpr expr && IsAggregate(expr))
            {
                return true;
            }
            if (node is SqlExprName { } name && !functionNames.Contains(name))
            {
                return name is not TSqlAtNameExpr
                       && keys.Contains(name.GetName(NameFormat.FullyQualified), TSqlScalarUdfDecorrelation.NameComparer);
            }
            return node.Children(false).OfType<ICompound>().All(child => ReadsOnlyKeysOutsideAggregates(child, keys, functionNames));
        }

        /// <summary>
        /// The argument of an aggregate call, or null for anything else.
        /// </summary>
        private static SqlExpr? AggregatedColumn(SqlExpr aggregate)
        {
            return Unparenthesized(aggregate) is SqlFunctionExpr function ? function.GetArgumentAt<SqlArgument>(0)?.Expr : null;
        }

        /// <summary>
        /// The name and type a variable stores as, or null for one of another type or one neither a
        /// parameter nor declared.
        /// </summary>
        private (string Name, SqlDataType Type)? StoreTarget(string name, TSqlIfConversionState state)
        {
            // A parameter can always be a target; a local can only be one once the state holds it.
            if (!types.TryGetValue(name, out var type) || !IsAdmittedType(type)
                || !parameters.Contains(name) && !state.Holds(name))
            {
                return null;
            }
            return (name, type);
        }

        /// <summary>
        /// The value an expression takes in a state, or null for one holding a query, an aggregate or
        /// window function, an untracked variable, or too large a tree.
        /// </summary>
        private TSqlIfConversionValue? SourceValue(SqlExpr expr, TSqlIfConversionState state, SqlDataType? storeType)
        {
            // A query or aggregate is read only through the hoisting paths, never as a plain
            // value.
            if (HoldsQuery(expr) || HoldsAggregateOrWindow(expr)
                || storeType is not null && StoresFloatIntoAnotherType(expr, storeType))
            {
                return null;
            }
            long size = 0;
            var readsQuery = false;
            foreach (var node in TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr))
            {
                size++;
                if (node is TSqlAtNameExpr variable)
                {
                    var name = variable.GetName(NameFormat.FullyQualified);
                    TSqlIfConversionValue? value;
                    // @@ROWCOUNT reads whatever the state holds; null there means unknown, and the
                    // read is rejected.
                    if (string.Equals(name, RowCountName, StringComparison.OrdinalIgnoreCase))
                    {
                        value = state.RowCount;
                    }
                    /// <remarks>
                    /// A parameter the state never assigned is read as it was passed.
                    /// </remarks>
                    else if (!state.TryGetValue(name, out value) && parameters.Contains(name))
                    {
                        continue;
                    }
                    if (value is null)
                    {
                        return null;
                    }
                    // Each variable read adds its own value's size, so a value read twice counts
                    // twice.
                    size += value.Size;
                    readsQuery |= value.ReadsQuery;
                }
            }
            if (size > MaxValueNodes)
            {
                return null;
            }
            // Text stored into an integer is flagged so the conversion keeps T-SQL's
            // text-to-integer rules.
            var keepsText = storeType is not null && IsIntegerType(storeType) && IsText(expr, types);
            /// <remarks>
            /// A variable already of the store's type needs no conversion to it.
            /// </remarks>
            if (storeType is not null && CarriesType(expr, storeType))
            {
                storeType = null;
            }
            return TSqlIfConversionValue.Source(expr, state, storeType, size, readsQuery, keepsText);
        }

        /// <summary>
        /// Whether the expression, stored into a type other than a double-precision float, reads a local
        /// double-precision float variable not cast to an exact number.
        /// </summary>
        private bool StoresFloatIntoAnotherType(SqlExpr expr, SqlDataType storeType)
        {
            if (IsFloatType(storeType))
            {
                return false;
            }
            // A float read under a cast to an exact number is rounded, so it is not counted.
            var roundedByCast = new HashSet<TSqlAtNameExpr>(TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr)
                .OfType<SqlCastSpecification>()
                .Where(
                    cast => CastTargetType(cast) is { } target && IsExactNumericType(target) && cast.CastOperand is
                    {
                        Operand.HasValue1: true,
                    })
                .Select(cast => cast.CastOperand.Operand.Value1)
                .Select(Unparenthesized)
                .OfType<TSqlAtNameExpr>(),
                ReferenceEqualityComparer.Instance);
            return TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr).OfType<TSqlAtNameExpr>().Any(
                read => !roundedByCast.Contains(read)
                        && locals.Contains(read.GetName(NameFormat.FullyQualified))
                        && types.TryGetValue(read.GetName(NameFormat.FullyQualified), out var type)
                        && IsFloatType(type));
        }

        /// <summary>
        /// Whether the expression is a local variable already of the store's type, precision and scale,
        /// for a store type that is not a fixed-length string.
        /// </summary>
        private bool CarriesType(SqlExpr expr, SqlDataType storeType)
        {
            // Fixed-length string stores always convert, so CHAR(n) and VARCHAR(n) padding or
            // cutting is kept.
            if (StringLength(storeType) is null
                && Unparenthesized(expr) is TSqlAtNameExpr variable
                && locals.Contains(variable.GetName(NameFormat.FullyQualified))
                && types.TryGetValue(variable.GetName(NameFormat.FullyQualified), out var type))
            {
                var valueSize = type.GetSize();
                var storeSize = storeType.GetSize();
                // For example a DECIMAL(10,2) local stored into DECIMAL(10,2) needs no conversion,
                // but into DECIMAL(12,2) it does.
                return type.Value == storeType.Value
                       && valueSize?.Precision == storeSize?.Precision
                       && valueSize?.Scale == storeSize?.Scale;
            }

            return false;
        }

        /// <summary>
        /// Hoists a SELECT, or the SELECT a subquery or EXISTS predicate holds.
        /// </summary>
        private TSqlIfConversionQuery? Hoist(
            TSqlIfConversionQueryKind kind,
            ICompound node,
            IReadOnlyCollection<string> assigned,
            IReadOnlySet<SqlExpr> lifted,
            TSqlIfConversionState state,
            IReadOnlyList<(SqlExpr? Expr, SqlDataType Type)>? stored = null)
        {
            // For EXISTS and subqueries the inner SELECT is checked, while the whole node is kept
            // as what is hoisted.
            ICompound query = node switch
            {
                SqlExistsPredicate exists => exists.TableSubQuery.QueryExpression,
                SqlSubQuery subQuery => subQuery.QueryExpression,
                _ => node,
            };
            return query is not SqlSelect select ? null : HoistSelects(kind, node, [select], assigned, lifted,
                state, stored);
        }

        /// <summary>
        /// Hoists selects as one query, or returns null when one holds a shape that cannot hoist or
        /// reads a variable the state cannot account for.
        /// </summary>
        private TSqlIfConversionQuery? HoistSelects(
            TSqlIfConversionQueryKind kind,
            ICompound node,
            IReadOnlyList<SqlSelect> selects,
            IReadOnlyCollection<string> assigned,
            IReadOnlySet<SqlExpr> lifted,
            TSqlIfConversionState state,
            IReadOnlyList<(SqlExpr? Expr, SqlDataType Type)>? stored = null)
        {
            // Every select must hold only derived tables for this kind; a scalar query may instead
            // nest only IN membership tests.
            if (!selects.All(select => HoldsOnlyDerivedTables(select, kind)
                                       || kind == TSqlIfConversionQueryKind.Scalar
                                       && NestsOnlyMembershipTests(select)))
            {
                return null;
            }

            // Lifted key expressions and everything under them are left out of all checks below.
            var liftedNodes = new HashSet<IAst>(
                lifted.SelectMany(expr => TSqlOpenQueryUnwrapUtils.SelfAndDescendants(expr)),
                ReferenceEqualityComparer.Instance);
            var bodyReads = new HashSet<TSqlAtNameExpr>(ReferenceEqualityComparer.Instance);
            var bodyAssumesNumericColumns = false;
            foreach (var arm in selects)
            {
                if (RaisingReads(arm, types, liftedNodes, out var assumesNumericColumns) is { } armReads)
                {
                    bodyReads.UnionWith(armReads);
                    bodyAssumesNumericColumns |= assumesNumericColumns;
                }
                else if (state.Path is not null)
                {
                    // A query that may raise on a column is hoisted only where no condition guards it.
                    return null;
                }
            }

            // A grouped query under a condition is hoisted as two queries, so every variable it
            // reads is treated as guarded.
            var hoistedTwice = kind == TSqlIfConversionQueryKind.Grouped && state.Path is not null;
            var guarded = new HashSet<TSqlAtNameExpr>(ReferenceEqualityComparer.Instance);
            foreach (var read in selects.SelectMany(
                         select => select.Descendants(false).OfType<TSqlAtNameExpr>())
                         .Where(candidate => !liftedNodes.Contains(candidate)))
            {
                var readName = read.GetName(NameFormat.FullyQualified);
                // Variables the query itself assigns are not reads of the state.
                if (assigned.Contains(readName, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }
                bool guards;
                if (state.TryGetValue(readName, out var value))
                {
                    // A value that itself reads a query cannot be read again inside another one.
                    if (value.ReadsQuery)
                    {
                        return null;
                    }
                    // A read guards the query when a raising expression depends on it, or when its
                    // value is neither constant nor recomputed on every call.
                    guards = hoistedTwice || bodyReads.Contains(read) ||
                             !value.IsConstant && !value.IsComputedOnEveryCall;
                }
                else if (parameters.Contains(readName))
                {
                    guards = hoistedTwice || bodyReads.Contains(read);
                }
                else
                {
                    // A read of a variable neither tracked nor a parameter stops the hoist.
                    return null;
                }
                if (guards && state.Path is not null)
                {
                    // A path condition that itself reads a query cannot guard another hoisted
                    // query.
                    if (state.Path.ReadsQuery)
                    {
                        return null;
                    }
                    guarded.Add(read);
                }
            }
            /// <remarks>
            /// A grouped query under a condition must filter on a guarded read.
            /// </remarks>
            if (hoistedTwice && !selects.All(select => FiltersOnAGuardedRead(select, guarded)))
            {
                return null;
            }

            // Query numbers start at one and follow the order queries are hoisted.
            var joined = new TSqlIfConversionQuery(kind, Queries.Count + 1, node, assigned, lifted, state,
                guarded, stored) { AssumesNumericColumns = bodyAssumesNumericColumns && state.Path is not null };
            Queries.Add(joined);
            return joined;
        }
    }
}
