/*
 * Works out the T-SQL type of expressions, names, literals, arithmetic and built-in function
 * calls, building on the ANSI type solver. GetTypeSafe is the recursive entry point: it sends
 * modulus, scope-resolution, direct-invocation and N-literal nodes to local helpers and passes
 * every other node to the base, while the overridden hooks below supply T-SQL rules for literals,
 * functions, names and operators. Arithmetic result types come from the shared
 * TSqlBinaryOperationTypeSolver once both operand types are known; if either operand has no type,
 * the result is null. A name typed as a user-defined alias is replaced by the alias's base SQL
 * type when the name is a local variable. Symbols are found through the caller's getSymbol
 * delegate, using keys from the T-SQL key factory.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable.Extensions;
using Miberia.Transact.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using SqlArgument = Miberia.AnsiSql.AST.SqlArgument;

namespace Miberia.Transact.SymbolTable;

public class TSqlTypeSolver : AnsiTypeSolver
{
    /// <summary>
    /// Protected, so outside code reaches the solver through Instance; a subclass can pass its own
    /// analyzer and mappings to the base.
    /// </summary>
    protected TSqlTypeSolver(TSqlTypeAnalyzer typeAnalyzer, TSqlMappings mappings)
        : base(typeAnalyzer, mappings) { }

    /// <summary>
    /// Default setup: the shared T-SQL analyzer and a new mapping table.
    /// </summary>
    protected TSqlTypeSolver()
        : this(TSqlTypeAnalyzer.Instance, new TSqlMappings()) { }

    /// <summary>
    /// Built on first access through ??= and the same object is returned afterwards.
    /// </summary>
    public static TSqlTypeSolver Instance => instance ??= new TSqlTypeSolver();

    private static TSqlTypeSolver instance = null;

    /// <summary>
    /// SQL types that a user-defined alias type may have as its base type so that the
    /// alias is resolved to that base type.
    /// </summary>
    public static IReadOnlySet<SqlType> AliasBaseTypes { get; } = new HashSet<SqlType>
    {
        (SqlType)TSqlType.Money,
        (SqlType)TSqlType.Smallmoney,
        SqlType.Varchar,
        SqlType.CharVarying,
        SqlType.Int,
        SqlType.Bigint,
        SqlType.Bigint,
        SqlType.CharacterVarying,
        SqlType.Varchar2,
        SqlType.Decimal,
        SqlType.Decimal,
        SqlType.Float,
        SqlType.Int,
        SqlType.Smallint,
        SqlType.Numeric,
        SqlType.NVarchar,
        (SqlType)TSqlType.Text,
        SqlType.Real,
        SqlType.Smallint,
        SqlType.Tinyint,
    };

    /// <summary>
    /// Every key built in this class, for type, method and variable names, comes from this factory,
    /// so getSymbol is always asked with T-SQL keys.
    /// </summary>
    public override SqlSymbolKeyFactory KeyFactory => TSqlSymbolKeyFactory.Instance;

    /// <summary>
    /// For callers that already hold two SqlType values; it uses the same binary-operation solver
    /// singleton as the plus-expression handler further down.
    /// </summary>
    public SqlSymbolType ResolvePlusResultType(SqlType leftType, SqlType rightType)
    {
        return TSqlBinaryOperationTypeSolver.Instance.ResolvePlusOperationType(leftType, rightType);
    }

    /// <summary>
    /// Resolves the SQL base type of a user-defined alias type. Returns false when the lookup
    /// function is unavailable, when the symbol is not a top-level custom type, or when its
    /// kind is not one of <see cref="AliasBaseTypes"/>.
    /// </summary>
    public bool TryGetAliasBaseType(
        string typeName,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        [NotNullWhen(true)] out SqlSymbolType? baseType
    )
    {
        // The out value has to be set on every path, and null matches the false result promised by
        // NotNullWhen(true).
        baseType = null;
        if (getSymbol == null || string.IsNullOrEmpty(typeName))
        {
            return false;
        }

        // The alias name is turned into a key, so name matching follows the key factory rather
        // than plain string comparison.
        var key = KeyFactory.CreateKey(typeName);
        // The Kind itself is returned as the base type. Example: a top-level custom type whose
        // Kind has Value Int succeeds with that Kind, while a Kind whose Value is not in
        // AliasBaseTypes, or a symbol of another class, gives false.
        if (
            getSymbol(key) is SqlTopLevelCustomTypeSymbol symbol
            && symbol.Kind is SqlSymbolType fromKind
            && AliasBaseTypes.Contains(fromKind.Value)
        )
        {
            baseType = fromKind;
            return true;
        }

        return false;
    }

    public override SqlSymbolType GetTypeByName(
        ISqlName name,
        Func<ISymbolKey, ISymbol?>? getSymbol = null,
        LazySymbolSolverRecursionContext? recursionContext = null,
        bool forceOriginalType = false
    )
    {
        // The base resolves the type first. A null name gives a null qualified name, and that
        // skips the alias step below so the base type is returned unchanged.
        var typeSymbol = base.GetTypeByName(name, getSymbol, recursionContext, forceOriginalType);
        return GetLocalVariableAliasBaseType(
            name?.GetName(NameFormat.FullyQualified),
            typeSymbol,
            getSymbol
        );
    }

    public override SqlSymbolType GetTypeSafe(
        SqlExpr expr,
        LazySymbolSolverRecursionContext recursionContext,
        Func<ISymbolKey, ISymbol>? getSymbol = null,
        bool forceOriginalType = false
    )
    {
        // Only these four node kinds get T-SQL handling here. Modulus ignores forceOriginalType.
        // N-prefixed literals get the generic string type without a length.
        SqlSymbolType? resolvedType = expr switch
        {
            SqlMod modulusNode => GetModulusSymbolType(modulusNode, getSymbol, recursionContext),
            TSqlScopeResolution scopeResolution
                => GetScopeResolutionType(scopeResolution, getSymbol, forceOriginalType),
            SqlDirectInvocation directInvocation
                => GetDirectInvocationType(
                    directInvocation,
                    getSymbol,
                    recursionContext,
                    forceOriginalType
                ),
            SqlNLiteralExpr => SqlPredefinedTypes.String,
            _ => base.GetTypeSafe(expr, recursionContext, getSymbol, forceOriginalType),
        };
        return resolvedType;
    }

    protected override SqlSymbolType? GetExprNameType(
        SqlExprName expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        // Same extra step as GetTypeByName: a name typed as a user-defined alias is narrowed to
        // its base type only when the name is a local variable.
        var typeSymbol = base.GetExprNameType(expr, getSymbol, recursionContext, forceOriginalType);
        return GetLocalVariableAliasBaseType(
            expr.GetName(NameFormat.FullyQualified),
            typeSymbol,
            getSymbol
        );
    }

    /// <summary>
    /// Each failed check returns the incoming type unchanged: the type is not user-defined, the
    /// name is empty, there is no delegate or symbol, the symbol is not a local variable, or the
    /// alias base is not listed. Example: a local variable declared with an alias whose base Kind
    /// is Money resolves to that Money Kind.
    /// </summary>
    private SqlSymbolType? GetLocalVariableAliasBaseType(
        string? name,
        SqlSymbolType? type,
        Func<ISymbolKey, ISymbol?>? getSymbol
    )
    {
        if (type is not SqlUserDefinedSymbolType userDefinedType)
        {
            return type;
        }

        if (string.IsNullOrEmpty(name))
        {
            return type;
        }

        // The variable is looked up by its own name; the alias is looked up separately by
        // CustomType inside TryGetAliasBaseType.
        var symbol = getSymbol?.Invoke(KeyFactory.CreateKey(name));
        if (symbol is not ILocalVariableSymbol)
        {
            return type;
        }

        return TryGetAliasBaseType(userDefinedType.CustomType, getSymbol, out var baseType)
            ? baseType
            : type;
    }

    /// <summary>
    /// Types a method call on a custom type. typeName must resolve to a top-level custom type
    /// symbol, and methodName is then looked up inside it as a scalar function whose Type is the
    /// answer; either lookup finding nothing or another symbol kind gives null.
    /// </summary>
    private SqlSymbolType? GetTypeFromDatatypeMethodInvocation(
        string typeName,
        string methodName,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        bool forceOriginalType
    )
    {
        var symbolKey = KeyFactory.CreateKey(typeName);
        var topLevelType = getSymbol(symbolKey) as SqlTopLevelCustomTypeSymbol;

        if (topLevelType == null)
        {
            return null;
        }

        var functionSymbolKey = KeyFactory.CreateKey(methodName);
        var functionType = topLevelType.GetSymbol(functionSymbolKey) as ScalarFunction;

        // CommonTypes returns its input in this class, so the UseCommonTypes branch only changes
        // the result when a subclass overrides CommonTypes.
        return UseCommonTypes && functionType != null
            ? CommonTypes(functionType.Type, forceOriginalType)
            : functionType?.Type;
    }

    private SqlSymbolType? GetScopeResolutionType(
        TSqlScopeResolution scopeResolution,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        bool forceOriginalType
    )
    {
        // The left side names the type whose members are searched, so any left side that is not a
        // name gives null.
        if (scopeResolution.Left is not ISqlName typeName)
        {
            return null;
        }

        // A right side that is not a named element, or that has no name, gives null before any
        // lookup.
        var methodName = (scopeResolution.Right as ISqlNamedElement)?.GetName();
        return methodName != null
            ? GetTypeFromDatatypeMethodInvocation(
                typeName.GetName(NameFormat.FullyQualified),
                methodName.GetName(NameFormat.FullyQualified),
                getSymbol,
                forceOriginalType
            )
            : null;
    }

    /// <summary>
    /// The value expression is typed recursively, and the Name of that type is used as the type
    /// that declares the method, so a chain of calls resolves from left to right.
    /// </summary>
    private SqlSymbolType? GetDirectInvocationType(
        SqlDirectInvocation invocation,
        Func<ISymbolKey, ISymbol>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var type = GetTypeSafe(
            invocation.ValueExpressionPrimary,
            recursionContext,
            getSymbol,
            forceOriginalType
        );
        // If the value cannot be typed, the method cannot be placed, so the result is null.
        if (type == null)
        {
            return null;
        }

        return GetTypeFromDatatypeMethodInvocation(
            type.Name,
            invocation.MethodName.GetName(NameFormat.FullyQualified),
            getSymbol,
            forceOriginalType
        );
    }

    /// <summary>
    /// Handles calls written as left.name(...): the left part is typed as an expression and the
    /// right part is treated as a method of that type.
    /// </summary>
    protected override SqlSymbolType? GetFunctionExprType(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        // A call without a qualified name has no left part to type, so the base rules apply.
        if (expr.Name is not SqlQualifiedNameExprBase qualifiedName)
        {
            return base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);
        }

        var type = GetTypeSafe(
            qualifiedName.GetLeftPart() as SqlExpr,
            recursionContext,
            getSymbol,
            forceOriginalType
        );
        // Only a left part with no type falls back to the base; once the left part has a type, a
        // failed method lookup returns null, not the base result.
        return type != null
            ? GetTypeFromDatatypeMethodInvocation(
                type.Name,
                qualifiedName.GetRightPart().GetName(NameFormat.FullyQualified),
                getSymbol,
                forceOriginalType
            )
            : base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);
    }

    /// <summary>
    /// If the left side of a qualified name is itself qualified, this returns a copy built from the
    /// inner name's right part; names whose left side is not a qualified name come back as given.
    /// </summary>
    protected SqlExprName GetSchemaQualifiedName(SqlExprName nameExpr)
    {
        if (nameExpr is TSqlQualifiedNameExpr qualitiedName)
        {
            if (qualitiedName.Left is TSqlQualifiedNameExpr twoPartName)
            {
                return qualitiedName.Copy(twoPartName.Right);
            }
        }

        return nameExpr;
    }

    /// <summary>
    /// Ignores forceOriginalType and returns the input, so each CommonTypes call in this class
    /// keeps the type unless a subclass overrides it again.
    /// </summary>
    protected override SqlSymbolType? CommonTypes(
        SqlSymbolType type,
        bool forceOriginalType = false
    )
    {
        return type;
    }

    protected override SqlSymbolType? GetLiteralExprType(
        SqlLiteralExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext
    )
    {
        // Integers get an exact numeric sized by their digit count, strings Varchar, reals the
        // approximate numeric type and booleans Boolean; the base handles null and all other
        // kinds.
        return expr.Literal.Kind switch
        {
            LiteralKind.Integer => GetIntegerLiteralType(expr),
            LiteralKind.String => SqlPredefinedTypes.Varchar,
            LiteralKind.Real => SqlPredefinedTypes.AproxNumeric,
            LiteralKind.Boolean => SqlPredefinedTypes.Boolean,
            _ => base.GetLiteralExprType(expr, getSymbol, recursionContext),
        };
    }

    protected override SqlSymbolType GetSignedNumericLiteralType(SqlSignedNumericLiteral expr)
    {
        // A signed numeric literal with an exponent part (E not null) is approximate, like a real
        // literal; without an exponent the base decides.
        return expr is TSqlSignedNumericELiteral { E: not null }
            ? SqlPredefinedTypes.AproxNumeric
            : base.GetSignedNumericLiteralType(expr);
    }

    /// <summary>
    /// The digit count and zero are the extra constructor arguments. Example: literal text 12345
    /// has 5 digits and gives ExactNumeric with 5 and 0; text with no digits gives the plain
    /// ExactNumeric.
    /// </summary>
    private static SqlSymbolType GetIntegerLiteralType(SqlLiteralExpr expr)
    {
        long digits = CountDigits(expr.Literal?.Text);
        return digits <= 0
            ? SqlPredefinedTypes.ExactNumeric
            : new SqlSymbolType(
                SqlPredefinedTypes.ExactNumeric.Value,
                SqlPredefinedTypes.ExactNumeric.Name,
                digits,
                0
            );
    }

    /// <summary>
    /// Counts only the characters 0 to 9, so signs and other characters add nothing. Example: -42
    /// counts 2. Null or empty text counts 0.
    /// </summary>
    private static long CountDigits(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        long count = 0;
        foreach (char ch in text)
        {
            if (ch is >= '0' and <= '9')
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Both operands are typed first. If either is unknown the sum is unknown; otherwise the
    /// virtual resolver decides.
    /// </summary>
    protected override SqlSymbolType? GetPlusOperationType(
        SqlPlus sqlPlus,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var leftType = GetTypeSafe(sqlPlus.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlPlus.Right, recursionContext, getSymbol, forceOriginalType);
        return leftType is null || rightType is null
            ? null
            : ResolvePlusOperationType(sqlPlus, leftType, rightType, getSymbol, recursionContext);
    }

    /// <summary>
    /// This virtual hook also receives the node, the lookup and the recursion context; the default
    /// here uses only the two operand types.
    /// </summary>
    protected virtual SqlSymbolType? ResolvePlusOperationType(
        SqlPlus sqlPlus,
        SqlSymbolType leftType,
        SqlSymbolType rightType,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext
    )
    {
        return TSqlBinaryOperationTypeSolver.Instance.ResolvePlusOperationType(leftType, rightType);
    }

    /// <summary>
    /// Same steps as the plus handler but with no virtual hook: both operand types are needed, and
    /// the binary-operation solver picks the result.
    /// </summary>
    protected override SqlSymbolType? GetMinusOperationType(
        SqlMinus sqlMinus,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var leftType = GetTypeSafe(sqlMinus.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(
            sqlMinus.Right,
            recursionContext,
            getSymbol,
            forceOriginalType
        );
        return leftType is null || rightType is null
            ? null
            : TSqlBinaryOperationTypeSolver.Instance.ResolveMinusOperationType(leftType, rightType);
    }

    /// <summary>
    /// Same pattern: an unknown operand type gives null, otherwise the solver's multiplication rule
    /// applies.
    /// </summary>
    protected override SqlSymbolType? GetMultOperationType(
        SqlMult sqlMult,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var leftType = GetTypeSafe(sqlMult.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlMult.Right, recursionContext, getSymbol, forceOriginalType);
        return leftType is null || rightType is null
            ? null
            : TSqlBinaryOperationTypeSolver.Instance.ResolveMultOperationType(leftType, rightType);
    }

    /// <summary>
    /// Same pattern again, using the solver's division rule.
    /// </summary>
    protected override SqlSymbolType? GetDivOperationType(
        SqlDiv sqlDiv,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var leftType = GetTypeSafe(sqlDiv.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlDiv.Right, recursionContext, getSymbol, forceOriginalType);
        return leftType is null || rightType is null
            ? null
            : TSqlBinaryOperationTypeSolver.Instance.ResolveDivOperationType(leftType, rightType);
    }

    protected override SqlSymbolType? ProcessFunctionExprBasedType(
        SqlFunctionExpr expr,
        string functionName,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        // Names are lowercased, so matching ignores case. RIGHT uses the trim handler, and LOWER,
        // REPLICATE and NULLIF take the first argument's type. Other names try the base rules
        // first, then the fixed function table.
        return functionName.ToLower() switch
        {
            "convert" => ProcessConvertFunction(expr),
            "ltrim" or "rtrim" or "right" => ProcessLeftOrRightTrimFunction(
                expr,
                getSymbol,
                recursionContext,
                forceOriginalType
            ),
            "substring" => ProcessSubstringFunction(
                expr,
                getSymbol,
                recursionContext,
                forceOriginalType
            ),
            "concat" => ProcessConcatFunction(expr, getSymbol, recursionContext, forceOriginalType),
            "lower" or "replicate" => ReturnSameTypeFirstArgment(
                expr,
                getSymbol,
                recursionContext,
                forceOriginalType
            ),
            "avg" => ProcessAvgFunction(expr, getSymbol, recursionContext, forceOriginalType),
            "max" => ProcessMaxFunction(expr, getSymbol, recursionContext, forceOriginalType),
            "iif" => ProcessIifFunction(expr, getSymbol, recursionContext, forceOriginalType),
            "try_cast" => ProcessTryCastFunction(
                expr,
                getSymbol,
                recursionContext,
                forceOriginalType
            ),
            "dateadd" => ProcessDateaddFunction(
                expr,
                getSymbol,
                recursionContext,
                forceOriginalType
            ),
            "isnull" => ProcessIsNullFunction(expr, getSymbol, recursionContext, forceOriginalType),
            "nullif" => ReturnSameTypeFirstArgment(
                expr,
                getSymbol,
                recursionContext,
                forceOriginalType
            ),
            _ => base.ProcessFunctionExprBasedType(
                    expr,
                    functionName,
                    getSymbol,
                    recursionContext,
                    forceOriginalType
                )
                ?? FixedFunctionType(functionName),
        };
    }

    private SqlSymbolType? FixedFunctionType(string functionName)
    {
        // Looks up the name exactly as passed, not lowercased. The ContainsKeyFuntionsTypes guard
        // turns a missing name into null rather than an indexer lookup.
        return ContainsKeyFuntionsTypes(functionName) ? Mappings.FunctionTypes[functionName] : null;
    }

    /// <summary>
    /// ISNULL(a, b): with exactly two arguments, a NULL literal first argument is skipped in favour
    /// of the second, and a known type of the chosen argument wins. Example: ISNULL(NULL, 5) takes
    /// its type from 5. An unknown type with no delegate gives null; with a delegate, or with any
    /// other argument count, the coalesce rules decide.
    /// </summary>
    private SqlSymbolType? ProcessIsNullFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var args = expr.ArgumentList.Arguments;
        if (args.Count == 2)
        {
            var firstArg = args.First;
            if (IsNullLiteralArgument(firstArg))
            {
                firstArg = args[1];
            }

            var type = GetTypeSafe(firstArg, recursionContext, getSymbol, forceOriginalType);
            if (type != null)
            {
                return type;
            }

            if (getSymbol == null)
            {
                return null;
            }
        }

        return GetCoalesceFunctionType(expr, getSymbol, recursionContext, forceOriginalType);
    }

    /// <summary>
    /// Unwraps an argument wrapper to its expression, then matches only a literal of kind Null; a
    /// literal expression with no Literal object does not match.
    /// </summary>
    protected static bool IsNullLiteralArgument(SqlExpr argument)
    {
        var current = argument;
        if (argument is SqlArgument a)
        {
            current = a.Expr;
        }

        return current is SqlLiteralExpr { Literal: { } literal }
            && literal.Kind == LiteralKind.Null;
    }

    /// <summary>
    /// The date operand of DATEADD is its last argument. Its type is kept when IsDateTime holds; a
    /// non-date type, an untyped operand or an empty argument list all give Datetime.
    /// </summary>
    private SqlSymbolType? ProcessDateaddFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        if (expr.ArgumentList.Arguments.Any())
        {
            var type = GetTypeSafe(
                expr.ArgumentList.Arguments.Last,
                recursionContext,
                getSymbol,
                forceOriginalType
            );
            if (type != null)
            {
                return type.Value.IsDateTime() ? type : SqlPredefinedTypes.Datetime;
            }
        }

        return SqlPredefinedTypes.Datetime;
    }

    /// <summary>
    /// IIF(condition, a, b) takes the type of the true branch and uses the false branch only when
    /// the true branch has no type; the condition itself is never typed.
    /// </summary>
    private SqlSymbolType? ProcessIifFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var args = expr.ArgumentList.Arguments;
        return GetTypeSafe(args[1].GetExpr(), recursionContext, getSymbol, forceOriginalType)
            ?? GetTypeSafe(args[2].GetExpr(), recursionContext, getSymbol, forceOriginalType);
    }

    private SqlSymbolType? ProcessTryCastFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        // The first argument has to be a composite argument carrying an AS data-type post
        // argument; the value being cast is never typed.
        var dataTypeArgument =
            (expr.ArgumentList.Arguments.First as SqlCompositeArgument)?.PostArguments.FirstOrDefault(
                x => x is TSqlAsDataTypePostArgument
            ) as TSqlAsDataTypePostArgument;
        if (dataTypeArgument == null)
        {
            return null;
        }

        // The result is the declared target type built by the analyzer, or null when the analyzer
        // cannot build one.
        var type = typeAnalyzer.CreateType(dataTypeArgument.Type);
        return type == null ? null : CommonTypes(type, forceOriginalType);
    }

    /// <summary>
    /// MAX keeps its first argument's type; no arguments, or an argument with no type, give the
    /// generic string type.
    /// </summary>
    private SqlSymbolType? ProcessMaxFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        if (expr.ArgumentList.Arguments.Any())
        {
            var type = GetTypeSafe(
                expr.ArgumentList.Arguments.First,
                recursionContext,
                getSymbol,
                forceOriginalType
            );
            if (type != null)
            {
                return type;
            }
        }

        return SqlPredefinedTypes.String;
    }

    private SqlSymbolType? GetModulusSymbolType(
        SqlMod modulus,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext
    )
    {
        // forceOriginalType is not received here, so both operands are typed with false, and the
        // mod rule gets the bare Value kinds instead of the full symbol types.
        var leftType = GetTypeSafe(modulus.Left, recursionContext, getSymbol, false);
        var rightType = GetTypeSafe(modulus.Right, recursionContext, getSymbol, false);
        return leftType is null || rightType is null
            ? null
            : TSqlBinaryOperationTypeSolver.Instance.ResolveModOperationType(
                leftType.Value,
                rightType.Value
            );
    }

    /// <summary>
    /// AVG: Tinyint and Smallint widen to Integer, Bigint and Decimal keep their type, Float and
    /// Real give Float, and Money or Smallmoney give Money. Example: AVG over a Smallint column is
    /// Integer. Empty, untyped or unlisted inputs give the generic string type.
    /// </summary>
    private SqlSymbolType? ProcessAvgFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        if (!expr.ArgumentList.Arguments.Any())
        {
            return SqlPredefinedTypes.String;
        }

        var type = GetTypeSafe(
            expr.ArgumentList.Arguments.First,
            recursionContext,
            getSymbol,
            forceOriginalType
        );
        if (type == null)
        {
            return SqlPredefinedTypes.String;
        }

        return type.Value switch
        {
            SqlType.Tinyint or SqlType.Smallint or SqlType.Tinyint or SqlType.Smallint =>
                SqlPredefinedTypes.Integer,
            SqlType.Bigint => SqlPredefinedTypes.Bigint,
            SqlType.Decimal => SqlPredefinedTypes.Decimal,
            SqlType.Float or SqlType.Real => SqlPredefinedTypes.Float,
            (SqlType)TSqlType.Money or (SqlType)TSqlType.Smallmoney => TSqlPredefinedTypes.Money,
            _ => SqlPredefinedTypes.String,
        };
    }

    /// <summary>
    /// CONVERT takes its target type from the first argument: a parsed data-type argument goes
    /// through the shared analyzer, and a bare single name is kept as a user-defined type with that
    /// name. Other shapes, or no arguments, give null.
    /// </summary>
    private SqlSymbolType? ProcessConvertFunction(SqlFunctionExpr expr)
    {
        if (!expr.ArgumentList.Arguments.Any())
        {
            return null;
        }

        var firstArgument = expr.ArgumentList.Arguments.First;
        return firstArgument switch
        {
            TSqlDataTypeArgument { DataType: var dataType } => TSqlTypeAnalyzer
                .Instance.CreateType(dataType),
            SqlArgument { Expr: TSqlSingleNameExpr typeName } => new SqlUserDefinedSymbolType(
                typeName.GetName(NameFormat.FullyQualified)
            ),
            _ => null,
        };
    }

    /// <summary>
    /// Keeps the character family of the first argument: Unicode gives NVarchar, other character
    /// types Varchar, and anything else, including empty or untyped input, the generic string type.
    /// Unicode is tested first, so an input that passes both tests becomes NVarchar.
    /// </summary>
    private SqlSymbolType? ProcessLeftOrRightTrimFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        if (!expr.ArgumentList.Arguments.Any())
        {
            return SqlPredefinedTypes.String;
        }

        var type = GetTypeSafe(
            expr.ArgumentList.Arguments.First,
            recursionContext,
            getSymbol,
            forceOriginalType
        );
        if (type == null)
        {
            return SqlPredefinedTypes.String;
        }

        return type.Value.IsUnicode()
            ? TSqlPredefinedTypes.NVarchar
            : type.Value.IsCharacter()
                ? SqlPredefinedTypes.Varchar
                : SqlPredefinedTypes.String;
    }

    /// <summary>
    /// Same rule as the trim functions with one more case: binary input gives Varbinary.
    /// </summary>
    private SqlSymbolType? ProcessSubstringFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        if (!expr.ArgumentList.Arguments.Any())
        {
            return SqlPredefinedTypes.String;
        }

        var type = GetTypeSafe(
            expr.ArgumentList.Arguments.First,
            recursionContext,
            getSymbol,
            forceOriginalType
        );
        if (type == null)
        {
            return SqlPredefinedTypes.String;
        }

        return type.Value.IsUnicode()
            ? TSqlPredefinedTypes.NVarchar
            : type.Value.IsCharacter() ? SqlPredefinedTypes.Varchar
            : type.Value.IsBinary() ? SqlPredefinedTypes.Varbinary
            : SqlPredefinedTypes.String;
    }

    /// <summary>
    /// CONCAT with no arguments is typed as the generic string; otherwise the argument types choose
    /// between Varchar and NVarchar.
    /// </summary>
    private SqlSymbolType? ProcessConcatFunction(
        SqlFunctionExpr expr,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        return expr.ArgumentList.Arguments.Any()
            ? ProcessStringArguments(
                expr.ArgumentList.Arguments,
                getSymbol,
                recursionContext,
                forceOriginalType
            )
            : SqlPredefinedTypes.String;
    }

    /// <summary>
    /// Folds the argument types from left to right, starting from the generic string. An NChar or
    /// NVarchar argument makes the result NVarchar, which then stays for the rest of the list; any
    /// other argument before that sets Varchar. Example: (varchar, nvarchar, int) goes String,
    /// Varchar, NVarchar, NVarchar.
    /// </summary>
    private SqlSymbolType? ProcessStringArguments(
        Sequence<SqlArgumentBase, SqlComma> arguments,
        Func<ISymbolKey, ISymbol?>? getSymbol,
        LazySymbolSolverRecursionContext recursionContext,
        bool forceOriginalType
    )
    {
        var hasNCharArgument = SqlPredefinedTypes.String;
        foreach (var arg in arguments)
        {
            var type = GetTypeSafe(arg, recursionContext, getSymbol, forceOriginalType);
            // NChar is checked separately because the comparison below only tests NVarchar.
            if (type == SqlType.NChar)
            {
                hasNCharArgument = TSqlPredefinedTypes.NVarchar;
                continue;
            }

            hasNCharArgument =
                type != SqlType.NVarchar && hasNCharArgument != SqlType.NVarchar
                    ? SqlPredefinedTypes.Varchar
                    : TSqlPredefinedTypes.NVarchar;
        }

        return hasNCharArgument;
    }
}
