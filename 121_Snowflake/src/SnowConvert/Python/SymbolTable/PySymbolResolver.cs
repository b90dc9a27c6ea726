/*
 * Resolves names, AST nodes and expressions of a Python program to symbols and inferred types held
 * in a tree of scopes. Each public entry point opens a log scope and sets a deadline from a
 * per-node time budget, then calls a private resolver; on any exception it logs the details to the
 * logger and the shared error list and returns null or an empty array. Name lookup walks dotted
 * names one segment at a time through the scope stack. It follows import aliases and star imports
 * from the root scope, using a visited set to stop cycles, and turns generic names into concrete
 * symbols. Type inference recurses over statements and expressions, merges branch types into
 * unions, maps literals and collection displays to builtin or generic types, and uses an operator
 * table for the result types of operators. The deadline is one instance field, so an entry point
 * called while another is running replaces it and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.Tools;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    using Zenletia.Common.Tools;

    /// <summary>
    /// Builds on the base SymbolResolver, whose scope stack (ScopeStack, ScopeStackCount) and
    /// symbol lookup drive the scope-relative searches. RootScope is used for lookups by full name.
    /// </summary>
    public class PySymbolResolver : SymbolResolver, IPySymbolResolver
    {
        /// <summary>
        /// Member name that both symbol lookup and type resolution use for subscript tails such as
        /// x[i]. It is also written into the names of unresolved types for readability.
        /// </summary>
        private const string GetItemMethodName = "__getitem__";

        /// <summary>
        /// Static, so it is shared by every resolver instance: opening and closing log scopes is
        /// serialized across all of them, not only within one instance.
        /// </summary>
        private static readonly object LockObj = new object();

        /// <summary>
        /// Operator table for type inference. Each operator maps to rows of (set of operand type
        /// pairs, result type full name), and the rows are tried in order. A null right type marks
        /// a unary row. "*" is a wildcard that matches any operand type, but only as the whole pair
        /// ("*","*") or ("*",null). "$left" and "$right" stand for the left or right operand's own
        /// full name.
        /// </summary>
        private readonly IDictionary<Operator, (HashSet<(string leftType, string rightType)> binaryOperands, string resultType)[]> operatorOperandTypeResult = new Dictionary<Operator, (HashSet<(string leftType, string rightType)> binaryOperands, string resultType)[]>
        {
            {
                // For +, str+str gives str, int+int gives int, and any mix of int and float gives
                // float. The date rows add a relativedelta or timedelta to a date, datetime or
                // timedelta. The rows with a null right type answer unary plus: +x keeps int,
                // float, timedelta or bool, and any other operand falls to the ("*", null) row,
                // which yields bool.
                Operator.Plus, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("str", "str") }, "str"),
                    (new HashSet<(string leftType, string rightType)> { ("int", "int") }, "int"),
                    (new HashSet<(string leftType, string rightType)> { ("float", "float"), ("float", "int"), ("int", "float") }, "float"),
                    (new HashSet<(string leftType, string rightType)> { ("datetime.datetime", "dateutil.relativedelta.relativedelta"), ("datetime.datetime", "datetime.timedelta") }, "datetime.datetime"),
                    (new HashSet<(string leftType, string rightType)> { ("datetime.date", "dateutil.relativedelta.relativedelta"), ("datetime.date", "datetime.timedelta") }, "datetime.date"),
                    (new HashSet<(string leftType, string rightType)> { ("datetime.timedelta", "dateutil.relativedelta.relativedelta"), ("dateutil.relativedelta.relativedelta", "datetime.timedelta") }, "datetime.timedelta"),

                    (new HashSet<(string leftType, string rightType)> { ("int", null) }, "int"),
                    (new HashSet<(string leftType, string rightType)> { ("float", null) }, "float"),
                    (new HashSet<(string leftType, string rightType)> { ("datetime.timedelta", null) }, "datetime.timedelta"),
                    (new HashSet<(string leftType, string rightType)> { ("bool", null) }, "bool"),
                    (new HashSet<(string leftType, string rightType)> { ("*", null) }, "bool"),
                }
            },
            {
                // For -, binary int and float follow the same widening as +. Unary minus keeps
                // int, float, timedelta and pyspark Column, and any other single operand falls to
                // the wildcard row, which yields int.
                Operator.Minus, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("int", "int") }, "int"),
                    (new HashSet<(string leftType, string rightType)> { ("float", "float"), ("float", "int"), ("int", "float") }, "float"),
                    (new HashSet<(string leftType, string rightType)> { ("int", null) }, "int"),
                    (new HashSet<(string leftType, string rightType)> { ("float", null) }, "float"),
                    (new HashSet<(string leftType, string rightType)> { ("datetime.timedelta", null) }, "datetime.timedelta"),
                    (new HashSet<(string leftType, string rightType)> { ("pyspark.sql.column.Column", null) }, "pyspark.sql.column.Column"),
                    (new HashSet<(string leftType, string rightType)> { ("*", null) }, "int"),
                }
            },
            {
                // For bitwise or, the list[int] | int row returns "$left", so the result keeps the
                // exact left full name, list[int].
                Operator.BtwsOr, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("int", "int") }, "int"),
                    (new HashSet<(string leftType, string rightType)> { ("float", "float"), ("float", "int"), ("int", "float") }, "float"),
                    (new HashSet<(string leftType, string rightType)> { ("list[int]", "int") }, "$left"),
                }
            },
            {
                Operator.BtwsAnd, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("int", "int") }, "int"),
                    (new HashSet<(string leftType, string rightType)> { ("float", "float"), ("float", "int"), ("int", "float") }, "float"),
                }
            },
            {
                // Equality has an exact bool row and a Column row for Spark comparisons, and any
                // other pair falls to the wildcard row. Binary expressions using Eql or Distinct
                // return bool before they reach this table.
                Operator.Eql, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("bool", "bool") }, "bool"),
                    (new HashSet<(string leftType, string rightType)> { ("pyspark.sql.column.Column", "pyspark.sql.column.Column") }, "pyspark.sql.column.Column"),
                    (new HashSet<(string leftType, string rightType)> { ("*", "*") }, "int"),
                }
            },
            {
                Operator.Distinct, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("bool", "bool") }, "bool"),
                    (new HashSet<(string leftType, string rightType)> { ("*", "*") }, "int"),
                }
            },
            {
                // Plain assignment matches every operand pair through the wildcard row.
                Operator.Assign, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("*", "*") }, "int"),
                }
            },
            {
                // For +=, the result type is the left operand's full name, because of "$left".
                Operator.PlusAssign, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("*", "*") }, "$left")
                }
            },
            {
                // For -=, the result type is the right operand's full name, because of "$right".
                Operator.MinusAssign, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("*", "*") }, "$right")
                }
            },
            {
                // The row is a binary wildcard, so a unary lookup, which searches for ("*", null),
                // does not match it. Unary not is instead answered as bool before the table is
                // consulted.
                Operator.Not, new[]
                {
                    (new HashSet<(string leftType, string rightType)> { ("*", "*") }, "bool")
                }
            },
        };

        /// <summary>
        /// The same scope is given to the base resolver and kept as RootScope, so root lookups and
        /// scope-stack lookups start from one tree. The error list is held by reference, and every
        /// logged failure is appended to the caller's list.
        /// </summary>
        internal PySymbolResolver(IScope scope, Repository repository, ILogger logger, IList<string> errorList, TimeSpan timeoutPerNode, bool debugging = false) : base(scope, repository)
        {
            RootScope = scope;
            Logger = logger;
            ErrorList = errorList;
            TimeoutPerNode = timeoutPerNode;
            Debugging = debugging;
        }

        /// <summary>
        /// The constructor does not set this property; the repository passed there goes only to the
        /// base resolver.
        /// </summary>
        public Repository Repository { get; set; }

        public IScope RootScope { get; }

        /// <summary>
        /// When true, every attempt to create an unresolved placeholder throws instead. The public
        /// wrappers catch that exception, log it and return null.
        /// </summary>
        public bool Debugging { get; set; }

        /// <summary>
        /// Source module of the code being resolved. It is used only for log text and for looking
        /// up line numbers; when it is null, placeholders such as "NoModuleName" are logged.
        /// </summary>
        public AstSource Source { get; set; }

        private ILogger Logger { get; }

        /// <summary>
        /// Receives the full text of every resolution exception and every detected import cycle,
        /// alongside the logger output.
        /// </summary>
        private IList<string> ErrorList { get; }

        #region Symbol resolution functions

        /// <summary>
        /// Public wrapper pattern shared by every entry point: open the log scope, set the
        /// deadline, run the private resolver, turn any exception (including a TimeoutException)
        /// into a log entry and a null result, then clear the deadline and close the log scope in
        /// finally.
        /// </summary>
        public IPySymbol GetSymbol(string name, PyResolverContext ctx = null)
        {
            try
            {
                OpenLogScope(nameof(GetSymbol), name);
                // The timeout budget here is based on the scope stack depth. If the stack is
                // empty, the budget falls back to one node.
                var fullNameSegments = base.ScopeStackCount;

                InitializeTimeout(fullNameSegments);

                // Generic names go to GetConcreteSymbol; all other names go through the
                // dotted-name walk in GetSymbolInternal.
                return GetSymbolPrivate(name, ctx);
            }
            catch (Exception e)
            {
                // No node is available here, so the log falls back to the name and shows
                // "NoNodeType" and "NoLineNumber".
                LogSymbolResolutionException(e, null, name);
                return null;
            }
            finally
            {
                // The deadline is cleared before the log scope closes, so a throwing CloseLogScope
                // cannot leave a stale deadline behind for the next call.
                ResetTimeout();
                CloseLogScope(nameof(GetSymbol), name);
            }
        }

        /// <summary>
        /// Returns only what the base scope-stack lookup finds (plus the ".*" fallback). It does
        /// not follow imports or handle generics.
        /// </summary>
        public IPySymbol GetSymbolBase(string name)
        {
            try
            {
                OpenLogScope(nameof(GetSymbolBase), name);
                var fullNameSegments = base.ScopeStackCount;

                InitializeTimeout(fullNameSegments);

                return GetSymbolBasePrivate(name);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, null, name);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolBase), name);
            }
        }


        /// <summary>
        /// Searches for name as a member of the given scope, using GetSymbolFromSymbol, so import
        /// aliases, star imports and DataFrame column inference all apply.
        /// </summary>
        public IPySymbol GetSymbolFromScope(IScope scope, string name)
        {
            try
            {
                OpenLogScope(nameof(GetSymbolFromScope), name);
                var fullNameSegments = base.ScopeStackCount;

                InitializeTimeout(fullNameSegments);

                // A scope that is not also an IPySymbol becomes null through the cast, and
                // GetSymbolFromSymbol then returns null.
                var symbolResolved = GetSymbolFromSymbol(scope as IPySymbol, name);
                return symbolResolved;
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, null, name);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolFromScope), name);
            }
        }

        /// <summary>
        /// Looks up a fully qualified name starting at RootScope instead of the current scope
        /// stack.
        /// </summary>
        public IPySymbol GetSymbolFromRoot(string fullName, PyResolverContext ctx = null)
        {
            try
            {
                OpenLogScope(nameof(GetSymbolFromRoot), fullName);
                var fullNameSegments = base.ScopeStackCount;

                InitializeTimeout(fullNameSegments);

                return GetSymbolFromRootPrivate(fullName, ctx);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, null, fullName);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolFromRoot), fullName);
            }
        }

        /// <summary>
        /// Shared core of name lookup, reached from many internal paths. Each call checks the
        /// deadline first, so deep recursion stops soon after the budget runs out.
        /// </summary>
        private IPySymbol GetSymbolPrivate(string name, PyResolverContext ctx = null)
        {
            CheckTimeout();

            if (name == null)
                return null;

            // A fresh context gives this lookup its own visited set, so the cycle detection of a
            // caller that passed no context starts empty.
            ctx ??= new PyResolverContext(null);

            var isGeneric = GenericsHelper.IsGeneric(name);
            if (isGeneric)
            {
                return GetConcreteSymbol(name, ctx: ctx);
            }

            return GetSymbolInternal(name, ctx: ctx);
        }


        /// <summary>
        /// Single-key lookup through the base resolver, without any walking of dotted names.
        /// </summary>
        private IPySymbol GetSymbolBasePrivate(string name)
        {
            CheckTimeout();

            if (name == null)
                return null;


            ISymbolKey symbolKey = PySymbolKeyFactory.CreateKey(name);

            // The base lookup works with a symbol key built from the name. A star import is stored
            // under a name that ends in ".*", and the fallback below finds it among the current
            // scope's symbols.
            var symbol = base.GetSymbol(symbolKey) as IPySymbol;
            //if we didn't found the variable and it ends with .*, then we get the variable needed from the import
            if (symbol == null && name.EndsWith(".*") && base.ScopeStackCount > 0)
            {
                // Only the innermost open scope is searched for the ".*" entry; outer scopes on
                // the stack are not.
                var currentScope = base.ScopeStack.Peek().scope;
                symbol = currentScope?.Symbols.FirstOrDefault(s => ((s as IPySymbol).Name == name)) as IPySymbol;
            }

            return symbol;
        }

        /// <summary>
        /// Root lookup by full name. An imported alias is replaced by the symbol it points to, and
        /// generic names that are not stored directly are built into concrete symbols.
        /// </summary>
        private IPySymbol GetSymbolFromRootPrivate(string fullName, PyResolverContext ctx = null)
        {
            CheckTimeout();

            if (fullName == null)
                return null;

            ctx ??= new PyResolverContext(null);

            var symbolKey = PySymbolKeyFactory.CreateKey(fullName);
            var symbol = RootScope.GetSymbol(symbolKey) as IPySymbol;

            // Chains such as an alias of an alias are followed until a non-imported symbol is
            // reached, or until a cycle yields null.
            symbol = GetSymbolFromImportedSymbol(symbol, ctx: ctx);
            // A generic name such as list of int is usually not stored as a symbol, so it is built
            // from its generic base class and its type parameters.
            if (symbol == null && GenericsHelper.IsGeneric(fullName))
            {
                symbol = GetConcreteSymbol(fullName, fromRoot: true, ctx: ctx);
            }

            return symbol;
        }

        /// <summary>
        /// Turns a generic name into a symbol by resolving its base name as a class and attaching
        /// the type parameter names. It returns null when the base name is not a PyClassSymbol.
        /// </summary>
        private IPySymbol GetConcreteSymbol(string name, bool fromRoot = false, PyResolverContext ctx = null)
        {
            CheckTimeout();

            var genericName = GenericsHelper.GetNamePart(name);

            // With fromRoot, the base name is looked up by full name from RootScope; otherwise it
            // is resolved relative to the current scope stack.
            var genericTypeSymbol = fromRoot ? GetSymbolFromRootPrivate(genericName) as PyClassSymbol : GetSymbolInternal(genericName, ctx: ctx) as PyClassSymbol;
            if (genericTypeSymbol != null)
            {
                var typeParameterNames = GenericsHelper.GetTypeParameters(name).ToArray();
                // A typing.Union whose parameters are all the same name collapses to that one
                // type; for example, Union of int and int resolves as plain int.
                if (genericTypeSymbol?.FullName == "typing.Union" && typeParameterNames.Distinct().Count() == 1)
                {
                    return GetSymbolPrivate(typeParameterNames.First());
                }
                else
                {
                    // Any other generic, including a Union of different types, keeps its parameter
                    // names in the order they are written, and member lookups on the result go
                    // through PyConcreteSymbol.
                    return new PyConcreteSymbol(genericTypeSymbol, typeParameterNames);
                }
            }

            return null;
        }

        /// <summary>
        /// Last fallback when a member name is not found: only a scope whose full name is
        /// pyspark.sql.dataframe.DataFrame gets a synthesized symbol; every other scope gives null.
        /// </summary>
        private IPySymbol InferSymbol(string name, IPyScopeSymbol scope)
        {
            CheckTimeout();
            if (scope?.FullName == "pyspark.sql.dataframe.DataFrame")
            {
                return GetColumnSymbol(name);
            }

            return null;
        }

        /// <summary>
        /// For example, df.age on a DataFrame yields an instance variable named age with full name
        /// pyspark.sql.dataframe.DataFrame.age and type pyspark.sql.column.Column, with its origin
        /// marked as SparkContext.
        /// </summary>
        private IPySymbol GetColumnSymbol(string name)
        {
            return new PyVariableSymbol(name, $"pyspark.sql.dataframe.DataFrame.{name}",
                "pyspark.sql.dataframe", Origin.SparkContext, "pyspark.sql.column.Column",
                PyVariableKind.Instance);
        }

        /// <summary>
        /// Converts the name to a symbol key and pushes the matching scope through the base
        /// resolver; the boolean result and any exception handling come from the base OpenScope.
        /// </summary>
        public bool OpenScope(string name, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = new CancellationToken())
        {
            ISymbolKey symbolKey = PySymbolKeyFactory.CreateKey(name);
            return base.OpenScope(symbolKey, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Goes through the public GetSymbol, so it sets up and clears its own deadline, and it
        /// returns null when the symbol found is not a scope.
        /// </summary>
        public IScope GetSymbolScope(string name)
        {
            return GetSymbol(name) as IScope;
        }

        #endregion

        #region Helper functions

        /// <summary>
        /// Typed shortcut for an unresolved-type placeholder; the cast cannot fail, because the
        /// kind decides which class is created.
        /// </summary>
        private PyUnresolvedTypeSymbol CreateUnResolvedType(string name, string parentFullName, string parentPackageName, string message)
        {
            return CreateSpecialErrorSymbol(name, parentFullName, parentPackageName, message, PySpecialErrorKind.UnresolvedType) as PyUnresolvedTypeSymbol;
        }

        private PyUnresolvedSymbol CreateUnResolvedSymbol(string name, string parentFullName, string parentPackageName, string message)
        {
            return CreateSpecialErrorSymbol(name, parentFullName, parentPackageName, message, PySpecialErrorKind.UnresolvedSymbol) as PyUnresolvedSymbol;
        }

        /// <summary>
        /// Central factory for placeholder symbols that carry a parent name, a package name and a
        /// message explaining why resolution failed.
        /// </summary>
        private IPySpecialErrorSymbol CreateSpecialErrorSymbol(string name, string parentFullName, string parentPackageName, string message, PySpecialErrorKind kind)
        {
            // In debugging mode a failure surfaces as an exception carrying the message, so it is
            // logged by the entry point instead of flowing on as a placeholder.
            if (Debugging)
            {
                throw new NotSupportedException(message);
            }

            IPySpecialErrorSymbol unresolvedSymbol;
            switch (kind)
            {
                case PySpecialErrorKind.UnresolvedType:
                    unresolvedSymbol = new PyUnresolvedTypeSymbol(name, parentFullName, parentPackageName, message);
                    break;
                case PySpecialErrorKind.UnresolvedSymbol:
                    unresolvedSymbol = new PyUnresolvedSymbol(name, parentFullName, parentPackageName, message);
                    break;
                default:
                    throw new NotSupportedException($"Special error kind '{kind}' is not supported");
            }
            return unresolvedSymbol;
        }

        /// <summary>
        /// Resolves a dotted name by first taking the longest prefix that the scope stack resolves
        /// to scope symbols, then walking the remaining segments as members of that symbol. A
        /// star-import search follows when nothing is found and searchInImportedStar is set.
        /// </summary>
        private IPySymbol GetSymbolInternal(string name, bool searchInImportedStar = true, PyResolverContext ctx = null)
        {
            CheckTimeout();

            IPySymbol symbol = null;
            var names = name.Split('.');

            var rootSymbolIndex = 1;
            // Example for "a.b.c": if "a" is a scope and "a.b" is not, the loop breaks with
            // rootSymbolIndex 2, and the walk below visits only "c", starting from the symbol for
            // "a.b". If all three are scopes, the index ends at 4 and nothing is left to walk.
            for (int i = 1; i <= names.Length; i++)
            {
                CheckTimeout();

                var currentName = string.Join(".", names.Take(i));
                symbol = GetSymbolBasePrivate(currentName);

                if (!(symbol is IPyScopeSymbol))
                {
                    break;
                }

                rootSymbolIndex++;
            }

            // When the symbol found is a variable whose declared type name is exactly the
            // requested name, the request is treated as a type name and looked up from the root
            // instead.
            if (CurrentSymbolTypeFullNameIsName(symbol, name))
            {
                return GetSymbolFromRootPrivate(name);
            }

            // An import can list several source full names; each is tried in turn as the start of
            // the remaining walk, and the first one that yields a non-null symbol wins.
            if (symbol is PyImportedSymbol importedSymbol)
            {
                for (var index = 0; index < importedSymbol.SourceFullNames.Count; index++)
                {
                    CheckTimeout();

                    symbol = GetSymbolFromImportedSymbol(importedSymbol, index, ctx);
                    // The visited set is cleared for each alternative, so a cycle found through
                    // one source does not block the next.
                    ctx?.VisitedSymbols.Clear();

                    foreach (var currentName in names.Skip(rootSymbolIndex))
                    {
                        CheckTimeout();

                        symbol = GetSymbolFromSymbol(symbol, currentName, searchInImportedStar);
                    }

                    if (symbol != null)
                    {
                        break;
                    }
                }
            }
            else
            {
                // The visited set is cleared before each segment, so it only guards the import
                // following within that one member lookup.
                foreach (var currentName in names.Skip(rootSymbolIndex))
                {
                    CheckTimeout();

                    ctx?.VisitedSymbols.Clear();
                    symbol = GetSymbolFromSymbol(symbol, currentName, searchInImportedStar);
                }
            }

            // Star imports are the final fallback; GetSymbolUsingImportedWithStar calls back in
            // with searchInImportedStar false so that this step is not repeated for the module
            // name.
            if (symbol == null & searchInImportedStar)
            {
                ctx?.VisitedSymbols.Clear();
                symbol = GetSymbolUsingImportedWithStar(name, ctx: ctx);
            }

            return symbol;
        }

        private bool CurrentSymbolTypeFullNameIsName(IPySymbol symbol, string name)
        {
            return symbol is IPySymbolWithType symbolWithType && symbolWithType.TypeFullName != null && symbolWithType.TypeFullName.Equals(name);
        }

        /// <summary>
        /// Finds name as a member of the type of symbol. The member comes from the scope or
        /// concrete type that the symbol resolves to; it is then followed through imports, then
        /// star imports inside that type, then DataFrame column inference. A null symbol, or a type
        /// that is neither a scope, a concrete type nor a special-error symbol, yields null.
        /// </summary>
        private IPySymbol GetSymbolFromSymbol(IPySymbol symbol, string name, bool searchInImportedStar = true, PyResolverContext ctx = null)
        {
            CheckTimeout();

            if (symbol == null)
            {
                return null;
            }

            // A variable is replaced by its type first, so for x.y the member y is looked up on
            // the class of x, not on x itself.
            var typeSymbol = ResolveTypePrivate(symbol);
            if (typeSymbol is IPyScopeSymbol scopeSymbol)
            {
                // The resolver passes itself to the scope symbol's member lookup.
                symbol = scopeSymbol.GetInnerSymbol(name, this);

                // Records the type parameters of the member's declared type in the context, so
                // that a later subscript tail can map a generic return type to its concrete
                // argument in GetSymbolTypeParameter.
                if (ctx != null && symbol is IPySymbolWithType symbolWithType)
                {
                    var genericTypeNames = GenericsHelper.GetTypeParameters(symbolWithType.TypeFullName).ToArray();
                    ctx.ConcreteTypeParameterNames = genericTypeNames;
                }
            }
            else if (typeSymbol is PyConcreteSymbol concreteTypeSymbol)
            {
                symbol = concreteTypeSymbol.GetInnerSymbol(name, this);
            }
            else if (typeSymbol != null && typeSymbol.FullName.StartsWith("_SpecialErrorPackage"))
            {
                //SimpleName of a symbol inside a _SpecialErrorPackage
                return CreateUnResolvedSymbol(name, symbol.Name, null, $"could not find the type for '{name}'");
            }
            else
            {
                return null;
            }

            // Order of the fallbacks: follow the member if it is an import alias; if nothing was
            // found, search the star imports of the type; if still nothing, try column inference.
            symbol = GetSymbolFromImportedSymbol(symbol, ctx: ctx);
            if (symbol == null & searchInImportedStar)
            {
                symbol = GetSymbolUsingImportedWithStar(name, typeSymbol as IPyScopeSymbol, ctx: ctx);
            }

            if (symbol == null)
            {
                symbol = InferSymbol(name, typeSymbol as IPyScopeSymbol);
            }

            return symbol;
        }

        /// <summary>
        /// Follows an import alias to its target from the root, repeating while the result is
        /// itself an import. At each hop the same index selects which source full name is used.
        /// </summary>
        private IPySymbol GetSymbolFromImportedSymbol(IPySymbol symbol, int index = 0, PyResolverContext ctx = null)
        {
            if (symbol is PyImportedSymbol)
            {
                CheckTimeout();

                // The alias was already seen along this chain, which means an import cycle, so the
                // result is null once the cycle is logged.
                if (IsSymbolVisited(symbol, ref ctx))
                {
                    return symbol is PyImportedSymbol ? null : symbol;
                }

                // Because IsSymbolVisited takes the context by ref, a null context becomes a new
                // one here, and that context is passed on to every root lookup so visited tracking
                // spans the whole chain.
                while (symbol is PyImportedSymbol importedSymbol)
                {
                    symbol = GetSymbolFromRootPrivate(importedSymbol.SourceFullNames[index], ctx);
                }
            }

            return symbol;
        }

        /// <summary>
        /// Searches modules that were star-imported into the current scopes, or into scopeSymbol
        /// when one is given. Each module is resolved and name is looked up inside it. The first
        /// hit is returned, and null means no star import supplies the name.
        /// </summary>
        private IPySymbol GetSymbolUsingImportedWithStar(string name, IPyScopeSymbol scopeSymbol = null, PyResolverContext ctx = null)
        {
            CheckTimeout();
            // A null scopeSymbol is not recorded as visited; a scope already seen in this search
            // stops it with null to avoid endless recursion between modules that star-import each
            // other.
            if (IsSymbolVisited(scopeSymbol, ref ctx))
            {
                return null;
            }

            string starSuffix = ".*";

            //using the current scope symbols to search the imported symbols
            IEnumerable<PyImportedSymbol> importedSymbols;
            // With no scope symbol, all symbols visible from the base resolver are scanned;
            // otherwise only the named members of the given scope are scanned.
            if (scopeSymbol == null)
            {
                importedSymbols = GetSymbols()
                    .Where(symbol => (symbol as IPySymbol).Name.EndsWith(starSuffix))
                    .OfType<PyImportedSymbol>();
            }
            else
            {
                importedSymbols = scopeSymbol.NamedSymbols()
                    .Where(symbol => (symbol as IPySymbol).Name.EndsWith(starSuffix))
                    .OfType<PyImportedSymbol>();
            }

            importedSymbols = importedSymbols.Reverse(); // the last imported star takes precedence.

            //search on imports using the * token
            foreach (PyImportedSymbol importSymbol in importedSymbols)
            {
                CheckTimeout();

                // Only the first source name of a star import is used, and the ".*" suffix is
                // removed; for example, "pkg.mod.*" yields the module name "pkg.mod".
                var importName = importSymbol.SourceFullNames.First();
                var moduleName = importName.Substring(0, importName.Length - starSuffix.Length);
                // searchInImportedStar is false so that resolving the module name does not itself
                // start another star-import search.
                var module = GetSymbolInternal(moduleName, false, ctx);
                if (module != null)
                {
                    var symbol = GetSymbolFromStarSymbol(name, module, ctx);
                    if (symbol != null)
                    {
                        return symbol;
                    }
                }

                // The visited set is cleared before the next module, so symbols seen while
                // searching one module do not count as cycles in the next.
                ctx?.VisitedSymbols.Clear();
            }
            return null;
        }

        /// <summary>
        /// Looks up name directly under the module's full name; if that fails, it searches the
        /// module's own star imports, which allows chains of star imports to be followed.
        /// </summary>
        private IPySymbol GetSymbolFromStarSymbol(string name, IPySymbol starSymbol, PyResolverContext ctx = null)
        {
            CheckTimeout();

            var symbol = GetSymbolInternal($"{starSymbol.FullName}.{name}", false, ctx);
            if (symbol == null)
            {
                if (starSymbol is IPyScopeSymbol scopeSymbol)
                {
                    symbol = GetSymbolUsingImportedWithStar(name, scopeSymbol, ctx: ctx);
                }
            }

            return symbol;
        }

        /// <summary>
        /// Cycle guard used by import following: it returns true when symbol was already recorded
        /// in the context, and otherwise records it. A missing context is created and handed back
        /// to the caller through ref.
        /// </summary>
        private bool IsSymbolVisited(IPySymbol symbol, ref PyResolverContext ctx)
        {
            if (ctx == null)
            {
                ctx = new PyResolverContext(null);
            }

            if (ctx.VisitedSymbols.Contains(symbol))
            {
                LogDetectedCycle(symbol, ctx);
                return true;
            }

            if (symbol != null)
            {
                ctx.VisitedSymbols.Add(symbol);
            }

            return false;
        }

        /// <summary>
        /// Writes one multi-line error giving the repeated symbol, the module and the statement
        /// being resolved, to both the logger and ErrorList; the lookup then goes on and returns
        /// null.
        /// </summary>
        private void LogDetectedCycle(IPySymbol symbol, PyResolverContext ctx)
        {
            StringBuilder log = new StringBuilder();
            log.Append($"A cycle was detected while resolving a symbol.");
            var currentSymbolName = symbol?.FullName ?? "NoCurrentSymbolName";
            log.AppendLine().Append($"Symbol '{currentSymbolName}' was already visited.");
            var moduleName = Source?.Name ?? "NoModuleName";
            log.AppendLine().Append($"Module name: '{moduleName}'");
            var statement = ctx?.SourceNode?.Print() ?? "NoStatement";
            log.AppendLine().Append($"Statement: '{statement}'");
            var text = log.ToString();
            // The logger gets the file name and the text joined by a fixed separator character, so
            // downstream readers can split each entry into file and message.
            Logger?.LogError("{FileName}{Separator}{Message}", Source?.Name, "₡", text);
            ErrorList.Add(text);
        }
        #endregion

        #region Logging

        /// <summary>
        /// Log scopes are opened and closed under the static lock, so the START and FINISH entries
        /// of concurrent resolvers do not interleave inside one logger call.
        /// </summary>
        private void OpenLogScope(string functionName, string nodeName)
        {
            lock (LockObj)
            {
                var moduleName = Source?.Name;
                Logger?.OpenLogScope($"START {functionName} for node with name '{nodeName}' - [{moduleName}]", moduleName);
            }
        }

        private void CloseLogScope(string functionName, string nodeName)
        {
            lock (LockObj)
            {
                var moduleName = Source?.Name;
                Logger?.CloseLogScope($"FINISH {functionName} for node with name '{nodeName}' - [{moduleName}]", moduleName);
            }
        }

        #endregion

        #region Entry point functions (caught exceptions wrapper)
        /// <summary>
        /// Node-based symbol lookup. The deadline budget grows with the number of compound nodes
        /// under the node, as counted by DescendentCompounds(true).
        /// </summary>
        public IPySymbol GetSymbol(IPyCompound node)
        {
            var nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbol), nodeName);

                // For node entries, the timeout budget is based on the node and the nested compound
                // nodes beneath it, so a leaf name still gets one node.
                var fullNameSegments = node.DescendentCompounds(true).Count();

                InitializeTimeout(fullNameSegments);

                return GetSymbolPrivate(node);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, node, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbol), nodeName);
            }
        }

        /// <summary>
        /// Like GetSymbol for a node, except that import statements can yield several symbols.
        /// </summary>
        public IPySymbol[] GetSymbols(IPyCompound node)
        {
            var nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbols), nodeName);

                var fullNameSegments = node.DescendentCompounds(true).Count();

                InitializeTimeout(fullNameSegments);

                return GetSymbolsPrivate(node);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, node, null);
                // On failure the caller gets an empty array, not null, so it can iterate the
                // result without a check.
                return Array.Empty<IPySymbol>();
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbols), nodeName);
            }
        }

        /// <summary>
        /// Resolves one tail, such as the ".b" in a.b.c, by walking the whole parent primary, so
        /// the budget comes from the parent's compound count rather than the tail's.
        /// </summary>
        public IPySymbol GetSymbolWithParent(PyTail node, PyPrimary parent)
        {
            var nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbolWithParent), nodeName);

                var fullNameSegments = parent.DescendentCompounds(true).Count();

                InitializeTimeout(fullNameSegments);

                return GetSymbolWithParentPrivate(node, parent);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, node, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolWithParent), nodeName);
            }
        }

        /// <summary>
        /// Call-site twin of the tail overload for a function call inside a primary expression; the
        /// budget and error handling are the same.
        /// </summary>
        public IPySymbol GetSymbolWithParent(PyFuncCall node, PyPrimary parent)
        {
            var nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(GetSymbolWithParent), nodeName);

                var fullNameSegments = parent.DescendentCompounds(true).Count();

                InitializeTimeout(fullNameSegments);

                return GetSymbolWithParentPrivate(node, parent);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, node, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(GetSymbolWithParent), nodeName);
            }
        }
        #endregion

        #region Symbol Resolution related functions

        /// <summary>
        /// Dispatches a node to the symbol lookup for its kind. Literals and collection displays
        /// return null through stub overloads. Declarations, parameters, assignments and global
        /// statements are looked up by their name. Any remaining node is looked up by name, and an
        /// unresolved placeholder is returned when that fails.
        /// </summary>
        private IPySymbol GetSymbolPrivate(IPyCompound node)
        {
            CheckTimeout();

            string name = null;
            // Cases are tested from top to bottom, so a node that matches more than one pattern
            // takes the first one listed.
            switch (node)
            {
                case PyAtomLiteral:
                    return GetSymbol(node as PyAtomElem);
                case PyAtomStrings:
                    return GetSymbol(node as PyAtomElem);
                case PyLitStringOptBackSlash litStringOptBackSlash:
                    return GetSymbol(litStringOptBackSlash);
                case PyList list:
                    return GetSymbol(list);
                case PyListComp listComp:
                    return GetSymbol(listComp);
                case PyTuple tuple:
                    return GetSymbol(tuple);
                case PyTupleExprSeq tupleExprSeq:
                    return GetSymbol(tupleExprSeq);
                case PySet set:
                    return GetSymbol(set);
                case PySetComp setComp:
                    return GetSymbol(setComp);
                case PyAtomDict atomDict:
                    return GetSymbol(atomDict);
                case PyAtomDictComp atomDictComp:
                    return GetSymbol(atomDictComp);
                case PyAtomList atomList:
                    return GetSymbol(atomList);
                // A starred assignment or a global statement can carry several names, and only the
                // first one is resolved.
                case PyAssignStar:
                case PyGlobalStat:
                    name = node.GetNames().FirstOrDefault();
                    break;
                // GetSymbolName throws when one of these declaring nodes has no name; the
                // exception reaches the public wrapper and is logged.
                case PyClassDef:
                case PyFuncDef:
                case PyParam:
                case PyAssignName:
                case PyAsStarTarget:
                case PyExprAsName:
                    name = GetSymbolName(node);
                    break;
                case PyExpr expr:
                    return GetSymbol(expr);
                case PyPrimary primary:
                    return GetSymbol(primary);
                case PyDottedName dottedName:
                    return GetSymbol(dottedName);
                case PyTypeHint typeHint:
                    return GetSymbol(typeHint);
                case PyBinaryExpr binaryExpr:
                    return GetSymbol(binaryExpr);
                case PyUnaryExpr unaryExpr:
                    return GetSymbol(unaryExpr);
                case PyFExpr fExpr:
                    return GetSymbol(fExpr);
                case PyAtomGroup atomGroup:
                    return GetSymbol(atomGroup);
                case PyGroupNamedExpr groupNamedExpr:
                    return GetSymbol(groupNamedExpr);
                case PyNamedExprExpr namedExprExpr:
                    return GetSymbol(namedExprExpr);
                case PyNamedExprName namedExprName:
                    return GetSymbol(namedExprName);
                case PyGroupYieldExpr groupYieldExpr:
                    return GetSymbol(groupYieldExpr);
                case PyYieldExprFrom yieldExprFrom:
                    return GetSymbol(yieldExprFrom);
                case PyYieldExprStar yieldExprStar:
                    return GetSymbol(yieldExprStar);
                case PyAssignmentExpr assignmentExpr:
                    return GetSymbol(assignmentExpr);
            }

            if (name == null)
            {
                name = GetSymbolName(node);
            }

            var symbol = GetSymbolPrivate(name);
            // Failure gives a PyUnresolvedSymbol, or throws when Debugging is set, so callers of
            // this path receive a non-null result unless an exception occurs.
            return symbol ?? CreateUnResolvedSymbol(name, null, null, $"The node of type '{node.GetType().Name}' with name '{name}' can't be resolved.");
        }

        /// <summary>
        /// Wraps single-symbol resolution in an array; only PyImport can produce more than one
        /// element.
        /// </summary>
        private IPySymbol[] GetSymbolsPrivate(IPyCompound node)
        {
            CheckTimeout();

            switch (node)
            {
                case PyImport import:
                    return GetSymbols(import);
                default:
                    var symbol = GetSymbolPrivate(node);
                    symbol ??= CreateUnResolvedSymbol(node.GetName(), null, null, $"The node of type '{node.GetType().Name}' with name '{node.GetName()}' can't be resolved.");
                    return new[] { symbol };
            }
        }

        private IPySymbol GetSymbolWithParentPrivate(PyTail node, PyPrimary parent)
        {
            CheckTimeout();

            return GetSymbol(node, parent);
        }

        private IPySymbol GetSymbolWithParentPrivate(PyFuncCall node, PyPrimary parent)
        {
            CheckTimeout();

            return GetSymbol(node, parent);
        }

        /// <summary>
        /// Resolves what an import statement brings in: for a star import, the named members of the
        /// target module; otherwise one symbol for each imported name.
        /// </summary>
        private IPySymbol[] GetSymbols(PyImport node)
        {
            CheckTimeout();

            IPySymbol[] symbols = null;
            var names = node.GetNames();
            var importName = names.First();
            // For a star import, only the first name is inspected and its ".*" suffix is removed
            // before the module is looked up from the root.
            if (importName.EndsWith(".*"))
            {
                var realName = importName.Substring(0, importName.Length - 2);
                // Members that are themselves imports are left out, so names the module re-imports
                // are not listed. If the module does not resolve as a scope, the result is null.
                symbols = (GetSymbolFromRootPrivate(realName) as IPyScopeSymbol)?.NamedSymbols().Where(symbol => !(symbol is PyImportedSymbol)).Cast<IPySymbol>().ToArray();
            }
            else
            {
                // The result has one entry for each imported name, in order, each resolved or
                // replaced by a placeholder.
                symbols = names.Select(importName => ResolveImportedSymbols(importName: importName, node: node)).ToArray();
            }

            return symbols;
        }

        /// <summary>
        /// Tries the name by its full path from the root first; if that fails, it tries the last
        /// dotted segment in the current scopes, and only then falls back to an unresolved
        /// placeholder.
        /// </summary>
        private IPySymbol ResolveImportedSymbols(string importName, PyImport node)
        {
            var symbol = GetSymbolFromRootPrivate(importName);
            if (symbol != null)
            {
                return symbol;
            }

            var unresolvedMessage = $"The node of type '{node.GetType().Name}' with name '{importName}' can't be resolved.";
            // For example, "pkg.mod.func" that is not found at the root is retried as "func". That
            // retry goes through the public GetSymbol, which sets and clears the deadline on its
            // own.
            symbol = GetSymbol(importName.Split(".").LastOrDefault()) ?? CreateUnResolvedSymbol(importName, null, null, unresolvedMessage);
            return symbol;
        }

        /// <summary>
        /// Fails loudly instead of returning null, so a nameless declaration is reported with its
        /// node type rather than silently resolving to nothing.
        /// </summary>
        private string GetSymbolName(IPy node)
        {
            var name = node.GetName();
            if (name == null)
                throw new InvalidOperationException($"The node of type '{node.GetType().Name}' does not have a name.");

            return name;
        }

        private IPySymbol GetSymbol(PyDottedName node)
        {
            CheckTimeout();

            if (node == null)
                return null;

            return GetSymbolPrivate(node.GetName());
        }

        /// <summary>
        /// Placeholder for node kinds with no symbol rule; a null node gives the names
        /// "NullNodeName" and "NullNodeType" in the message.
        /// </summary>
        private PyUnresolvedSymbol CreateUnResolvedSymbolForNode(PyCompound node)
        {
            var nodeName = node?.GetName() ?? "NullNodeName";
            var nodeType = node?.GetType().FullName ?? "NullNodeType";
            var message = $"The node of type '{nodeType}' is not supported";
            return CreateUnResolvedSymbol(nodeName, null, null, message);
        }

        #endregion

        #region Expression

        #region Expression

        /// <summary>
        /// Only conditional f-expressions are unwrapped; any other expression kind becomes an
        /// unresolved placeholder named after the node or its type.
        /// </summary>
        private IPySymbol GetSymbol(PyExpr node)
        {
            CheckTimeout();

            return node switch
            {
                PyFExprIf fExprIf => GetSymbol(fExprIf),
                _ => CreateUnResolvedSymbol(node.GetName() ?? node.GetType().FullName, null, null, $"node of type '{node.GetType().FullName}' is not supported")
            };
        }

        private IPySymbol GetSymbol(PyFExprIf node)
        {
            CheckTimeout();

            return GetSymbol(node.FExpr);
        }

        /// <summary>
        /// Binary and unary expressions yield null from their stubs; only primaries reach a real
        /// lookup.
        /// </summary>
        private IPySymbol GetSymbol(PyFExpr node)
        {
            CheckTimeout();

            return node switch
            {
                PyBinaryExpr binaryExpr => GetSymbol(binaryExpr),
                PyUnaryExpr unaryExpr => GetSymbol(unaryExpr),
                PyPrimary primary => GetSymbol(primary),
                _ => CreateUnResolvedSymbolForNode(node)
            };
        }

        /// <summary>
        /// No symbol is produced for binary, unary or assignment expressions; their value types are
        /// inferred through the ResolveType overloads instead.
        /// </summary>
        private IPySymbol GetSymbol(PyBinaryExpr node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyUnaryExpr node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyAssignmentExpr node)
        {
            return null;
        }

        #endregion

        #region Primary

        /// <summary>
        /// Resolves a primary expression (a name or call followed by tails) to the symbol of its
        /// final member. The head is resolved first; then each dot or call tail is looked up on the
        /// type of the previous result.
        /// </summary>
        private IPySymbol GetSymbol(PyPrimary node)
        {
            CheckTimeout();

            var symbol = node switch
            {
                PyPrimaryFuncCall primaryFuncCall => GetSymbol(primaryFuncCall.FuncCall),
                PyPrimaryAtomElem primaryAtomElem => GetSymbol(primaryAtomElem.AtomElem),
                _ => CreateUnResolvedSymbolForNode(node)
            };

            // A head with no symbol, or with a symbol whose type cannot be found, ends the walk
            // early with a placeholder, so callers never walk tails from an unknown base.
            if (symbol == null)
            {
                return CreateUnResolvedSymbol(node.GetName(), null, null, $"could not find symbol for '{node.GetName()}'");
            }

            var symbolType = ResolveTypePrivate(symbol);
            if (symbolType == null)
            {
                return CreateUnResolvedType(node.GetName(), null, null, $"could not find the type for '{node.GetName()}'");
            }

            if (!node.Tail.Any() || symbolType == null)
            {
                return symbol;
            }

            // Example for a.b[0].c: a resolves to its symbol and type; .b is looked up on that
            // type; [0] matches neither tail kind, so symbol and type stay those of b; .c is then
            // looked up on the type of b.
            foreach (var tail in node.Tail)
            {
                CheckTimeout();

                if (symbolType == null) break;

                if (tail is PyTailDotName or PyTailFuncCall)
                {
                    // Each step re-roots at the type's full name in the root scope, so members
                    // come from the class definition and not from where the variable is declared.
                    var parentScopeSymbol = GetSymbolFromRootPrivate(symbolType.FullName) as IPyCompoundSymbol;
                    symbol = GetSymbol(tail, parentScopeSymbol);

                    if (symbol == null)
                    {
                        return CreateUnResolvedSymbol(node.GetName(), parentScopeSymbol?.FullName, parentScopeSymbol?.PackageName, $"node of type '{node.GetType().FullName}' is not supported");
                    }

                    symbolType = ResolveTypePrivate(symbol);
                }
            }

            return symbol;
        }

        /// <summary>
        /// Dispatches a tail to the member lookup for its kind, in the optional scope; other tail
        /// kinds become placeholders that carry the scope's name and package.
        /// </summary>
        private IPySymbol GetSymbol(PyTail node, IPyCompoundSymbol scope = null)
        {
            CheckTimeout();

            return node switch
            {
                PyTailDotName tailName => GetSymbol(tailName, scope),
                PyTailFuncCall tailFunc => GetSymbol(tailFunc, scope),
                _ => CreateUnResolvedSymbol(node.GetName(), scope?.FullName, scope?.PackageName, $"node of type '{node.GetType().FullName}' is not supported")
            };
        }

        /// <summary>
        /// Finds the symbol for one specific tail of a primary. The head's type is resolved while
        /// ignoring tails; then the walk proceeds through the tails until it reaches node.
        /// </summary>
        private IPySymbol GetSymbol(PyTail node, PyPrimary parent)
        {
            CheckTimeout();

            // We need to find the parent symbol
            var parentSymbolType = parent switch
            {
                PyPrimaryFuncCall primaryFunc => ResolveTypePrivate(primaryFunc.FuncCall, true),
                PyPrimaryAtomElem atomElem => ResolveTypePrivate(atomElem.AtomElem, true),
                _ => null
            };

            // With no type for the head there is nothing to walk from, so a type placeholder named
            // after the parent is returned.
            if (parentSymbolType == null)
            {
                var parentName = parent.GetName();
                return CreateUnResolvedType(parentName, null, null, $"type of node parent: '{parentName}' could not be resolved");
            }

            // A null result here covers unsupported tail kinds as well as members that are not
            // found.
            var symbol = GetSymbolFromTails(node, parent, parentSymbolType);

            if (symbol == null)
            {
                var nodeName = node.GetName();
                return CreateUnResolvedSymbol(nodeName, null, null, $"symbol of node '{nodeName}' could not be resolved");
            }


            return symbol;
        }

        /// <summary>
        /// Walks the parent's tails in order and keeps the symbol of the last dot or call step. For
        /// a subscript, the current type becomes that of the type's __getitem__ member. Any other
        /// tail kind stops the walk with null.
        /// </summary>
        private IPySymbol GetSymbolFromTails(PyTail node, PyPrimary parent, IPyTypeSymbol parentSymbolType)
        {
            IPySymbol symbol = null;
            foreach (var tail in parent.Tail)
            {
                CheckTimeout();
                if (parentSymbolType == null)
                    break;

                switch (tail)
                {
                    case PyTailDotName or PyTailFuncCall:
                        {
                            var parentScopeSymbol = GetSymbolFromRootPrivate(parentSymbolType.FullName) as IPyCompoundSymbol;
                            symbol = GetSymbol(tail, parentScopeSymbol);
                            parentSymbolType = ResolveTypePrivate(symbol);
                            break;
                        }
                    // The subscript changes only the current type, not symbol; when node is a
                    // subscript tail, the result is the symbol of the step before it.
                    case PyTailBSlices bSlices:
                        {
                            var getItemSymbol = $"{parentSymbolType.FullName}.{GetItemMethodName}";
                            var parentScopeSymbol = GetSymbolFromRootPrivate(getItemSymbol) as IPyCompoundSymbol;
                            parentSymbolType = ResolveTypePrivate(parentScopeSymbol);
                            break;
                        }
                    default:
                        return null;
                }

                // We just break for performance, just get the result symbol to save work
                if (tail == node)
                    break;
            }

            return symbol;
        }

        /// <summary>
        /// Finds the symbol of one specific function call inside a primary. If the call is the
        /// head, its own symbol is returned; otherwise the head is resolved and the tails are
        /// walked until the tail whose call is node.
        /// </summary>
        private IPySymbol GetSymbol(PyFuncCall node, PyPrimary parent)
        {
            CheckTimeout();

            IPySymbol symbol;
            switch (parent)
            {
                case PyPrimaryFuncCall primaryFunc:
                    symbol = GetSymbol(primaryFunc.FuncCall);
                    // The head call is node itself, so no tail walk is needed.
                    if (primaryFunc.FuncCall == node)
                    {
                        return symbol ?? CreateUnResolvedSymbolForNode(node);
                    }
                    break;
                case PyPrimaryAtomElem atomElem:
                    symbol = GetSymbol(atomElem.AtomElem);
                    break;
                default:
                    return CreateUnResolvedSymbolForNode(node);
            }

            if (symbol == null)
            {
                return CreateUnResolvedSymbolForNode(parent);
            }

            var symbolType = ResolveTypePrivate(symbol);

            if (symbolType == null)
            {
                return CreateUnResolvedSymbolForNode(parent);
            }

            foreach (var tail in parent.Tail)
            {
                CheckTimeout();

                if (symbolType == null)
                    break;

                if (tail is PyTailDotName or PyTailFuncCall)
                {
                    // Once a type is an unresolved placeholder, each further tail yields an
                    // unresolved symbol whose parent names are those of the previous symbol,
                    // keeping the chain traceable in messages.
                    if (symbolType is not PyUnresolvedTypeSymbol)
                    {
                        var parentScopeSymbol = GetSymbolFromRootPrivate(symbolType?.FullName) as IPyCompoundSymbol;
                        symbol = GetSymbol(tail, parentScopeSymbol);
                    }
                    else
                    {
                        var nodeName = tail.GetName();
                        symbol = CreateUnResolvedSymbol(nodeName, symbol?.FullName, symbol?.PackageName, $"node '{nodeName}' could not be resolved");
                    }

                    symbolType = ResolveTypePrivate(symbol);
                }

                // We just break for performance, just get the result symbol to save work
                if ((tail as PyTailFuncCall)?.FuncCall == node) break;
            }

            return symbol;
        }

        /// <summary>
        /// A dot tail resolves the bare member name; a null lookup becomes a placeholder carrying
        /// the scope's full name and package.
        /// </summary>
        private IPySymbol GetSymbol(PyTailDotName node, IPyCompoundSymbol scope = null)
        {
            CheckTimeout();

            return GetSymbol(node.DotName, scope) ?? CreateUnResolvedSymbol(node.GetName(), scope?.FullName, scope?.PackageName, $"node of type '{node.GetType().FullName}' is not supported");
        }

        /// <summary>
        /// With a scope the name is a member lookup; without one it is an ordinary name lookup from
        /// the current scopes.
        /// </summary>
        private IPySymbol GetSymbol(PyDotName node, IPyCompoundSymbol scope = null)
        {
            CheckTimeout();

            var name = node.GetName();

            if (scope != null)
            {
                return GetSymbolFromSymbol(scope, name);
            }

            return GetSymbolPrivate(name);
        }

        /// <summary>
        /// A call tail resolves the called name the same way a dot tail does; the arguments play no
        /// part in choosing the symbol.
        /// </summary>
        private IPySymbol GetSymbol(PyTailFuncCall node, IPyCompoundSymbol scope = null)
        {
            CheckTimeout();

            return GetSymbol(node.FuncCall, scope) ?? CreateUnResolvedSymbol(node.GetName(), scope?.FullName, scope?.PackageName, $"node of type '{node.GetType().FullName}' is not supported");
        }

        private IPySymbol GetSymbol(PyFuncCall node, IPyCompoundSymbol scope = null)
        {
            CheckTimeout();

            var name = node.GetName();

            if (scope != null)
            {
                return GetSymbolFromSymbol(scope, name);
            }

            return GetSymbolPrivate(name);
        }

        #endregion

        #region Atom

        /// <summary>
        /// Only names, parenthesized groups and list atoms are looked up; literals, strings, tuples
        /// and other displays have no symbol and give null, and unknown atom kinds give a
        /// placeholder.
        /// </summary>
        private IPySymbol GetSymbol(PyAtomElem node)
        {
            CheckTimeout();

            return node switch
            {
                PyAtomName atomName => GetSymbol(atomName),
                PyAtomLiteral => null,
                PyAtomStrings => null, // string or bytes
                PyAtomTuple => null, // (expression_list?)
                PyAtomGroup atomGroup => GetSymbol(atomGroup),
                PyAtomGenExp => null, // (yield_expr|testlist_comp)
                PyAtomList atomList => GetSymbol(atomList),
                PyAtomListComp => null, // ([expression (else_expression)? list_for])
                PyAtomDict => null, // {(dict_display_list | dict_comprehension)?}
                PyAtomDictComp => null,
                PyAtomSet => null,
                PyAtomSetComp => null,
                PyAtomEllipsis => null, // '...'
                _ => CreateUnResolvedSymbolForNode(node)
            };
        }

        /// <summary>
        /// A bare name is looked up through the full name resolution, including generics and star
        /// imports.
        /// </summary>
        private IPySymbol GetSymbol(PyAtomName node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.Name.GetName());
        }

        /// <summary>
        /// Parentheses are transparent: the symbol of (x) is the symbol of x.
        /// </summary>
        private IPySymbol GetSymbol(PyAtomGroup node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.Group);
        }

        #endregion

        #region Group

        private IPySymbol GetSymbol(PyGroupNamedExpr node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.NamedExpr);
        }

        private IPySymbol GetSymbol(PyNamedExprExpr node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.Expr);
        }

        private IPySymbol GetSymbol(PyNamedExprName node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.AssignmentExpr);
        }

        private IPySymbol GetSymbol(PyGroupYieldExpr node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.YieldExpr);
        }

        private IPySymbol GetSymbol(PyYieldExprFrom node)
        {
            CheckTimeout();

            return GetSymbolPrivate(node.Expr);
        }

        /// <summary>
        /// A yield with no starred expressions has no symbol.
        /// </summary>
        private IPySymbol GetSymbol(PyYieldExprStar node)
        {
            CheckTimeout();

            return node.StarExprs.HasValue ? GetSymbolPrivate(node.StarExprs.Value) : null;
        }

        #endregion

        #region List

        /// <summary>
        /// Collection displays and string literals have no named symbol; their types come from the
        /// ResolveType overloads.
        /// </summary>
        private IPySymbol GetSymbol(PyAtomList node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyLitStringOptBackSlash node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyListComp node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PySetComp node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyList node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyTuple node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PyTupleExprSeq node)
        {
            return null;
        }

        private IPySymbol GetSymbol(PySet node)
        {
            return null;
        }

        /// <summary>
        /// A type hint resolves to the symbol of its expression.
        /// </summary>
        private IPySymbol GetSymbol(PyTypeHint node)
        {
            CheckTimeout();

            return GetSymbol(node.Expr);
        }

        #endregion

        #endregion

        #region Timeout handling
        /// <summary>
        /// Time allowed per node to resolve. TimeSpan.MaxValue turns the deadline off.
        /// </summary>
        public TimeSpan TimeoutPerNode { get; set; }

        /// <summary>
        /// Deadline on the Environment.TickCount64 clock, in milliseconds; 0 means no deadline is
        /// active.
        /// </summary>
        public long TimeoutOccursAt { get; set; }

        /// <summary>
        /// Sets the deadline to the budget per node times the node count, using at least one node.
        /// For example, 2.5 ms per node with 3 nodes gives 7.5 ms; Math.Round rounds that half to
        /// the even value, 8 ms.
        /// </summary>
        private void InitializeTimeout(int nodesToResolve)
        {
            // Zero is the sentinel that CheckTimeout reads as unlimited, so the MaxValue setting
            // skips the multiplication entirely.
            if (TimeoutPerNode == TimeSpan.MaxValue)
            {
                TimeoutOccursAt = 0;
                return;
            }

            var timeoutInMilliseconds = (int)Math.Round(TimeoutPerNode.TotalMilliseconds * Math.Max(nodesToResolve, 1));
            // Environment.TickCount64 is a 64-bit millisecond counter, so the deadline is
            // compared in that same unit.
            TimeoutOccursAt = Environment.TickCount64 + timeoutInMilliseconds;
        }

        /// <summary>
        /// Called at the start of most private steps; the thrown TimeoutException unwinds to the
        /// entry point, which logs it and returns its failure value.
        /// </summary>
        private void CheckTimeout()
        {
            if (TimeoutOccursAt == 0)
                return;

            if (Environment.TickCount64 >= TimeoutOccursAt)
                throw new TimeoutException("Symbol resolution has timed out.");
        }

        /// <summary>
        /// Called from every entry point's finally block; after it runs, CheckTimeout does nothing
        /// until the next deadline is set.
        /// </summary>
        private void ResetTimeout()
        {
            TimeoutOccursAt = 0;
        }

        /// <summary>
        /// Builds one multi-line error report (message, node name, node type, line, printed
        /// statement, module and stack trace), sends it to the logger and appends it to ErrorList.
        /// </summary>
        private void LogSymbolResolutionException(Exception exception, IPyCompound node, string nodeName)
        {
            var log = new StringBuilder();
            log.AppendLine($"An error occured at symbol resolution: {exception.Message}");

            // The node's own name wins; the plain name passed by string-based entry points is used
            // otherwise, and "NoNodeName" when neither is present.
            var nodeNameResult = node?.GetName() ?? nodeName ?? "NoNodeName";
            log.AppendLine($"Node name: {nodeNameResult}");

            var nodeTypeName = node?.GetType().FullName ?? "NoNodeType";
            log.AppendLine($"Node type: {nodeTypeName}");

            // The line is looked up only when Source is set.
            var lineResult = (Source != null ? node?.GetLine(Source.GetLocatorToken()) : null) ?? "NoLineNumber";
            log.AppendLine($"Line: {lineResult}");

            var statement = node?.Print() ?? "NoStatement";
            log.AppendLine($"Statement: {statement}");

            var moduleName = Source?.Name ?? "NoModuleName";
            log.AppendLine($"Module name: '{moduleName}'");

            log.Append($"Stack trace: {exception.StackTrace}");
            var text = log.ToString();
            Logger?.LogError("{FileName}{Separator}{Message}", Source?.Name, "₡", text);
            ErrorList.Add(text);
        }

        #endregion

        #region Resolve types

        /// <summary>
        /// Infers one type per argument of a call's argument list. Other node kinds give an empty
        /// array. A null node is tolerated when the budget is set.
        /// </summary>
        public IPyTypeSymbol[] ResolveTypes(IPyCompound node)
        {
            var nodeName = node?.GetName();
            try
            {
                OpenLogScope(nameof(ResolveTypes), nodeName);

                var fullNameSegments = node?.DescendentCompounds(true).Count();

                // A null node gives a budget of one node instead of throwing.
                InitializeTimeout(fullNameSegments ?? 1);

                return ResolveTypesPrivate(node);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, node, null);
                // Unlike the private path, failure here yields null, not an empty array.
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(ResolveTypes), nodeName);
            }
        }

        /// <summary>
        /// Only PyArguments is handled; any other node gives an empty array.
        /// </summary>
        private IPyTypeSymbol[] ResolveTypesPrivate(IPyCompound node)
        {
            switch (node)
            {
                case PyArguments arguments:
                    return ResolveTypes(arguments);
            }

            return new IPyTypeSymbol[0];
        }

        private IPyTypeSymbol[] ResolveTypes(PyArguments arguments)
        {
            return ResolveTypes(arguments.Args);
        }

        /// <summary>
        /// Positional arguments give one entry each, in order; keyword-only forms are handled by
        /// the kwargs overloads.
        /// </summary>
        private IPyTypeSymbol[] ResolveTypes(PyArgs args)
        {
            IPyTypeSymbol[] symbols = args switch
            {
                PyArgsExprs argsExprs => argsExprs.ArgExprs.SelectMany(a => ResolveTypes(a)).ToArray(),
                PyArgsKwargs argsKwargs => ResolveTypes(argsKwargs.Kwargs),
                _ => new IPyTypeSymbol[0]
            };
            return symbols;
        }

        /// <summary>
        /// A named argument (x := e) goes back through the node dispatcher; positional and starred
        /// expressions are resolved directly.
        /// </summary>
        private IPyTypeSymbol[] ResolveTypes(PyArgExpr argExpr)
        {
            return argExpr switch
            {
                PyArgStarExpr starExpr => ResolveTypes(starExpr.StarredExpr),
                PyArgAssigExpr assigExpr => ResolveTypesPrivate(assigExpr.AssignmentExpr),
                PyArgExprExpr exprExpr => ResolveTypes(exprExpr.Expr),
                _ => new IPyTypeSymbol[0]
            };
        }

        private IPyTypeSymbol[] ResolveTypes(PyNamedExpr namedExpr)
        {
            return namedExpr switch
            {
                PyNamedExprName namedExprName => ResolveTypesPrivate(namedExprName.AssignmentExpr),
                PyNamedExprExpr namedExprExpr => ResolveTypes(namedExprExpr.Expr),
                _ => new IPyTypeSymbol[0]
            };
        }

        private IPyTypeSymbol[] ResolveTypes(PyKwargs kwargs)
        {
            return kwargs switch
            {
                PyKwargsStarDoubleStar kwargsStarDoubleStar => ResolveTypes(kwargsStarDoubleStar),
                PyKwargsStar kwargsStar => ResolveTypes(kwargsStar.KwargsStarSeq),
                PyKwargsDoubleStar kwargsDoubleStar => ResolveTypes(kwargsDoubleStar.KwargsDoubleStarSeq),
                _ => new IPyTypeSymbol[0]
            };
        }

        /// <summary>
        /// Starred and double-starred segments are resolved separately and concatenated, starred
        /// part first.
        /// </summary>
        private IPyTypeSymbol[] ResolveTypes(PyKwargsStarDoubleStar kwargsStarDoubleStar)
        {
            var kwargsStarSeqSymbols = ResolveTypes(kwargsStarDoubleStar.KwargsStarSeq);
            var kwargsDoubleStarSeqSymbols = ResolveTypes(kwargsDoubleStarSeq: kwargsStarDoubleStar.KwargsDoubleStarSeq);
            return kwargsStarSeqSymbols.Concat(kwargsDoubleStarSeqSymbols).ToArray();
        }

        private IPyTypeSymbol[] ResolveTypes(PyKwargsStarSeq kwargsStarSeq)
        {
            IPyTypeSymbol[] argOrStarSymbols = ResolveTypes(kwargsStarSeq.KwargOrStar);
            IPyTypeSymbol[] commaKwargOrStarSymbols = kwargsStarSeq.KwargOrStars.SelectMany(k => ResolveTypes(k)).ToArray();
            var resolvedTypeSymbols = argOrStarSymbols.Concat(commaKwargOrStarSymbols).ToArray();
            return resolvedTypeSymbols;
        }

        private IPyTypeSymbol[] ResolveTypes(PyCommaKwargOrStar commaKwargOrStar)
        {
            return ResolveTypes(commaKwargOrStar.KwargOrStar);
        }

        private IPyTypeSymbol[] ResolveTypes(PyKwargOrStar kwargOrStar)
        {
            return kwargOrStar switch
            {
                PyKwargOrStarKwarg kwargOrStarKwarg => ResolveTypes(kwargOrStarKwarg.Kwarg),
                PyKwargOrStarStar kwargOrStarStar => ResolveTypes(kwargOrStarStar.StarredExpr),
                _ => new IPyTypeSymbol[0]
            };
        }

        /// <summary>
        /// The type of *expr is the type of expr itself, with its tails applied; no unpacking is
        /// modelled.
        /// </summary>
        private IPyTypeSymbol[] ResolveTypes(PyStarredExpr starredExpr)
        {
            return new[] { ResolveTypePrivate(starredExpr.Expr, ignoreTails: false) };
        }

        private IPyTypeSymbol[] ResolveTypes(PyKwarg kwarg)
        {
            return ResolveTypes(kwarg.Expr);
        }

        private IPyTypeSymbol[] ResolveTypes(PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
        {
            return kwargsDoubleStarSeq.KwargOrDoubleStars.SelectMany(k => ResolveTypes(k)).ToArray();
        }

        private IPyTypeSymbol[] ResolveTypes(PyKwargOrDoubleStar kwargOrDoubleStar)
        {
            return kwargOrDoubleStar switch
            {
                PyKwargOrDoubleStarKwarg kwargOrDoubleStarKwarg => ResolveTypes(kwargOrDoubleStarKwarg.Kwarg),
                PyKwargOrDoubleStarDoubleStar kwargOrDoubleStarDoubleStar => ResolveTypes(kwargOrDoubleStarDoubleStar.DoubleStarExpr),
                _ => new IPyTypeSymbol[0]
            };
        }

        private IPyTypeSymbol[] ResolveTypes(PyDoubleStarExpr doubleStarExpr)
        {
            return ResolveTypes(doubleStarExpr.Expr);
        }

        private IPyTypeSymbol[] ResolveTypes(PyExpr expr)
        {
            return new[] { ResolveTypePrivate(expr, ignoreTails: false) };
        }

        /// <summary>
        /// Infers the type of any supported node, with the budget based on its compound count.
        /// </summary>
        public IPyTypeSymbol ResolveType(IPyCompound node)
        {
            var nodeName = node.GetName();
            try
            {
                OpenLogScope(nameof(ResolveType), nodeName);

                var fullNameSegments = node.DescendentCompounds(true).Count();

                InitializeTimeout(fullNameSegments);

                return ResolveTypePrivate(node);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, node, null);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(ResolveType), nodeName);
            }
        }

        /// <summary>
        /// Infers the type named or held by a name, with the budget based on the scope stack depth.
        /// </summary>
        public IPyTypeSymbol ResolveType(string name)
        {
            try
            {
                OpenLogScope(nameof(ResolveType), name);
                var fullNameSegments = base.ScopeStackCount;
                InitializeTimeout(fullNameSegments);

                return ResolveTypePrivate(name);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, null, name);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(ResolveType), name);
            }
        }

        /// <summary>
        /// The budget counts the segments of the symbol's full name; for example, "a.b.c" allows
        /// three nodes, and a null symbol allows one.
        /// </summary>
        public IPyTypeSymbol ResolveType(IPySymbol symbol)
        {
            var symbolName = symbol?.FullName;
            try
            {
                OpenLogScope(nameof(ResolveType), symbolName);
                var fullNameSegments = symbol?.FullName.Split(".").Length ?? 1;
                InitializeTimeout(fullNameSegments);

                return ResolveTypePrivate(symbol);
            }
            catch (Exception e)
            {
                LogSymbolResolutionException(e, null, symbolName);
                return null;
            }
            finally
            {
                ResetTimeout();
                CloseLogScope(nameof(ResolveType), symbolName);
            }
        }
        /// <summary>
        /// Dispatches a node to its type inference rule; anything not listed becomes an unresolved
        /// type named after the node's type.
        /// </summary>
        private IPyTypeSymbol ResolveTypePrivate(IPyCompound node, bool ignoreTails = false)
        {
            // Each call gets a new context tied to this node, so the current symbol, visited set
            // and concrete type parameters do not leak between separate resolutions.
            var resolverContext = new PyResolverContext(node);
            return node switch
            {
                PyFuncDef funcDef => ResolveType(funcDef, resolverContext),
                PyClassDef classDef => ResolveType(classDef, resolverContext),
                PySmallStat smallStat => ResolveType(smallStat, resolverContext),
                PyStat stat => ResolveType(stat, resolverContext),
                PyAnnotatedStars annotatedStars => ResolveType(annotatedStars, resolverContext),
                PyTypeHint typeHint => ResolveType(typeHint, resolverContext),
                PyExpr expr => ResolveType(expr, resolverContext, ignoreTails),
                PyBlock block => ResolveType(block, resolverContext),
                PyParam param => ResolveType(param, resolverContext),
                PyPrimary primary => ResolveType(primary, resolverContext, ignoreTails),
                PyAtomLiteral atomLiteral => ResolveType(atomLiteral, resolverContext),
                PyAtomStrings atomString => ResolveType(atomString, resolverContext),
                PyLitStringOptBackSlash atomStringsAtomString => ResolveType(atomStringsAtomString, resolverContext),
                PyTuple tuple => ResolveType(tuple, resolverContext),
                PyList list => ResolveType(list, resolverContext),
                PySet set => ResolveType(set, resolverContext),
                PyDict dict => ResolveType(dict, resolverContext),
                PyListComp listComp => ResolveType(listComp, resolverContext),
                PySetComp setComp => ResolveType(setComp, resolverContext),
                PyDictComp dictComp => ResolveType(dictComp, resolverContext),
                PyExprAsName exprAsNameOpt => ResolveType(exprAsNameOpt, resolverContext),
                PyBinaryExpr binaryExpr => ResolveType(binaryExpr, resolverContext),
                PyUnaryExpr unaryExpr => ResolveType(unaryExpr, resolverContext),
                PyArgAssigExpr argAssigExpr => ResolveType(argAssigExpr, resolverContext),
                PyArgExprExpr argExprExpr => ResolveType(argExprExpr, resolverContext),
                PyFuncCall funcCall => ResolveType(funcCall, resolverContext),
                PyAtomName atomName => ResolveType(atomName, resolverContext),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// Resolves a name to a type: a type symbol is returned as is, and a typed symbol such as a
        /// variable resolves through its declared type name from the root. Anything else gives an
        /// unresolved type.
        /// </summary>
        private IPyTypeSymbol ResolveTypePrivate(string name)
        {
            if (name == null)
                return null;

            // The current scopes are tried before the root, so a local name takes priority over a
            // global full name.
            IPySymbol symbol = GetSymbolPrivate(name) ?? GetSymbolFromRootPrivate(name);
            if ((symbol as IPyTypeSymbol) != null)
            {
                return symbol as IPyTypeSymbol;
            }
            else if ((symbol as IPySymbolWithType) != null)
            {
                var symbolWithType = (IPySymbolWithType)symbol;
                if (symbolWithType.TypeFullName == null)
                {
                    return null;
                }
                else if (NamesHelper.IsSpecialErrorPackage(symbolWithType.TypeFullName))
                {
                    return CreateUnResolvedType(symbolWithType.TypeFullName, null, null, $"The TypeFullName for symbol with name '{symbolWithType.Name}' is a _SpecialError.");
                }
                // A declared type whose name does not resolve to a type symbol gives null here,
                // not a placeholder.
                return GetSymbolFromRootPrivate(symbolWithType.TypeFullName) as IPyTypeSymbol;
            }

            return CreateUnResolvedType(name, null, null, $"node of type '{name}' is not supported");
        }

        /// <summary>
        /// Maps a symbol to its type: type symbols are returned as they are, typed symbols go
        /// through their type name, null stays null, and other symbols become unresolved types.
        /// </summary>
        private IPyTypeSymbol ResolveTypePrivate(IPySymbol symbol)
        {
            return symbol switch
            {
                IPyTypeSymbol typeSymbol => typeSymbol,
                IPySymbolWithType symbolWithType => ResolveTypeFromFullName(symbolWithType.TypeFullName),
                null => null,
                _ => CreateUnResolvedType(symbol.GetType().FullName, null, null, $"node of type '{symbol.GetType().FullName}' is not supported")
            };
        }

        private PyUnresolvedTypeSymbol CreateUnResolvedTypeForNode(IPyCompound node)
        {
            var nodeName = node?.GetType().FullName ?? "NullNodeName";
            var message = $"node of type '{nodeName}' is not supported";
            return CreateUnResolvedType(nodeName, null, null, message);
        }

        /// <summary>
        /// Like the string overload but root first: a full type name is looked up from RootScope
        /// before the scope stack. A name in the special error package yields an unresolved type
        /// without any lookup.
        /// </summary>
        private IPyTypeSymbol ResolveTypeFromFullName(string name)
        {
            if (name == null)
                return null;

            if (name.StartsWith("_SpecialErrorPackage"))
            {
                return CreateUnResolvedType(name, null, null, $"could not find the type for '{name}'");
            }

            IPySymbol symbol = GetSymbolFromRootPrivate(name) ?? GetSymbolPrivate(name);
            if ((symbol as IPyTypeSymbol) != null)
            {
                return symbol as IPyTypeSymbol;
            }
            else if ((symbol as IPySymbolWithType) != null)
            {
                var symbolWithType = (IPySymbolWithType)symbol;
                if (symbolWithType.TypeFullName == null)
                {
                    return null;
                }
                else if (NamesHelper.IsSpecialErrorPackage(symbolWithType.TypeFullName))
                {
                    return CreateUnResolvedType(symbolWithType.TypeFullName, null, null, $"The TypeFullName for symbol with name '{symbolWithType.Name}' is a _SpecialError.");
                }
                return GetSymbolFromRootPrivate(symbolWithType.TypeFullName) as IPyTypeSymbol;
            }

            return CreateUnResolvedType(name, null, null, $"node of type '{name}' is not supported");
        }

        private IPyTypeSymbol ResolveType(PySmallStat node, PyResolverContext ctx)
        {
            return node switch
            {
                PyAssignment assignment => ResolveType(assignment, ctx),
                PyStarExprs starExprs => ResolveType(starExprs, ctx),
                PyReturn ret => ResolveType(ret, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// Dispatches assignment forms; annotated forms take the annotation's type, and starred
        /// forms take the type of their first right-hand expression.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyAssignment node, PyResolverContext ctx)
        {
            return node switch
            {
                PyAssignName assignName => ResolveType(assignName, ctx),
                PyAssignSingle assignSingle => ResolveType(assignSingle, ctx),
                PyAssignSingleSubs assignSubsSingle => ResolveType(assignSubsSingle, ctx),
                PyAssignStar assignStar => ResolveType(assignStar, ctx),
                PyAssignAugAssign assignAug => ResolveType(assignAug, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyLitStringOptBackSlash node, PyResolverContext ctx)
        {
            return GetSymbolPrivate("str") as IPyTypeSymbol;
        }

        /// <summary>
        /// An empty tuple display has no element sequence and resolves to plain "tuple".
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTuple node, PyResolverContext ctx)
        {
            return node.TupleExprSeq.HasValue ? ResolveType(node.TupleExprSeq.Value, ctx) : GetSymbolPrivate("tuple") as IPyTypeSymbol;
        }

        /// <summary>
        /// Builds the tuple type from every element in order, without removing duplicates; an
        /// element whose type is unknown contributes "any". For example, (1, "a") gives tuple of
        /// int and str.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTupleExprSeq node, PyResolverContext ctx)
        {
            var types = new List<string>();
            var typeSymbol = ResolveType(node.StarNamedExpr, ctx);
            types.Add(typeSymbol == null ? "any" : typeSymbol.FullName);

            if (node.StarNamedExprs.HasValue)
            {
                var innerTypes = ResolveType(node.StarNamedExprs.Value, ctx);
                types.AddRange(innerTypes);
            }

            return GetGenericSymbol("tuple", types) as IPyTypeSymbol;
        }

        /// <summary>
        /// An empty list gives list of any; otherwise the element types are merged by
        /// RemoveDuplicates.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyList node, PyResolverContext ctx)
        {
            if (!node.StarNamedExprs.HasValue)
            {
                return GetGenericSymbol("list", new[] { "any" }) as IPyTypeSymbol;
            }

            var innerTypes = ResolveType(node.StarNamedExprs.Value, ctx);

            innerTypes = RemoveDuplicates(innerTypes);

            return GetGenericSymbol("list", innerTypes) as IPyTypeSymbol;
        }

        /// <summary>
        /// Keeps one type only when every element has the same type. For example, [1, 2] gives int,
        /// while [1, "a"] or an empty sequence gives "any".
        /// </summary>
        private IEnumerable<string> RemoveDuplicates(IEnumerable<string> innerTypes)
        {
            var mergedTypes = innerTypes.Distinct().ToArray();

            //If we found more than one unique type it's mean that the list/set contains multiple
            //types, in that case, we merge all types into an unknown type
            if (mergedTypes.Length != 1)
                return new[] { "any" };

            return mergedTypes;
        }

        /// <summary>
        /// Builds the generic name and resolves it like any other name, so it goes through
        /// GetConcreteSymbol when it is not stored.
        /// </summary>
        private IPySymbol GetGenericSymbol(string name, IEnumerable<string> innerTypes)
        {
            CheckTimeout();

            var dictionaryName = GenericsHelper.BuildGenericName(name, innerTypes);
            return GetSymbolPrivate(dictionaryName);
        }

        private IEnumerable<string> ResolveType(PyStarNamedExprs node, PyResolverContext ctx)
        {
            var types = new List<string>();
            foreach (var namedExpr in node.StarNamedExpr)
            {
                var typeSymbol = ResolveType(namedExpr, ctx);
                types.Add(typeSymbol == null ? "any" : typeSymbol.FullName);
            }

            return types;
        }

        private IPyTypeSymbol ResolveType(PyStarNamedExpr node, PyResolverContext ctx)
        {
            return node switch
            {
                PyStarNameExprNamed nameExprNamed => ResolveType(nameExprNamed, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyStarNameExprNamed node, PyResolverContext ctx)
        {
            return ResolveType(node.NamedExpr, ctx);
        }

        private IPyTypeSymbol ResolveType(PyListComp node, PyResolverContext ctx)
        {
            return GetSymbolPrivate("list") as IPyTypeSymbol;
        }

        /// <summary>
        /// Resolves every key-value pair; when pairs differ, only the first distinct pair type is
        /// kept. An empty dict gives null.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyDict node, PyResolverContext ctx)
        {
            var innerTypes = new List<IPyTypeSymbol>();
            if (node.DoubleStarKvpairs.HasValue)
            {
                innerTypes = ResolveType(node.DoubleStarKvpairs.Value, ctx).ToList();
            }

            return innerTypes.FirstOrDefault();
        }

        /// <summary>
        /// TryAdd keys on the type's full name, so repeated pair types are dropped and the first
        /// occurrence keeps its place. For example, {"a": 1, "b": 2} gives a single dict of str and
        /// int.
        /// </summary>
        private IEnumerable<IPyTypeSymbol> ResolveType(PyDoubleStarKvpairs node, PyResolverContext ctx)
        {
            var doubleStarKvPairs = new Dictionary<string, IPyTypeSymbol>();
            foreach (var pair in node.DoubleStarKvpairs)
            {
                var symbol = ResolveType(pair, ctx);
                doubleStarKvPairs.TryAdd(symbol.FullName, symbol);
            }

            return doubleStarKvPairs.Values.ToList();
        }

        private IPyTypeSymbol ResolveType(PyDoubleStarKvpair node, PyResolverContext ctx)
        {
            return node switch
            {
                PyDoubleStarKvpairPair kvpairPair => ResolveType(kvpairPair, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyDoubleStarKvpairPair node, PyResolverContext ctx)
        {
            return ResolveType(node.Kvpair, ctx);
        }

        /// <summary>
        /// The key and value types are resolved with tails applied; a side whose type is unknown
        /// becomes "any" in the built dict name.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyKvpair node, PyResolverContext ctx)
        {
            var keySymbol = ResolveType(node.LExpr, ctx, false);
            var valueSymbol = ResolveType(node.RExpr, ctx, false);
            var values = new[] { keySymbol?.FullName ?? "any", valueSymbol?.FullName ?? "any" };
            return GetGenericSymbol("dict", values) as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(PyDictComp node, PyResolverContext ctx)
        {
            return ResolveType(node.Kvpair, ctx);
        }

        /// <summary>
        /// Set displays merge element types in the same way as lists: a single shared type,
        /// otherwise any.
        /// </summary>
        private IPyTypeSymbol ResolveType(PySet node, PyResolverContext ctx)
        {
            var innerTypes = ResolveType(node.StarNamedExprs, ctx);
            innerTypes = RemoveDuplicates(innerTypes);
            return GetGenericSymbol("set", innerTypes) as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(PySetComp node, PyResolverContext ctx)
        {
            return GetSymbolPrivate("set") as IPyTypeSymbol;
        }

        /// <summary>
        /// Maps literal kinds to builtin type names; integers and longs both become int, and None
        /// literals resolve the "None" type.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyAtomLiteral value, PyResolverContext ctx)
        {
            string name = value.Literal.Kind switch
            {
                AllLiteralKind.Boolean => "bool",
                AllLiteralKind.Integer => "int",
                AllLiteralKind.Long => "int",
                AllLiteralKind.Real => "float",
                AllLiteralKind.None => "None",
                _ => string.Empty
            };

            // Any other literal kind becomes an unresolved type named after the kind instead of
            // being looked up.
            if (string.IsNullOrEmpty(name))
            {
                return CreateUnResolvedType(value.Literal.Kind.ToString(), null, null, $"Kind value '{value.Literal.Kind}' is not supported");
            }

            return GetSymbolPrivate(name) as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(PyAtomStrings node, PyResolverContext ctx)
        {
            return ResolveTypeFromFullName("str");
        }

        private IPyTypeSymbol ResolveType(PyAtomTuple node, PyResolverContext ctx)
        {
            return ResolveType(node.Tuple, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomGroup node, PyResolverContext ctx)
        {
            return ResolveType(node.Group, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomDict node, PyResolverContext ctx)
        {
            return ResolveType(node.Dict, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomDictComp node, PyResolverContext ctx)
        {
            return ResolveType(node.DictComp, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomList node, PyResolverContext ctx)
        {
            return ResolveType(node.List, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomListComp node, PyResolverContext ctx)
        {
            return ResolveType(node.ListComp, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomSet node, PyResolverContext ctx)
        {
            return ResolveType(node.Set, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomSetComp node, PyResolverContext ctx)
        {
            return ResolveType(node.SetComp, ctx);
        }

        private IPyTypeSymbol ResolveType(PyGroup node, PyResolverContext ctx)
        {
            return node switch
            {
                PyGroupNamedExpr pyGroup => ResolveType(pyGroup, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyGroupNamedExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.NamedExpr, ctx);
        }

        /// <summary>
        /// Starts from the type recorded on the function's symbol; if that type is missing or still
        /// pending, the return type is inferred from the arrow annotation when there is one,
        /// otherwise from the body's statements.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyFuncDef node, PyResolverContext ctx)
        {
            IPyTypeSymbol symbolType = null;
            var funcName = node.GetName();
            if (GetSymbolPrivate(funcName) is PyFunctionSymbol symbol)
            {
                symbolType = GetSymbolFromRootPrivate(symbol.TypeFullName) as IPyTypeSymbol;
            }

            // Pending covers a missing type, any, None and tuples made only of any, so a function
            // first recorded with such a type is re-inferred here.
            if (IsTypePending(symbolType))
            {
                symbolType = node.ArrowExpr.HasValue ? ResolveType(node.ArrowExpr.Value, ctx) : ResolveType(node.Block, ctx);
            }

            return symbolType;
        }

        private IPyTypeSymbol ResolveType(PyArrowExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.TypeHint, ctx);
        }

        private IPyTypeSymbol ResolveType(PyClassDef node, PyResolverContext ctx)
        {
            return GetSymbolPrivate(node.GetName()) as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(PyAssignName node, PyResolverContext ctx)
        {
            return ResolveType(node.TypeHint, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAssignStar node, PyResolverContext ctx)
        {
            return ResolveType(node.AnnotatedRhs, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAnnotatedRhs node, PyResolverContext ctx)
        {
            return node switch
            {
                PyAnnotatedStars assignStar => ResolveType(assignStar, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyAnnotatedStars node, PyResolverContext ctx)
        {
            return ResolveType(node.StarExprs, ctx);
        }

        /// <summary>
        /// Only the first starred expression decides the type, so a, b on the right of an
        /// assignment takes the type of a.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyStarExprs node, PyResolverContext ctx)
        {
            return ResolveType(node.StarExprs.FirstOrDefault(), ctx);
        }

        private IPyTypeSymbol ResolveType(PyStarExpr node, PyResolverContext ctx)
        {
            return node switch
            {
                PyStarExprExpr astarExpr => ResolveType(astarExpr, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyStarExprExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyAssignSingleSubs node, PyResolverContext ctx)
        {
            return ResolveType(node.TypeHint.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyAssignSingle node, PyResolverContext ctx)
        {
            return ResolveType(node.TypeHint, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAssignAugAssign node, PyResolverContext ctx)
        {
            return ResolveType(node.Annotated, ctx);
        }

        /// <summary>
        /// Simple statements flagged as errors are not inferred and fall to the unresolved branch.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyStat node, PyResolverContext ctx)
        {
            return node switch
            {
                PySimpleStat simpleStat when !node.IsError => ResolveType(simpleStat, ctx),
                PyCompoundStat compoundStat => ResolveType(compoundStat, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyCompoundStat node, PyResolverContext ctx)
        {
            return node switch
            {
                PyFuncDef funcDef => ResolveType(funcDef, ctx),
                PyIf ifNode => ResolveType(ifNode, ctx),
                PyWith withNode => ResolveType(withNode, ctx),
                PyTry tryNode => ResolveType(tryNode, ctx),
                PyFor forNode => ResolveType(forNode, ctx),
                PyWhile whileNode => ResolveType(whileNode, ctx),
                PyMatch matchNode => ResolveType(matchNode, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// A while loop's type merges its body with its else block, when there is one.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyWhile node, PyResolverContext ctx)
        {
            var bodyType = ResolveType(node.Body, ctx);

            if (node.Else.HasValue)
            {
                var elseType = ResolveType(node.Else.Value.Block, ctx);
                return ConsolidateTypes(bodyType, elseType);
            }

            return bodyType;
        }

        /// <summary>
        /// Every case block is resolved, and their types are merged into one union.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyMatch node, PyResolverContext ctx)
        {
            var types = node.CaseBlocks.Select(x => ResolveType(x.Block, ctx)).ToArray();
            return ConsolidateTypes(types);
        }

        /// <summary>
        /// Only the loop body is considered; a for-else block plays no part.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyFor node, PyResolverContext ctx)
        {
            return ResolveType(node.Body, ctx);
        }

        private IPyTypeSymbol ResolveType(PyIf node, PyResolverContext ctx)
        {
            return node switch
            {
                PyIfElse ifElse => ResolveType(ifElse, ctx),
                PyIfElif ifelif => ResolveType(ifelif, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// Recursion down the elif chain merges every branch: if A elif B else C resolves A, then B
        /// with C, and merges them.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyIfElif node, PyResolverContext ctx)
        {
            var ifType = ResolveType(node.Block, ctx);
            var elifType = ResolveType(node.ElifStat, ctx);
            return ConsolidateTypes(ifType, elifType);
        }

        private IPyTypeSymbol ResolveType(PyElifStat node, PyResolverContext ctx)
        {
            return node switch
            {
                PyElifStatElif elifStmt => ResolveType(elifStmt, ctx),
                PyElifStatElse elseStmt => ResolveType(elseStmt, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyElifStatElif node, PyResolverContext ctx)
        {
            var ifType = ResolveType(node.Block, ctx);
            var elifType = ResolveType(node.ElifStat, ctx);
            return ConsolidateTypes(ifType, elifType);
        }

        private IPyTypeSymbol ResolveType(PyElifStatElse node, PyResolverContext ctx)
        {
            var ifType = ResolveType(node.Block, ctx);
            if (node.Else.HasValue)
            {
                var elseType = ResolveType(node.Else.Value.Block, ctx);
                return ConsolidateTypes(ifType, elseType);
            }

            return ifType;
        }

        private IPyTypeSymbol ResolveType(PyIfElse node, PyResolverContext ctx)
        {
            var ifType = ResolveType(node.Block, ctx);
            if (node.Else.HasValue)
            {
                var elseType = ResolveType(node.Else.Value.Block, ctx);
                return ConsolidateTypes(ifType, elseType);
            }

            return ifType;
        }

        private IPyTypeSymbol ResolveType(PyWith node, PyResolverContext ctx)
        {
            return node switch
            {
                PyWithComma withComma => ResolveType(withComma, ctx),
                PyWithPar withPar => ResolveType(withPar, ctx),
                PyWithItem withItem => ResolveType(withItem, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyWithComma node, PyResolverContext ctx)
        {
            return ResolveType(node.Block, ctx);
        }

        private IPyTypeSymbol ResolveType(PyWithPar node, PyResolverContext ctx)
        {
            return ResolveType(node.Block, ctx);
        }

        private IPyTypeSymbol ResolveType(PyWithItem node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, false);
        }

        /// <summary>
        /// A bare return gives None; a return with a value whose type is unknown gives "any"
        /// instead of null.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyReturn node, PyResolverContext ctx)
        {
            return node.StarExprs.HasValue ? ResolveType(node.StarExprs.Value, ctx) ?? GetSymbolPrivate("any") as IPyTypeSymbol : GetSymbolPrivate("None") as IPyTypeSymbol;
        }

        /// <summary>
        /// Only the first return among a line's small statements counts; a line with no return
        /// gives None, so plain statements merge out of unions as None.
        /// </summary>
        private IPyTypeSymbol ResolveType(PySimpleStat node, PyResolverContext ctx)
        {
            if (node.SmallStats.IsEmpty)
            {
                return CreateUnResolvedType(node.GetType().FullName, null, null, $"SmallStats can't be empty");
            }
            var firstSmallStmt = node.SmallStats.OfType<PyReturn>().FirstOrDefault();
            return firstSmallStmt != null ? ResolveType(firstSmallStmt, ctx) : GetSymbolPrivate("None") as IPyTypeSymbol;
        }
        /// <summary>
        /// Merges the types of all statements in a block; with no statement producing a type, the
        /// block resolves to None. An empty block gives an unresolved type.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyBlock node, PyResolverContext ctx)
        {
            if (node.Stats.IsEmpty)
            {
                return CreateUnResolvedType(node.GetType().FullName, null, null, $"Stats can't be empty");
            }
            var returnType = GetSymbolPrivate("None") as IPyTypeSymbol;
            IPyTypeSymbol blockType = null;
            foreach (var stat in node.Stats)
            {
                // Nested function definitions are skipped, so returns inside them do not affect
                // the enclosing function's type.
                if (stat is PyFuncDef) continue;

                var statType = ResolveType(stat, ctx);
                if (statType != null)
                {
                    blockType = ConsolidateTypes(blockType, statType);
                }
            }

            return blockType ?? returnType;
        }

        /// <summary>
        /// A parameter that already has a typed symbol uses that type; otherwise its annotation
        /// decides, and with neither the type is "any".
        /// </summary>
        private IPyTypeSymbol ResolveType(PyParam node, PyResolverContext ctx)
        {
            var symbol = GetSymbolPrivate(node.GetName());
            if (symbol is IPySymbolWithType symbolWithType)
            {
                return GetSymbolPrivate(symbolWithType.TypeFullName) as IPyTypeSymbol;
            }

            return node.Annotation.HasValue ? ResolveType(node.Annotation.Value, ctx) : GetSymbolPrivate("any") as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(PyAnnotation node, PyResolverContext ctx)
        {
            return ResolveType(node.TypeHint.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyTry node, PyResolverContext ctx)
        {
            return node switch
            {
                PyTryExcepts tryExcept => ResolveType(tryExcept, ctx),
                PyTryExceptStar tryExceptStar => ResolveType(tryExceptStar, ctx),
                PyTryFinally tryFinally => ResolveType(tryFinally, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyTryFinally node, PyResolverContext ctx)
        {
            var tryFinallyType = ResolveType(node.Body, ctx);
            var finallyExceptType = ResolveType(node.Finally, ctx);
            return ConsolidateTypes(tryFinallyType, finallyExceptType);
        }

        private IPyTypeSymbol ResolveType(PyFinally node, PyResolverContext ctx)
        {
            return ResolveType(node.Block, ctx);
        }

        /// <summary>
        /// Merges the try body with the shared type of the except blocks, then the else block, then
        /// the finally block, in that order.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTryExcepts node, PyResolverContext ctx)
        {
            var tryType = ResolveType(node.Body, ctx);
            if (!node.Excepts.IsEmpty)
            {
                var exceptType = ResolveType(node.Excepts, ctx);
                tryType = ConsolidateTypes(tryType, exceptType);
            }

            if (node.Else.HasValue)
            {
                var elseType = ResolveType(node.Else.Value.Block, ctx);
                tryType = ConsolidateTypes(tryType, elseType);
            }
            if (node.Finally.HasValue)
            {
                var finallyType = ResolveType(node.Finally.Value.Block, ctx);
                tryType = ConsolidateTypes(tryType, finallyType);
            }
            return tryType;
        }

        private IPyTypeSymbol ResolveType(PyTryExceptStar node, PyResolverContext ctx)
        {
            var resultType = ResolveType(node.Body, ctx);
            if (!node.Excepts.IsEmpty)
            {
                resultType = ConsolidateTypes(resultType, ResolveType(node.Excepts, ctx));
            }

            if (node.Else.HasValue)
            {
                resultType = ConsolidateTypes(resultType, ResolveType(node.Else.Value.Block, ctx));
            }
            if (node.Finally.HasValue)
            {
                resultType = ConsolidateTypes(resultType, ResolveType(node.Finally.Value.Block, ctx));
            }
            return resultType;
        }

        private IPyTypeSymbol ResolveType(Sequence<PyExcept> excepts, PyResolverContext ctx)
        {
            var exceptsBlocks = excepts.Select(x => x.Body);
            return ResolveExceptsType(exceptsBlocks, ctx);
        }

        private IPyTypeSymbol ResolveType(Sequence<PyExceptStarBlock> excepts, PyResolverContext ctx)
        {
            var exceptStarBlocks = excepts.Select(x => x.Body);
            return ResolveExceptsType(exceptStarBlocks, ctx);
        }

        /// <summary>
        /// Except blocks count only when they all agree: identical full names give that type, and
        /// any difference gives "any".
        /// </summary>
        private IPyTypeSymbol ResolveExceptsType(IEnumerable<PyBlock> excepts, PyResolverContext ctx)
        {
            var exceptTypes = new List<IPyTypeSymbol>();
            IPyTypeSymbol unknownType;
            foreach (var exceptBlock in excepts)
            {
                var exceptBlockSymbol = ResolveType(exceptBlock, ctx);
                exceptTypes.Add(exceptBlockSymbol);
            }
            var exceptAreSameType = exceptTypes.Select(type => type.FullName).Distinct().Count() == 1;
            unknownType = GetSymbolPrivate("any") as IPyTypeSymbol;
            return !exceptAreSameType ? unknownType : exceptTypes.First();
        }

        private IPyTypeSymbol ResolveType(PyArgAssigExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.AssignmentExpr, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAssignmentExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyArgExprExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyExpr node, PyResolverContext ctx, bool ignoreTails = false)
        {
            return node switch
            {
                PyFExprIf fExprIf => ResolveType(fExprIf, ctx, ignoreTails),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyFExprIf node, PyResolverContext ctx, bool ignoreTails = false)
        {
            return ResolveType(node.FExpr, ctx, ignoreTails);
        }

        private IPyTypeSymbol ResolveType(PyFExpr node, PyResolverContext ctx, bool ignoreTails = false)
        {
            return node switch
            {
                PyBinaryExpr binaryExpr => ResolveType(binaryExpr, ctx),
                PyUnaryExpr unaryExpr => ResolveType(unaryExpr, ctx),
                PyPrimary primary => ResolveType(primary, ctx, ignoreTails),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// Comparisons and membership tests are always bool. Other operators resolve both operand
        /// types and look up the result in the operator table.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyBinaryExpr node, PyResolverContext ctx)
        {
            BinaryOperator binaryOperator = (BinaryOperator)node.Operator;
            switch (binaryOperator)
            {
                case BinaryOperator.In or BinaryOperator.Is or BinaryOperator.NotIn or BinaryOperator.IsNot:
                case BinaryOperator.Eql or BinaryOperator.GreaterOrEqual or BinaryOperator.LessOrEqual or BinaryOperator.Distinct:
                    {
                        return GetSymbolPrivate("bool") as IPyTypeSymbol;
                    }
                default:
                    {
                        // Get the types of the left and right expressions
                        var leftSymbolType = ResolveType(node.LeftExpr, ctx, ignoreTails: false);
                        // A generic left type is re-fetched by its full name from the root.
                        if (GenericsHelper.IsGeneric(leftSymbolType?.FullName))
                        {
                            leftSymbolType = GetSymbolFromRootPrivate(leftSymbolType?.FullName) as IPyTypeSymbol;
                        }
                        var rightSymbolType = ResolveType(node.RightExpr, ctx, ignoreTails: false);
                        // Assignments and += are looked up under their own operator keys, so their
                        // wildcard and "$left" rows decide the result type.
                        if ((Operator)binaryOperator == Operator.Assign)
                        {
                            return ResolveType(leftSymbolType, rightSymbolType, Operator.Assign, true);
                        }
                        else if ((Operator)binaryOperator == Operator.PlusAssign)
                        {
                            return ResolveType(leftSymbolType, rightSymbolType, Operator.PlusAssign, true);
                        }
                        return ResolveType(leftSymbolType, rightSymbolType, node.Operator.Kind);
                    }
            }
        }

        /// <summary>
        /// Unary not is bool whatever the operand; other unary operators look up ("type", null)
        /// rows, so -x for a float x gives float.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyUnaryExpr node, PyResolverContext ctx)
        {
            if ((UnaryOperator)node.Operator == UnaryOperator.Not)
            {
                return GetSymbolPrivate("bool") as IPyTypeSymbol;
            }

            var symbolType = ResolveType(node.Expr, ctx, ignoreTails: false);
            return ResolveType(symbolType, node.Operator.Kind);
        }

        private IPyTypeSymbol ResolveType(PyTypeHint node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyExprAsName node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, false);
        }

        private IPyTypeSymbol ResolveType(PyNamedExpr node, PyResolverContext ctx)
        {
            return node switch
            {
                PyNamedExprExpr namedExprExpr => ResolveType(namedExprExpr, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PyNamedExprExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.Expr, ctx, ignoreTails: false);
        }

        private IPyTypeSymbol ResolveType(PyPrimary node, PyResolverContext ctx, bool ignoreTails = false)
        {
            return node switch
            {
                PyPrimaryAtomElem primaryAtomElem => ResolveType(primaryAtomElem, ctx, ignoreTails),
                PyPrimaryFuncCall primaryFuncCall => ResolveType(primaryFuncCall, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// Returns a class's declared type parameter names, or null when the symbol is not a class
        /// or declares none.
        /// </summary>
        private string[] GetGenericTypeParameterNames(IPyTypeSymbol symbol, PyResolverContext ctx)
        {
            string[] genericTypeParameterNames = null;
            if (symbol is PyClassSymbol classSymbol)
            {
                genericTypeParameterNames = classSymbol.TypeParameters.ToArray();

                if (genericTypeParameterNames.Length == 0)
                {
                    genericTypeParameterNames = null;
                }
            }
            return genericTypeParameterNames;
        }

        /// <summary>
        /// Resolves a primary whose head is an atom. The head's type is resolved first, then each
        /// tail in turn with that type as the current symbol. A null type at any step ends with
        /// null.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyPrimaryAtomElem node, PyResolverContext ctx, bool ignoreTails = false)
        {
            var tails = node.Tail.ToArray();

            var symbolType = ResolveType(node.AtomElem, ctx);
            // An unresolved head gets a readable name that includes its tails, for example
            // "foo.bar()" instead of just "foo".
            if (symbolType is PyUnresolvedTypeSymbol unresolvedType && tails.Any())
            {
                symbolType = BuildUnresolvedTypeName(unresolvedType, tails);
            }

            // With ignoreTails the head's type is returned without walking, which the symbol path
            // uses to find a parent's base type.
            if (ignoreTails)
            {
                return symbolType;
            }

            foreach (var tail in tails)
            {
                if (symbolType == null)
                {
                    return null;
                }
                // Each tail resolves against the type produced by the previous step, and the
                // visited set is cleared so each step's import following starts fresh.
                ctx.CurrentSymbol = symbolType;
                ctx.VisitedSymbols.Clear();
                symbolType = ResolveType(tail, ctx);
            }

            // The current symbol is cleared on the normal path so it does not leak into a later
            // resolution that shares this context; an early null return skips this.
            ctx.CurrentSymbol = null;
            return symbolType;
        }

        /// <summary>
        /// Same tail walk as for atom heads, but the head is a call resolved with no current
        /// symbol, and the visited set is not cleared between tails.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyPrimaryFuncCall node, PyResolverContext ctx)
        {
            var tails = node.Tail.ToArray();

            ctx.CurrentSymbol = null;
            var symbolType = ResolveType(node.FuncCall, ctx);
            foreach (var tail in tails)
            {
                if (symbolType == null)
                {
                    return null;
                }
                ctx.CurrentSymbol = symbolType;
                symbolType = ResolveType(tail, ctx);
            }

            ctx.CurrentSymbol = null;
            return symbolType;
        }

        /// <summary>
        /// Dispatches a tail to the rule for its kind; the rules read ctx.CurrentSymbol, which the
        /// primary walk sets before each call.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTail node, PyResolverContext ctx)
        {
            return node switch
            {
                PyTailDotName dotName => ResolveType(dotName, ctx),
                PyTailArguments arguments => ResolveType(arguments, ctx),
                PyTailBSlices bSlices => ResolveType(bSlices, ctx),
                PyTailFuncCall funCall => ResolveType(funCall, ctx),
                PyTailGenExp genExp => ResolveType(genExp, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }


        /// <summary>
        /// A generator-expression tail keeps the current type unchanged.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTailGenExp node, PyResolverContext ctx)
        {
            return ResolveTypePrivate(ctx.CurrentSymbol);
        }

        /// <summary>
        /// Looks up the member on the current type. If the member is not found but the current
        /// symbol's full name is exactly "TypeName.member", the current symbol itself is used.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTailDotName node, PyResolverContext ctx)
        {
            if (ctx.CurrentSymbol == null)
            {
                return null;
            }

            var name = node.GetName();
            var scopeTypeSymbol = ResolveTypePrivate(ctx.CurrentSymbol);
            var symbol = GetSymbolFromSymbol(scopeTypeSymbol, name, ctx: ctx);
            if (symbol == null && ctx.CurrentSymbol.FullName == $"{scopeTypeSymbol.Name}.{name}")
            {
                symbol = ctx.CurrentSymbol;
            }

            return ResolveTypePrivate(symbol);
        }

        /// <summary>
        /// An argument-list tail keeps the current type unchanged.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTailArguments node, PyResolverContext ctx)
        {
            return ResolveTypePrivate(ctx.CurrentSymbol);
        }

        private IPyTypeSymbol ResolveType(PyTailFuncCall node, PyResolverContext ctx)
        {
            return ResolveType(node.FuncCall, ctx);
        }

        /// <summary>
        /// Inside a tail walk the call name is a member of the current type; at the head it is an
        /// ordinary name lookup. Either way the result is the type of the symbol found.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyFuncCall node, PyResolverContext ctx)
        {
            var name = node.GetName();
            IPyTypeSymbol resolvedType = null;
            if (ctx.CurrentSymbol != null)
            {
                IPyTypeSymbol symbolType = ResolveTypePrivate(ctx.CurrentSymbol);
                var symbol = GetSymbolFromSymbol(symbolType, name, ctx: ctx);
                resolvedType = ResolveTypePrivate(symbol);
            }
            else
            {
                var symbol = GetSymbolPrivate(name);
                resolvedType = ResolveTypePrivate(symbol);
            }

            return resolvedType;
        }

        /// <summary>
        /// Maps a generic type parameter to its concrete argument. For example, a class with
        /// parameters K and V, concrete names str and int, and a __getitem__ typed V gives index 1,
        /// which is int.
        /// </summary>
        private IPyTypeSymbol GetSymbolTypeParameter(string name, string[] genericTypeNames, string[] concreteTypeNames)
        {
            CheckTimeout();

            var symbol = GetSymbolPrivate(name);
            //If it's a generic and we have concrete type parameters
            if (genericTypeNames != null && genericTypeNames.Any() && concreteTypeNames != null)
            {
                // The lookup uses the resolved symbol's name when the parameter resolves, and the
                // raw name otherwise.
                var parameterNameIndex = Array.IndexOf(genericTypeNames, symbol?.Name ?? name);
                if (parameterNameIndex >= 0 && parameterNameIndex < concreteTypeNames.Length)
                {
                    var concreteTypeParameter = concreteTypeNames[parameterNameIndex];
                    // A concrete name that does not resolve to a type falls back to the
                    // parameter's own symbol.
                    return (GetSymbolPrivate(concreteTypeParameter) as IPyTypeSymbol) ?? symbol as IPyTypeSymbol;
                }
            }

            return symbol as IPyTypeSymbol;
        }

        /// <summary>
        /// Types a subscript through the current type's __getitem__ member. On a class, generic
        /// parameters are mapped through the concrete names recorded in the context. On a concrete
        /// type, its own parameter matching is used.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyTailBSlices node, PyResolverContext ctx)
        {
            if (ctx.CurrentSymbol is IPyCompoundSymbol compoundSymbol)
            {
                if (compoundSymbol.GetInnerSymbol(GetItemMethodName, this) is IPySymbolWithType getItemSymbol)
                {
                    if (ctx.CurrentSymbol is PyClassSymbol classTypeSymbol)
                    {
                        var typeFullName = getItemSymbol.TypeFullName;

                        IPyTypeSymbol typeParameterSymbol = GetSymbolTypeParameter(typeFullName, classTypeSymbol.TypeParameters, ctx.ConcreteTypeParameterNames);

                        return typeParameterSymbol ?? classTypeSymbol;
                    }
                    else if (ctx.CurrentSymbol is PyConcreteSymbol concreteTypeSymbol)
                    {
                        var actualConcreteTypeParameter = concreteTypeSymbol.GetMatchingConcrete(getItemSymbol.TypeFullName);
                        if (actualConcreteTypeParameter != null)
                        {
                            return GetSymbolFromRootPrivate(actualConcreteTypeParameter) as IPyTypeSymbol;
                        }
                    }
                }
            }

            // Without a usable __getitem__, subscripting keeps the current type.
            return ctx.CurrentSymbol as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(PyBracedSlices node, PyResolverContext ctx)
        {
            return ResolveType(node.Slices, ctx);
        }

        private IPyTypeSymbol ResolveType(PySlices node, PyResolverContext ctx)
        {
            return node switch
            {
                PySliceSingle sliceSingle => ResolveType(sliceSingle, ctx),
                PySliceMultiple sliceMultiple => ResolveType(sliceMultiple, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PySliceSingle node, PyResolverContext ctx)
        {
            return ResolveType(node.Slice, ctx);
        }

        /// <summary>
        /// For multiple slices such as x[a, b], only the first slice decides the type; an empty
        /// sequence gives null.
        /// </summary>
        private IPyTypeSymbol ResolveType(PySliceMultiple node, PyResolverContext ctx)
        {
            if (node.SliceSequence.IsEmpty)
            {
                return null;
            }
            return ResolveType(node.SliceSequence.First(), ctx);
        }

        private IPyTypeSymbol ResolveType(PySliceStarredExpr node, PyResolverContext ctx)
        {
            return node switch
            {
                PySliceExprSlice sliceExprSlice => ResolveType(sliceExprSlice, ctx),
                PySliceStarred sliceStarred => ResolveType(sliceStarred, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PySliceExprSlice node, PyResolverContext ctx)
        {
            return ResolveType(node.Slice, ctx);
        }

        private IPyTypeSymbol ResolveType(PySliceStarred node, PyResolverContext ctx)
        {
            return ResolveTypePrivate(node.StarredExpr, false);
        }

        private IPyTypeSymbol ResolveType(PySlice node, PyResolverContext ctx)
        {
            return node switch
            {
                PySliceExpr sliceExpr => ResolveType(sliceExpr, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        private IPyTypeSymbol ResolveType(PySliceExpr node, PyResolverContext ctx)
        {
            return ResolveType(node.NamedExpr, ctx);
        }

        private IPyTypeSymbol ResolveType(PyAtomElem node, PyResolverContext ctx)
        {
            return node switch
            {
                PyAtomName atomName => ResolveType(atomName, ctx),
                PyAtomLiteral atomLiteral => ResolveType(atomLiteral, ctx),
                PyAtomStrings atomStrings => ResolveType(atomStrings, ctx),
                PyAtomTuple atomTuple => ResolveType(atomTuple, ctx),
                PyAtomGroup atomGroup => ResolveType(atomGroup, ctx),
                PyAtomList atomList => ResolveType(atomList, ctx),
                PyAtomListComp atomListComp => ResolveType(atomListComp, ctx),
                PyAtomDict atomDict => ResolveType(atomDict, ctx),
                PyAtomDictComp atomDictComp => ResolveType(atomDictComp, ctx),
                PyAtomSet atomSet => ResolveType(atomSet, ctx),
                PyAtomSetComp atomSetComp => ResolveType(atomSetComp, ctx),
                PyAtomEllipsis atomEllipsis => ResolveType(atomEllipsis, ctx),
                _ => CreateUnResolvedTypeForNode(node)
            };
        }

        /// <summary>
        /// A dotted name resolves to its symbol's declared type, or to the symbol itself when it is
        /// a type.
        /// </summary>
        private IPyTypeSymbol ResolveType(PyDottedName node, PyResolverContext ctx)
        {
            if (node == null)
                return null;

            var symbol = GetSymbolPrivate(node.GetName());
            if (symbol is IPySymbolWithType symbolWithType)
            {
                return ResolveTypeFromFullName(symbolWithType?.TypeFullName);
            }
            else if (symbol is IPyTypeSymbol typeSymbol)
            {
                return typeSymbol;
            }

            return null;
        }

        /// <summary>
        /// The ellipsis literal is typed as "any".
        /// </summary>
        private IPyTypeSymbol ResolveType(PyAtomEllipsis node, PyResolverContext ctx)
        {
            return ResolveTypeFromFullName("any");
        }

        private IPyTypeSymbol ResolveType(PyAtomName node, PyResolverContext ctx)
        {
            return ResolveTypePrivate(node.Name.GetName());
        }

        /// <summary>
        /// Looks up an operator's result type in the table from operand full names. With no
        /// matching row the result is "any", and the final name is resolved from the root. A
        /// missing operand gives null.
        /// </summary>
        private IPyTypeSymbol ResolveType(IPyTypeSymbol leftType, IPyTypeSymbol rightType, Operator @operator, bool isBinary = true)
        {
            if (isBinary && (leftType == null || rightType == null) || !isBinary && leftType == null)
                return null;

            string resultTypeSymbolFullName = "any";
            // A unary lookup uses (left, null), so it can only match unary rows and the ("*",
            // null) wildcard.
            var binaryOperandsTypes = isBinary ? (leftType.FullName, rightType.FullName) : (leftType.FullName, null);
            var wildcardTypes = isBinary ? ("*", "*") : ("*", null);

            bool operandsMatched = false;
            // A table key applies when it contains all flag bits of the requested operator. The
            // first matching row across applicable keys wins; for example, 1 + 2.0 matches the
            // float row under Plus.
            foreach (var (operatorKind, operandTypes) in operatorOperandTypeResult)
            {
                if(operatorKind.HasFlag(@operator))
                {
                    foreach (var (binaryOperands, resultType) in operandTypes)
                    {
                        operandsMatched = binaryOperands.Contains(binaryOperandsTypes) || binaryOperands.Contains(wildcardTypes);
                        if (operandsMatched)
                        {
                            resultTypeSymbolFullName = resultType;
                            break;
                        }
                    }
                    if (operandsMatched) break;
                }
            }

            // Placeholders are replaced by operand names, so list[int] | int yields "list[int]".
            resultTypeSymbolFullName = resultTypeSymbolFullName switch
            {
                "$left" => leftType.FullName,
                "$right" => rightType.FullName,
                _ => resultTypeSymbolFullName
            };

            return GetSymbolFromRootPrivate(resultTypeSymbolFullName) as IPyTypeSymbol;
        }

        private IPyTypeSymbol ResolveType(IPyTypeSymbol leftType, Operator @operator)
        {
            return ResolveType(leftType, null, @operator, isBinary: false);
        }

        /// <summary>
        /// A symbol counts as pending when its type is missing, any, None or an all-any tuple;
        /// symbols with no type at all are always pending.
        /// </summary>
        public bool IsTypePending(IPySymbol symbol)
        {
            return symbol switch
            {
                IPyTypeSymbol typeSymbol => IsTypePending(typeSymbol?.FullName),
                IPySymbolWithType symbolWithType => IsTypePending(symbolWithType?.TypeFullName),
                _ => true
            };
        }

        /// <summary>
        /// For example, tuple of any and any is pending because its distinct parameters reduce to
        /// ["any"], whereas tuple of int and any is not.
        /// </summary>
        public bool IsTypePending(string typeFullName)
        {
            var pending = false;

            if (GenericsHelper.IsGeneric(typeFullName))
            {
                //We are going to say that we found only n-any tuples will be considered pending
                if (GenericsHelper.GetNamePart(typeFullName) == "tuple")
                {
                    var typeParameters = GenericsHelper.GetTypeParameters(typeFullName).Distinct().ToArray();
                    pending = typeParameters.Length == 1 && typeParameters[0] == "any";
                }
            }
            else
            {
                pending = typeFullName == null || typeFullName == "any" || typeFullName == "None";
            }

            return pending;
        }

        /// <summary>
        /// Merges branch types into one. Nulls are dropped and unions are flattened, then None is
        /// removed: int with None gives int; int with str gives a typing.Union of both; only None
        /// gives None; nothing non-null gives null.
        /// </summary>
        private IPyTypeSymbol ConsolidateTypes(params IPyTypeSymbol[] types)
        {
            types = types.Where(t => t != null).ToArray();
            if (types.Any())
            {
                var unionTypes = FlatUnion(types, isParentUnion: true).Where(t => t.FullName != "None");
                if (unionTypes.Any())
                {
                    var firstType = unionTypes.First();
                    // Equality here is by reference, but FlatUnion has already removed duplicate
                    // names, so several entries mean different types.
                    if (unionTypes.Count() == 1 || unionTypes.All(t => t == firstType))
                    {
                        return firstType;
                    }
                    else
                    {
                        var unionName = GenericsHelper.BuildGenericName("typing.Union", unionTypes.Select(t => t.FullName));
                        return GetSymbolPrivate(unionName) as IPyTypeSymbol;
                    }
                }
                else
                {
                    return GetSymbolPrivate("None") as IPyTypeSymbol;
                }
            }

            return null;
        }

        /// <summary>
        /// Flattens nested unions into the parent union and rebuilds other generics from their
        /// flattened parameters. When the parent is a union, duplicates by full name are removed
        /// and the list is sorted.
        /// </summary>
        private IEnumerable<IPyTypeSymbol> FlatUnion(IEnumerable<IPyTypeSymbol> types, bool isParentUnion)
        {
            var newTypeList = new List<IPyTypeSymbol>();
            foreach (var type in types)
            {
                if (GenericsHelper.IsGeneric(type.FullName))
                {
                    var parentName = GenericsHelper.GetNamePart(type.FullName);
                    // Each parameter is resolved from the root; one that does not resolve becomes
                    // an unresolved type, so flattening never loses a position.
                    var innerTypes = GenericsHelper.GetTypeParameters(type.FullName).Select(n => GetSymbolFromRootPrivate(n) as IPyTypeSymbol ?? CreateUnResolvedType(n, null, null, $"can't resolve type with name {n}"));

                    innerTypes = FlatUnion(innerTypes, parentName == "typing.Union");
                    if (isParentUnion && parentName == "typing.Union")
                    {
                        newTypeList.AddRange(innerTypes);
                    }
                    else
                    {
                        var innerTypeFullName = GenericsHelper.BuildGenericName(parentName, innerTypes.Select(t => t.FullName));
                        var innerType = GetSymbolFromRootPrivate(innerTypeFullName) as IPyTypeSymbol;
                        newTypeList.Add(innerType);
                    }
                }
                else
                {
                    newTypeList.Add(type);
                }
            }

            // For example, Union of int and (Union of str and int) flattens to int, str, int, and
            // this step reduces it to int, str.
            if (isParentUnion)
            {
                newTypeList = newTypeList.Where(t => t != null).GroupBy(t => new ByValueEqualityType<string>(t.FullName)).Select(g => g.First()).OrderBy(t => t.FullName).ToList();  // Remove duplicates
            }

            return newTypeList;
        }

        /// <summary>
        /// Same flattening on type names only, without resolving symbols; non-union generics are
        /// rebuilt from their flattened parameter names.
        /// </summary>
        public IEnumerable<string> FlatUnion(IEnumerable<string> types, bool isParentUnion)
        {
            var newTypeList = new List<string>();
            foreach (var type in types)
            {
                if (GenericsHelper.IsGeneric(type))
                {
                    var parentName = GenericsHelper.GetNamePart(type);
                    IEnumerable<string> innerTypes = GenericsHelper.GetTypeParameters(type);

                    innerTypes = FlatUnion(innerTypes, parentName == "typing.Union");
                    if (isParentUnion && parentName == "typing.Union")
                    {
                        newTypeList.AddRange(innerTypes);
                    }
                    else
                    {
                        var innerTypeFullName = GenericsHelper.BuildGenericName(parentName, innerTypes);
                        newTypeList.Add(innerTypeFullName);
                    }
                }
                else
                {
                    newTypeList.Add(type);
                }
            }

            if (isParentUnion)
            {
                newTypeList = newTypeList.Where(t => t != null).GroupBy(t => new ByValueEqualityType<string>(t)).Select(g => g.First()).OrderBy(t => t).ToList();  // Remove duplicates
            }

            return newTypeList;
        }

        /// <summary>
        /// Appends a readable form of each tail to the unresolved name: foo with .bar, an argument
        /// list and [i] gives "foo.bar().__getitem__()". An unknown tail kind throws, and the entry
        /// point logs that exception.
        /// </summary>
        private IPyTypeSymbol BuildUnresolvedTypeName(PyUnresolvedTypeSymbol unresolvedSymbol, PyTail[] tails)
        {
            var symbolName = new StringBuilder(unresolvedSymbol.Name);
            foreach (var tail in tails)
            {
                switch (tail)
                {
                    case PyTailDotName dotName:
                        symbolName.Append(".").Append(dotName.GetName());
                        break;
                    case PyTailGenExp _:
                        symbolName.Append("(ForIfClause)");
                        break;
                    case PyTailArguments _:
                        symbolName.Append("()");
                        break;
                    case PyTailBSlices _:
                        symbolName.Append($".{GetItemMethodName}()");
                        break;
                    case PyTailFuncCall funcCall:
                        symbolName.Append(".").Append(funcCall.GetName()).Append("()");
                        break;
                    default:
                        throw new NotSupportedException($"The tail of type '{tail.GetType().FullName}' is not supported.");
                }
            }

            var unResolvedTypeSymbolName = symbolName.ToString();
            return CreateUnResolvedType(unResolvedTypeSymbolName, null, null, unresolvedSymbol.Message);
        }
        #endregion
    }
}
