/*
 * Works out the SQL types of expressions for the Ora dialect by overriding the ANSI type solver.
 * Dialect AST nodes, built-in functions such as trunc, round, nvl and the math functions, literals
 * and arithmetic operators get their own typing rules, and anything not handled here goes to the
 * base solver. User-defined function calls are resolved through the caller's getSymbol lookup in a
 * fixed order: local synonyms, then package synonyms, then package-spec defaults, then the base.
 * Type-safety checks walk reference-type and subtype chains, and visited-name sets end cyclic
 * definitions instead of looping. One shared instance is exposed through Instance, and its
 * DisableDateAsTimestamp flag decides whether DATE columns and date-based round/trunc results are
 * reported as Timestamp or as Date.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// The solver is built with the dialect analyzer and an OraMappings instance;
    /// ContainsDateFormatModel depends on Mappings being that OraMappings type.
    /// </summary>
    public class OraTypeSolver : AnsiTypeSolver
    {
        /// <summary>
        /// This flag lives on the shared instance, so setting it affects every later call made
        /// through Instance. When it is false, which is the default, DATE columns and round/trunc
        /// on a Date or Time first argument report Timestamp. When it is true, they report Date.
        /// </summary>
        public bool DisableDateAsTimestamp { get; set; }

        /// <summary>
        /// The constructor is private, so Instance is the only way to get a solver; it passes the
        /// dialect analyzer and mappings to the base.
        /// </summary>
        private OraTypeSolver()
            : base(OraTypeAnalyzer.Instance, new OraMappings())
        {
        }

        /// <summary>
        /// Created once when the type is initialized, so all callers share this object and its
        /// DisableDateAsTimestamp setting.
        /// </summary>
        private static readonly OraTypeSolver instance = new OraTypeSolver();
        public static OraTypeSolver Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Keys for function and synonym lookups in this class come from this factory, but
        /// IsTypeSafe builds its chain-lookup keys through SqlSymbolKeyFactory.Instance instead.
        /// </summary>
        public override SqlSymbolKeyFactory KeyFactory { get { return OraSymbolKeyFactory.Instance; } }

        public override bool UseCommonTypes
        {
            get
            {
                return false;
            }
        }

        private const string DotPunctuator = ".";

        /// <summary>
        /// Handles a bare name or member access that is used like a call without parentheses. A
        /// member access with a named owner is settled only by the member-access helper and never
        /// reaches the base check. A plain name tries a no-parameter function lookup first and
        /// falls back to the base only when that finds no type.
        /// </summary>
        public override bool IsUserDefinedFunction(SqlExprName exprName, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType)
        {
            symbolType = null;

            if (exprName is SqlMemberAccessExpr { Owner: ISqlName owner } memberAccessExpr)
            {
                symbolType = GetUserDefinedFunctionAsMemberAccessExpr(memberAccessExpr, owner, getSymbol);
                // The result is returned even when it is null, so a member access such as pkg.fn
                // that fails here is not retried by the base.
                return symbolType != null;
            }

            symbolType = GetUserDefinedFunctionAsExprName(exprName, getSymbol);

            if (symbolType != null)
            {
                return true;
            }

            return base.IsUserDefinedFunction(exprName, getSymbol, out symbolType);
        }

        /// <summary>
        /// Post-processes resolved types when resolving via symbols (e.g. columns).
        /// Oracle: DATE columns use Timestamp unless DisableDateAsTimestamp is set.
        /// </summary>
        protected override ISqlSymbolType? PostProcessType(ISymbol symbol, ISqlSymbolType? type)
        {
            // Only column symbols are rewritten; parameters and variables declared as Date keep
            // Date. A null type is passed to the base unchanged.
            if (!DisableDateAsTimestamp && symbol is ColumnSymbol && type is not null
                && type.Value == SqlType.Date)
            {
                return SqlPredefinedTypes.Timestamp;
            }
            return base.PostProcessType(symbol, type);
        }

        /// <summary>
        /// Tries the base check first, then runs four stages on the looked-up symbol. It follows
        /// IOraReferenceTypeSymbol chains through ReferenceElement, then ISubtypeSymbol chains
        /// through CustomType, then the table %ROWTYPE parameter case, and finally tests the
        /// symbol's own runtime type. A last retry of the base uses the last reference element
        /// seen. Every stage matches against the requested types array, and matchingSymbol is null
        /// whenever the method returns false.
        /// </summary>
        protected override bool IsTypeSafe(string name, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext, out ISqlSymbolType? matchingSymbol, params Type[] types)
        {
            // Keeps the last reference element name followed, so the final base retry can use the
            // end of the reference chain.
            string referenceElement = string.Empty;
            if (base.IsTypeSafe(name, getSymbol, recursionContext, out matchingSymbol, types))
            {
                return true;
            }
            // If there is no lookup function, symbol is null, every later stage is skipped, and
            // the method returns false.
            var symbol = getSymbol?.Invoke(SqlSymbolKeyFactory.Instance.CreateKey(name));
            // The set is seeded with the starting name, so a chain A → B → A stops at the second A
            // and returns false instead of looping.
            var nameSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { name };
            while (symbol is IOraReferenceTypeSymbol referenceTypeSymbol)
            {
                // IsInstanceOfType also accepts a requested interface or base class, so asking for
                // a general access type matches any access kind derived from it.
                if (Array.Exists(types, type => type.IsInstanceOfType(referenceTypeSymbol.AccessKind)))
                {
                    matchingSymbol = referenceTypeSymbol.AccessKind;
                    return true;
                }
                referenceElement = referenceTypeSymbol.AccessKind.ReferenceElement!;
                // A repeated element ends the whole method with false, which skips the subtype,
                // rowtype and base-retry stages.
                if (!nameSet.Add(referenceElement))
                {
                    matchingSymbol = null;
                    return false;
                }
                else
                {
                    symbol = getSymbol?.Invoke(SqlSymbolKeyFactory.Instance.CreateKey(referenceElement));
                }
            }
            // Unlike nameSet, this set starts empty, so a subtype whose CustomType is its own name
            // is looked up once more before the repeat stops the walk.
            var subtypeVisited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            while (symbol is ISubtypeSymbol subtypeSymbol)
            {
                var subtypeAccess = subtypeSymbol.AccessKind;
                // A subtype with a null AccessKind is not matched itself; the walk continues to
                // its custom type.
                if (subtypeAccess != null && Array.Exists(types, type => type.IsInstanceOfType(subtypeAccess)))
                {
                    matchingSymbol = subtypeAccess;
                    return true;
                }
                // Breaking leaves symbol at the current subtype, so the rowtype and runtime-type
                // stages below still test it.
                if (subtypeSymbol.Type is not SqlUserDefinedSymbolType userDefinedType || string.IsNullOrEmpty(userDefinedType.CustomType)
                    || !subtypeVisited.Add(userDefinedType.CustomType))
                {
                    break;
                }
                symbol = getSymbol?.Invoke(SqlSymbolKeyFactory.Instance.CreateKey(userDefinedType.CustomType));
            }

            // A parameter declared table%ROWTYPE has the table's name for its type (OraTypeAnalyzer names a
            // type attribute after what it accesses): it is that table's row-type access, as a %ROWTYPE variable's.
            if (symbol is IParameterSymbol { Type: { Value: SqlType.Datetime, Name: var rowOf } }
                && getSymbol?.Invoke(KeyFactory.CreateKey(rowOf)) is ITableSymbol
                && Array.Exists(types, type => type.IsAssignableFrom(typeof(OraRowTypeAccessSymbol))))
            {
                // A new access symbol is built on each call rather than looked up; for rowOf EMP,
                // both its key and its name are EMP%ROWTYPE and it refers to EMP.
                matchingSymbol = new OraRowTypeAccessSymbol(KeyFactory.CreateKey($"{rowOf}%ROWTYPE"), $"{rowOf}%ROWTYPE", rowOf);
                return true;
            }

            // Set before the test so that a match on the symbol's runtime type reports the symbol
            // itself as the match.
            matchingSymbol = symbol as ISqlSymbolType;
            // IsAssignableFrom needs the requested type to be the symbol's class or one of its
            // bases or interfaces; a null symbol never matches.
            if (Array.Exists(types, type => type.IsAssignableFrom(symbol?.GetType())))
            {
                return true;
            }
            // Runs only when a reference chain was followed, and gives the base check a second
            // chance with the final element name instead of the original name.
            if (!string.IsNullOrEmpty(referenceElement) && base.IsTypeSafe(referenceElement, getSymbol, recursionContext, out matchingSymbol, types))
            {
                return true;
            }
            matchingSymbol = null;
            return false;
        }

        /// <summary>
        /// The name is upper-cased before the lookup, so a lower-case and an upper-case spelling of
        /// the same variable find the same ResultCodeVariables key.
        /// </summary>
        public bool IsSQLBuiltInVariable(ISqlName node)
        {
            return Mappings.ResultCodeVariables.ContainsKey(node.GetName(NameFormat.SimpleQualified).ToUpperInvariant());
        }

        /// <summary>
        /// Nodes that are not dialect nodes go straight to the base. Dialect nodes are typed by the
        /// switch: SYSDATE is always Date whatever the flag says, while ROWNUM and cursor numeric
        /// attributes are Number. Trunc, first/last and cast are delegated to their helpers.
        /// </summary>
        public override SqlSymbolType? GetTypeSafe(SqlExpr expr, LazySymbolSolverRecursionContext recursionContext,
                                                 Func<ISymbolKey, ISymbol?>? getSymbol = null, bool forceOriginalType = false)
        {
            if (expr is not IOraAst)
            {
                return base.GetTypeSafe(expr, recursionContext, getSymbol, forceOriginalType);
            }
            // A dialect node that is not listed gives null and is not passed to the base.
            return expr switch
            {
                OraSysdateFunction => SqlPredefinedTypes.Date,
                OraTruncFunction oraTruncFunction => GetTruncFunctionType(oraTruncFunction, getSymbol, recursionContext),
                OraRowNumExpr => SqlPredefinedTypes.Number,
                OraPlNamedCursorPercentNumeric => SqlPredefinedTypes.Number,
                OraFirstOrLastFunction oraFirstOrLastFunction => GetFirstOrLastFunctionType(oraFirstOrLastFunction, getSymbol, recursionContext),
                OraCastFunction cast => GetCastToDateType(cast, getSymbol, recursionContext, forceOriginalType),
                _ => null,
            };
        }

        /// <summary>
        /// Builds a key from the call and looks it up. If it finds a local synonym, it resolves the
        /// synonym's target with the same arguments. If it finds nothing, it tries package synonyms
        /// and then package-spec defaults. If it finds any other symbol, both package paths are
        /// skipped. The base is consulted only when no type was found.
        /// </summary>
        public override bool IsUserDefinedFunction(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol, out SqlSymbolType symbolType)
        {
            symbolType = null;

            var functionKey = KeyFactory.CreateKey(functionExpr, null, getSymbol);
            var localSymbol = getSymbol?.Invoke(functionKey);
            if (localSymbol is SqlSynonymSymbol localSynonymSymbol)
            {
                symbolType = GetFunctionSymbolTypeUsingSynonym(localSynonymSymbol.ForObjectName, functionExpr.ArgumentList, getSymbol);
            }
            else if (localSymbol == null)
            {
                symbolType = GetPackageSynonymFunctionType(functionExpr, getSymbol)
                          ?? GetPackageSpecDefaultFunctionType(functionExpr, getSymbol);
            }

            // The short-circuit means the base runs only for a null type, and in that case the
            // base's out value replaces symbolType.
            return symbolType != null
                || base.IsUserDefinedFunction(functionExpr, getSymbol, out symbolType);
        }

        /// <summary>
        /// Rewrites the call by following synonyms found through FindSynonym, then resolves the
        /// rewritten call. With no lookup it returns null before FindSynonym could be called
        /// without one.
        /// </summary>
        private SqlSymbolType GetPackageSynonymFunctionType(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol>? getSymbol)
        {
            if (getSymbol == null)
            {
                return null;
            }

            if (!OraPackageSynonymResolution.TryRewriteFunctionCall(
                    functionExpr,
                    name => FindSynonym(name, getSymbol),
                    out var rewrittenFunctionCall))
            {
                return null;
            }

            return OraPackageSynonymResolution.TryResolveFunctionCall(rewrittenFunctionCall, KeyFactory, getSymbol, out var resolvedFunction)
                ? resolvedFunction.Type
                : null;
        }

        /// <summary>
        /// Resolves the call as written against package-spec defaults first; only if that fails
        /// does it apply the synonym rewrite and try the defaults again on the rewritten call.
        /// </summary>
        private SqlSymbolType GetPackageSpecDefaultFunctionType(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol>? getSymbol)
        {
            if (getSymbol == null)
            {
                return null;
            }

            if (OraPackageSpecDefaultResolution.TryResolveFunctionCall(functionExpr, KeyFactory, getSymbol, out var resolvedFunction))
            {
                return resolvedFunction.Type;
            }

            return OraPackageSynonymResolution.TryRewriteFunctionCall(
                       functionExpr,
                       name => FindSynonym(name, getSymbol),
                       out var rewrittenFunctionCall)
                   && OraPackageSpecDefaultResolution.TryResolveFunctionCall(rewrittenFunctionCall, KeyFactory, getSymbol, out var resolvedSynonymFunction)
                ? resolvedSynonymFunction.Type
                : null;
        }

        /// <summary>
        /// Returns null both when the name is unknown and when it names something other than a
        /// synonym. Its callers pass it a lookup only after their own null checks.
        /// </summary>
        private SqlSynonymSymbol FindSynonym(string name, Func<ISymbolKey, ISymbol>? getSymbol)
        {
            return getSymbol.Invoke(KeyFactory.CreateKey(name)) as SqlSynonymSymbol;
        }

        /// <summary>
        /// Uses the same lookup order as IsUserDefinedFunction(SqlFunctionExpr), but returns the
        /// type itself and falls back to the base type when every dialect path gives null.
        /// </summary>
        protected override SqlSymbolType GetUserDefinedFunctionType(SqlFunctionExpr functionExpr, Func<ISymbolKey, ISymbol> getSymbol)
        {
            SqlSymbolType functionReturnType = null;
            var functionKey = KeyFactory.CreateKey(functionExpr, null, getSymbol);
            var localSymbol = getSymbol?.Invoke(functionKey);
            if (localSymbol is SqlSynonymSymbol localSynonymSymbol)
            {
                functionReturnType = GetFunctionSymbolTypeUsingSynonym(localSynonymSymbol.ForObjectName, functionExpr.ArgumentList, getSymbol);
            }
            else if (localSymbol is null)
            {
                functionReturnType = GetPackageSynonymFunctionType(functionExpr, getSymbol)
                                  ?? GetPackageSpecDefaultFunctionType(functionExpr, getSymbol);
            }

            return functionReturnType ?? base.GetUserDefinedFunctionType(functionExpr, getSymbol);
        }

        /// <summary>
        /// The FIRST/LAST result takes the type of the first ORDER BY item's expression; if that
        /// item is not a SqlOrderDirection, the result is null.
        /// </summary>
        protected virtual SqlSymbolType GetFirstOrLastFunctionType(OraFirstOrLastFunction oraFirstOrLastFunction, Func<ISymbolKey, ISymbol>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            if (oraFirstOrLastFunction.OrderBy.Columns.First is SqlOrderDirection sqlOrderDirection)
            {
                return GetTypeSafe(sqlOrderDirection.Expr, recursionContext, getSymbol, false);
            }
            return null;
        }

        /// <summary>
        /// Only a cast whose type is Date is reported. Any other cast gives null, and because
        /// GetTypeSafe routes every OraCastFunction here, such casts are not typed by this solver.
        /// </summary>
        protected virtual SqlSymbolType GetCastToDateType(OraCastFunction cast, Func<ISymbolKey, ISymbol>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var type = GetCastSpecificationType(cast, getSymbol, recursionContext, forceOriginalType);
            if (type != null && type.Value == SqlType.Date)
            {
                return type;
            }
            return null;
        }

        /// <summary>
        /// With exactly two arguments, the result is Number without looking at them. Otherwise the
        /// first argument's type decides: Date is kept and any other type gives Number.
        /// </summary>
        protected virtual SqlSymbolType GetTruncFunctionType(OraTruncFunction oraTruncFunction, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
           if (oraTruncFunction.Arguments.Arguments.Count == 2)
            {
                return SqlPredefinedTypes.Number;
            }
            else
            {
                var firstType = GetTypeSafe((oraTruncFunction.Arguments.Arguments.First as SqlArgument).Expr, recursionContext, getSymbol);

                if (firstType == SqlType.Date)
                {
                    return firstType;
                }
                else
                {
                    return SqlPredefinedTypes.Number;
                }
            }
        }

        /// <summary>
        /// Always returns Number, whatever the arguments are; it is virtual so a subclass can
        /// refine it.
        /// </summary>
        protected virtual SqlSymbolType GetToNumberFunctionType(OraToNumberFunction oraToNumberFunction, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return SqlPredefinedTypes.Number;
        }

        /// <summary>
        /// Always returns Date, whatever the arguments or format are; it is virtual so a subclass
        /// can refine it.
        /// </summary>
        protected virtual SqlSymbolType GetToDateFunctionType(OraToDateFunction oraToDateFunction, Func<ISymbolKey, ISymbol> getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            return SqlPredefinedTypes.Date;
        }


        /// <summary>
        /// A call whose name is an existing, non-lazy custom type symbol is typed by that type's
        /// Kind, which covers uses such as type constructors. A name that is not a SqlExprName
        /// gives null without reaching the base, and every other name goes to the base.
        /// </summary>
        protected override SqlSymbolType GetFunctionExprType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr.Name is SqlExprName exprName)
            {
                string name = exprName.GetName(NameFormat.SimpleQualified).ToUpperInvariant();
                // The name is upper-cased and the key comes from SymbolKeyFactory, not the
                // KeyFactory used for function lookups.
                var exprNameSymbol = getSymbol?.Invoke(SymbolKeyFactory.CreateKey(name));
                if (exprNameSymbol != null && exprNameSymbol is not ILazySymbol
                    && base.IsType(name, getSymbol, out var customType, typeof(ISqlCustomTypeSymbol)))
                {
                    return ((ISqlCustomTypeSymbol)customType!).Kind as SqlSymbolType;
                }
            }
            else
            {
                return null;
            }
            return base.GetFunctionExprType(expr, getSymbol, recursionContext, forceOriginalType);
        }

        protected override SqlSymbolType ProcessFunctionExprBasedType(SqlFunctionExpr expr, string functionName, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            // The name is lower-cased, so matching ignores case. This trunc branch handles trunc
            // parsed as a generic function call, not the OraTruncFunction node typed in
            // GetTruncFunctionType.
            return functionName.ToLower() switch
            {
                "abs" or "cos" or "exp" or "log" or "sin" or "tan" or "acos" or "asin" or "atan" or "ceil" or "cosh" or "sinh" or "sqrt" or "tanh" or "atan2" or "floor" or "power" or "ln"
                    => ReturnTypeFirstNumericArg(expr, getSymbol, recursionContext, forceOriginalType),
                "round" or "trunc"
                    => GetDateOrNumericFunctionType(expr, getSymbol, recursionContext, forceOriginalType),
                "nvl"
                    => GetNvlFunctionType(expr, getSymbol, recursionContext, forceOriginalType),
                _ => base.ProcessFunctionExprBasedType(expr, functionName, getSymbol, recursionContext, forceOriginalType),
            };
        }

        /// <summary>
        /// Gives null for a null expression or an empty argument list. Otherwise only the first
        /// argument counts, so power(x, y) takes its type from x alone.
        /// </summary>
        protected virtual SqlSymbolType ReturnTypeFirstNumericArg(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if(expr != null && expr.ArgumentList.Arguments.Any())
            {
                var funcArg = (expr.ArgumentList.Arguments.First as SqlArgument).Expr;

                return FirstIsNumeric(funcArg, getSymbol, recursionContext, forceOriginalType);
            }
            return null;
        }

        /// <summary>
        /// A numeric argument type is returned unchanged. A string-typed literal is trimmed of
        /// single quotes and parsed: '42' gives Number, '4.5' fails the int parse and gives Float,
        /// and 'abc' gives null. Any other type, and any non-literal string, gives null.
        /// </summary>
        protected virtual SqlSymbolType FirstIsNumeric(SqlExpr argument, Func<ISymbolKey, ISymbol>? getSymbol, LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var funcArgType = GetTypeSafe(argument, recursionContext, getSymbol, forceOriginalType);
            
            if (funcArgType == null)
            {
                return null;
            }
            if (IsNumericType(funcArgType.Value))
            {
                return funcArgType;
            }
            else if (funcArgType.Value == SqlType.String)
            {
                if (argument is SqlLiteralExpr sqlLiteralExpr)
                {
                    int intValue;
                    if (int.TryParse(sqlLiteralExpr.Literal.Text.Trim('\''), out intValue))
                    {
                        return SqlPredefinedTypes.Number;
                    }
                    float floatValue;
                    // float.TryParse uses the current culture, so the decimal separator it accepts
                    // follows that culture.
                    if (float.TryParse(sqlLiteralExpr.Literal.Text.Trim('\''), out floatValue))
                    {
                        return SqlPredefinedTypes.Float;
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// Checks in this order: a numeric first argument gives its own type. A Date or Time first
        /// argument gives Timestamp, or Date when DisableDateAsTimestamp is set. Otherwise a
        /// second-argument literal listed in DateFormatModels gives Date. Anything else gives null.
        /// </summary>
        protected virtual SqlSymbolType GetDateOrNumericFunctionType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr == null)
            {
                return null;
            }
            // The first argument is read before the Any check but is used only inside it.
            var firstFuncArg = expr.ArgumentList.Arguments.First;
            if (expr.ArgumentList.Arguments.Any())
            {
                var isNumeric =  FirstIsNumeric((firstFuncArg as SqlArgument).Expr, getSymbol, recursionContext, forceOriginalType);

                if (isNumeric != null)
                {
                    return isNumeric;
                }

                var firstArgType = GetTypeSafe(firstFuncArg, recursionContext, getSymbol);

                if (firstArgType != null && (firstArgType.Value == SqlType.Date || firstArgType.Value == SqlType.Time))
                {
                    if (!DisableDateAsTimestamp)
                    {
                        return SqlPredefinedTypes.Timestamp;
                    }
                    else
                    {
                        return SqlPredefinedTypes.Date;

                    }
                }
                else
                {
                    // This is reached when the first argument is neither numeric nor Date/Time,
                    // including when its type could not be resolved.
                    if (expr.ArgumentList.Arguments.Count >= 2)
                    {
                        var secondFuncArg = expr.ArgumentList.Arguments[1];

                        return IsSecondArgumentDateFormatModel((secondFuncArg as SqlArgument).Expr, getSymbol, recursionContext);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only string-typed literals are checked. After the single quotes are trimmed, the text
        /// must be an entry of DateFormatModels; variables and other expressions give null.
        /// </summary>
        protected virtual SqlSymbolType IsSecondArgumentDateFormatModel(SqlExpr argument,  Func<ISymbolKey, ISymbol>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            var secondFuncArgType = GetTypeSafe(argument, recursionContext, getSymbol);

            if (secondFuncArgType != null && secondFuncArgType.Value == SqlType.String)
            {
                if (argument is SqlLiteralExpr sqlLiteralExpr)
                {
                    if (ContainsDateFormatModel(sqlLiteralExpr.Literal.Text.Trim('\'')))
                    {
                        return SqlPredefinedTypes.Date;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the first argument's type, or the second argument's type when the first cannot be
        /// resolved. Arguments after the second are ignored, and fewer than two arguments give
        /// null. For example, NVL(unresolved, 0) is typed from 0.
        /// </summary>
        protected SqlSymbolType GetNvlFunctionType(SqlFunctionExpr expr, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            if (expr != null && expr.ArgumentList.Arguments.Count >= 2)
            {
                int firstArgIndex = 0;
                int otherArgIndex = 1;

                var type = GetTypeSafe(expr.ArgumentList.Arguments[firstArgIndex], recursionContext, getSymbol, forceOriginalType);

                if (type == null)
                {
                    type = GetTypeSafe(expr.ArgumentList.Arguments[otherArgIndex], recursionContext, getSymbol, forceOriginalType);
                }
                return type;
            }
            return null;
        }

        /// <summary>
        /// Text that parses as an int gives Number and anything else gives Float. For example, 2.5
        /// gives Float, and 3000000000, which overflows an int, also gives Float.
        /// </summary>
        protected override SqlSymbolType GetSignedNumericLiteralType(SqlSignedNumericLiteral expr)
        {
            if (!int.TryParse(expr.Literal.Text.Trim('\''), out _))
            {
                return SqlPredefinedTypes.Float;
            }

            return SqlPredefinedTypes.Number;
        }

        protected override SqlSymbolType GetLiteralExprType(SqlLiteralExpr expr, Func<ISymbolKey, ISymbol>? getSymbol, LazySymbolSolverRecursionContext recursionContext)
        {
            // Number and the two string literal kinds map to fixed types, and Real literals are
            // split by their suffix; every other kind goes to the base.
            return expr.Literal.Kind switch
            {
                Miberia.AnsiSql.AST.LiteralKind.Number => SqlPredefinedTypes.Number,
                Miberia.AnsiSql.AST.LiteralKind.String or Miberia.AnsiSql.AST.LiteralKind.NlString => SqlPredefinedTypes.String,
                Miberia.AnsiSql.AST.LiteralKind.Real => AnalizeRealType(expr),
                _ => base.GetLiteralExprType(expr, getSymbol, recursionContext)
            };
        }

        /// <summary>
        /// The literal's suffix is compared without regard to case: 1.5d gives BinaryDouble, 2f
        /// gives BinaryFloat, and 1.5 with no suffix gives Float.
        /// </summary>
        protected SqlSymbolType AnalizeRealType(SqlLiteralExpr expr)
        {
            var literalText = expr.Literal.Text;
            if (literalText.EndsWith(OraType.D.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return OraPredefinedTypes.BinaryDouble;
            }
            if (literalText.EndsWith(OraType.F.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return OraPredefinedTypes.BinaryFloat;
            }
            return SqlPredefinedTypes.Float;
        }

        protected bool ContainsDateFormatModel(string function)
        {
            // Gives false when Mappings is not an OraMappings; otherwise it is a plain membership
            // test on the format text.
            return Mappings is OraMappings oraMappings && oraMappings.DateFormatModels.Contains(function);
        }

        /// <summary>
        /// Both operand types must resolve, or the result is null. The dialect resolver then
        /// decides from the pair of SqlType values alone, and minus, mult and div follow the same
        /// pattern.
        /// </summary>
        protected override SqlSymbolType GetPlusOperationType(SqlPlus sqlPlus, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var leftType =  GetTypeSafe(sqlPlus.Left,recursionContext, getSymbol, forceOriginalType);
            var rightType = GetTypeSafe(sqlPlus.Right, recursionContext, getSymbol, forceOriginalType);
            if (leftType == null || rightType == null)
            {
                return null;
            }
            return OraBinaryOperationTypeResolver.Instance.ResolvePlusOperationType(leftType.Value, rightType.Value);
        }

        /// <summary>
        /// Same shape as the plus case, but delegates the type pair to ResolveMinusOperationType.
        /// </summary>
        protected override SqlSymbolType GetMinusOperationType(SqlMinus sqlMinus, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var leftType = GetTypeSafe(sqlMinus.Left, recursionContext, getSymbol, forceOriginalType);
            var rightType = GetTypeSafe(sqlMinus.Right, recursionContext, getSymbol, forceOriginalType);
            if (leftType == null || rightType == null)
            {
                return null;
            }
            return OraBinaryOperationTypeResolver.Instance.ResolveMinusOperationType(leftType.Value, rightType.Value);
        }

        /// <summary>
        /// Same shape as the plus case, but delegates the type pair to ResolveMultOperationType.
        /// </summary>
        protected override SqlSymbolType GetMultOperationType(SqlMult sqlMult, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var leftType = GetTypeSafe(sqlMult.Left, recursionContext, getSymbol, forceOriginalType);
            var rightType = GetTypeSafe(sqlMult.Right, recursionContext, getSymbol, forceOriginalType);
            if (leftType == null || rightType == null)
            {
                return null;
            }
            return OraBinaryOperationTypeResolver.Instance.ResolveMultOperationType(leftType.Value, rightType.Value);
        }

        /// <summary>
        /// Same shape as the plus case, but delegates the type pair to ResolveDivOperationType.
        /// </summary>
        protected override SqlSymbolType GetDivOperationType(SqlDiv sqlDiv, Func<ISymbolKey, ISymbol>? getSymbol,
            LazySymbolSolverRecursionContext recursionContext, bool forceOriginalType)
        {
            var leftType = GetTypeSafe(sqlDiv.Left, recursionContext, getSymbol, forceOriginalType);
            var rightType = GetTypeSafe(sqlDiv.Right, recursionContext, getSymbol, forceOriginalType);
            if (leftType == null || rightType == null)
            {
                return null;
            }
            return OraBinaryOperationTypeResolver.Instance.ResolveDivOperationType(leftType.Value, rightType.Value);
        }

        /// <summary>
        /// The owner name is looked up first. Only if it is found is the full member-access name
        /// looked up, and that result replaces the owner's. For pkg.fn, PKG is found and then
        /// PKG.FN is looked up. If the owner is not found, the result is null.
        /// </summary>
        private SqlSymbolType GetUserDefinedFunctionAsMemberAccessExpr(
            SqlMemberAccessExpr memberAccess,
            ISqlName name,
            Func<ISymbolKey, ISymbol?>? getSymbol)
        {
            string nameToCompare = name.GetName(NameFormat.SimpleQualified).ToUpperInvariant();

            var symbol = SearchNoParametersFunctionCall(getSymbol, nameToCompare);

            if (symbol != null)
            {
                nameToCompare = memberAccess.GetName(NameFormat.SimpleQualified).ToUpperInvariant();
                symbol = SearchNoParametersFunctionCall(getSymbol, nameToCompare);
            }

            // A scalar function gives its type directly. A synonym is followed to its target, and
            // any other symbol gives null.
            var functionReturn = (symbol as IScalarFunction)?.Type;

            if (functionReturn == null)
            {
                if (symbol is SqlSynonymSymbol synonymSymbol)
                {
                    functionReturn = GetUserDefinedFunctionFromSynonym(synonymSymbol, getSymbol);
                }
            }

            return functionReturn;
        }

        /// <summary>
        /// The plain-name case does a single no-parameter lookup on the upper-cased name and then
        /// follows a synonym just as the member-access case does.
        /// </summary>
        private SqlSymbolType GetUserDefinedFunctionAsExprName(
            SqlExprName exprName,
            Func<ISymbolKey, ISymbol?>? getSymbol)
        {
            string nameToCompare = exprName.GetName(NameFormat.SimpleQualified).ToUpperInvariant();

            var symbol = SearchNoParametersFunctionCall(getSymbol, nameToCompare);

            var functionReturn = (symbol as IScalarFunction)?.Type;

            if (functionReturn == null)
            {
                if (symbol is SqlSynonymSymbol synonymSymbol)
                {
                    functionReturn = GetUserDefinedFunctionFromSynonym(synonymSymbol, getSymbol);
                }
            }

            return functionReturn;
        }

        /// <summary>
        /// Follows synonym chains until a scalar function is found or a target is neither a
        /// function nor a synonym; a synonym cycle stops the walk and gives null.
        /// </summary>
        private SqlSymbolType GetUserDefinedFunctionFromSynonym(SqlSynonymSymbol synonymSymbol, Func<ISymbolKey, ISymbol?>? getSymbol)
        {
            var visitedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            object? symbol = synonymSymbol;

            // Each real object name is recorded before it is followed. For A → B → A, the walk
            // visits B and A, then fails to add B again and stops on a synonym, so the result is
            // null.
            while (symbol is SqlSynonymSymbol synonym && visitedNames.Add(synonym.GetRealObjectName()))
            {
                var realObjectName = synonym.GetRealObjectName();
                symbol = SearchNoParametersFunctionCall(getSymbol, realObjectName);
            }

            return (symbol as IScalarFunction)?.Type;
        }

        /// <summary>
        /// Builds a call expression with the synonym's target name and the original arguments, so
        /// the key factory forms the target's key just as it would for a direct call. A target that
        /// is not a scalar function gives null.
        /// </summary>
        private SqlSymbolType GetFunctionSymbolTypeUsingSynonym(string originalFunctionName, SqlArgumentList functionArguments, Func<ISymbolKey, ISymbol> getSymbol)
        {
            var fakeFunctionDataType = SqlEmit.Instance.FunctionExpr(
                                        SqlEmit.Instance.SingleNameExpr(originalFunctionName),
                                        functionArguments
                                    );
            var objectSymbolKey = KeyFactory.CreateKey(fakeFunctionDataType, null, getSymbol);
            var objectSymbol = getSymbol?.Invoke(objectSymbolKey);

            if (objectSymbol is not IScalarFunction referencedFunction)
            {
                return null;
            }

            return referencedFunction.Type;
        }
    }
}
