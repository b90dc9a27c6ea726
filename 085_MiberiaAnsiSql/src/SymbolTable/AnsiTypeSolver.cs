/*
 * Infers the SQL type of an expression tree node by matching on its AST class and, for names and
 * user functions, by consulting a symbol lookup supplied by the caller. GetType and GetTypeSafe
 * are the entry points. They dispatch to per-node helpers, which recurse back into GetTypeSafe for
 * operands, arguments, parentheses and subqueries, passing one recursion context and the same
 * getSymbol delegate through the whole walk. Names are first checked against the language mapping
 * tables, then resolved as symbols or as zero-argument function calls. Many resolved types are
 * then folded by CommonTypes into broad categories unless forceOriginalType is set or
 * UseCommonTypes is false. Unknown cases give null rather than throwing.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Linq.Enumerable;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Most helpers are protected virtual, so a dialect subclass can override single node kinds and
/// keep the dispatch in GetTypeSafe. The constructors are protected, so outside code reaches the
/// ANSI behaviour through Instance.
/// </summary>
public class AnsiTypeSolver
{
    /// <summary>
    /// Turns declared SqlDataType nodes into symbol types; used for CAST specifications and named
    /// struct fields.
    /// </summary>
    protected readonly SqlTypeAnalyzer typeAnalyzer;
    /// <summary>
    /// Tables that drive name lookup, fixed function result types and the category sets read by the
    /// Is*Type predicates and by CommonTypes.
    /// </summary>
    protected readonly ILanguageMappings Mappings;

    /// <summary>
    /// When true, CommonTypes folds resolved types into ExactNumeric, AproxNumeric or String. A
    /// subclass returning false keeps every type as resolved, which is what forceOriginalType does
    /// for a single call.
    /// </summary>
    public virtual bool UseCommonTypes => true;

    /// <summary>
    /// Created on the first read of Instance and kept afterwards; it is always the base ANSI
    /// solver, never a subclass.
    /// </summary>
    static AnsiTypeSolver instance;

    protected AnsiTypeSolver()
    {
        typeAnalyzer = new SqlTypeAnalyzer();
        Mappings = new AnsiMappings();
    }

    /// <summary>
    /// Lets a subclass supply its own analyzer and mappings. A null mappings argument falls back to
    /// AnsiMappings, while the analyzer is stored as given.
    /// </summary>
    protected AnsiTypeSolver(SqlTypeAnalyzer typeAnalyzer, ILanguageMappings mappings = null)
    {
        this.typeAnalyzer = typeAnalyzer;
        Mappings = mappings ?? new AnsiMappings();
    }

    public static AnsiTypeSolver Instance
    {
        get
        {
            // The ?? assignment builds the solver only on the first call, and later calls return
            // the same object.
            return instance ?? (instance = new AnsiTypeSolver());
        }
    }

    /// <summary>
    /// Builds the symbol keys used for every lookup in this class; virtual so a dialect can change
    /// how keys are formed without touching the lookup code.
    /// </summary>
    public virtual SqlSymbolKeyFactory KeyFactory => SqlSymbolKeyFactory.Instance;

    /// <summary>
    /// This overload and the next one drop whichever out value the caller does not need and forward
    /// to the dispatcher that fills both.
    /// </summary>
    public virtual bool IsUserDefinedFunction(SqlExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType, LazySymbolSolverRecursionContext recursionContext)
    {
        return IsUserDefinedFunction(functionExpr, getSymbol, out symbolType, out _, recursionContext);
    }

    public virtual bool IsUserDefinedFunction(SqlExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol, out IFunctionSymbol functionSymbol, LazySymbolSolverRecursionContext recursionContext)
    {
        return IsUserDefinedFunction(functionExpr, getSymbol, out _, out functionSymbol, recursionContext);
    }

    /// <summary>
    /// Routes a bare name and a call with an argument list to their own overloads; any other
    /// expression kind is reported as not a user function.
    /// </summary>
    public virtual bool IsUserDefinedFunction(SqlExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType, out IFunctionSymbol functionSymbol, LazySymbolSolverRecursionContext recursionContext)
    {
        // Both outs are cleared first so the false arm of the switch leaves them null.
        symbolType = null;
        functionSymbol = null;
        return functionExpr switch
        {
            SqlExprName exprName => IsUserDefinedFunction(exprName, getSymbol, out symbolType, out functionSymbol),
            SqlFunctionExpr funtionExpr => IsUserDefinedFunction(funtionExpr, getSymbol, out symbolType, out functionSymbol),
            _ => false,
        };
    }

    /// <summary>
    /// A bare name is tried as a call with no arguments through SearchNoParametersFunctionCall.
    /// </summary>
    public virtual bool IsUserDefinedFunction(SqlExprName exprName, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType, out IFunctionSymbol functionSymbol)
    {
        symbolType = null;
        functionSymbol = null;
        string name = exprName.GetName(NameFormat.SimpleQualified);
        var scalarFunction = SearchNoParametersFunctionCall(getSymbol, name);
        // Only scalar functions count. The return value is taken from symbolType, so a scalar
        // function whose Type is null still sets functionSymbol but makes the method return false.
        if (scalarFunction is IScalarFunction function)
        {
            functionSymbol = function;
            symbolType = function.Type;
        }
        return symbolType != null;
    }

    public virtual bool IsUserDefinedFunction(SqlExprName exprName, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType)
    {
        return IsUserDefinedFunction(exprName, getSymbol, out symbolType, out _);
    }


    public virtual bool IsUserDefinedFunction(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType, out IFunctionSymbol functionSymbol)
    {
        symbolType = null;
        functionSymbol = null;
        // The key is built from the whole call expression, and getSymbol is handed to the factory
        // as well as used for the lookup. A null getSymbol makes the lookup give null and the
        // method return false.
        var key = KeyFactory.CreateKey(functionExpr, getSymbol: getSymbol);
        var symbol = getSymbol?.Invoke(key);
        if (symbol is IScalarFunction function)
        {
            functionSymbol = function;
            symbolType = function.Type;
        }
        return symbolType != null;
    }

    public virtual bool IsUserDefinedFunction(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType)
    {
        return IsUserDefinedFunction(functionExpr, getSymbol, out symbolType, out _);
    }

    /// <summary>
    /// Looser check used by GetFunctionExprType. The key carries the name, one default-typed
    /// parameter and empty lists for the other parts, and any IFunctionSymbol matches, not only
    /// scalar ones.
    /// </summary>
    protected bool IsUserDefinedFunction(Func<ISymbolKey, ISymbol> getSymbol, string name)
    {
        var key = KeyFactory.CreateKey(name, [SqlType.DefaultType], [], [], true);
        var symbol = getSymbol?.Invoke(key);
        return symbol is IFunctionSymbol;
    }

    /// <summary>
    /// Resolves the call through the full expression key. No match, or a match that is not an
    /// IScalarFunction, gives null, so a name that passed the looser check above can still end with
    /// no type.
    /// </summary>
    protected virtual SqlSymbolType GetUserDefinedFunctionType(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol)
    {
        var key = KeyFactory.CreateKey(functionExpr, getSymbol: getSymbol);
        var symbol = getSymbol?.Invoke(key);
        return (symbol as IScalarFunction)?.Type;
    }

    /// <summary>
    /// When no recursion context is passed, a fresh one is made here, so top-level callers need not
    /// build one while recursive helpers pass theirs along.
    /// </summary>
    public SqlSymbolType GetType(SqlExpr expr, Func<ISymbolKey, ISymbol> getSymbol = null, LazySymbolSolverRecursionContext recursionContext = null, bool forceOriginalType = false)
    {
        var context = recursionContext ?? new LazySymbolSolverRecursionContext();
        return GetTypeSafe(expr, context, getSymbol, forceOriginalType);
    }

    private SqlSymbolType GetStructLiteralType(SqlStructLiteralExpr structLiteralExpr, Func<ISymbolKey, ISymbol> getSymbol)
    {
        var fields = new List<TypedFieldInfo>();

        // Named form: each field's type comes from its declared data type through the analyzer,
        // not from a value, and a field without a name gets the empty string.
        if (structLiteralExpr.StructType.StructDefinition is var structDefinition && structDefinition.HasValue)
        {
            // Struct declared with field names
            foreach (var field in structLiteralExpr.StructType.StructDefinition.Value.Expressions)
            {
                fields.Add(new TypedFieldInfo(field.FieldName.Value?.GetName(NameFormat.SimpleQualified) ?? string.Empty, typeAnalyzer.CreateType(field.DataType)));
            }

            return new SqlStructSymbolType(fields);
        }
        // Struct literal does not include field names and only expresses field types
        foreach (var expr in structLiteralExpr.StructTuple.Expr)
        {
            // Unnamed form: each element's type is inferred from the expression itself. GetType is
            // called without the current context, so each element starts a new recursion context.
            fields.Add(new TypedFieldInfo(string.Empty, GetType(expr, getSymbol)));
        }
        return new SqlStructSymbolType(fields);
    }

    /// <summary>
    /// Hook applied in GetTypeUsingName after a name has been resolved. symbol is null when the
    /// type came from the zero-argument function fallback. The base version returns the type
    /// unchanged.
    /// </summary>
    protected virtual ISqlSymbolType PostProcessType(ISymbol symbol, ISqlSymbolType type)
    {
        return type;
    }

    // Public version of GetType that can be called from language-specific code
    public virtual SqlSymbolType GetTypeSafe(SqlExpr expr, LazySymbolSolverRecursionContext recursionContext, Func<ISymbolKey, ISymbol> getSymbol = null, bool forceOriginalType = false)
    {
        // Arms are tried top to bottom and the first matching pattern wins, so where one node
        // class derives from another the earlier arm decides. Predicates and comparisons give
        // fixed types directly. Arithmetic, casts, names, calls and wrappers go to helpers that
        // recurse back here. The fixed-type arms skip CommonTypes, and any node kind not listed
        // gives null.
        return expr switch
        {
            // Boolean operators
            SqlIntervalLiteral => SqlPredefinedTypes.Interval,
            SqlAnd => SqlPredefinedTypes.Boolean,
            SqlOr => SqlPredefinedTypes.Boolean,
            SqlGt => SqlPredefinedTypes.Boolean,
            SqlGtEq => SqlPredefinedTypes.Boolean,
            SqlLt => SqlPredefinedTypes.Boolean,
            SqlLtEq => SqlPredefinedTypes.Boolean,
            SqlEql => SqlPredefinedTypes.Boolean,
            SqlDifferent => SqlPredefinedTypes.Boolean,
            SqlBetweenPredicate => SqlPredefinedTypes.Boolean,
            SqlExistsPredicate => SqlPredefinedTypes.Boolean,
            SqlInPredicate => SqlPredefinedTypes.Boolean,
            SqlNormalizedExpression => SqlPredefinedTypes.Boolean,
            SqlNullPredicate => SqlPredefinedTypes.Boolean,
            SqlPeriodPredicate => SqlPredefinedTypes.Boolean,
            SqlSetExpression => SqlPredefinedTypes.Boolean,
            SqlTypeExpression => SqlPredefinedTypes.Boolean,
            SqlUniquePredicate => SqlPredefinedTypes.Boolean,
            SqlTrimFunction => SqlPredefinedTypes.String,
            SqlDistinctExpression => SqlPredefinedTypes.Boolean,
            SqlLikeExpression => SqlPredefinedTypes.Boolean,
            SqlLikeRegexExpression => SqlPredefinedTypes.Boolean,
            SqlMatchExpression => SqlPredefinedTypes.Boolean,
            SqlMemberExpression => SqlPredefinedTypes.Boolean,
            SqlSimilarExpression => SqlPredefinedTypes.Boolean,
            SqlOverlapsExpression => SqlPredefinedTypes.Boolean,
            SqlSubmultisetExpression => SqlPredefinedTypes.Boolean,
            SqlPeriodExpression => SqlPredefinedTypes.Boolean,
            SqlValueExpressionInterval => SqlPredefinedTypes.Interval,
            SqlConcatenation => SqlPredefinedTypes.String,
            SqlPlus sqlPlus => GetPlusOperationType(sqlPlus, getSymbol, recursionContext, forceOriginalType),
            SqlMinus sqlMinus => GetMinusOperationType(sqlMinus, getSymbol, recursionContext, forceOriginalType),
            SqlMult sqlMult => GetMultOperationType(sqlMult, getSymbol, recursionContext, forceOriginalType),
            SqlDiv sqlDiv => GetDivOperationType(sqlDiv, getSymbol, recursionContext, forceOriginalType),

            SqlDateTimeFactor sqlDateTimeFactor => GetDateTimeFactorType(sqlDateTimeFactor, getSymbol, recursionContext),
            SqlHostParameterName p => GetTypeSafe(p.Identifier, recursionContext, getSymbol, forceOriginalType),
            SqlNegate sqlNegate => GetTypeSafe(sqlNegate.Expr, recursionContext, getSymbol, forceOriginalType),

            SqlExplicitCast sqlExplicitCast => GetExplicitCast(sqlExplicitCast),
            SqlNamedArgument sqlArgument => GetTypeSafe(sqlArgument.Expr, recursionContext, getSymbol, forceOriginalType),
            SqlArrayAccess sqlArrayAccess => GetArrayAccessType(sqlArrayAccess, getSymbol, recursionContext, forceOriginalType),
            SqlCastSpecification sqlCastSpecification => GetCastSpecificationType(sqlCastSpecification, getSymbol, recursionContext, forceOriginalType),
            SqlCaseExpr sqlCaseExpr => GetCaseExprType(sqlCaseExpr, getSymbol, recursionContext, forceOriginalType),

            SqlFunctionExpr functionExpr => GetFunctionExprType(functionExpr, getSymbol, recursionContext, forceOriginalType),
            SqlExprName exprName => GetExprNameType(exprName, getSymbol, recursionContext, forceOriginalType),
            SqlArgument argument => GetArgumentType(argument, getSymbol, recursionContext, forceOriginalType),

            SqlDateLiteral => SqlPredefinedTypes.Date,
            SqlTimeLiteral => SqlPredefinedTypes.Time,
            SqlSignedNumericLiteral signedNumericLiteral => GetSignedNumericLiteralType(signedNumericLiteral),
            SqlParenthesizedExpr parenthesizedExpr => GetParenthesizedExprType(parenthesizedExpr, getSymbol, recursionContext, forceOriginalType),
            SqlTimestampLiteral => SqlPredefinedTypes.Timestamp,
            SqlLiteralExpr literalExpr => GetLiteralExprType(literalExpr, getSymbol, recursionContext),
            SqlStructLiteralExpr structLiteral => GetStructLiteralType(structLiteral, getSymbol),
            SqlSubQuery subQuery => GetSubQueryType(subQuery, getSymbol, recursionContext, forceOriginalType),
            _ => null,
        };
    }

    /// <summary>
    /// A null name gives null before any lookup. Otherwise the name is flattened to simple
    /// qualified text and resolved the same way as a bare name inside an expression.
    /// </summary>
    public virtual SqlSymbolType GetTypeByName(ISqlName name, Func<ISymbolKey, ISymbol> getSymbol = null, LazySymbolSolverRecursionContext recursionContext = null, bool forceOriginalType = false)
    {
        if (name == null)
        {
            return null;
        }
        var context = recursionContext ?? new LazySymbolSolverRecursionContext();
        var nameAsString = name.GetName(NameFormat.SimpleQualified);
        return GetTypeUsingName(getSymbol, nameAsString, context, forceOriginalType);
    }

    /// <summary>
    /// Both IsType overloads start a fresh recursion context and defer to IsTypeSafe. types lists
    /// the acceptable symbol classes, and matching any one of them is enough.
    /// </summary>
    public bool IsType(ISqlName nameAst, Func<ISymbolKey, ISymbol> getSymbol, out ISqlSymbolType matchingSymbol, params Type[] types)
    {
        var nameValue = nameAst.GetName(NameFormat.SimpleQualified);
        return IsTypeSafe(nameValue, getSymbol, new LazySymbolSolverRecursionContext(), out matchingSymbol, types);
    }

    public bool IsType(string name, Func<ISymbolKey, ISymbol> getSymbol, out ISqlSymbolType matchingSymbol, params Type[] types)
    {
        return IsTypeSafe(name, getSymbol, new LazySymbolSolverRecursionContext(), out matchingSymbol, types);
    }

    protected virtual bool IsTypeSafe(string name, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, out ISqlSymbolType matchingSymbol, params Type[] types)
    {
        var key = KeyFactory.CreateKey(name);
        var symbol = recursionContext.GetSymbolWithItsTypeSafe(getSymbol, key, out var potentialType);
        // When the symbol is itself a custom type symbol, or the lookup reported no type, the
        // symbol is examined directly. Otherwise the symbol for its type's name is fetched, so a
        // name declared with a type is judged by that type's symbol.
        var typeSymbol = symbol is ISqlCustomTypeSymbol || potentialType == null ? symbol : getSymbol?.Invoke(KeyFactory.CreateKey(potentialType.Name));
        // First test: the runtime class of the found symbol is one of the requested types or
        // derives from one. For example, asking for typeof(ISqlSymbolType) matches any symbol that
        // passed the pattern check.
        if (typeSymbol is ISqlSymbolType symbolType && Array.Exists(types, type => type.IsAssignableFrom(typeSymbol?.GetType())))
        {
            matchingSymbol = symbolType;
            return true;
        }

        // Second test, for custom type symbols: Kind is checked against the requested types, and
        // Kind rather than the symbol is returned as the match.
        if (typeSymbol is ISqlCustomTypeSymbol customType && Array.Exists(types, type => type.IsInstanceOfType(customType.Kind)))
        {
            matchingSymbol = customType.Kind;
            return true;
        }

        matchingSymbol = null;
        return false;
    }

    /// <summary>
    /// Every date-time factor is Datetime. The operand and the lookup are not examined here; the
    /// parameters are there for overrides.
    /// </summary>
    protected virtual SqlSymbolType GetDateTimeFactorType(SqlDateTimeFactor sqlDateTimeFactor, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext)
    {
        return SqlPredefinedTypes.Datetime;
    }

    protected virtual SqlSymbolType GetExprNameType(SqlExprName expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        var name = expr.GetName(NameFormat.SimpleQualified);
        return GetTypeUsingName(getSymbol, name, recursionContext, forceOriginalType);
    }

    protected SqlSymbolType GetTypeUsingName(Func<ISymbolKey, ISymbol> getSymbol, string name, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // The mapping tables win over symbols. A name listed in PredefinedSingleAccess or
        // ResultCodeVariables returns its mapped type without folding, even when a symbol of the
        // same name exists.
        if (Mappings.PredefinedSingleAccess.TryGetValue(name, out var type) || Mappings.ResultCodeVariables.TryGetValue(name, out type))
        {
            return type;
        }
        var key = KeyFactory.CreateKey(name);
        // Normal path: the name is looked up through the recursion context, which also reports the
        // symbol's type.
        var symbol = recursionContext.GetSymbolWithItsTypeSafe(getSymbol, key, out var symbolType);
        // Only when no symbol is found is the name tried as a zero-argument function call. A
        // result that is not an ISqlTypeSymbol, including a lazy symbol filtered out by the
        // search, leaves the type null.
        var matchingSymbolType = symbol != null ? symbolType : (SearchNoParametersFunctionCall(getSymbol, name) as ISqlTypeSymbol)?.Type;
        matchingSymbolType = PostProcessType(symbol, matchingSymbolType);
        // A null or non-SqlSymbolType result from the hook ends in null, so CommonTypes is never
        // handed a null type.
        if (matchingSymbolType is not SqlSymbolType type2)
        {
            return null;
        }

        // Folding happens last, so a name bound to any type in Mappings.ExactNumericTypes comes
        // back as ExactNumeric unless forceOriginalType is set.
        return CommonTypes(type2, forceOriginalType);
    }

    /// <summary>
    /// An argument wrapper has the type of the expression it wraps.
    /// </summary>
    protected virtual SqlSymbolType GetArgumentType(SqlArgument expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        return GetTypeSafe(expr.Expr, recursionContext, getSymbol, forceOriginalType);
    }

    protected virtual SqlSymbolType GetLiteralExprType(SqlLiteralExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext)
    {
        // DATETIME literals are typed as String, the same as quoted strings (the ANSI parser's are NlString).
        return expr.Literal.Kind switch
        {
            LiteralKind.Bool or LiteralKind.Boolean => SqlPredefinedTypes.Boolean,
            LiteralKind.character => SqlPredefinedTypes.String,
            LiteralKind.Decimal => SqlPredefinedTypes.ExactNumeric,
            LiteralKind.String or LiteralKind.NlString or LiteralKind.DateTime => SqlPredefinedTypes.String,
            LiteralKind.Real => SqlPredefinedTypes.AproxNumeric,
            _ => null,
        };
    }

    /// <summary>
    /// Keyword mapping for explicit casts. A date-time target becomes Datetime, a simple type maps
    /// by its keyword, and any other target gives null, including a non-simple type or an unlisted
    /// keyword. These results skip CommonTypes, so a cast to Int stays Integer even when folding is
    /// on.
    /// </summary>
    protected virtual SqlSymbolType GetExplicitCast(SqlExplicitCast expr)
    {
        if (expr.DataType is SqlDateTimeType)
        {
            return SqlPredefinedTypes.Datetime;
        }
        var type = expr.DataType as SqlSimpleDataType;
        return type?.TypeAlias.Kind switch
        {
            Keyword.Bigint => SqlPredefinedTypes.Bigint,
            Keyword.Float => SqlPredefinedTypes.Float,
            Keyword.Decimal => SqlPredefinedTypes.Decimal,
            Keyword.Int => SqlPredefinedTypes.Integer,
            Keyword.Integer => SqlPredefinedTypes.Integer,
            Keyword.Number => SqlPredefinedTypes.Number,
            Keyword.Real => SqlPredefinedTypes.Real,
            Keyword.Smallint => SqlPredefinedTypes.Smallint,
            _ => null,
        };
    }

    /// <summary>
    /// The literal's text decides the category; see GetNumericTypeFromLiteralString.
    /// </summary>
    protected virtual SqlSymbolType GetSignedNumericLiteralType(SqlSignedNumericLiteral expr)
    {
        return GetNumericTypeFromLiteralString(expr.GetValue());
    }

    protected virtual SqlSymbolType GetNumericTypeFromLiteralString(string text)
    {
        // Single quotes are stripped first, so '42' and 42 both parse. For example, 42 gives
        // ExactNumeric, and 3.5 fails long parsing and gives AproxNumeric. An integer beyond the
        // long range, such as 9223372036854775808, also gives AproxNumeric.
        if (long.TryParse(text.Trim('\''), out _))
        {
            return SqlPredefinedTypes.ExactNumeric;
        }
        else
        {
            return SqlPredefinedTypes.AproxNumeric;
        }
    }

    protected virtual SqlSymbolType GetParenthesizedExprType(SqlParenthesizedExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // Only a single parenthesized expression takes its inner type; a row of two or more
        // values, or an empty list, gives null.
        if (expr.Expr.Count != 1)
        {
            return null;
        }
        return GetTypeSafe(expr.Expr.First, recursionContext, getSymbol, forceOriginalType);
    }

    /// <summary>
    /// Unlike GetExplicitCast, the target type is built by the analyzer and then folded by
    /// CommonTypes, so the result follows forceOriginalType.
    /// </summary>
    protected virtual SqlSymbolType GetCastSpecificationType(SqlCastSpecification expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        SqlDataType dataType;
        // A target that is not a type target, or has no data type, gives null. The assignment
        // inside the condition runs only after the target is known to be a type target.
        if (expr.Target is not SqlCastTargetType targetType || (dataType = targetType.TypeTarget) == null)
        {
            return null;
        }

        var symbolType = typeAnalyzer.CreateType(dataType);
        if (symbolType == null)
        {
            return null;
        }

        return CommonTypes(symbolType, forceOriginalType);
    }

    protected virtual SqlSymbolType GetCaseExprType(SqlCaseExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // A CASE with no options has no type.
        if (!expr.CaseOption.Any())
        {
            return null;
        }
        // Only the first option is examined, and its expression's type stands for the whole CASE.
        // Later WHEN or ELSE options are ignored, even when their types differ.
        return expr.CaseOption.First switch
        {
            SqlCaseWhen sqlCaseWhen => GetTypeSafe(sqlCaseWhen.Expr, recursionContext, getSymbol, forceOriginalType),
            SqlCaseElse sqlCaseElse => GetTypeSafe(sqlCaseElse.Expr, recursionContext, getSymbol, forceOriginalType),
            _ => null,
        };
    }

    protected virtual SqlSymbolType GetFunctionExprType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // A call whose name is not a plain name node has no type here.
        if (expr.Name is not SqlExprName functionNameExpr)
        {
            return null;
        }

        var functionName = functionNameExpr.GetName(NameFormat.SimpleQualified);
        // The checks run in a fixed order: COALESCE, then functions whose type depends on their
        // operands, then user-defined functions, then the fixed function table. A user function
        // therefore overrides a same-named entry in FunctionTypes, but not an operand-dependent
        // name.
        if (IsCoalesceFunction(functionName))
        {
            return GetCoalesceFunctionType(expr, getSymbol, recursionContext, forceOriginalType);
        }
        if (ContainsFunctionsDependingOperand(functionName))
        {
            return ProcessFunctionExprBasedType(expr, functionName, getSymbol, recursionContext, forceOriginalType);
        }
        else if (IsUserDefinedFunction(getSymbol, functionName))
        {
            return GetUserDefinedFunctionType(expr, getSymbol);
        }
        else if (ContainsKeyFuntionsTypes(functionName))
        {
            // Reached only after ContainsKeyFuntionsTypes returned true; an override of that check
            // has to stay in step with the table read here.
            return Mappings.FunctionTypes[functionName];
        }
        return null;
    }

    private bool IsCoalesceFunction(string functionName)
    {
        // Case-insensitive ordinal match, so COALESCE, Coalesce and coalesce all take the coalesce
        // path.
        return StringComparer.OrdinalIgnoreCase.Equals(functionName, "coalesce");
    }

    protected virtual SqlSymbolType GetCoalesceFunctionType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // Arguments are scanned left to right and the first one with an inferable type decides.
        // For example, COALESCE(unknownName, 1.5, 'x') gives the type of 1.5. No arguments, or
        // none typed, gives null.
        foreach (var argument in expr.ArgumentList.Arguments)
        {
            var argType = GetType(argument, getSymbol, recursionContext, forceOriginalType);
            if (argType != null)
            {
                return argType;
            }
        }
        return null;
    }

    protected virtual bool ContainsKeyFuntionsTypes(string functionName)
    {
        return Mappings.FunctionTypes.ContainsKey(functionName);
    }

    protected virtual SqlSymbolType ProcessFunctionExprBasedType(SqlFunctionExpr expr, string functionName, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // The name is lowercased, so matching here ignores case. A name that passed the
        // FunctionsDependingOperand check but is not in this switch gives null; it does not fall
        // through to the later checks in GetFunctionExprType.
        return functionName.ToLower() switch
        {
            "abs" => ReturnSameTypeFirstArgment(expr, getSymbol, recursionContext, forceOriginalType),
            "sum" => ProcessGeneralSetFunctionOneArgument(expr, getSymbol, recursionContext, forceOriginalType),
            "max" => ProcessGeneralSetFunctionOneArgument(expr, getSymbol, recursionContext, forceOriginalType),
            "min" => ProcessGeneralSetFunctionOneArgument(expr, getSymbol, recursionContext, forceOriginalType),
            "power" => ProcessPowerFunction(expr, getSymbol, recursionContext, forceOriginalType),
            "ceil" => ProcessGeneralSetFunctionOneArgument(expr, getSymbol, recursionContext, forceOriginalType),
            "ceiling" => ProcessGeneralSetFunctionOneArgument(expr, getSymbol, recursionContext, forceOriginalType),
            "floor" => ProcessGeneralSetFunctionOneArgument(expr, getSymbol, recursionContext, forceOriginalType),
            _ => null,
        };
    }

    /// <summary>
    /// The result is the first argument's type and further arguments are ignored; an empty argument
    /// list gives null. The aggregates and the rounding functions share this rule.
    /// </summary>
    protected virtual SqlSymbolType ProcessGeneralSetFunctionOneArgument(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        if (!expr.ArgumentList.Arguments.Any())
        {
            return null;
        }
        return GetTypeSafe(expr.ArgumentList.Arguments.First, recursionContext, getSymbol, forceOriginalType);
    }

    protected virtual SqlSymbolType ProcessPowerFunction(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // POWER needs exactly two arguments; any other count gives null.
        if (expr.ArgumentList.Arguments.Count != 2)
        {
            return null;
        }
        var typeLeft = GetTypeSafe(expr.ArgumentList.Arguments.First, recursionContext, getSymbol, forceOriginalType);
        var typeRight = GetTypeSafe(expr.ArgumentList.Arguments[1], recursionContext, getSymbol, forceOriginalType);
        // An approximate type (Real, an approximate mapping, or the folded approximate category) on
        // either side makes the result approximate. An unknown argument type on either side still
        // gives ExactNumeric.
        if (IsApproximatePowerOperand(typeLeft) || IsApproximatePowerOperand(typeRight))
        {
            return SqlPredefinedTypes.AproxNumeric;
        }
        return SqlPredefinedTypes.ExactNumeric;
    }

    private bool IsApproximatePowerOperand(SqlSymbolType type)
    {
        // Real, the AproxNumeric category itself, and any type in Mappings.AproxNumericTypes count
        // as approximate; a null type never does.
        return type != null && (type.Value == SqlType.Real || type.Value == SqlPredefinedTypes.AproxNumeric.Value || IsAproxNumberType(type.Value));
    }

    /// <summary>
    /// The result has the type of the first argument; with no arguments the result is null.
    /// </summary>
    protected virtual SqlSymbolType ReturnSameTypeFirstArgment(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        if (expr.ArgumentList.Arguments.Any())
        {
            return GetTypeSafe(expr.ArgumentList.Arguments.First, recursionContext, getSymbol, forceOriginalType);
        }
        return null;
    }

    protected virtual SqlSymbolType GetDivOperationType(SqlDiv sqlDiv, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        var leftType = GetTypeSafe(sqlDiv.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlDiv.Right, recursionContext, getSymbol, forceOriginalType);
        // Both operand types must be known, and either one unknown gives null. The resolver works
        // on raw SqlType values, so it sees operands already folded by CommonTypes unless
        // forceOriginalType is set.
        if (leftType == null || rightType == null)
        {
            return null;
        }
        return AnsiBinaryOperationTypeResolver.Instance.ResolveDivOperationType(leftType.Value, rightType.Value);
    }

    protected virtual SqlSymbolType GetMultOperationType(SqlMult sqlMult, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        var leftType = GetTypeSafe(sqlMult.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlMult.Right, recursionContext, getSymbol, forceOriginalType);
        // Same rule as division: an unknown side gives null, and otherwise the shared resolver
        // decides the product type.
        if (leftType == null || rightType == null)
        {
            return null;
        }
        return AnsiBinaryOperationTypeResolver.Instance.ResolveMultOperationType(leftType.Value, rightType.Value);
    }

    protected virtual SqlSymbolType GetMinusOperationType(SqlMinus sqlMinus, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        var leftType = GetTypeSafe(sqlMinus.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlMinus.Right, recursionContext, getSymbol, forceOriginalType);
        // Same rule as division: an unknown side gives null, and otherwise the shared resolver
        // decides the difference type.
        if (leftType == null || rightType == null)
        {
            return null;
        }
        return AnsiBinaryOperationTypeResolver.Instance.ResolveMinusOperationType(leftType.Value, rightType.Value);
    }

    protected virtual SqlSymbolType GetPlusOperationType(SqlPlus sqlPlus, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        var leftType = GetTypeSafe(sqlPlus.Left, recursionContext, getSymbol, forceOriginalType);
        var rightType = GetTypeSafe(sqlPlus.Right, recursionContext, getSymbol, forceOriginalType);
        // Same rule as division: an unknown side gives null, and otherwise the shared resolver
        // decides the sum type.
        if (leftType == null || rightType == null)
        {
            return null;
        }
        return AnsiBinaryOperationTypeResolver.Instance.ResolvePlusOperationType(leftType.Value, rightType.Value);
    }

    protected virtual SqlSymbolType CommonTypes(SqlSymbolType type, bool forceOriginalType)
    {
        // Either switch turns folding off and returns the type exactly as resolved.
        if (forceOriginalType || !UseCommonTypes)
        {
            return type;
        }
        // Approximate is tested before exact and string, so a type listed in more than one set
        // takes the first matching category. A type in none of the sets is returned unchanged.
        if (IsAproxNumberType(type.Value))
        {
            return SqlPredefinedTypes.AproxNumeric;
        }
        if (IsExactNumberType(type.Value))
        {
            return SqlPredefinedTypes.ExactNumeric;
        }
        if (IsStringAlikeType(type.Value))
        {
            return SqlPredefinedTypes.String;
        }
        return type;
    }

    public bool IsExactNumberType(SqlType types)
    {
        return Mappings.ExactNumericTypes.Contains(types);
    }

    public bool IsAproxNumberType(SqlType types)
    {
        return Mappings.AproxNumericTypes.Contains(types);
    }

    public bool IsRationalNumberType(SqlType type)
    {
        // Rational means approximate, or listed in RationalNumbers; an exact type counts only if
        // it is also listed there.
        return Mappings.AproxNumericTypes.Contains(type) || Mappings.RationalNumbers.Contains(type);
    }

    public bool IsNumericType(SqlType type)
    {
        // Numeric covers the exact and approximate sets plus any further types in NumericTypes.
        return IsExactNumberType(type) || IsAproxNumberType(type) || Mappings.NumericTypes.Contains(type);
    }

    public bool IsIntegerType(SqlType type)
    {
        return Mappings.IntegerTypes.Contains(type);
    }

    public bool IsStringAlikeType(SqlType type)
    {
        return Mappings.StringTypes.Contains(type);
    }

    public bool IsDatetimeType(SqlType type)
    {
        return Mappings.DatetimeTypes.Contains(type);
    }

    protected virtual bool ContainsFunctionsDependingOperand(string function)
    {
        return Mappings.FunctionsDependingOperand.Contains(function);
    }

    protected ISymbol SearchNoParametersFunctionCall(Func<ISymbolKey, ISymbol> getSymbol, string name)
    {
        // A bare * is never looked up as a function.
        if (name.Equals("*", StringComparison.Ordinal))
        {
            return null;
        }
        // Key with the name and empty parameter parts, so it finds only functions registered as
        // taking no arguments.
        var key = KeyFactory.CreateKey(name, [], [], [], true);
        var symbol = getSymbol?.Invoke(key);
        // A lazy symbol is treated as no match and null is returned in its place.
        if (symbol is ILazySymbol)
        {
            return null;
        }
        return symbol;
    }

    private SqlSymbolType GetArrayAccessType(SqlArrayAccess arrayAccess, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // Indexing gives the collection's content type. If the indexed expression's type is
        // unknown or is not a collection type, the result is null.
        if (GetType(arrayAccess.Expr, getSymbol, recursionContext, forceOriginalType) is not SqlCollectionCustomSymbolType sqlCollectionType)
        {
            return null;
        }
        return sqlCollectionType.ContentType;
    }

    protected virtual SqlSymbolType GetSubQueryType(SqlSubQuery expr, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
    {
        // Only a SELECT with a single column has a scalar type, taken from that first column; any
        // other query gives null.
        if (expr.QueryExpression is SqlSelect { } sqlSelect && sqlSelect.IsSingleColumnQuery())
        {
            return GetTypeSafe(sqlSelect.SelectBody.Columns.First, recursionContext, getSymbol, forceOriginalType);
        }
        return null;
    }
}
