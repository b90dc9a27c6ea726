/*
 * Works out the static Scala type of parsed expressions and picks the function overload that a
 * call's argument types fit. The public ResolveType entry sets a timeout budget, then a family of
 * private ResolveType overloads splits the tree by node kind, each calling CheckTimeout first.
 * Calls land in GetFunctionSymbol, which tries an exact signature, then widening-cast candidates,
 * then named or positional matching, then varargs (_Seq*), and finally all arguments wrapped as
 * one tuple. Types are compared through HasEquivalent, which handles widening, aliases, deferred
 * lambdas and Seq element types. Everything shares the resolver's scope stack and its single
 * timeout deadline.
 */
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.Common.SymbolTable;
using Zenletia.Common.AST;
using System;
using Snowflake.SnowConvert.Scala.Tools;
using Snowflake.SnowConvert.Scala.AST;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Zenletia.Common.Store;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    public partial class SclSymbolResolver
    {
        #region Types
        /// <summary>
        /// Each key names the next wider type that HasEquivalent may widen to. For example
        /// scala.Byte goes to Short, then Int, Long, Float, Double and finally Any, so a Byte
        /// argument matches a Long parameter after three steps. Char joins the chain at Int.
        /// String, Boolean and Double go straight to Any, and Any maps to null, which ends the
        /// walk. A type that is not a key, such as a user class, never widens.
        /// </summary>
        private readonly IDictionary<string, string> typeEquivalent = new Dictionary<string, string>()
        {
            { "scala.Byte", "scala.Short" },
            { "scala.Short", "scala.Int" },
            { "scala.Int", "scala.Long" },
            { "scala.Long", "scala.Float" },
            { "scala.Float", "scala.Double" },
            { "scala.Char", "scala.Int" },
            { "scala.String", "scala.Any" },
            { "scala.Boolean", "scala.Any" },
            { "scala.Double", "scala.Any" },
            { "scala.Any", null }
        };

        /// <summary>
        /// Single-digit rank strings keyed by short type names, not full names. GetCommonType uses
        /// them to pick the wider branch type. GetPrecedenceTypeNumber concatenates them to order
        /// overload candidates so that narrower parameter lists are tried first. byte.Parse is
        /// applied to these values, so they must stay numeric.
        /// </summary>
        private readonly IDictionary<string, string> typePrecedence = new Dictionary<string, string>()
        {
            { "Byte", "0" },
            { "Short", "1" },
            { "Char", "2" },
            { "Int", "3" },
            { "Long", "4" },
            { "Float", "5" },
            { "Double", "6" },
            { "String", "7" },
            { "Boolean", "8" },
            { "Any", "9" }
        };

        /// <summary>
        /// Resolution falls back through three stages. The exact and cast-based match comes first.
        /// If that fails and every argument type is known, vararg functions are tried. Last, the
        /// arguments are packed into one tuple and the lookup is retried. That lets a call with Int
        /// and String arguments match a function whose only parameter is
        /// scala.Tuple2[scala.Int,scala.String].
        /// </summary>
        public ISclFunctionSymbol GetFunctionSymbol(string name, IList<ISclSymbol> paramTypes, IList<string> paramNames = null, ISclScopeSymbol scope = null, int paramListCount = 1)
        {
            var functionSymbol = ResolveFunctionSymbol(name, paramTypes, paramNames, scope, paramListCount);
            // AreValidParamTypes is false for an empty list or any null type, so zero-argument
            // calls and calls with unknown argument types never reach the vararg or tuple
            // fallbacks. They return whatever the first attempt gave, possibly null.
            if (functionSymbol == null && AreValidParamTypes(paramTypes))
            {
                // If there is no type -> no Exception, it may be a context.prop error
                functionSymbol = ResolveFunctionParameterAsterisk(name, paramTypes, scope, paramListCount);
                if (functionSymbol == null)
                {
                    // The retry keeps the original paramNames. If any names were given,
                    // ResolveFunctionSymbol takes its by-match route for the tuple attempt too.
                    var newParamTypes = new List<ISclSymbol>() { GenerateTupleParamType(paramTypes) };
                    functionSymbol = ResolveFunctionSymbol(name, newParamTypes, paramNames, scope, paramListCount);
                }
            }

            return functionSymbol;
        }
        #endregion

        #region ResolveType
        /// <summary>
        /// Public entry that wraps the private dispatch. It opens a log scope and sets the deadline
        /// to TimeoutPerNode times the compound count from DescendentCompounds(true). Any
        /// exception, including a TimeoutException from CheckTimeout or a NotSupportedException in
        /// debug mode, is logged and turned into null. The finally block clears the deadline so a
        /// later call does not inherit an expired one.
        /// </summary>
        public ISclTypeSymbol ResolveType(ISclCompound node)
        {
            string nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(ResolveType), nodeName);
                // With 4 compounds and a TimeoutPerNode of 50 ms, the whole resolution must finish
                // within 200 ms.
                int nodesToResolve = node.DescendentCompounds(true).Count();
                InitializeTimeout(nodesToResolve);
                return ResolveTypePrivate(node);
            }
            catch (Exception ex)
            {
                LogSymbolResolutionException(ex, node, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(ResolveType), nodeName);
            }
        }

        /// <summary>
        /// Top-level dispatch for the node kinds a caller may pass in. Any other kind goes to
        /// ManageUnresolvedTypeSymbol, which throws in DebugMode and otherwise returns an
        /// unresolved placeholder rather than null.
        /// </summary>
        private ISclTypeSymbol ResolveTypePrivate(ISclAst node)
        {
            CheckTimeout();
            if (node == null)
            {
                return null;
            }

            return node switch
            {
                SclExpr expr => ResolveType(expr),
                SclSimpleExpr expr => ResolveType(expr),
                SclInfixExpr expr => ResolveType(expr),
                SclFunDef expr => ResolveType(expr),
                _ => ManageUnresolvedTypeSymbol(node.GetType().FullName, $"Node of type '{node.GetType().FullName}' is not supported")
            };
        }

        private bool AreValidParamTypes(IEnumerable<ISclSymbol> paramTypes)
        {
            return paramTypes.Any() && !paramTypes.Any(x => x == null);
        }

        /// <summary>
        /// Builds the tuple name from the argument full names. Int and String give
        /// "scala.Tuple2[scala.Int,scala.String]". Lookup runs with generateIfGeneric set, so a
        /// concrete tuple type can be built from the generic Tuple2 definition if none exists yet.
        /// </summary>
        private ISclSymbol GenerateTupleParamType(IEnumerable<ISclSymbol> paramTypes)
        {
            var tupleType = $"scala.Tuple{paramTypes.Count()}[{string.Join(",", paramTypes.Select(x => x.FullName))}]";
            return GetSymbolPrivate(tupleType, true);
        }

        /// <summary>
        /// Named arguments or more than one parameter list always go to GetFunctionSymbolByMatch.
        /// Otherwise, three steps run in order. First an exact lookup of the signature string, in
        /// the given scope and then the scope stack. Then a ranked scan of same-named functions
        /// with ParamCastMatch. Last, the by-match route, reached only when the exact lookup
        /// returned nothing at all.
        /// </summary>
        private ISclFunctionSymbol ResolveFunctionSymbol(string name, IList<ISclSymbol> paramTypes, IList<string> paramNames = null, ISclScopeSymbol scope = null, int paramListCount = 1)
        {
            // The == true comparison treats a null paramNames list like an empty one.
            var mustResolveByMatch = paramNames?.Any() == true || paramListCount != 1;
            if (!mustResolveByMatch)
            {
                // The signature is built from argument full names, for example
                // "max(scala.Int,scala.Int)". A null argument type becomes "_".
                var signature = GetFunctionSignature(name, paramTypes.ToArray());

                // The exact lookup can return a symbol that is not a function, such as an
                // unresolved placeholder. In that case the by-match fallback further down is
                // skipped and null is returned after the cast scan.
                var symbol = scope?.GetSymbol(signature) ?? GetSymbolPrivate(signature, true);
                if (symbol is ISclFunctionSymbol functionSymbol)
                {
                    return functionSymbol;
                }

                // Candidates come from the explicit scope plus every symbol GetSymbols returns.
                // Distinct drops a function that appears in both sets, so it is not tested twice.
                var functionCandidatesSymbols = ((scope?.GetAllSymbols().OfType<ISclFunctionSymbol>()) ?? Enumerable.Empty<ISclFunctionSymbol>())
                    .Concat(GetSymbols().OfType<ISclFunctionSymbol>() ?? Enumerable.Empty<ISclFunctionSymbol>())
                    .Distinct();

                // Candidates arrive in precedence order, so narrower signatures win. For a Byte
                // argument, f(Int) has rank "3" and f(Long) has rank "4". f(Int) is tried first
                // and matches because Byte widens to Short and then Int.
                foreach (var function in GetFunctionCandidatesSymbols(name, functionCandidatesSymbols, paramTypes.Count, paramListCount))
                {
                    // ParamCastMatch demands equal counts. Candidates that passed the filter with
                    // extra parameters are therefore rejected here and can only match through the
                    // by-match route.
                    if (ParamCastMatch(function.ParameterTypes, paramTypes))
                    {
                        return function;
                    }
                }

                if (symbol == null)
                {
                    return GetFunctionSymbolByMatch(name, paramTypes, paramNames, scope, paramListCount);
                }
            }
            else
            {
                return GetFunctionSymbolByMatch(name, paramTypes, paramNames, scope, paramListCount);
            }

            return null;
        }

        /// <summary>
        /// Flattens curried argument lists before lookup. f(a)(b, c) becomes three names and three
        /// types. paramListCount is passed on, which forces the by-match route in
        /// ResolveFunctionSymbol.
        /// </summary>
        private ISclFunctionSymbol GetFunctionSymbolMultipleParameterList(string name, IList<string[]> argExprsNames, IList<ISclSymbol[]> argExprsTypes, int paramListCount)
        {
            var argumentNames = argExprsNames.SelectMany(e => e).ToArray();
            var argumentTypes = argExprsTypes.SelectMany(e => e).ToArray();

            return GetFunctionSymbol(name, argumentTypes, argumentNames, null, paramListCount);
        }

        /// <summary>
        /// An expression-bodied def takes the type of its body expression. A block-bodied def goes
        /// to the SclFunDefBlock overload, which gives null.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclFunDef node)
        {
            CheckTimeout();
            return node switch
            {
                SclFunDefBlock block => ResolveType(block),
                SclFunDefExpr expr => ResolveType(expr.Expr),
                _ => ManageUnresolvedTypeSymbol(node.GetType().FullName, $"Node of type '{node.GetType().FullName}' is not supported")
            };
        }

        private ISclTypeSymbol ResolveType(SclFunDefBlock expr)
        {
            return null;
        }

        /// <summary>
        /// sym is the receiver scope handed down so that a "_" placeholder further down the tree
        /// can read that receiver's "_" member.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclExpr expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclExprExpr1 exprExpr1 => ResolveType(exprExpr1.Expr, sym),
                SclExprLambda lambda => ResolveType(lambda),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// With explicit parameter types, the lambda is resolved right away into a type named
        /// "lambda[P1,...,R]". Without them, a SclLambdaResolutionSymbol is returned that keeps the
        /// node and parameter names. AreLambdaEquivalent later resolves it against a candidate
        /// function's expected parameter types.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclExprLambda expr)
        {
            CheckTimeout();

            // Lambda name is unique
            var lambdaName = expr.GetLambdaName(Source?.GetLocatorToken() ?? new AstLocatorToken());
            var parameterNames = expr.GetParameterNames();

            if (expr.HasTypeNames())
            {
                var currentScope = ScopeHelper.GetCurrentScope(this) as ISclScopeSymbol;
                List<ISclSymbol> parameterTypes = expr.GetParameterTypes()
                                                     .Select(x => {
                                                         var symbol = GetSymbolPrivate(x, true);
                                                         // An unknown parameter type name becomes an
                                                         // unresolved placeholder qualified with the current
                                                         // scope's full name. The list keeps one entry per
                                                         // parameter, so positions still line up.
                                                         return symbol ?? CreateUnresolvedTypeSymbol(x, currentScope);
                                                     })
                                                     .ToList();

                // The body is resolved inside the lambda's own scope. If that scope cannot be
                // opened or resolution throws, the return type falls back to a placeholder named
                // after the lambda.
                ISclTypeSymbol returnType = Resolve_LambdaScope(lambdaName, parameterNames, parameterTypes, expr) ?? CreateUnresolvedTypeSymbol(lambdaName, currentScope);
                // For (x: Int) => ..., with a body resolving to scala.Int, the name is
                // "lambda[scala.Int,scala.Int]". The return type is always the last element.
                var lambdaTypeName = $"lambda[{string.Join(",", parameterTypes.Select(x => x.FullName))},{returnType.FullName}]";
                return GetSymbolPrivate(lambdaTypeName, true) as ISclTypeSymbol;
            }

            return new SclLambdaResolutionSymbol(lambdaName, parameterNames, expr);
        }

        /// <summary>
        /// Control-flow forms such as while, do, for, throw and assignment take the type of their
        /// inner expression. A return without a value gives null.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclExpr1 expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclIfExpr1 ifExpr => ResolveType(ifExpr),
                SclWhileExpr1 whileExpr => ResolveType(whileExpr.Expr),
                SclTryExpr1 tryExpr => ResolveType(tryExpr.TryClause),
                SclDoExpr1 doExpr => ResolveType(doExpr.Expr),
                SclForExpr1 forExpr => ResolveType(forExpr.Expr),
                SclThrowExpr1 throwExpr => ResolveType(throwExpr.Expr),
                SclReturnExpr1 returnExpr => returnExpr.Expr.HasValue ? ResolveType(returnExpr.Expr.Value) : null,
                SclIdAssignExpr1 idAssignExpr => ResolveType(idAssignExpr.Expr),
                SclExpr1PostfixExpr postfixExpr => ResolveType(postfixExpr, sym),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclTypeSymbol ResolveType(SclExpr1PostfixExpr expr, ISclScopeSymbol sym)
        {
            CheckTimeout();
            return expr switch
            {
                SclExpr1PostfixAscription ascription => ResolveType(ascription, sym),
                _ => ResolveType(expr.PostfixExpr, sym)
            };
        }

        /// <summary>
        /// Handles a vararg ascription such as xs: _*. The receiver type's "_" member, which
        /// BuildGenericFromConcreteTypeName adds to concrete generics, supplies the element type. A
        /// receiver whose "_" is scala.Int yields "_Seq*[scala.Int]". The result is null when the
        /// receiver is not a scope or has no "_".
        /// </summary>
        private ISclTypeSymbol ResolveType(SclExpr1PostfixAscription expr, ISclScopeSymbol sym)
        {
            CheckTimeout();

            var symbol = ResolveType(expr.PostfixExpr, sym) as ISclScopeSymbol;
            if (symbol == null)
            {
                return null;
            }

            var value = symbol.GetSymbol("_") as ISclSymbolWithType;
            if (value == null)
            {
                return null;
            }

            var valueKind = value.ResolveType(this);
            return GetSymbolPrivate("_Seq*[" + valueKind.FullName + "]", true) as ISclTypeSymbol;
        }

        /// <summary>
        /// An if without else takes the then-branch type. If the then-branch is Null, the else type
        /// is used, so if (c) null else "a" gives String. Otherwise the two branch types are merged
        /// by GetCommonType.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclIfExpr1 expr)
        {
            CheckTimeout();

            var thenType = ResolveType(expr.ThenExpr);
            if (!expr.Else.HasValue)
            {
                return thenType;
            }

            var elseType = ResolveType(expr.Else.Value.Expr);
            if (thenType != null && thenType.Name.Equals("Null"))
            {
                return elseType;
            }

            return GetCommonType(thenType, elseType);
        }

        /// <summary>
        /// Picks the type for two branches. Equal types, or an unresolved second type, give the
        /// first type. An unresolved first type gives the second. If both are ranked, the higher
        /// rank wins, so Int (3) and Double (6) give Double. If only the first is ranked it wins;
        /// otherwise the second is returned. IsUnresolvedType counts null as unresolved, so a null
        /// side yields the other side.
        /// </summary>
        private ISclTypeSymbol GetCommonType(ISclTypeSymbol firstType, ISclTypeSymbol secondType)
        {
            if (firstType == secondType || IsUnresolvedType(secondType))
            {
                return firstType;
            }

            if (IsUnresolvedType(firstType))
            {
                return secondType;
            }

            typePrecedence.TryGetValue(firstType.Name, out string firstTypePrecedence);
            typePrecedence.TryGetValue(secondType.Name, out string secondTypePrecedence);

            if (firstTypePrecedence != null && secondTypePrecedence != null)
            {
                // Ranks are single digits, so byte.Parse cannot overflow.
                var firstCode = byte.Parse(firstTypePrecedence);
                var secondCode = byte.Parse(secondTypePrecedence);

                if (firstCode < secondCode) return secondType;
                return firstType;
            }

            if (firstTypePrecedence != null) return firstType;
            return secondType;
        }

        private ISclTypeSymbol ResolveType(SclPostfixExpr expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return ResolveType(expr.InfixExpr, sym);
        }

        private ISclTypeSymbol ResolveType(SclInfixExpr expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclPrefixExpr prefixExpr => ResolveType(prefixExpr, sym),
                ISclBinaryExpr binaryExpr => ResolveType(binaryExpr, sym),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclTypeSymbol ResolveType(SclPrefixExpr expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclPrefixSimpleExpr simpleExpr => ResolveType(simpleExpr.Expr, sym),
                SclPrefixOperatorExpr operatorExpr => ResolveType(operatorExpr),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclTypeSymbol ResolveType(SclSimpleExprBase expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclSimpleExpr simpleExpr => ResolveType(simpleExpr, sym),
                SclCallFunctionExpr callFunctionExpr => ResolveType(callFunctionExpr, sym),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// Resolves the called part, then walks the trailing selections and calls using that type
        /// as the scope. An unresolved callee type is returned at once instead of being walked
        /// further.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclCallFunctionExpr expr, ISclScopeSymbol sym)
        {
            CheckTimeout();

            var callFunctionType = (ResolveType(expr.CallFunction, sym) as ISclSymbolWithType)?.ResolveType(this);
            if (expr.TailExpr.IsEmpty)
            {
                return callFunctionType;
            }

            if (callFunctionType is ISclUnresolvedSymbol)
            {
                return callFunctionType;
            }

            return ResolveType(expr.TailExpr, callFunctionType as ISclScopeSymbol);
        }

        /// <summary>
        /// Returns the function symbol itself, not its type. The tail dispatcher calls ResolveType
        /// on the result to get the return type.
        /// </summary>
        private ISclFunctionSymbol ResolveType(SclTailCallFunction expr, ISclScopeSymbol sym)
        {
            CheckTimeout();
            return GetSymbol(expr, sym);
        }

        /// <summary>
        /// Each type argument is looked up in sym when given, otherwise through the scope stack.
        /// Entries that are not type symbols become null.
        /// </summary>
        private ISclTypeSymbol[] ResolveType(SclTypeArgs typeArgs, ISclScopeSymbol sym)
        {
            CheckTimeout();
            return typeArgs.Types.Types.Select(t => GetSymbol(t, sym) as ISclTypeSymbol).ToArray();
        }

        private ISclTypeSymbol ResolveType(SclTryClause expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclTryClauseBlock tryBlock => ResolveType(tryBlock.Block),
                SclTryClauseExpr tryExpr => ResolveType(tryExpr.Expr),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// A type-argument tail is passed into the path lookup so generic functions can be chosen.
        /// If that is the only tail, the single expression's type is the answer. Otherwise the
        /// remaining tails are walked with that type as the scope. The method returns null when
        /// there is no single expression, or when its type is unresolved and tails remain.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclSimpleExpr expr, ISclScopeSymbol scopeSym = null)
        {
            CheckTimeout();

            if (expr.SingleExpr != null)
            {
                var typeArguments = expr.TailExpr.First as SclTailExprTypeArgs;
                var singleExprType = ResolveType(expr.SingleExpr, scopeSym, typeArguments);

                if (expr.TailExpr.IsEmpty)
                {
                    return singleExprType;
                }

                if (expr.TailExpr.Count() == 1 && typeArguments != null)
                {
                    return singleExprType;
                }

                if (!(singleExprType is ISclUnresolvedSymbol))
                {
                    return ResolveType(expr.TailExpr, singleExprType as ISclScopeSymbol);
                }
            }

            return null;
        }

        /// <summary>
        /// Each tail's result becomes the scope for the next one. For a.b.c, b is looked up in a's
        /// type and c in b's type. An unresolved placeholder is returned immediately, and a null
        /// result stops the walk with null.
        /// </summary>
        private ISclTypeSymbol ResolveType(Sequence<SclTailExpr> tailExpr, ISclScopeSymbol scope)
        {
            CheckTimeout();
            ISclTypeSymbol result = null;

            foreach (var tail in tailExpr)
            {
                result = ResolveType(tail, scope);
                scope = result as ISclScopeSymbol;

                if (result is ISclUnresolvedSymbol)
                {
                    return result;
                }

                if (result == null)
                {
                    break;
                }
            }

            return result;
        }

        private ISclTypeSymbol ResolveType(SclTailExpr expr, ISclScopeSymbol symb = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclTailExprDotId dotId => ResolveType(dotId, symb),
                SclTailCallFunction callFunction => ResolveType(callFunction, symb)?.ResolveType(this),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclTypeSymbol[] ResolveType(SclTailExprArgumentExprs argumentExprs, ISclScopeSymbol scope)
        {
            CheckTimeout();
            return ResolveType(argumentExprs.Arguments, scope);
        }

        /// <summary>
        /// A member is looked up in the given scope, or through the scope stack when there is none.
        /// Failing that, a function callable without parentheses is used, such as a "size()"
        /// overload for .size. The result is the member's type.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclTailExprDotId dotId, ISclScopeSymbol scope)
        {
            CheckTimeout();
            var symbol = (scope != null ? scope.GetSymbol(dotId.Id.GetName()) : GetSymbolPrivate(dotId.Id.GetName(), true))
                         ??
                         GetFunctionWithoutParenthesesSymbol(dotId.Id.GetName(), scope);
            return (symbol as ISclSymbolWithType)?.ResolveType(this);
        }

        /// <summary>
        /// Each argument form yields an array with one type per argument. An unsupported form
        /// yields a one-element array holding a placeholder.
        /// </summary>
        private ISclTypeSymbol[] ResolveType(SclArgumentExprs expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclParArgumentExprs parArguments => ResolveType(parArguments, sym),
                SclBraceArgumentExprs braceArguments => ResolveType(braceArguments),
                SclArgumentExprsPostfixExpr postfixArguments => ResolveType(postfixArguments),
                SclArgumentExprsBlockExpr blockArguments => ResolveType(blockArguments),
                _ => new[] { ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported") }
            };
        }

        /// <summary>
        /// A brace argument such as f { x } gives exactly one type. Braces that do not hold an
        /// expression give an empty array.
        /// </summary>
        private ISclTypeSymbol[] ResolveType(SclBraceArgumentExprs expr)
        {
            CheckTimeout();
            return expr.GetArgument() is SclExpr argument
                ? new[] { ResolveType(argument) }
                : new ISclTypeSymbol[]
                {
                };
        }

        private ISclTypeSymbol[] ResolveType(SclArgumentExprsBlockExpr expr)
        {
            CheckTimeout();
            return new[] { ResolveType(expr.BlockExpr) };
        }

        /// <summary>
        /// Covers calls ending in a vararg expansion such as f(a, xs: _*). Leading expressions are
        /// resolved normally. The trailing expression becomes "_Seq*[T]", where T is the first
        /// concrete type parameter of its type. If that type is not concrete or has no parameters,
        /// a null slot is added so the argument count stays right.
        /// </summary>
        private ISclTypeSymbol[] ResolveType(SclArgumentExprsPostfixExpr expr)
        {
            CheckTimeout();
            var result = new List<ISclTypeSymbol>();
            if (expr.Exprs.HasValue)
            {
                result.AddRange(ResolveType(expr.Exprs.Value));
            }

            var postIdentResult = ResolveType(expr.PostfixExpr);
            if (postIdentResult != null)
            {
                if (postIdentResult is ISclConcreteSymbol concreteType)
                {
                    var concreteTypeParams = concreteType.GetConcreteTypeParams(this);
                    ISclTypeSymbol seqSymbol = null;

                    if (concreteTypeParams.Any())
                    {
                        var parameterTypeFullName = concreteTypeParams[0].FullName;
                        seqSymbol = GetSymbolPrivate("_Seq*[" + parameterTypeFullName + "]", true) as ISclTypeSymbol;
                    }
                    result.Add(seqSymbol);
                }
                else
                {
                    result.Add(null);
                }
            }

            return result.ToArray();
        }

        private ISclTypeSymbol[] ResolveType(SclExprsComma expr)
        {
            CheckTimeout();
            return ResolveType(expr.Exprs);
        }

        private ISclTypeSymbol[] ResolveType(SclParArgumentExprs expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            if (!expr.Exprs.HasValue)
            {
                return new ISclTypeSymbol[0];
            }

            return ResolveType(expr.Exprs.Value, sym);
        }

        /// <summary>
        /// Null types are kept in place, so each position still lines up with the matching
        /// parameter during overload matching.
        /// </summary>
        private ISclTypeSymbol[] ResolveType(SclExprs exprs, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            var symbols = new List<ISclTypeSymbol>();
            foreach (var expr in exprs.Exprs.ToArray())
            {
                var symbol = ResolveType(expr, sym);
                symbols.Add(symbol);
            }

            return symbols.ToArray();
        }

        /// <summary>
        /// exprTypeArgs only matters for paths, where it lets a generic function be found. An
        /// underscore takes its type from the receiver scope sym.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclSingleExpr expr, ISclScopeSymbol sym = null, SclTailExprTypeArgs exprTypeArgs = null)
        {
            CheckTimeout();
            return expr switch
            {
                SclSingleExprNew ExprNew => ResolveType(ExprNew),
                SclSingleExprBlockExpr blockExpr => ResolveType(blockExpr),
                SclSingleExprLiteral literal => GetSymbol(literal) as ISclTypeSymbol,
                SclInterpolation exper => GetSymbol(exper) as ISclTypeSymbol,
                SclSingleExprPath path => ResolveType(path.Path, exprTypeArgs),
                SclSingleExprParExprs parExprs => ResolveType(parExprs),
                SclSingleExprUnderscore => ResolveType(sym),
                SclSingleExprBraceExprLambda braceLambda => ResolveType(braceLambda.ExprLambda),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// An empty () gives a placeholder. One expression gives its own type. If a return
        /// expression is present, its type is used. Otherwise a tuple type is built, so (1, "a")
        /// gives "scala.Tuple2[scala.Int,scala.String]". A null element type leaves an empty slot
        /// in that name.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclSingleExprParExprs exprs)
        {
            CheckTimeout();
            if (!exprs.Exprs.HasValue)
            {
                return CreateUnresolvedTypeSymbol(exprs.GetType().FullName, "Lambda parameters are not supported");
            }

            if (exprs.Exprs.Value.Exprs.Count == 1)
            {
                return ResolveType(exprs.Exprs.Value.Exprs.First());
            }

            var returnExpression = exprs.Exprs.Value.Exprs.OfType<SclReturnExpr1>().FirstOrDefault();
            if (returnExpression != null)
            {
                return ResolveType(returnExpression);
            }

            var exprTypes = exprs.Exprs.Value.Exprs.Select(e => ResolveType(e)).Select(t => t?.FullName).ToArray();
            var size = exprTypes.Count();
            var typesCommaSeparated = string.Join(",", exprTypes);
            var tupleName = $"scala.Tuple{size}[{typesCommaSeparated}]";
            return GetSymbolPrivate(tupleName, true) as ISclTypeSymbol;
        }

        /// <summary>
        /// Resolves "_". The receiver's "_" val is read by full name. Failing that, a "_" parameter
        /// found on the scope stack supplies the type, as inside a lambda. If neither exists, the
        /// result is Any.
        /// </summary>
        private ISclTypeSymbol ResolveType(ISclScopeSymbol sym = null)
        {
            CheckTimeout();

            if (sym?.GetSymbol("_") is ISclValSymbol valSymbol)
            {
                return GetSymbolFromFullNamePrivate(valSymbol.TypeFullName) as ISclTypeSymbol;
            }

            var paramType = (GetSymbolPrivate("_", true) as ISclParamSymbol)?.ResolveType(this);
            return (paramType ?? GetSymbolPrivate("Any", true)) as ISclTypeSymbol;
        }

        private ISclTypeSymbol ResolveType(SclSingleExprBlockExpr expr)
        {
            CheckTimeout();
            return ResolveType(expr.BlockExpr);
        }

        /// <summary>
        /// An empty block is Unit. A lambda block resolves its inner block. Case clauses take the
        /// type of the first clause.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclBlockExpr expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclBlockExprBlock blockExpr => blockExpr.Block.HasValue
                    ? ResolveType(blockExpr.Block.Value)
                    : GetSymbolPrivate("Unit", true) as ISclTypeSymbol,
                SclBlockExprBlockForLambda lambdaBlock => ResolveType(lambdaBlock.Block),
                SclBlockExprCaseClause caseClause => ResolveType(caseClause.CaseClauses),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// Only the first clause decides the type; later clauses are not compared with it.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclCaseClauses cases)
        {
            CheckTimeout();
            return cases.CaseClauses.Any()
                ? ResolveType(cases.CaseClauses.First())
                : GetSymbolPrivate("Unit", true) as ISclTypeSymbol;
        }

        private ISclTypeSymbol ResolveType(SclCaseClause @case)
        {
            CheckTimeout();
            return ResolveType(@case.Block.Value);
        }

        /// <summary>
        /// The last statement gives the block's type, and a block with no statements is Unit. An
        /// errored block, or one with a separate Result, becomes a placeholder, or throws in
        /// DebugMode.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclBlock expr)
        {
            CheckTimeout();

            if (!expr.IsError && !expr.Result.HasValue)
            {
                var lastStat = expr.Stats.LastOrDefault();
                return lastStat == null ? GetSymbolPrivate("Unit", true) as ISclTypeSymbol : ResolveType(lastStat);
            }

            return ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported");
        }

        /// <summary>
        /// Definitions and imports as the last statement make the block Unit.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclBlockStat expr)
        {
            CheckTimeout();

            return expr switch
            {
                SclBlockStatExpr1 stat => ResolveType(stat.Expr),
                SclBlockStatDef => GetSymbolPrivate("Unit", true) as ISclTypeSymbol,
                SclBlockStatImport => GetSymbolPrivate("Unit", true) as ISclTypeSymbol,
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported"),
            };
        }

        /// <summary>
        /// A value, function or parameter gives its declared type. A symbol that is itself a type,
        /// such as a class name, is returned as is.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclPath expr, SclTailExprTypeArgs exprTypeArgs = null)
        {
            CheckTimeout();
            var sym = GetSymbol(expr, exprTypeArgs);
            return (sym as ISclSymbolWithType)?.ResolveType(this) ?? sym as ISclTypeSymbol;
        }

        private ISclTypeSymbol ResolveType(SclSingleExprNew expr)
        {
            CheckTimeout();
            return expr switch
            {
                SclSingleExprNewClassTemplate classTemplate => ResolveType(classTemplate.ClassTemplate),
                SclSingleExprNewTemplateBody templateBody => ResolveType(templateBody.TemplateBody),
                _ => ManageUnresolvedTypeSymbol(expr.GetType().FullName, $"Expression of type '{expr.GetType().FullName}' is not supported")
            };
        }

        private ISclTypeSymbol ResolveType(SclClassTemplate expr)
        {
            CheckTimeout();
            return ResolveType(expr.ClassParents);
        }

        private ISclTypeSymbol ResolveType(SclClassParents expr)
        {
            CheckTimeout();
            return ResolveType(expr.Constr);
        }

        /// <summary>
        /// For new C(args), a name that resolves directly to a type is returned. Otherwise the
        /// first argument list is resolved, and any unknown argument gives null. Then a "this"
        /// constructor matching those types is looked up inside the class scope, and its type is
        /// returned. The second lookup only matters when the name is a scope but not a type.
        /// Without arguments, the type comes from the annotated type.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclConstr constr)
        {
            CheckTimeout();

            if (constr.ArgumentExprs != null)
            {
                var constrName = constr.GetName();
                var constrType = GetSymbolPrivate(constrName, true) as ISclTypeSymbol;

                if (constrType != null)
                {
                    return constrType;
                }

                var args = constr.ArgumentExprs.Count > 0 ?
                    ResolveType(constr.ArgumentExprs.First, null) :
                    new ISclTypeSymbol[0];

                if (args.Any(a => a == null))
                {
                    return null;
                }

                if (GetSymbolPrivate(constrName, true) is ISclScopeSymbol classSymbol)
                {
                    return (GetFunctionSymbol("this", args, null, classSymbol) as ISclSymbolWithType)?.ResolveType(this);
                }

                return null;
            }
            else
            {
                return ResolveType(constr.AnnotType);
            }
        }

        private ISclTypeSymbol ResolveType(SclAnnotType annot)
        {
            CheckTimeout();
            return ResolveTypePrivate(annot.SympleType);
        }

        /// <summary>
        /// Literal kinds map to scala full names. Interpolations count as String. An unknown kind
        /// gives a placeholder, or throws in DebugMode.
        /// </summary>
        private ISclTypeSymbol ResolveType(SclLiteralValue value)
        {
            CheckTimeout();
            var valueType = value.Kind switch
            {
                LiteralKind.Boolean => "scala.Boolean",
                LiteralKind.Char => "scala.Char",
                LiteralKind.Double => "scala.Double",
                LiteralKind.FLoating => "scala.Float",
                LiteralKind.Integer => "scala.Int",
                LiteralKind.Long => "scala.Long",
                LiteralKind.String => "scala.String",
                LiteralKind.Null => "scala.Null",
                LiteralKind.InterpolationId => "scala.String",
                LiteralKind.Symbol => "scala.Symbol",
                _ => string.Empty
            };

            return valueType != string.Empty ? GetSymbolPrivate(valueType, true) as ISclTypeSymbol : ManageUnresolvedTypeSymbol(value.Kind.ToString(), $"Kind value '{value.Kind}' is not supported");
        }

        /// <summary>
        /// A binary expression has the return type of its operator function, as chosen by GetSymbol
        /// on the operands. It is null if no overload matches.
        /// </summary>
        private ISclTypeSymbol ResolveType(ISclBinaryExpr expr, ISclScopeSymbol sym = null)
        {
            CheckTimeout();
            return (GetSymbol(expr, sym) as ISclFunctionSymbol)?.ResolveType(this);
        }

        private ISclTypeSymbol ResolveType(SclPrefixOperatorExpr expr)
        {
            CheckTimeout();
            return (GetSymbol(expr) as ISclFunctionSymbol)?.ResolveType(this);
        }
        #endregion

        #region Symbols
        /// <summary>
        /// Ranks are concatenated and compared as strings. (Int, String) gives "37", (Long) gives
        /// "4", and (Foo, Int) gives "993". So "37" sorts before "4", which sorts before "993".
        /// </summary>
        private string GetPrecedenceTypeNumber(IEnumerable<string> types)
        {
            // Types without a rank get "99". Callers pass short names such as "Int", which match
            // the keys.
            return string.Join(string.Empty, types.Select(x => typePrecedence.ContainsKey(x) ? typePrecedence[x] : "99"));
        }

        /// <summary>
        /// Checks arguments against parameters pair by pair, recursing on the remaining lists.
        /// Arguments (Byte, Int) against parameters (Long, Any) succeed: Byte widens to Long and
        /// anything fits Any. Lists of different lengths fail at once.
        /// </summary>
        private bool ParamCastMatch(IList<ISclSymbol> funcSymbol, IList<ISclSymbol> paramTypes)
        {
            if (funcSymbol.Count != paramTypes.Count)
            {
                return false;
            }
            else if (funcSymbol.Count == 1)
            {
                return HasEquivalent(paramTypes.First(), funcSymbol.First());
            }
            else
            {
                return HasEquivalent(paramTypes.FirstOrDefault(), funcSymbol.FirstOrDefault())
                    && ParamCastMatch(funcSymbol.Skip(1).ToList(), paramTypes.Skip(1).ToList());
            }
        }

        private bool IsAny(string type)
            => type.Equals("scala.Any");

        /// <summary>
        /// Rules are tried in order. A null on either side fails. Then come an equal full name,
        /// matching Seq element types, alias unwrapping, deferred lambda checking, and the widening
        /// walk. Last, an expected scala.Any accepts anything. Char against Long: Char goes to Int
        /// (not Long), the walk moves to Int, and Int goes to Long, which matches.
        /// </summary>
        private bool HasEquivalent(ISclSymbol actual, ISclSymbol expected)
        {
            if (actual == null || expected == null)
            {
                return false;
            }

            if (actual.FullName == expected.FullName || IsGenericEquivalent(actual, expected))
            {
                return true;
            }

            if (actual is ISclTypeAliasSymbol || expected is ISclTypeAliasSymbol)
            {
                return HasTypeAliasEquivalent(actual, expected);
            }

            if (actual is SclLambdaResolutionSymbol actualLambda
                && expected is ISclLambdaSymbol expectedLambda)
            {
                return AreLambdaEquivalent(actualLambda, expectedLambda);
            }

            // Each step swaps actual for the symbol of the next wider type. The walk ends when
            // that type equals expected, or when the name has no wider entry, as with scala.Any.
            while (typeEquivalent.ContainsKey(actual.FullName) && typeEquivalent[actual.FullName] != null)
            {
                if (typeEquivalent[actual.FullName] == expected.FullName)
                {
                    return true;
                }

                actual = GetSymbolPrivate(typeEquivalent[actual.FullName], true);
            }

            return IsAny(expected.FullName);
        }

        /// <summary>
        /// Unwraps whichever side is an alias to its target type and compares again, so aliases of
        /// aliases are unwrapped one level per recursion.
        /// </summary>
        private bool HasTypeAliasEquivalent(ISclSymbol actual, ISclSymbol expected)
        {
            if (actual is ISclTypeAliasSymbol actualTypeAlias && expected is ISclTypeAliasSymbol expectedTypeAlias)
            {
                return HasEquivalent(actualTypeAlias.ResolveType(this), expectedTypeAlias.ResolveType(this));
            }
            else if (actual is ISclTypeAliasSymbol)
            {
                return HasEquivalent((actual as ISclTypeAliasSymbol).ResolveType(this), expected);
            }
            else
            {
                return HasEquivalent(actual, (expected as ISclTypeAliasSymbol)?.ResolveType(this));
            }
        }

        /// <summary>
        /// Check if the given symbols are lambdas and they match in their definitions.
        /// </summary>
        /// <param name="actualLambda">Lambda to compare against the expected one</param>
        /// <param name="expectedLambda">Lambda outcome of the comparison</param>
        /// <returns>True if both symbols are lambdas and they match in their definitions, false otherwise</returns>
        private bool AreLambdaEquivalent(
            SclLambdaResolutionSymbol actualLambda,
            ISclLambdaSymbol expectedLambda)
        {
            // The deferred lambda body is resolved with the candidate's expected parameter types.
            // It matches only when the resolved return type equals the expected ReturnType.
            var actualReturnType = Resolve_LambdaScope(actualLambda.Name, actualLambda.ParamNames, expectedLambda.ParameterTypes, actualLambda.Node);
            if (actualReturnType != null && expectedLambda.ReturnType.Equals(actualReturnType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the lambda's scope by name and types each parameter symbol found there from
        /// parameterTypes in order. It then resolves the body and closes the scope. If resolution
        /// throws, the scope is still closed and null is returned. If the scope cannot be opened,
        /// null is returned without resolving.
        /// </summary>
        private ISclTypeSymbol Resolve_LambdaScope(string lambdaName, IList<string> parameterNames, IList<ISclSymbol> parameterTypes, SclExprLambda expr)
        {
            try
            {
                if (OpenScope(lambdaName))
                {
                    var i = 0;
                    foreach (var paramName in parameterNames)
                    {
                        if (GetSymbolPrivate(paramName, true) is SclParamSymbol param)
                        {
                            param.SetType(parameterTypes[i++] as ISclTypeSymbol);
                        }
                    }

                    var lambdaExprResult = ResolveType(expr.Expr);
                    CloseScope();
                    return lambdaExprResult;
                }
            }
            catch
            {
                CloseScope();
            }

            return null;
        }

        /// <summary>
        /// Applies when both names are vararg forms containing "_Seq*[", or both short names start
        /// with Seq and both full names end in "]". &amp;&amp; binds tighter than ||. The text
        /// between the first "[" and the last "]" is compared with HasEquivalent. So
        /// "_Seq*[scala.Int]" matches "_Seq*[scala.Long]" through widening.
        /// </summary>
        private bool IsGenericEquivalent(ISclSymbol actual, ISclSymbol expected)
        {
            var actualFullName = actual.FullName;
            var expectedFullName = expected.FullName;

            var seqTypeName = "_Seq*[";
            if (actualFullName.Contains(seqTypeName) && expectedFullName.Contains(seqTypeName)
                || actual.Name.StartsWith("Seq") && expected.Name.StartsWith("Seq")
                    && actualFullName.EndsWith("]") && expectedFullName.EndsWith("]"))
            {
                actualFullName = actualFullName.Substring(actualFullName.IndexOf("[") + 1);
                actualFullName = actualFullName.Remove(actualFullName.LastIndexOf("]"));

                expectedFullName = expectedFullName.Substring(expectedFullName.IndexOf("[") + 1);
                expectedFullName = expectedFullName.Remove(expectedFullName.LastIndexOf("]"));

                return HasEquivalent(GetSymbolPrivate(actualFullName, true), GetSymbolPrivate(expectedFullName, true));
            }

            return false;
        }

        /// <summary>
        /// Keeps functions named "name(" or "name[" that have at least as many parameter lists and
        /// parameters as the call, and no null parameter types. They are ordered by rank string,
        /// and among equal ranks, fewer parameters first.
        /// </summary>
        private IEnumerable<ISclFunctionSymbol> GetFunctionCandidatesSymbols(string name, IEnumerable<ISclSymbol> functionSymbols, int paramTypesCount, int paramListCount)
        {
            return functionSymbols
                .OfType<ISclFunctionSymbol>()
                .Where(s => (s.Name.StartsWith(name + "(") || s.Name.StartsWith(name + "["))
                    && s.ParamListCount >= paramListCount && s.ParameterTypes.Count >= paramTypesCount)
                .Where(x => x.ParameterTypes.All(param => param != null))
                .OrderBy(funct => GetPrecedenceTypeNumber(funct.ParameterTypes.Select(x => x.Name)))
                .ThenBy(x => x.ParameterTypes.Count);
        }

        /// <summary>
        /// Returns candidate function to be a match with the previous expression (without parentheses).
        /// </summary>
        /// <param name="name">Name of the function</param>
        private ISclFunctionSymbol GetFunctionWithoutParenthesesSymbol(string name, ISclScopeSymbol scope = null)
        {
            // Returns the first "name(" function that takes no arguments, has only optional
            // parameters, or has a single vararg parameter. The search covers the scope's members,
            // or every symbol GetSymbols returns when no scope is given.
            return (scope != null ? scope.GetAllSymbols() : GetSymbols())
                .OfType<ISclFunctionSymbol>()
                .FirstOrDefault(s => s.Name.StartsWith(name + "(") && IsFunctionWithoutParentheses(s));
        }

        /// <summary>
        /// Returns the first function whose name starts with "name[", with no check of its type
        /// parameters.
        /// </summary>
        private ISclFunctionSymbol GetGenericFunction(string name, ISclScopeSymbol scope = null)
        {
            return (scope != null ? scope.GetAllSymbols() : GetSymbols())
                .OfType<ISclFunctionSymbol>()
                .FirstOrDefault(s => s.Name.StartsWith(name + "["));
        }

        /// <summary>
        /// Function symbol is without parentheses if name ends with ")" and 
        /// function have 1 param with a fullname starting with _Seq* or it has
        /// optional parameters.
        /// </summary>
        /// <param name="functionSymbol">ISclFunctionSymbol to check</param>
        /// <returns>Is a function parameter asterisk</returns>
        private bool IsFunctionWithoutParentheses(ISclFunctionSymbol functionSymbol)
        {
            // Parameters are read from the function's own member scope, not from ParameterTypes.
            var parameters = functionSymbol.GetAllSymbols().OfType<SclParamSymbol>().ToArray();
            var isVarArg = false;

            if (parameters.Length == 1)
            {
                var paramType = parameters.First().ResolveType(this);
                isVarArg = paramType != null && paramType.Name.StartsWith("_Seq*");
            }

            return (!parameters.Any() || parameters.All(p => p.IsOptional)) || isVarArg;
        }

        /// <summary>
        /// Splits the call's arguments by name. If k names are non-empty, the last k types are
        /// keyed by those names and the first n−k are positional. For f(1, y = "a") with names ["",
        /// "y"], the positional list is [Int] and the named map is {y: String}. This assumes named
        /// arguments follow positional ones. Both lists must be non-null or null is returned.
        /// </summary>
        private ISclFunctionSymbol GetFunctionSymbolByMatch(string name, IList<ISclSymbol> paramTypes, IList<string> paramNames, ISclScopeSymbol scope, int paramListCount = 1)
        {
            if (paramTypes != null && paramNames != null)
            {
                var functionCandidatesSymbols = (scope != null ? scope.GetAllSymbols() : GetSymbols()).OfType<ISclSymbol>();

                var namedParamNames = paramNames.Where(n => !string.IsNullOrEmpty(n));
                var unNamedParamTypesCount = paramTypes.Count - namedParamNames.Count();

                // Math.Max keeps Skip from going negative when names outnumber types. Take with a
                // negative count yields an empty positional list.
                var unNamedParamTypeCandidates = paramTypes.Skip(Math.Max(0, unNamedParamTypesCount));
                var unNamedParamTypes = paramTypes.Take(unNamedParamTypesCount).ToArray();

                // ToDictionary throws on a repeated argument name. The exception rises to the
                // public entry, which logs it and returns null.
                var namedParamTypesDict = namedParamNames?.Zip(unNamedParamTypeCandidates, (k, v) => new { k, v })
                                                          .ToDictionary(x => x.k, x => x.v);

                foreach (var functionCandidate in GetFunctionCandidatesSymbols(name, functionCandidatesSymbols, paramTypes.Count, paramListCount))
                {
                    if (FunctionSymbolParametersMatch(functionCandidate, namedParamTypesDict, unNamedParamTypes))
                    {
                        return functionCandidate;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the candidate's parameters in declaration order. Named parameters are checked
        /// through the map. Others take the next positional type by index. The index advances for
        /// every parameter, so positional argument i is compared with parameter i. A candidate with
        /// no parameter symbols never matches, because match stays false.
        /// </summary>
        private bool FunctionSymbolParametersMatch(ISclFunctionSymbol candidate, IDictionary<string, ISclSymbol> @params, ISclSymbol[] unNamedParamTypes)
        {
            bool match = false;
            int index = 0;
            foreach (var candidateParam in candidate.GetAllSymbols().OfType<ISclParamSymbol>())
            {
                // Named parameter
                if (@params.ContainsKey(candidateParam.Name))
                {
                    match = NamedParameterMatches(candidateParam, @params);
                    index += 1;
                }
                else
                {
                    match = UnNamedParameterMatches(candidateParam, unNamedParamTypes, ref index);
                }

                if (!match) return false;
            }

            return match;
        }

        private bool NamedParameterMatches(ISclParamSymbol candidateParam, IDictionary<string, ISclSymbol> @params)
            => HasEquivalent(@params[candidateParam.Name], candidateParam.ResolveType(this));

        /// <summary>
        /// An optional parameter matches when no positional argument is left at this index, or the
        /// argument there is null. Otherwise its type must be equivalent. A required parameter
        /// always needs an argument at this index with an equivalent type. The index is advanced
        /// even on failure.
        /// </summary>
        private bool UnNamedParameterMatches(ISclParamSymbol candidateParam, ISclSymbol[] unNamedParamTypes, ref int index)
        {
            var match = true;
            var areMoreParams = unNamedParamTypes.Length > index;
            var paramTypeMatches = areMoreParams && HasEquivalent(unNamedParamTypes[index], candidateParam.ResolveType(this));

            if (unNamedParamTypes.Length == 0 && !candidateParam.IsOptional)
            {
                match = false;
            }

            if (candidateParam.IsOptional)
            {
                if (areMoreParams && unNamedParamTypes[index] != null)
                {
                    match = paramTypeMatches;
                }
            }
            else
            {
                match = paramTypeMatches;
            }


            index += 1;
            return match;
        }

        /// <summary>
        /// Non-generic vararg candidates are tried first, in rank order. Failing that, the first
        /// generic function whose only parameter is a vararg is used, provided all arguments are
        /// the same symbol. It is made concrete by binding its first type parameter to that
        /// argument type, so f[A](xs: A*) called with three Int arguments gets A = scala.Int. The
        /// concrete function is added to the scope when one is given.
        /// </summary>
        private ISclFunctionSymbol ResolveFunctionParameterAsterisk(string name, IList<ISclSymbol> paramTypes, ISclScopeSymbol scope = null, int paramListCount = 1)
        {
            var candidates = GetCandidatesSymbolsFunctionParameterAsterisk(name, scope, paramListCount);
            foreach (var symbol in candidates.Where(x => !GenericsHelper.IsGeneric(x)))
            {
                if (ParamAsteriskMatch(symbol.ParameterTypes, paramTypes))
                {
                    return symbol;
                }
            }

            var genericConcreteFunctionae = candidates.FirstOrDefault(x => GenericsHelper.IsGeneric(x) && IsParamAsterisk(x));
            if (genericConcreteFunctionae != null && AreSameType(paramTypes))
            {
                var typeParam = genericConcreteFunctionae.CreateConcreteSymbol(new Dictionary<string, ISclTypeSymbol>
                {
                    { genericConcreteFunctionae.NamedSymbols().OfType<SclTypeParamSymbol>().First().Name, paramTypes.First() as ISclTypeSymbol}
                }, this, new List<ISclTypeSymbol>());
                scope?.AddSymbol(typeParam);
                return typeParam as ISclFunctionSymbol;
            }

            return null;
        }

        /// <summary>
        /// Compares by reference, so two distinct symbols with the same name count as different. An
        /// empty list is false.
        /// </summary>
        private bool AreSameType(IEnumerable<ISclSymbol> types)
        {
            if (!types.Any()) return false;
            var type = types.First();
            return types.All(x => x == type);
        }

        /// <summary>
        /// True for a function whose single parameter has a "_Seq*[" type. More than one parameter
        /// gives false straight away.
        /// </summary>
        private bool IsParamAsterisk(ISclFunctionSymbol function)
        {
            if (function != null && function.ParameterTypes.Count > 1)
            {
                return false;
            }

            return IsSeqType(function?.ParameterTypes.First());
        }

        /// <summary>
        /// Keeps functions with the right name prefix and enough parameter lists, no null parameter
        /// types, and at least one parameter marked with an asterisk. Global symbols come before
        /// scope symbols, and OrderBy is stable, so among equal ranks the global ones are tried
        /// first.
        /// </summary>
        private IEnumerable<ISclFunctionSymbol> GetCandidatesSymbolsFunctionParameterAsterisk(string name, ISclScopeSymbol scope, int paramListCount)
        {
            var functionCandidatesSymbols = (GetSymbols().OfType<ISclFunctionSymbol>() ?? Enumerable.Empty<ISclFunctionSymbol>())
                .Concat(scope?.GetAllSymbols().OfType<ISclFunctionSymbol>() ?? Enumerable.Empty<ISclFunctionSymbol>());

            var functionCandidates = functionCandidatesSymbols
                .Where(function =>
                    NameMatches(name, function) && function.ParamListCount >= paramListCount &&
                    function.ParameterTypes.All(paramt => paramt != null) &&
                    function.GetAllSymbols().OfType<SclParamSymbol>().Any(paramt => paramt.HasAsterisk))
                .OrderBy(function => GetPrecedenceTypeNumber(function.ParameterTypes.Select(paramt => paramt.Name)));
            return functionCandidates;
        }

        private bool NameMatches(string name, ISclFunctionSymbol funcSymbol)
        {
            return funcSymbol.Name.StartsWith(name + "(") || funcSymbol.Name.StartsWith(name + "[");
        }

        /// <summary>
        /// Parameters are matched one to one until a vararg parameter is reached. From there every
        /// remaining argument must fit its element type. f(s: String, xs: Int*) accepts (String,
        /// Int, Byte) and also (String) alone, since an empty remainder passes. Running out of
        /// parameters before a vararg fails, because HasEquivalent gets null.
        /// </summary>
        private bool ParamAsteriskMatch(IList<ISclSymbol> funcSymbol, IList<ISclSymbol> paramTypes)
        {
            if (IsSeqType(funcSymbol.FirstOrDefault()))
            {
                return AllParametersAreEquivalents(paramTypes, funcSymbol.FirstOrDefault());
            }
            return HasEquivalent(paramTypes.FirstOrDefault(), funcSymbol.FirstOrDefault())
                   && ParamAsteriskMatch(funcSymbol.Skip(1).ToList(), paramTypes.Skip(1).ToList());
        }

        private bool IsSeqType(ISclSymbol type)
        {
            if (type == null)
            {
                return false;
            }

            return type.FullName.Contains("_Seq*[");
        }

        private bool AllParametersAreEquivalents(IList<ISclSymbol> paramTypes, ISclSymbol expected)
        {
            if (expected == null)
            {
                return false;
            }

            // The vararg's element type is resolved once and reused for every remaining argument.
            var symbolToEquals = GetSymbolPrivate(GetTypeOfSeq(expected.FullName), true);
            foreach (var param in paramTypes)
            {
                if (!HasEquivalent(param, symbolToEquals))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the first type parameter of the vararg name that GenericsHelper reports. It is
        /// rebuilt from its generic name plus its own type parameters joined by commas, or returned
        /// bare when it has none.
        /// </summary>
        private string GetTypeOfSeq(string value)
        {
            var typeOfSeq = GenericsHelper.GetTypeParameters(value).First();
            var nameTypeOfSeq = GenericsHelper.GetGenericName(typeOfSeq);
            var typesOfTypeOfSeq = typeOfSeq.Contains("[")
                ? string.Join(",", GenericsHelper.GetTypeParameters(typeOfSeq)).ToString()
                : string.Empty;
            return !string.IsNullOrEmpty(typesOfTypeOfSeq) ? nameTypeOfSeq + $"[{typesOfTypeOfSeq}]" : nameTypeOfSeq;
        }
        #endregion
    }
}
