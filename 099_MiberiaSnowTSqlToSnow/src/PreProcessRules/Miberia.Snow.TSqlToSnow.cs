/*
 * Works out the SQL type of a T-SQL expression during preprocessing, and returns null whenever
 * that type cannot be proven rather than guessing. GetType first asks GetDeclaredType, which
 * accepts a type-solver result only if every column it reads passes IsProvedColumn, every local
 * variable inside matches its scoped declaration, and every CASE, COALESCE, ISNULL or IIF inside
 * has branches of one type. If that fails, GetType falls back to rules based on the shape of the
 * expression, such as dollar literals, arithmetic and VALUES columns. GetResultOperands and
 * HasMoneyInside walk expression trees with explicit stacks to flatten operands or find
 * money-typed parts.
 */
using System.Linq;
namespace Miberia.Snow.TSqlToSnow.PreProcessRules {
    /// <summary>
    /// Stateless; every method takes the preprocessing context explicitly, so results depend only
    /// on the tree and the context's symbol and parent information.
    /// </summary>
    public static class TSqlPartitionNumberArgumentTypeResolver {
        private const string VariablePrefix = "@";
        private const string SystemVariablePrefix = "@@";

        /// <summary>
        /// Returns null when no rule applies; callers must treat null as "type unknown", not as an
        /// error.
        /// </summary>
        public static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetType(Miberia.AnsiSql.AST.SqlExpr argument, TSqlPreProcessContext ctx) {
            // A proven declared or solved type wins over the fallback rules below, so, for
            // example, a proven column typed Decimal is never retyped by the arithmetic rule.
            System.Nullable<Miberia.AnsiSql.AST.SqlType> declaredType = GetDeclaredType(argument, ctx);
            if (declaredType.HasValue) {
                return declaredType;
            }
            // Parentheses are stripped only for this shape-based fallback; GetDeclaredType above
            // saw the original wrapped expression.
            Miberia.AnsiSql.AST.SqlExpr unwrapped = TSqlSessionOptionRewriteAdmission.Unparenthesize(argument);
            switch (unwrapped) {
                case Miberia.AnsiSql.AST.SqlDollarExpression _:
                    return Miberia.AnsiSql.AST.SqlType.Money;
                // Only calls that TSqlPartitionNumberCall.IsPartitionNumberCall accepts get a type
                // here; any other function call stays unknown.
                case Miberia.AnsiSql.AST.SqlFunctionExpr call:
                    if (Miberia.Snow.TSqlToSnow.Functions.TSqlPartitionNumberCall.IsPartitionNumberCall(call)) {
                        return Miberia.AnsiSql.AST.SqlType.Int;
                    }
                    return null;
                // Plus, minus and multiply share one rule; division and modulo are not typed by
                // this fallback and reach the default branch.
                case Miberia.AnsiSql.AST.SqlPlus plus:
                    return GetArithmeticType(plus.Left, plus.Right, ctx);
                case Miberia.AnsiSql.AST.SqlMinus minus:
                    return GetArithmeticType(minus.Left, minus.Right, ctx);
                case Miberia.AnsiSql.AST.SqlMult mult:
                    return GetArithmeticType(mult.Left, mult.Right, ctx);
                // A bare name that the solver could not prove may still be a column of a VALUES
                // table in the current FROM clause.
                case Miberia.AnsiSql.AST.SqlExprName name:
                    return GetValuesColumnType(name, ctx);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Like GetType, but first types a plain unsigned integer literal as Int without consulting
        /// the solver.
        /// </summary>
        public static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetOperandType(Miberia.AnsiSql.AST.SqlExpr operand, TSqlPreProcessContext ctx) {
            if (operand is Miberia.AnsiSql.AST.SqlLiteralExpr literalExpr) {
                Miberia.AnsiSql.AST.SqlLiteral literal = literalExpr.Literal;
                if (literal != null && literal.Kind == Miberia.AnsiSql.AST.LiteralKind.Integer) {
                    string text = literal.Text;
                    // NumberStyles.None rejects signs, spaces and separators, and TryParse fails
                    // on overflow, so "42" gives Int while "3000000000" falls through to GetType.
                    if (int.TryParse(text, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _)) {
                        return Miberia.AnsiSql.AST.SqlType.Int;
                    }
                }
            }
            return GetType(operand, ctx);
        }

        /// <summary>
        /// Flattens arithmetic, unary sign, single-item parentheses and result-choosing expressions
        /// into their leaf operands, in left-to-right order; e.g. (a + b) * ISNULL(c, d) gives [a,
        /// b, c, d].
        /// </summary>
        public static System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> GetResultOperands(Miberia.AnsiSql.AST.SqlExpr argument) {
            System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> operands = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr>();
            System.Collections.Generic.Stack<Miberia.AnsiSql.AST.SqlExpr> pending = new System.Collections.Generic.Stack<Miberia.AnsiSql.AST.SqlExpr>();
            pending.Push(argument);
            // Iterative depth-first walk, so deeply nested expressions do not deepen the call
            // stack.
            while (pending.TryPop(out Miberia.AnsiSql.AST.SqlExpr current)) {
                System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> children = GetResultChildren(current);
                // A null from GetResultChildren marks a leaf, including a CASE or function whose
                // branches could not all be extracted.
                if (children == null) {
                    operands.Add(current);
                } else {
                    // Children are pushed in reverse so the leftmost child is popped and emitted
                    // first, keeping source order.
                    for (int i = children.Count - 1; i >= 0; i--) {
                        pending.Push(children[i]);
                    }
                }
            }
            return operands;
        }

        /// <summary>
        /// Scans every node of the tree, not only expressions, and stops at the first node typed
        /// Money or SmallMoney.
        /// </summary>
        public static bool HasMoneyInside(Miberia.AnsiSql.AST.SqlExpr argument, TSqlPreProcessContext ctx) {
            // The stack holds generic AST nodes because data-type nodes such as the target of a
            // CAST are checked as well as expressions.
            System.Collections.Generic.Stack<Zenletia.Common.AST.Compound> pending = new System.Collections.Generic.Stack<Zenletia.Common.AST.Compound>();
            pending.Push(argument);
            while (pending.TryPop(out Zenletia.Common.AST.Compound current)) {
                System.Nullable<Miberia.AnsiSql.AST.SqlType> type;
                switch (current) {
                    case Miberia.AnsiSql.AST.SqlDollarExpression _:
                        type = Miberia.AnsiSql.AST.SqlType.Money;
                        break;
                    case Miberia.AnsiSql.AST.SqlExpr expr:
                        // Only proven types count here, so a money-typed column that fails
                        // IsProvedColumn is not reported.
                        type = GetDeclaredType(expr, ctx);
                        break;
                    case Miberia.AnsiSql.AST.ISqlDataType dataType:
                        // A data-type node is converted through the T-SQL type analyzer; a null
                        // result from it counts as no type.
                        type = Miberia.Transact.SymbolTable.TSqlTypeAnalyzer.Instance.CreateType(dataType)?.Value;
                        break;
                    default:
                        type = null;
                        break;
                }
                if (type.HasValue && IsMoney(type.GetValueOrDefault())) {
                    return true;
                }
                // Children are pushed even after a non-money match, so money nested inside, for
                // example, a CAST to Int is still found.
                foreach (Zenletia.Common.AST.Compound child in current.Children(false)) {
                    pending.Push(child);
                }
            }
            return false;
        }

        public static bool IsMoney(Miberia.AnsiSql.AST.SqlType type) {
            return type == Miberia.AnsiSql.AST.SqlType.Money || type == Miberia.AnsiSql.AST.SqlType.SmallMoney;
        }

        /// <summary>
        /// The core proof step: returns the solver's type only when nothing inside the expression
        /// can make it unreliable.
        /// </summary>
        private static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetDeclaredType(Miberia.AnsiSql.AST.SqlExpr expr, TSqlPreProcessContext ctx) {
            // A local variable on its own is typed from its scoped declaration rather than by the
            // solver.
            if (expr is Miberia.Transact.Sql.Ast.TSqlAtNameExpr variable && IsLocalVariable(variable)) {
                return GetVariableType(variable, ctx);
            }
            // ResolveType already rejects AnyType and any read of an unproved column.
            System.Nullable<Miberia.AnsiSql.AST.SqlType> resolved = ResolveType(expr, ctx);
            if (!resolved.HasValue) {
                return null;
            }
            // Each local variable nested in the expression must have a declared type that the
            // solver also reports for it; one mismatch or one undeclared variable voids the whole
            // result.
            foreach (Miberia.Transact.Sql.Ast.TSqlAtNameExpr localVariable in System.Linq.Enumerable.Where(System.Linq.Enumerable.OfType<Miberia.Transact.Sql.Ast.TSqlAtNameExpr>(expr.DescendentCompounds(false)), IsLocalVariable)) {
                System.Nullable<Miberia.AnsiSql.AST.SqlType> variableType = GetVariableType(localVariable, ctx);
                if (!variableType.HasValue || ResolveType(localVariable, ctx) != variableType) {
                    return null;
                }
            }
            // The expression itself is checked along with all its descendants, so a top-level
            // COALESCE is validated as well as nested ones.
            foreach (Zenletia.Common.AST.Compound compound in System.Linq.Enumerable.Prepend(expr.DescendentCompounds(false), expr)) {
                if (compound is Miberia.AnsiSql.AST.SqlExpr inner) {
                    System.Collections.Generic.IReadOnlyList<Miberia.AnsiSql.AST.SqlExpr> results = GetResults(inner);
                    // A null from GetResults means the node does not choose between results, so no
                    // consistency check applies to it.
                    if (results != null && !HasResultsOfOneType(inner, results, ctx)) {
                        return null;
                    }
                }
            }
            return resolved.GetValueOrDefault();
        }

        /// <summary>
        /// Wraps the context type solver and additionally demands that every column symbol it looks
        /// up is proved.
        /// </summary>
        private static System.Nullable<Miberia.AnsiSql.AST.SqlType> ResolveType(Miberia.AnsiSql.AST.SqlExpr expr, TSqlPreProcessContext ctx) {
            bool readsUnprovedColumn = false;
            // The lookup callback still returns every symbol so the solver can finish; it only
            // records whether an unproved column was read.
            System.Nullable<Miberia.AnsiSql.AST.SqlType> type = ctx.TypeSolver.GetType(expr, (Miberia.Common.SymbolTable.Interfaces.ISymbolKey key) => {
                Miberia.Common.SymbolTable.Interfaces.ISymbol symbol = ctx.SymbolResolver.GetSymbol(key, null, default(System.Threading.CancellationToken));
                if (symbol is Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column && !IsProvedColumn(column, key, ctx)) {
                    readsUnprovedColumn = true;
                }
                return symbol;
            }, null, true)?.Value;
            // A result built from an unproved column is discarded even if the solver produced a
            // concrete type.
            if (readsUnprovedColumn || !type.HasValue || type.GetValueOrDefault() == Miberia.AnsiSql.AST.SqlType.AnyType) {
                return null;
            }
            return type;
        }

        /// <summary>
        /// Looks the variable up by normalized name through the enclosing scopes given by
        /// ctx.GetParents().
        /// </summary>
        private static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetVariableType(Miberia.Transact.Sql.Ast.TSqlAtNameExpr variable, TSqlPreProcessContext ctx) {
            if (Miberia.Snow.TSqlToSnow.Utils.TSqlScopedVariableDeclarations.TryGetDeclaredType(ctx.GetParents(), variable.GetName(Miberia.AnsiSql.AST.NameFormat.Normalized), out Miberia.AnsiSql.SymbolTable.SqlSymbolType declared)) {
                System.Nullable<Miberia.AnsiSql.AST.SqlType> type = declared?.Value;
                // A declaration typed AnyType is treated as no declaration.
                if (type.HasValue && type.GetValueOrDefault() != Miberia.AnsiSql.AST.SqlType.AnyType) {
                    return type.GetValueOrDefault();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the expressions whose value can become the result: CASE branches, all COALESCE
        /// or ISNULL arguments, or IIF's two outcomes; null for anything else.
        /// </summary>
        private static System.Collections.Generic.IReadOnlyList<Miberia.AnsiSql.AST.SqlExpr> GetResults(Miberia.AnsiSql.AST.SqlExpr expr) {
            if (expr is Miberia.AnsiSql.AST.SqlCaseExpr caseExpr) {
                // Only WHEN results and the ELSE result are collected; the CASE input and WHEN
                // conditions are not, and any other option kind yields a null entry that callers
                // reject.
                return System.Linq.Enumerable.ToList(caseExpr.CaseOption.Select<Miberia.AnsiSql.AST.SqlCaseOption, Miberia.AnsiSql.AST.SqlExpr>((Miberia.AnsiSql.AST.SqlCaseOption option) => {
                    switch (option) {
                        case Miberia.AnsiSql.AST.SqlCaseWhen @when:
                            return @when.Expr;
                        case Miberia.AnsiSql.AST.SqlCaseElse otherwise:
                            return otherwise.Expr;
                        default:
                            return null;
                    }
                }));
            }
            if (expr is Miberia.AnsiSql.AST.SqlFunctionExpr call) {
                // HasDirectAsciiName matches the function by its direct name.
                if (Miberia.Snow.TSqlToSnow.Functions.TSqlFunctionIdentity.HasDirectAsciiName(call, "COALESCE") || Miberia.Snow.TSqlToSnow.Functions.TSqlFunctionIdentity.HasDirectAsciiName(call, "ISNULL")) {
                    return GetArgumentExpressions(call);
                }
                if (Miberia.Snow.TSqlToSnow.Functions.TSqlFunctionIdentity.HasDirectAsciiName(call, "IIF")) {
                    System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> arguments = GetArgumentExpressions(call);
                    if (arguments == null) {
                        return null;
                    }
                    // The first IIF argument is the condition, so only the true and false values
                    // are results.
                    return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Skip(arguments, 1));
                }
            }
            return null;
        }

        /// <summary>
        /// A null entry stands for an argument that is not a plain positional expression, for
        /// example one written with a colon.
        /// </summary>
        private static System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> GetArgumentExpressions(Miberia.AnsiSql.AST.SqlFunctionExpr call) {
            Miberia.AnsiSql.AST.SqlArgumentList argumentList = call.ArgumentList;
            if (argumentList == null) {
                return null;
            }
            return System.Linq.Enumerable.ToList(argumentList.Arguments.Select<Miberia.AnsiSql.AST.SqlArgumentBase, Miberia.AnsiSql.AST.SqlExpr>((Miberia.AnsiSql.AST.SqlArgumentBase argument) => {
                if (argument is Miberia.AnsiSql.AST.SqlArgument plainArgument && !plainArgument.Colon.HasValue) {
                    return plainArgument.Expr;
                }
                return null;
            }));
        }

        /// <summary>
        /// Returns the subexpressions GetResultOperands should descend into, or null when the
        /// expression is a leaf.
        /// </summary>
        private static System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> GetResultChildren(Miberia.AnsiSql.AST.SqlExpr expression) {
            if (expression is Miberia.AnsiSql.AST.SqlBinaryOperation binary) {
                if (binary is Miberia.AnsiSql.AST.SqlPlus || binary is Miberia.AnsiSql.AST.SqlMinus || binary is Miberia.AnsiSql.AST.SqlMult || binary is Miberia.AnsiSql.AST.SqlDiv || binary is Miberia.AnsiSql.AST.SqlMod) {
                    return new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> { binary.Left, binary.Right };
                }
            } else if (expression is Miberia.AnsiSql.AST.SqlUnaryExpr unary) {
                if (unary is Miberia.AnsiSql.AST.SqlNegate || unary is Miberia.AnsiSql.AST.SqlPositive) {
                    return new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> { unary.Expr };
                }
            } else if (expression is Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesized) {
                // Only a parenthesized single expression is unwrapped; a parenthesized list with
                // commas stays a leaf.
                Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> inner = parenthesized.Expr;
                if (inner != null && inner.Count == 1) {
                    return new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> { inner[0] };
                }
            }
            System.Collections.Generic.IReadOnlyList<Miberia.AnsiSql.AST.SqlExpr> results = GetResults(expression);
            // If any branch could not be extracted, the whole CASE or call is kept as one operand
            // instead of being partly flattened.
            if (results == null || System.Linq.Enumerable.Contains(results, null)) {
                return null;
            }
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<Miberia.AnsiSql.AST.SqlExpr>(results));
        }

        private static bool HasResultsOfOneType(Miberia.AnsiSql.AST.SqlExpr expr, System.Collections.Generic.IReadOnlyList<Miberia.AnsiSql.AST.SqlExpr> results, TSqlPreProcessContext ctx) {
            // No branches means nothing proves the type, so this counts as a failure.
            if (results.Count == 0) {
                return false;
            }
            System.Nullable<Miberia.AnsiSql.AST.SqlType> expected = ResolveType(expr, ctx);
            if (!expected.HasValue) {
                return false;
            }
            Miberia.AnsiSql.AST.SqlType resultType = expected.GetValueOrDefault();
            foreach (Miberia.AnsiSql.AST.SqlExpr result in results) {
                if (result == null) {
                    return false;
                }
                // NULL branches are skipped because they take the type of the other branches.
                if (!Miberia.Snow.Common.ExpressionUtils.IsNullExpression(result) && !IsNumberLiteralOfType(result, resultType)) {
                    // Any other branch must resolve, with proved columns, to exactly the expected
                    // type; Int against BigInt fails.
                    if (ResolveType(result, ctx) != resultType) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether a literal, optionally parenthesized and negated once, converts to the
        /// given type without a solver lookup.
        /// </summary>
        private static bool IsNumberLiteralOfType(Miberia.AnsiSql.AST.SqlExpr result, Miberia.AnsiSql.AST.SqlType resultType) {
            Miberia.AnsiSql.AST.SqlExpr unwrapped = TSqlSessionOptionRewriteAdmission.Unparenthesize(result);
            if (unwrapped is Miberia.AnsiSql.AST.SqlNegate negate) {
                unwrapped = TSqlSessionOptionRewriteAdmission.Unparenthesize(negate.Expr);
            }
            if (unwrapped is Miberia.AnsiSql.AST.SqlLiteralExpr literalExpr) {
                Miberia.AnsiSql.AST.SqlLiteral literal = literalExpr.Literal;
                if (literal != null) {
                    switch (literal.Kind) {
                        case Miberia.AnsiSql.AST.LiteralKind.Integer:
                            // An integer literal fits any numeric type and also Money or
                            // SmallMoney, e.g. 0 in a money COALESCE.
                            return IsNumeric(resultType) || IsMoney(resultType);
                        case Miberia.AnsiSql.AST.LiteralKind.Decimal:
                        case Miberia.AnsiSql.AST.LiteralKind.Real:
                            // A decimal or real literal such as 1.5 fits only non-integer numeric
                            // types, so it fails against Int.
                            return IsNumeric(resultType) && !Mappings.IntegerTypes.Contains(resultType);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether a column the solver read can be trusted, with separate rules for table
        /// columns, parentless columns and columns in other scopes.
        /// </summary>
        private static bool IsProvedColumn(Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column, Miberia.Common.SymbolTable.Interfaces.ISymbolKey key, TSqlPreProcessContext ctx) {
            Miberia.Common.SymbolTable.Interfaces.IScope parent = column.Parent;
            string columnName = column.OriginName ?? column.Name;
            if (parent is Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol table) {
                // For a table, the column must be its exact, non-lazy symbol in a table without
                // altered columns, and must not look like an @ variable name.
                return !(column is Miberia.AnsiSql.SymbolTable.Interfaces.ILazySymbol) && HoldsColumn(table, column) && !table.HasAlteredColumns && !IsLocalVariableName(columnName);
            }
            if (parent == null) {
                // A parentless column qualifies only when read through an alias of a table
                // variable whose declared name is not shared with another batch.
                return IsReadThroughTableVariable(column, key, ctx) && !Miberia.Snow.TSqlToSnow.Utils.TSqlScopedVariableDeclarations.SharesDeclaredNameWithAnotherBatch(ctx.GetParents());
            }
            // In any other scope the column must carry an @ name, belong to that scope, sit in a
            // statement without unrelated set operations, and have a batch-unique declared name.
            return !(column is Miberia.AnsiSql.SymbolTable.Interfaces.ILazySymbol)
                && IsLocalVariableName(columnName)
                && HoldsColumn(parent, column)
                && IsInStatementWithoutOtherSetOperation(ctx.GetParents())
                && !Miberia.Snow.TSqlToSnow.Utils.TSqlScopedVariableDeclarations.SharesDeclaredNameWithAnotherBatch(ctx.GetParents());
        }

        private static bool IsReadThroughTableVariable(Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column, Miberia.Common.SymbolTable.Interfaces.ISymbolKey key, TSqlPreProcessContext ctx) {
            // Requires a two-part key such as alias.column so the alias part can be resolved on
            // its own.
            if (key is Miberia.Common.SymbolTable.Interfaces.IQualifiedSymbolKey qualifiedKey && qualifiedKey.KeyCount == 2) {
                if (ctx.SymbolResolver.GetSymbol(qualifiedKey.ParentKey, null, default(System.Threading.CancellationToken)) is Miberia.AnsiSql.SymbolTable.Interfaces.IAliasSymbol alias
                    && !(alias.ReferenceKey is Miberia.Common.SymbolTable.Interfaces.IQualifiedSymbolKey)
                    && IsLocalVariableName(alias.ReferenceKey.Key)) {
                    return HoldsColumn(alias, column);
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the first statement node in the parent list and checks that it contains no set
        /// operation apart from nodes visited before it.
        /// </summary>
        private static bool IsInStatementWithoutOtherSetOperation(Miberia.Common.Collections.ArrayList<Zenletia.Common.AST.Compound>.Array parents) {
            // Reference equality is used because distinct AST nodes may compare equal by value.
            System.Collections.Generic.HashSet<Zenletia.Common.AST.Compound> ancestors = new System.Collections.Generic.HashSet<Zenletia.Common.AST.Compound>(System.Collections.Generic.ReferenceEqualityComparer.Instance);
            foreach (Zenletia.Common.AST.Compound parent in parents) {
                if (parent is Miberia.Transact.Sql.Ast.TSqlStat || parent is Miberia.Transact.Script.Ast.TSqlsStat) {
                    return !System.Linq.Enumerable.Any(parent.DescendentCompounds(false), (Zenletia.Common.AST.Compound compound) => compound is Miberia.AnsiSql.AST.SqlSetOperation && !ancestors.Contains(compound));
                }
                ancestors.Add(parent);
            }
            // With no statement among the parents, the column is not proved.
            return false;
        }

        private static bool HoldsColumn(Miberia.Common.SymbolTable.Interfaces.IScope scope, Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column) {
            // Checks identity, not name, so a different symbol with the same name does not count.
            return System.Linq.Enumerable.Any(scope.Symbols, (Miberia.Common.SymbolTable.Interfaces.ISymbol symbol) => object.ReferenceEquals(symbol, column));
        }

        /// <summary>
        /// TSqlAtNameExpr nodes already carry the @ sign, so only the double-@ system form and
        /// empty names are excluded here.
        /// </summary>
        private static bool IsLocalVariable(Miberia.Transact.Sql.Ast.TSqlAtNameExpr variable) {
            string name = variable.GetName(Miberia.AnsiSql.AST.NameFormat.Original);
            return !string.IsNullOrEmpty(name) && !name.StartsWith(SystemVariablePrefix, System.StringComparison.Ordinal);
        }

        private static bool IsLocalVariableName(string name) {
            return !string.IsNullOrEmpty(name) && name.StartsWith(VariablePrefix, System.StringComparison.Ordinal) && !name.StartsWith(SystemVariablePrefix, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Types a +, - or * whose operands both have a known numeric type; e.g. Int + Int gives
        /// Int, Int + Decimal gives Decimal.
        /// </summary>
        private static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetArithmeticType(Miberia.AnsiSql.AST.SqlExpr left, Miberia.AnsiSql.AST.SqlExpr right, TSqlPreProcessContext ctx) {
            System.Nullable<Miberia.AnsiSql.AST.SqlType> leftType = GetType(left, ctx);
            System.Nullable<Miberia.AnsiSql.AST.SqlType> rightType = GetType(right, ctx);
            if (!leftType.HasValue || !rightType.HasValue) {
                return null;
            }
            Miberia.AnsiSql.AST.SqlType leftValue = leftType.GetValueOrDefault();
            Miberia.AnsiSql.AST.SqlType rightValue = rightType.GetValueOrDefault();
            // Money operands make this return null, because IsNumeric excludes Money and
            // SmallMoney.
            if (!IsNumeric(leftValue) || !IsNumeric(rightValue)) {
                return null;
            }
            // Two operands from Mappings.IntegerTypes give Int even if either one is a different
            // integer type.
            if (Mappings.IntegerTypes.Contains(leftValue) && Mappings.IntegerTypes.Contains(rightValue)) {
                return Miberia.AnsiSql.AST.SqlType.Int;
            }
            // Every other numeric pair is reported as Decimal, without precision or scale.
            return Miberia.AnsiSql.AST.SqlType.Decimal;
        }

        /// <summary>
        /// Money and SmallMoney are excluded even when Mappings.NumericTypes lists them, so money
        /// is always handled on its own path.
        /// </summary>
        public static bool IsNumeric(Miberia.AnsiSql.AST.SqlType type) {
            return Mappings.NumericTypes.Contains(type) && !IsMoney(type);
        }

        /// <summary>
        /// Types a name by looking for it as a column of a VALUES source in the current FROM clause
        /// and merging the types of its cells.
        /// </summary>
        private static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetValuesColumnType(Miberia.AnsiSql.AST.SqlExprName name, TSqlPreProcessContext ctx) {
            Miberia.AnsiSql.AST.SqlFromClause fromClause = TSqlPartitionNumberArgumentNames.GetFromClause(ctx);
            if (fromClause == null) {
                return null;
            }
            // A null result means the name is not such a column, so the type stays unknown.
            System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> cells = TSqlPartitionNumberArgumentNames.FindValuesColumnCells(name, fromClause, ctx.SymbolResolver.KeyFactory);
            if (cells == null) {
                return null;
            }
            return GetCellsType(cells, ctx);
        }

        /// <summary>
        /// Merges cell types: untyped NULL cells are skipped, any unknown cell voids the result,
        /// and all cells must agree; e.g. cells $1 and a SmallMoney value merge to Money.
        /// </summary>
        private static System.Nullable<Miberia.AnsiSql.AST.SqlType> GetCellsType(System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> cells, TSqlPreProcessContext ctx) {
            System.Nullable<Miberia.AnsiSql.AST.SqlType> commonType = null;
            foreach (Miberia.AnsiSql.AST.SqlExpr cell in cells) {
                Miberia.AnsiSql.AST.SqlExpr unwrapped = TSqlSessionOptionRewriteAdmission.Unparenthesize(cell);
                if (Miberia.Snow.Common.ExpressionUtils.IsUntypedNullLiteral(unwrapped)) {
                    continue;
                }
                // Dollar literals are typed Money directly because they are not run through the
                // declared-type proof here.
                System.Nullable<Miberia.AnsiSql.AST.SqlType> cellType = unwrapped is Miberia.AnsiSql.AST.SqlDollarExpression
                    ? Miberia.AnsiSql.AST.SqlType.Money
                    : GetDeclaredType(unwrapped, ctx);
                if (!cellType.HasValue) {
                    return null;
                }
                Miberia.AnsiSql.AST.SqlType cellValue = cellType.GetValueOrDefault();
                if (commonType.HasValue) {
                    Miberia.AnsiSql.AST.SqlType commonValue = commonType.GetValueOrDefault();
                    if (commonValue != cellValue) {
                        // Only a mix of Money and SmallMoney is allowed to differ; Int next to
                        // Decimal returns null.
                        if (!IsMoney(commonValue) || !IsMoney(cellValue)) {
                            return null;
                        }
                        cellValue = Miberia.AnsiSql.AST.SqlType.Money;
                    }
                }
                commonType = cellValue;
            }
            // Null when there are no cells or every cell is an untyped NULL.
            return commonType;
        }

        /// <summary>
        /// The T-SQL mappings supply the numeric and integer type sets used by IsNumeric,
        /// IsNumberLiteralOfType and GetArithmeticType.
        /// </summary>
        private static readonly Miberia.AnsiSql.SymbolTable.AnsiMappings Mappings = new Miberia.Transact.SymbolTable.TSqlMappings();
    }
}
