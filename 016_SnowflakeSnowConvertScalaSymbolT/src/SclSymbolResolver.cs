/*
 * Main part of the Scala symbol resolver: name and expression lookup over a stack of scopes, with
 * on-demand building of concrete generic types. Public entry points all follow the same pattern.
 * They open a log scope, set a deadline from TimeoutPerNode times a node count, delegate to a
 * private method, and turn any exception into a logged error and a null result. The finally block
 * clears the deadline. Private lookups try qualified keys, then each scope on the stack, then
 * generic construction, alias redirection and finally the "_Unresolved" placeholders. Expression
 * lookup walks paths, trailing selections and calls, including implicit apply and curried argument
 * lists. The deadline lives in one shared property, so entry calls must not nest.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Tools;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    public partial class SclSymbolResolver : Snowflake.Common.SymbolTable.SymbolResolver, ISclSymbolResolver
    {
        private readonly ILoggerFactory loggerFactory;
        private readonly ILogger logger;
        /// <summary>
        /// A TimeoutPerNode of TimeSpan.MaxValue turns timeouts off. RootScope is kept for
        /// full-name lookups. debugMode makes unsupported nodes throw instead of becoming
        /// placeholders.
        /// </summary>
        internal SclSymbolResolver(IScope scope, Repository repository, ILogger logger, TimeSpan timeoutPerNode, bool persistOnLoad = false, bool debugMode = false) : base(scope, repository)
        {
            this.DebugMode = debugMode;
            this.logger = logger;
            this.RootScope = scope;
            this.TimeoutPerNode = timeoutPerNode;
        }

        public IScope RootScope { get; private set; }

        public bool DebugMode { get; set; }

        public AstSource Source { get; set; }

        /// <summary>
        /// Static, so log scope opening and closing are serialised across every resolver instance.
        /// </summary>
        private static readonly object LockObj = new();
        /// <summary>
        /// IsUnresolvedType treats any full name containing this prefix as unresolved, even when
        /// the symbol itself is not a placeholder.
        /// </summary>
        public const string UnresolvedGenericTypeParamPrefix = "UnResolvedType:";

        /// <summary>
        /// Operators that, if no matching function is found, are retried as "unary_" members on the
        /// operand type.
        /// </summary>
        private readonly IEnumerable<string> unaryOperators = new[] { "+", "-", "~", "!" };

        /// <summary>
        /// Values the stop condition in GetSymbolForSimpleExpr returns for each dot selection.
        /// Continue processes the selection. StopNow ends the walk before it. StopAfterwards
        /// processes it, then ends the walk at the next selection that does not also answer
        /// StopAfterwards.
        /// </summary>
        private enum Action
        {
            Continue,
            StopNow,
            StopAfterwards
        }

        #region Public Methods
        /// <summary>
        /// The budget is one TimeoutPerNode per scope on the stack. With supportUnresolved false, a
        /// placeholder result is returned as null, so callers can tell a missing name from a found
        /// one.
        /// </summary>
        public ISclSymbol GetSymbol(string name, bool generateIfGeneric = true, bool supportUnresolved = true)
        {
            try
            {
                // Initialize timeout
                OpenLogScope(nameof(GetSymbol), name);
                int nodesToResolve = ScopeStackCount;
                InitializeTimeout(nodesToResolve);
                var symbol = GetSymbolPrivate(name, generateIfGeneric);
                return supportUnresolved || symbol is not ISclUnresolvedSymbol ? symbol : null;
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, null, name);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbol), name);
            }
        }

        /// <summary>
        /// The budget is one unit per dotted segment, so "scala.collection.Seq" gets three. A null
        /// name gets one unit and resolves to null.
        /// </summary>
        public ISclSymbol GetSymbolFromFullName(string fullName)
        {
            try
            {
                OpenLogScope(nameof(GetSymbolFromFullName), fullName);
                int nodesToResolve = fullName?.Split('.').Length ?? 1;
                InitializeTimeout(nodesToResolve);
                return GetSymbolFromFullNamePrivate(fullName);
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, null, fullName);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolFromFullName), fullName);
            }
        }

        /// <summary>
        /// Key-based lookup with a single-node budget. A failure is logged with an empty node name.
        /// </summary>
        public ISymbol GetSymbol(ISymbolKey symbolKey, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            try
            {
                OpenLogScope(nameof(GetSymbol), symbolKey.Key);

                // Initialize timeout
                InitializeTimeout(1);

                return GetSymbolPrivate(symbolKey, exceptionHandler, cancellationToken);
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, null, string.Empty);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbol), symbolKey.Key);
            }
        }
        public ISclSymbol GetSymbol(ISclCompound node)
        {
            string nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbol), nodeName);
                // The budget is proportional to the node and its compound descendants, so a leaf
                // node still gets one node's budget.
                int nodesToResolve = node.DescendentCompounds(true).Count();
                InitializeTimeout(nodesToResolve);
                return GetSymbolPrivate(node);
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, node, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbol), nodeName);
            }
        }
        /// <summary>
        /// Always logs the message. In DebugMode it throws NotSupportedException, which the public
        /// entry points catch and log. Otherwise it returns a placeholder whose full name is the
        /// message text.
        /// </summary>
        public ISclTypeSymbol ManageUnresolvedTypeSymbol(string name, string message)
        {
            logger?.LogError(message);

            if (DebugMode)
            {
                throw new NotSupportedException(message);
            }

            return CreateUnresolvedTypeSymbol(name, message);
        }

        /// <summary>
        /// Copies the members of scala, java.lang and scala.Predef into the current scope, in that
        /// order. A key already present is not replaced, so an earlier package wins a name clash.
        /// </summary>
        public void ImportDefaults()
        {
            string[] packages = { "scala", "java.lang", "scala.Predef" };
            var currentScope = ScopeHelper.GetCurrentScope(this);
            foreach (var package in packages)
            {
                if (GetSymbolPrivate(package, true) is SclScopeSymbol packageSymbol)
                {
                    foreach (var namedSymbol in packageSymbol.NamedSymbols()
                                                             .Where(s => s != null && s is ISclSymbol).ToArray())
                    {
                        if (currentScope.GetSymbol(namedSymbol.Key) == null)
                        {
                            currentScope.AddSymbol(namedSymbol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the plain name in a symbol key before calling the base OpenScope, which reports
        /// whether a scope by that key could be opened.
        /// </summary>
        public bool OpenScope(string name, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            var symbolKey = SclSymbolKeyFactory.CreateKey(name);
            return base.OpenScope(symbolKey, exceptionHandler, cancellationToken);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Lookup order is the scope stack by key, then a concrete type built from a generic when
        /// the name looks like "X[...]". An alias is then redirected to its source by full name
        /// from the root. Last comes the matching "_Unresolved" placeholder, which may itself be
        /// missing and give null.
        /// </summary>
        private ISclSymbol GetSymbolPrivate(string name, bool generateIfGeneric = true)
        {
            CheckTimeout();

            var symbol = GetSymbolPrivate(GetSymbolKey(name)) as ISclSymbol;

            if (symbol == null && generateIfGeneric)
            {
                symbol = ResolveSymbolIfGeneric(name);
            }

            if (symbol is SclAliasSymbol aliasSymbol)
            {
                symbol = GetSymbolFromFullNamePrivate(aliasSymbol.SourceFullName);
            }

            return symbol ?? GetUnresolvedSymbol(name);
        }

        /// <summary>
        /// Looks only in RootScope, ignoring the scope stack. A missing name becomes a placeholder
        /// using the full name as both its name and full name. A null name gives null.
        /// </summary>
        private ISclSymbol GetSymbolFromFullNamePrivate(string fullName)
        {
            CheckTimeout();

            if (fullName == null)
            {
                return null;
            }

            var symbol = RootScope.GetSymbol(GetSymbolKey(fullName)) as ISclSymbol;

            if (symbol == null)
            {
                symbol = CreateUnresolvedTypeSymbol(fullName, fullName);
            }

            return symbol;
        }

        /// <summary>
        /// A qualified key is first resolved by the base resolver. Any key is then looked up in
        /// each scope in ScopeStack order, and the first hit wins. The deadline is checked per
        /// scope, since deep stacks are where time goes.
        /// </summary>
        private ISymbol GetSymbolPrivate(ISymbolKey symbolKey, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            CheckTimeout();

            ISymbol symbol = null;
            if (symbolKey is IQualifiedSymbolKey qualifiedSymbolKey)
            {
                symbol = base.GetSymbol(qualifiedSymbolKey, exceptionHandler, cancellationToken);
                if (symbol != null)
                {
                    return symbol;
                }
            }

            foreach (var scopeRef in ScopeStack)
            {
                CheckTimeout();
                if ((symbol = scopeRef.Item1.GetSymbol(symbolKey, exceptionHandler, cancellationToken)) != null)
                {
                    break;
                }
            }
            return symbol;
        }

        /// <summary>
        /// Arm order matters. SclSimpleExpr is tested first, and any node kind not listed is looked
        /// up by the name GetSymbolName gives, which is an empty string for most other kinds.
        /// </summary>
        private ISclSymbol GetSymbolPrivate(ISclCompound node)
        {
            CheckTimeout();
            return node switch
            {
                SclSimpleExpr expr => GetSymbol(expr),
                ISclBinaryExpr expr => GetSymbol(expr),
                SclExpr expr => GetSymbol(expr),
                SclCallFunctionExpr expr => GetSymbol(expr),
                SclTailCallFunction expr => GetSymbol(expr),
                SclPath expr => GetSymbol(expr),
                SclPrefixOperatorExpr expr => GetSymbol(expr),
                SclSingleExpr expr => GetSymbol(expr),
                _ => GetSymbolPrivate(GetSymbolName(node))
            };
        }

        /// <summary>
        /// Placeholders live in the "_Unresolved" library and package. A null fullName falls back
        /// to the name.
        /// </summary>
        private ISclUnresolvedSymbol CreateUnresolvedTypeSymbol(string name, string fullName)
            => new SclUnresolvedSymbol(name, fullName ?? name, "_Unresolved", "_Unresolved", Snowflake.SnowConvert.SparkCommon.Utils.Enums.Origin.SnowConvert);

        private ISclUnresolvedSymbol CreateUnresolvedTypeSymbol(string name, ISclScopeSymbol scopeSymbol)
        {
            // Scope "a.B" with name "x" gives the full name "a.B.x". Without a scope, the bare
            // name is used.
            var unresolvedTypeName = scopeSymbol != null ? $"{scopeSymbol.FullName}.{name}" : name;
            return CreateUnresolvedTypeSymbol(name, unresolvedTypeName);
        }

        private ISclSymbol GetUnresolvedSymbol(string name)
        {
            // Only the last dotted segment is used, so "scala.Foo" looks for "Foo" under
            // "_Unresolved". A null name looks for an empty string.
            var simpleName = name?.Split('.').LastOrDefault() ?? string.Empty;
            var symKey = GetSymbolKey("_Unresolved");
            return (GetSymbolPrivate(symKey) as ISclScopeSymbol)
                   ?.GetSymbol(simpleName);
        }

        private ISymbolKey GetSymbolKey(string name)
        {
            if (name == null)
            {
                return null;
            }
            return SclSymbolKeyFactory.CreateKey(name);
        }

        private ISclSymbol GetSymbol(SclExpr expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclExprExpr1 exprExpr1 => GetSymbol(exprExpr1.Expr),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// Checks if a function call is the "apply" implicit call.
        /// </summary>
        private bool IsImplicitCallApplyFunction(SclSimpleExpr expr, ISclSymbolWithType symbol, string[] names)
        {
            // True only for a single-name expression whose first tail is an argument list and
            // whose symbol is a val, var, object or parameter with a resolved type. So arr(0) on a
            // val arr is treated as arr.apply(0).
            if (symbol == null || IsUnresolvedType(symbol.ResolveType(this)))
            {
                return false;
            }

            return names.Length == 1 && expr.TailExpr.FirstOrDefault() is SclTailExprArgumentExprs &&
                   (symbol is SclValSymbol || symbol is SclVarSymbol || (symbol is SclClassSymbol symbolClass && symbolClass.Kind.Equals(SclSymbolKind.Object)) || symbol is SclParamSymbol);
        }

        private ISclSymbol GetSymbol(SclSingleExpr expr, SclTailExprTypeArgs exprTypeArgs = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclSingleExprNew ExprNew => GetSymbol(ExprNew),
                SclSingleExprBlockExpr blockExpr => GetSymbol(blockExpr),
                SclSingleExprLiteral literal => GetSymbol(literal),
                SclInterpolation interpolation => GetSymbol(interpolation),
                SclSingleExprPath path => GetSymbol(path, exprTypeArgs),
                SclSingleExprUnderscore underscore => GetSymbol(underscore),
                SclSingleExprParExprs parExprs => GetSymbol(parExprs),
                SclSingleExprBraceExprLambda braceLambda => GetSymbol(braceLambda),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// Returns null, so GetSymbolForSimpleExpr falls back to the type ResolveType gives for the
        /// expression.
        /// </summary>
        private ISclSymbol GetSymbol(SclSingleExprBraceExprLambda exprLambda)
        {
            CheckTimeout();
            return null;
        }

        private ISclSymbol GetSymbol(SclSingleExprBlockExpr expr)
        {
            CheckTimeout();
            return GetSymbolPrivate(expr.BlockExpr);
        }

        private ISclSymbol GetSymbol(SclSingleExprParExprs expr)
        {
            CheckTimeout();
            return null;
        }

        private ISclSymbol GetSymbol(SclSingleExprUnderscore expr)
        {
            CheckTimeout();
            return null;
        }

        /// <summary>
        /// For a literal, the symbol is the literal's type, such as scala.Int for 1.
        /// </summary>
        private ISclSymbol GetSymbol(SclSingleExprLiteral expr)
        {
            CheckTimeout();
            return ResolveType(expr.Value);
        }

        /// <summary>
        /// The text before the first quote is the interpolator, so s"..." gives "s". A function of
        /// that name taking the vararg Any type is looked up in scala.StringContext, and its return
        /// type becomes the expression's symbol.
        /// </summary>
        private ISclSymbol GetSymbol(SclInterpolation expr)
        {
            CheckTimeout();

            var id = expr.IPString.Text.Substring(0, expr.IPString.Text.IndexOf('"'));
            var argument = "_Seq*[scala.Any]";
            var functionName = GetFunctionSignature(id, new[] { GetSymbolPrivate(argument, true) });

            return (GetSymbolPrivate("scala.StringContext", true) as ISclScopeSymbol)
                   ?.GetSymbol(functionName)
                   is ISclSymbolWithType symbolWithType
                   ? symbolWithType.ResolveType(this)
                   : null;
        }
        // InterpolationId ~ String char
        private ISclSymbol ResolveInterpolationType(string litValue)
        {
            // Same interpolator lookup as the SclInterpolation overload, but working on raw
            // literal text.
            var position = litValue.IndexOf('"');
            var interpolationId = litValue.Substring(0, position);
            var argument = "_Seq*[scala.Any]";
            var functionName = GetFunctionSignature(interpolationId, new[] { GetSymbolPrivate(argument, true) });

            return (GetSymbolPrivate("scala.StringContext", true) as ISclScopeSymbol)
                   ?.GetSymbol(functionName)
                   is ISclSymbolWithType symbolWithType
                   ? symbolWithType.ResolveType(this)
                   : null;
        }

        private ISclSymbol GetSymbol(SclSingleExprNew expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclSingleExprNewClassTemplate classTemplate => GetSymbolPrivate(classTemplate.ClassTemplate),
                SclSingleExprNewTemplateBody templateBody => GetSymbolPrivate(templateBody.TemplateBody),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclSymbol GetSymbol(SclSingleExprPath expr, SclTailExprTypeArgs exprTypeArgs = null)
        {
            CheckTimeout();
            return GetSymbol(expr.Path, exprTypeArgs);
        }

        /// <summary>
        /// Tries the whole dotted path first, then drops trailing segments one at a time until
        /// something resolves, counting what was dropped. For a.b.c where only a resolves, two
        /// segments are dropped. b is then looked up in a's type and c in b's type. If nothing
        /// resolves, every segment is dropped and null is returned.
        /// </summary>
        private ISclSymbol GetSymbol(SclPath expr, SclTailExprTypeArgs exprTypeArgs = null)
        {
            CheckTimeout();

            // Full name analysis
            var pathNames = expr.GetNames().ToList();

            var id = string.Join(".", pathNames);
            var functionOrSymbol = GetFunctionWithoutParenthesesSymbol(id);

            ISclSymbol symbol = GetSymbolPrivate(id, true) ?? functionOrSymbol;
            var resolvedSymbolParts = 0;

            // Each try also accepts a function callable without parentheses, so a path ending in a
            // parameterless method still resolves.
            while (symbol == null && pathNames.Any())
            {
                CheckTimeout();
                pathNames.RemoveAt(pathNames.Count - 1);
                id = string.Join(".", pathNames);
                functionOrSymbol = GetFunctionWithoutParenthesesSymbol(id);
                symbol = GetSymbolPrivate(id, true) ?? functionOrSymbol;
                resolvedSymbolParts++;
            };

            // Resolving symbol for the unresolved part of the full name
            pathNames = expr.GetNames().ToList();
            if (resolvedSymbolParts < pathNames.Count)
            {
                pathNames = pathNames.Skip(pathNames.Count - resolvedSymbolParts).ToList();
                foreach (var pathName in pathNames)
                {
                    CheckTimeout();
                    // Values and functions are entered through their type. Packages and objects,
                    // which are scopes themselves, are entered directly.
                    var scope = (symbol as ISclSymbolWithType)?.ResolveType(this) as ISclScopeSymbol ?? symbol as ISclScopeSymbol;
                    functionOrSymbol = GetFunctionWithoutParenthesesSymbol(pathName, scope);
                    // Only when explicit type arguments follow the path is a generic "name["
                    // function accepted for this segment.
                    if (functionOrSymbol == null && exprTypeArgs != null)
                    {
                        var symbolScope = (symbol as ISclSymbolWithType)?.ResolveType(this) as ISclScopeSymbol;
                        functionOrSymbol = GetGenericFunction(pathName, scope);
                    }
                    symbol = scope?.GetSymbol(pathName) ?? functionOrSymbol;
                    if (symbol == null)
                    {
                        break;
                    }
                }
            }

            return symbol;
        }

        private ISclSymbol GetSymbol(SclExpr1 expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclReturnExpr1 returnExpr => returnExpr.Expr.HasValue ? GetSymbol(returnExpr.Expr.Value) : null,
                SclExpr1PostfixExpr postfixExpr => GetSymbol(postfixExpr.PostfixExpr),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclSymbol GetSymbol(SclPostfixExpr expr)
        {
            CheckTimeout();
            return GetSymbol(expr.InfixExpr);
        }

        private ISclSymbol GetSymbol(SclInfixExpr expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclPrefixExpr prefixExpr => GetSymbol(prefixExpr),
                ISclBinaryExpr binaryExpr => GetSymbol(binaryExpr),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclSymbol GetSymbol(SclPrefixExpr expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclPrefixSimpleExpr simpleExpr => GetSymbolPrivate(simpleExpr.Expr),
                SclPrefixOperatorExpr operatorExpr => GetSymbol(operatorExpr),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// Both operands must resolve to scope types. The operator is then looked up in the left
        /// type with the right type as its only argument. For 1 + 2L, "+" is matched in scala.Int
        /// against scala.Long.
        /// </summary>
        private ISclSymbol GetSymbol(ISclBinaryExpr expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();

            var leftType = ResolveType(expr.Left, sym) as ISclScopeSymbol;
            var rightType = ResolveType(expr.Right, sym) as ISclScopeSymbol;

            if (leftType != null && rightType != null)
            {
                return GetFunctionSymbol(expr.Operator.Text, new List<ISclSymbol>() { rightType }, null, leftType);
            }

            return null;
        }

        private string GetSymbolName(ISclAst node) => node switch
        {
            SclPackage package => package.GetName(),
            SclPath path => path.GetName(),
            SclPrefixExpr expr => expr.GetName(),
            SclValDcl val => val.GetName(),
            SclVarDcl varDcl => varDcl.GetName(),
            _ => string.Empty
        };

        /// <summary>
        /// Returns a function signature, given its name and argumentTypes.
        /// Ex: GetFunctionSignature("someFunc", new []{ intType, _Seq{List[Int]} }) returns
        /// "someFunc(Int, scala._Seq[scala.collection.immutable.List[Int]]" assuming that intType and the _Seq have
        /// the respective names.
        /// </summary>
        /// <param name="functionName">Name of the function</param>
        /// <param name="argTypes">Argument types array</param>
        /// <returns>String representing the function declaration signature</returns>
        private string GetFunctionSignature(string functionName, params ISclSymbol[] argTypes)
        {
            // Null argument types become "_", and no spaces are inserted. So f with Int and an
            // unknown type gives "f(scala.Int,_)".
            var args = argTypes.Select(a => a?.FullName ?? "_").ToArray();
            return functionName + $"({string.Join(",", args)})";
        }

        /// <summary>
        /// The operator is first looked up as a one-argument function in the operand's own type.
        /// For the four unary operators, the "unary_" member is tried next, so -x can resolve to
        /// unary_- on x's type.
        /// </summary>
        private ISclSymbol GetSymbol(SclPrefixOperatorExpr expr)
        {
            CheckTimeout();

            string prefixOperation = expr.Operator.Text;
            SclSimpleExprBase operand = expr.Expr;
            ISclSymbol symbol = null;

            if (ResolveType(operand, null) is ISclScopeSymbol operandType)
            {
                symbol = GetFunctionSymbol(prefixOperation, new List<ISclSymbol>() { operandType }, null, operandType);
                if (symbol == null && unaryOperators.Contains(prefixOperation))
                {
                    symbol = operandType.GetSymbol($"unary_{prefixOperation}") as ISclFunctionSymbol;
                }
            }

            return symbol;
        }

        /// <summary>
        /// The lock keeps start and finish entries from concurrent resolvers from interleaving with
        /// each other's scope bookkeeping.
        /// </summary>
        private void OpenLogScope(string functionName, string nodeName)
        {
            lock (LockObj)
            {
                var moduleName = Source?.Name;
                logger?.OpenLogScope($"START {functionName} for node with name '{nodeName}' - [{moduleName}]", moduleName);
            }
        }

        private void CloseLogScope(string functionName, string nodeName)
        {
            lock (LockObj)
            {
                var moduleName = Source?.Name;
                logger?.CloseLogScope($"FINISH {functionName} for node with name '{nodeName}' - [{moduleName}]", moduleName);
            }
        }

        public IScope GetSymbolScope(string name)
        {
            return ScopeHelper.GetSymbolScope(this, GetSymbolKey(name));
        }

        /// <summary>
        /// Returns the declared type together with its concrete instantiation for the given
        /// type-parameter bindings. The concrete type is null when the declared type is.
        /// </summary>
        public static (ISclTypeSymbol type, ISclTypeSymbol concreteType) GetConcreteSymbol(ISclSymbolWithType symbol, IDictionary<string, ISclTypeSymbol> concreteInfo, ISclSymbolResolver symbolResolver, IList<ISclTypeSymbol> parents)
        {
            var resultType = symbol.ResolveType(symbolResolver);
            ISclTypeSymbol concreteType = null;
            if (resultType != null)
            {
                concreteType = resultType.CreateConcreteSymbol(concreteInfo, symbolResolver, parents) as ISclTypeSymbol;
            }

            return (resultType, concreteType);
        }

        private ISclSymbol ResolveSymbolIfGeneric(string name)
        {
            if (IsGenericWithConcreteType(name))
            {
                return BuildGenericFromConcreteTypeName(name);
            }

            return null;
        }

        /// <summary>
        /// "List[Int]" qualifies; "List" and "List[Int].x" do not.
        /// </summary>
        private bool IsGenericWithConcreteType(string name)
        {
            return name != null && name.Contains("[") && name.EndsWith("]");
        }

        /// <summary>
        /// Parses the type arguments and resolves them, dropping any that are not types. It then
        /// finds a same-named generic with that many parameters. The concrete name uses the
        /// generic's real prefix, so "Box[Int]" against generic "pkg.Box[T]" gives
        /// "pkg.Box[scala.Int]". An existing concrete type under that name is reused. Otherwise one
        /// is created, and a "_" member is added describing its element.
        /// </summary>
        private ISclSymbol BuildGenericFromConcreteTypeName(string name)
        {
            var polymorphTypeParameters = GenericsHelper.GetTypeParameters(name).ToArray();

            var concreteTypes = GetConcreteTypes(polymorphTypeParameters).ToArray();
            var prefixTypeName = GenericsHelper.GetGenericName(name);

            var (genericSymbol, concreteInfo) = GetGenericCandidate(prefixTypeName, concreteTypes);

            prefixTypeName = GenericsHelper.GetGenericName(genericSymbol?.FullName);
            var concreteName = GetConcreteName(prefixTypeName, concreteTypes.Select(x => x.FullName));

            if (name != concreteName)
            {
                // generateIfGeneric is false here so this lookup cannot come back into generic
                // construction for the same name.
                var concreteCandidate = GetSymbolPrivate(concreteName, false);
                if (concreteCandidate != null)
                {
                    return concreteCandidate;
                }
            }

            if (genericSymbol != null && concreteInfo != null && concreteInfo.Any())
            {
                var concreteType = CreateConcrete(genericSymbol, concreteName, concreteInfo);
                // Names starting with Tuple get no "_" member. Other concrete types get one, which
                // ascription and underscore resolution later read.
                var underscoreSymbol = name.StartsWith("Tuple") ? null : CreateUnderscoreSymbol(concreteTypes);

                if (underscoreSymbol != null)
                {
                    (concreteType as ISclScopeSymbol)?.AddSymbol(underscoreSymbol);
                }

                return concreteType;
            }

            return genericSymbol;
        }

        private string GetConcreteName(string prefixName, IEnumerable<string> concreteTypes)
        {
            if (string.IsNullOrEmpty(prefixName)) return string.Empty;
            return $"{prefixName}[{string.Join(",", concreteTypes)}]";
        }

        /// <summary>
        /// Candidates are global scope symbols named "prefix[" that are not placeholders, objects
        /// or types already made concrete. For a qualified prefix, they are replaced by members of
        /// the parent scope named "base[". The first candidate whose type parameters bind cleanly
        /// is chosen. Otherwise the result is null with an empty map.
        /// </summary>
        private (ISclScopeSymbol, IDictionary<string, ISclTypeSymbol>) GetGenericCandidate(string prefixTypeName, IEnumerable<ISclTypeSymbol> concretes)
        {
            var concreteTypes = concretes.ToArray();
            var sameNameGenericSymbols = GetSymbols().OfType<ISclScopeSymbol>()
                                                     .Where(x => !(x is ISclUnresolvedSymbol) &&
                                                                 !(x is ISclClassSymbol { Kind: SclSymbolKind.Object }))
                                                     .Where(x => (x as ISclTypeSymbol)?.IsConcreteFromGeneric == false)
                                                     .Where(x => x.Name.StartsWith(prefixTypeName + "["))
                                                     .ToArray();

            // If the generic symbol candidate CANNOT be resolved, we will look for it in the parent scope
            if (prefixTypeName.Contains("."))
            {
                var parentSymbolNameIndex = prefixTypeName.LastIndexOf(".");
                var parentSymbolName = prefixTypeName.Remove(prefixTypeName.LastIndexOf("."));
                var baseSymbolName = prefixTypeName.Remove(0, parentSymbolNameIndex + 1);

                sameNameGenericSymbols = (GetSymbolPrivate(parentSymbolName) as ISclScopeSymbol)?.GetAllSymbols()
                                                                                                 .OfType<ISclScopeSymbol>()
                                                                                                 .Where(x => x.Name.StartsWith(baseSymbolName + "["))
                                                                                                 .ToArray();
            }


            if (sameNameGenericSymbols != null && sameNameGenericSymbols.Any())
            {
                foreach (var candidateSymbol in sameNameGenericSymbols)
                {
                    if (TryMatchGenericTypeParams(candidateSymbol, concreteTypes.ToArray(), out var concreteTypesMatch))
                    {
                        return (candidateSymbol, concreteTypesMatch);
                    }
                }
            }

            return (null, new Dictionary<string, ISclTypeSymbol>());
        }

        /// <summary>
        /// Binds type parameters to concrete types by position. The counts must be equal. A
        /// repeated parameter must bind to the same symbol each time, so "Pair[A,A]" with Int and
        /// String fails.
        /// </summary>
        private bool TryMatchGenericTypeParams(ISclScopeSymbol genericSymbol, ISclTypeSymbol[] concreteTypes, out IDictionary<string, ISclTypeSymbol> concreteTypesMatch)
        {
            var polymorphTypeParameters = GenericsHelper.GetTypeParameters(genericSymbol.Name);
            concreteTypesMatch = new Dictionary<string, ISclTypeSymbol>();

            if (polymorphTypeParameters.Count() != concreteTypes.Length)
            {
                return false; // it's impossible to match.
            }

            int index = 0;
            foreach (var concrete in polymorphTypeParameters)
            {
                if (concreteTypesMatch.ContainsKey(concrete))
                {
                    if (concreteTypesMatch[concrete] != concreteTypes[index])
                    {
                        return false;
                    }
                }
                concreteTypesMatch[concrete] = concreteTypes[index];
                index++;
            }
            return true;
        }

        /// <summary>
        /// Non-type results are dropped. That can shorten the list, so TryMatchGenericTypeParams
        /// then rejects candidates on count.
        /// </summary>
        private IEnumerable<ISclTypeSymbol> GetConcreteTypes(IEnumerable<string> concreteNames)
        {
            return concreteNames
                .Select(x => GetSymbolPrivate(x) as ISclTypeSymbol)
                .Where(x => x != null);
        }

        /// <summary>
        /// The concrete type is first looked up in the generic's own scope under its concrete name.
        /// Only a class generic can be instantiated when it is absent. A generic with no scope
        /// gives null.
        /// </summary>
        private ISclTypeSymbol CreateConcrete(ISclScopeSymbol genericSymbol, string concreteTypeName, IDictionary<string, ISclTypeSymbol> concreteInfo)
        {
            var genericScope = GetSymbolScope(genericSymbol.FullName);
            if (genericScope == null)
            {
                return null;
            }

            var concreteType = ScopeHelper.GetSymbol(genericScope, concreteTypeName) as ISclTypeSymbol;
            if (concreteType == null && genericSymbol is ISclClassSymbol genericClassSymbol)
            {
                concreteType = genericClassSymbol.CreateConcreteSymbol(concreteInfo, this, new List<ISclTypeSymbol>()) as ISclClassSymbol;
            }

            return concreteType;
        }

        /// <summary>
        /// With one type argument, "_" is a val of that type. With several, it is a val of the
        /// matching tuple type, looked up by short names. If that tuple type cannot be resolved, no
        /// member is made.
        /// </summary>
        private ISclSymbol CreateUnderscoreSymbol(IEnumerable<ISclTypeSymbol> concreteTypes)
        {
            if (concreteTypes.Count() == 1)
            {
                var symbolType = concreteTypes.First();
                return new SclValSymbol(
                    "_",
                    symbolType.FullName,
                    symbolType.LibraryName,
                    symbolType.PackageName,
                    symbolType.Origin,
                    symbolType.FullName,
                    SclScopeKind.Regular,
                    AccessModifier.Public);
            }

            var typeNames = string.Join(",", concreteTypes.Select(x => x.Name));
            // Int and String give "Tuple2[Int,String]", built from short names, not full names.
            var tupleName = $"Tuple{concreteTypes.Count()}[{typeNames}]";
            if (GetSymbolPrivate(tupleName, true) is ISclTypeSymbol tupleType)
            {
                return new SclValSymbol(
                    "_",
                    tupleType.FullName,
                    tupleType.LibraryName,
                    tupleType.PackageName,
                    tupleType.Origin,
                    tupleType.FullName,
                    SclScopeKind.Regular,
                    AccessModifier.Public);
            }

            return null;
        }

        /// <summary>
        /// The budget counts only the sub-expression from the parent up to this tail, not the whole
        /// parent expression.
        /// </summary>
        public ISclSymbol GetSymbolWithParent(SclTailExpr tail, SclSimpleExprBase parent)
        {
            var nodeName = tail.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbolWithParent), nodeName);
                var nodesToResolve = parent.SubExpr(tail).DescendentCompounds(true).Count();
                InitializeTimeout(nodesToResolve);
                return GetSymbolWithParentPrivate(tail, parent);
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, tail, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolWithParent), nodeName);
            }
        }

        public ISclSymbol GetSymbolWithParent(SclPath1Id path1Id, SclPath parent)
        {
            var nodeName = path1Id.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbolWithParent), nodeName);
                var nodesToResolve = parent.SubExpr(path1Id).DescendentCompounds(true).Count();
                InitializeTimeout(nodesToResolve);
                return GetSymbolWithParentPrivate(path1Id, parent);
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, path1Id, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolWithParent), nodeName);
            }
        }

        private ISclSymbol GetSymbol(SclCallFunctionExpr expr)
        {
            CheckTimeout();
            return GetSymbol(expr, ScopeHelper.GetCurrentScope(this) as ISclScopeSymbol);
        }

        /// <summary>
        /// The called part is resolved first. Its type then serves as the scope for the tail
        /// selections and calls that follow.
        /// </summary>
        private ISclSymbol GetSymbol(SclCallFunctionExpr expr, ISclScopeSymbol sym)
        {
            CheckTimeout();

            var callFunctionResult = GetSymbol(expr.CallFunction, sym);
            if (expr.TailExpr.IsEmpty)
            {
                return callFunctionResult;
            }

            return GetSymbol(expr.TailExpr, callFunctionResult?.ResolveType(this) as ISclScopeSymbol);
        }

        /// <summary>
        /// Each resolved member moves the scope to its type, or to itself when it is a scope. The
        /// walk stops on a null or placeholder, which is returned.
        /// </summary>
        private ISclSymbol GetSymbol(Sequence<SclTailExpr> tailExpr, ISclScopeSymbol scope = null)
        {
            CheckTimeout();

            ISclSymbol result = null;

            foreach (var tail in tailExpr)
            {
                CheckTimeout();
                // Get symbol for the tail element
                result = GetSymbol(tail, scope);
                if (result is ISclUnresolvedSymbol)
                {
                    break;
                }

                if (result == null)
                {
                    break;
                }

                scope = (result as ISclSymbolWithType)?.ResolveType(this) as ISclScopeSymbol ?? result as ISclScopeSymbol;
            }

            return result;
        }

        private ISclSymbol GetSymbol(SclTailExpr tail, ISclScopeSymbol scope = null)
        {
            CheckTimeout();
            return tail switch
            {
                SclTailCallFunction methodCall => GetSymbol(methodCall, scope),
                SclTailExprDotId dotId => GetSymbol(dotId, scope),
                _ => null
            };
        }

        private ISclSymbol GetSymbol(SclTailExprDotId dotId, ISclScopeSymbol scope = null)
        {
            CheckTimeout();

            if (scope == null)
            {
                return GetSymbolPrivate(dotId.Id.GetName());
            }

            return scope.GetSymbol(dotId.Id.GetName());
        }

        /// <summary>
        /// Collects argument types and names across every argument list of the call and resolves
        /// the function by name in sym. Failing that, it tries "apply" on the type of a val, var,
        /// class or parameter with that name. Last, it accepts a parameterless "name()" function.
        /// </summary>
        private ISclFunctionSymbol GetSymbol(SclTailCallFunction expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();

            List<ISclSymbol> argExprsTypes = new List<ISclSymbol>();
            List<string> argExprsNames = new List<string>();

            foreach (var args in expr.Arguments)
            {
                CheckTimeout();
                var names = args.GetArgumentsNames();
                if (names != null && names.Any())
                {
                    argExprsNames.AddRange(names.ToList());
                }

                var types = ResolveType(args, sym);
                // An empty list after earlier arguments adds one null slot, so f(a)() records [A,
                // null]. A leading empty list adds nothing.
                if (!types.Any() && argExprsTypes.Any()) argExprsTypes.Add(null);
                else argExprsTypes.AddRange(types.ToList());
            }

            var functionSymbol = GetFunctionSymbol(expr.Id.GetName(), argExprsTypes, argExprsNames, sym);

            if (functionSymbol == null)
            {
                var candidateSymbol = GetApplyCandidateTypeSymbol(expr);
                var isValidCandidateTypeSymbol = candidateSymbol is SclValSymbol || candidateSymbol is SclVarSymbol ||
                                                 candidateSymbol is SclClassSymbol || candidateSymbol is SclParamSymbol;
                if (candidateSymbol != null && isValidCandidateTypeSymbol)
                {
                    functionSymbol = GetFunctionSymbol("apply", argExprsTypes, argExprsNames,
                        candidateSymbol.ResolveType(this) as ISclScopeSymbol);
                }

                functionSymbol ??= GetFunctionSymbolByName(expr);
            }

            return functionSymbol;
        }

        /// <summary>
        /// When the name itself is not found, a "name()" function's return type is used as the
        /// candidate, so getter-like calls can still reach apply.
        /// </summary>
        private ISclSymbolWithType GetApplyCandidateTypeSymbol(SclTailCallFunction expr)
        {
            var name = expr.Id.GetName();
            var candidate = GetSymbolPrivate(name, true);
            if (candidate == null)
            {
                if (GetSymbolPrivate(name + "()", true) is ISclSymbolWithType withParentheses)
                {
                    return withParentheses.ResolveType(this) as ISclSymbolWithType;
                }
            }

            return candidate as ISclSymbolWithType;
        }

        private ISclSymbol GetSymbol(SclSimpleExpr expr)
        {
            CheckTimeout();
            return GetSymbolForSimpleExpr(expr, _ => Action.Continue);
        }

        private ISclSymbol GetSymbol(SclType type, ISclScopeSymbol sym)
        {
            CheckTimeout();

            if (sym == null)
            {
                return GetSymbolPrivate(type);
            }

            return sym.GetSymbol(type.GetName());
        }

        /// <summary>
        /// Starts from the single expression's symbol, or its type when there is no symbol, and
        /// walks the tails. An argument list resolves lastName as a function in the current
        /// receiver scope. A trailing call is resolved in the receiver and discarded if it is not a
        /// member there. A dot selection first finishes any pending curried call, then moves into
        /// the selected member.
        /// </summary>
        private ISclSymbol GetSymbolForSimpleExpr(SclSimpleExpr expr, Func<SclTailExpr, Action> stopCondition)
        {
            CheckTimeout();
            var typeArgument = expr.TailExpr.FirstOrDefault() as SclTailExprTypeArgs;
            ISclSymbol symbol = GetSymbol(expr.SingleExpr, typeArgument)
                                ?? ResolveType(expr.SingleExpr, null, null);

            var symbolWithType = symbol as ISclSymbolWithType;
            var singleExprNames = expr.SingleExpr.GetNames();
            var lastName = singleExprNames.LastOrDefault();
            var argExprsNames = new List<string[]>();
            var argExprsTypes = new List<ISclSymbol[]>();

            // For an implicit apply such as arr(0), the argument list that follows is resolved as
            // apply on arr's type.
            if (IsImplicitCallApplyFunction(expr, symbolWithType, singleExprNames))
            {
                lastName = "apply";
            }

            var stop = false;
            foreach (var tail in expr.TailExpr)
            {
                CheckTimeout();
                if (tail is SclTailExprArgumentExprs argumentExprs)
                {
                    // Arguments are resolved with the receiver's type as scope, so a "_" argument
                    // can bind to that receiver's element.
                    var argExprsType = ResolveType(argumentExprs, symbolWithType?.ResolveType(this) as ISclScopeSymbol).ToArray();

                    var argExprsName = argumentExprs.GetArgumentsNames();
                    var scope = symbolWithType?.ResolveType(this) as ISclScopeSymbol;
                    // A missing or unresolved receiver type falls back to the symbol itself, as
                    // for an object whose functions are its members.
                    if (scope is null or ISclUnresolvedSymbol)
                    {
                        scope = symbol as ISclScopeSymbol;
                    }

                    symbol = GetFunctionSymbol(lastName, argExprsType, argExprsName, scope);

                    argExprsNames.Add(argExprsName);
                    argExprsTypes.Add(argExprsType);

                    symbolWithType = symbol as ISclSymbolWithType;
                }
                else if (tail is SclTailCallFunction callFunction)
                {
                    symbolWithType = symbol as ISclSymbolWithType;
                    var scope = symbolWithType?.ResolveType(this) as ISclScopeSymbol ?? symbol as ISclScopeSymbol;
                    scope = scope is ISclUnresolvedSymbol ? null : scope;

                    // if it cannot resolve the function but there is a resolved scope, the reason might be
                    // the function is defined in the parent class.
                    symbol = ResolveType(callFunction, scope);

                    // if there's a scope and the function call is not in it, the result is wrong.
                    if (scope != null && !scope.GetAllSymbols().Contains(symbol))
                    {
                        symbol = null;
                    }
                }
                else if (tail is SclTailExprDotId dotId)
                {
                    var action = stopCondition.Invoke(tail);
                    if (action == Action.StopAfterwards)
                    {
                        stop = true;
                    }
                    else
                    {
                        if (stop)
                        {
                            break;
                        }

                        if (action == Action.StopNow)
                        {
                            break;
                        }
                    }

                    var lastSymbol = symbol;
                    // With two or more argument lists, the call is resolved again with all
                    // arguments flattened. f(1)(2).g looks up f with [Int, Int] and two parameter
                    // lists before moving to g.
                    if (argExprsTypes.Count > 1)
                    {
                        lastSymbol = GetFunctionSymbolMultipleParameterList(lastName, argExprsNames, argExprsTypes, argExprsTypes.Count);
                    }

                    if (lastSymbol != null)
                    {
                        symbol = lastSymbol;
                    }

                    symbolWithType = symbol as ISclSymbolWithType;
                    var scope = symbolWithType?.ResolveType(this) as ISclScopeSymbol ?? symbol as ISclScopeSymbol;

                    lastName = dotId.Id.GetName();
                    // An unknown receiver makes the whole expression resolve to null rather than
                    // guess the member.
                    if (scope == null || scope is SclUnresolvedSymbol)
                    {
                        return null;
                    }

                    symbol = scope?.GetSymbol(lastName);
                    if (symbol == null)
                    {
                        symbol = GetFunctionWithoutParenthesesSymbol(lastName, scope);
                    }

                    symbolWithType = symbol as ISclSymbolWithType;
                }
            }

            // Covers a curried call at the very end of the expression, where no dot selection
            // triggered the flattened lookup.
            if (symbol == null && argExprsTypes.Count > 1)
            {
                symbol = GetFunctionSymbolMultipleParameterList(lastName, argExprsNames, argExprsTypes, argExprsTypes.Count);
            }

            return symbol;
        }

        private ISclSymbol GetSymbolWithParentPrivate(SclTailExpr tail, SclSimpleExprBase parent)
        {
            CheckTimeout();

            // A parent with no tails is resolved as a whole. Otherwise only the prefix up to the
            // given tail is resolved.
            if (parent.TailExpr.IsEmpty)
            {
                return GetSymbolPrivate(parent);
            }

            var expr = parent.SubExpr(tail);
            return GetSymbolPrivate(expr);
        }

        private ISclSymbol GetSymbolWithParentPrivate(SclPath1Id path1Id, SclPath parent)
        {
            CheckTimeout();

            // The thrown ArgumentException is caught by the public GetSymbolWithParent, logged,
            // and turned into null.
            if (!parent.Paths.Contains(path1Id))
            {
                throw new ArgumentException(
                    $"{nameof(path1Id)} should be contained into {nameof(parent)}.{nameof(parent.Paths)} in order to ensure it is the right parent node.");
            }

            var newPath = parent.SubExpr(path1Id);

            return GetSymbol(newPath, null);
        }

        private ISclFunctionSymbol GetFunctionSymbolByName(SclTailCallFunction tailCallFunction)
        {
            // First try to find the method with no parameters
            var name = tailCallFunction.Id.GetName() + "()";
            // Only a function symbol is accepted; any other symbol found under that name becomes
            // null.
            return GetSymbolPrivate(name, true) as ISclFunctionSymbol;
        }

        /// <summary>
        /// Gets or sets the global symbol resolution timeout per node in milliseconds.
        /// </summary>
        public TimeSpan TimeoutPerNode { get; set; }

        /// <summary>
        /// Gets or sets the global variable indicating when main symbol resolution process will stop.
        /// When 0 then no timeout is ocurring otherwise this variable will containt the time when the
        /// timeout will occur.
        /// </summary>
        public long TimeoutOccursAt { get; set; } = 0;

        /// <summary>
        /// Calculates the timeout for symbol resolution based on a node symbols to resolve count.
        /// </summary>
        /// <param name="nodesToResolve">Nodes to resolve count</param>
        private void InitializeTimeout(int nodesToResolve)
        {
            // MaxValue disables the deadline by setting the zero sentinel that CheckTimeout skips.
            if (TimeoutPerNode == TimeSpan.MaxValue)
            {
                TimeoutOccursAt = 0;
                return;
            }

            // A TimeoutPerNode of 50 ms and 4 nodes give 200 ms, so the deadline is the current
            // TickCount plus 200.
            var millisecondsToWait = (int)Math.Round(this.TimeoutPerNode.TotalMilliseconds * nodesToResolve);
            TimeoutOccursAt = Environment.TickCount + millisecondsToWait;
        }

        /// <summary>
        /// Checks if the timeout has expired.
        /// </summary>
        private void CheckTimeout()
        {
            if (TimeoutOccursAt == 0)
            {
                return;
            }

            if (Environment.TickCount >= TimeoutOccursAt)
            {
                // The exception is not handled here. It unwinds to the public entry point, which
                // logs it and returns null.
                throw new TimeoutException("Symbol resolution has timed out.");
            }
        }

        /// <summary>
        /// Resets the timeout.
        /// </summary>
        private void ResetTimeout()
        {
            TimeoutOccursAt = 0;
        }

        /// <summary>
        /// Output an error log due to an exception thrown at symbol resolution.
        /// </summary>
        /// <param name="exception">Thrown exception</param>
        /// <param name="node">ISclCompound node where symbol resolution error occurred</param>
        /// <param name="nodeName">Node name if node is null</param>
        private void LogSymbolResolutionException(Exception exception, ISclCompound node, string nodeName)
        {
            // Builds a multi-line report of message, node name, type, line, printed statement,
            // module and stack trace. Each missing piece is replaced by a "No..." label so the
            // report always has every line.
            var message = new StringBuilder();
            message.AppendLine($"An error occured at symbol resolution: {exception.Message}");

            var theNodeName = node?.GetName() ?? nodeName ?? "NoNodeName";
            message.AppendLine($"Node name: {theNodeName}");

            var typeName = node?.GetType().FullName ?? "NoNodeType";
            message.AppendLine($"Node type: {typeName}");

            var nodeLineNumber = node?.GetLine(Source?.GetLocatorToken() ?? new AstLocatorToken()) ?? "NoLineNumber";
            message.AppendLine($"Line: {nodeLineNumber}");

            var nodeStatement = (node != null ? NodesHelper.Print(node, false) : null) ?? "NoStatement";
            message.AppendLine($"Statement: {nodeStatement}");

            var moduleName = Source?.Name ?? "NoModuleName";
            message.AppendLine($"Module name: '{moduleName}'");

            message.Append($"Stack trace: {exception.StackTrace}");

            var messageToLog = message.ToString();
            // The file name and separator are passed as structured logging arguments ahead of the
            // report.
            logger?.LogError("{FileName}{Separator}{Message}",
                Source?.Name, "₡", messageToLog);
        }

        /// <summary>
        /// Counts null, any placeholder, and any full name containing the unresolved generic prefix
        /// as unresolved.
        /// </summary>
        public static bool IsUnresolvedType(ISclTypeSymbol type)
        {
            return type == null || type is ISclUnresolvedSymbol || type.FullName.Contains(UnresolvedGenericTypeParamPrefix);
        }
        #endregion
    }
}
