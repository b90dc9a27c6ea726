using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Decides, for the T-SQL function-to-Snowflake-UDF conversion, whether a store into a local
    /// variable keeps the stored value unchanged, truncates a fraction, or can be folded.
    /// </summary>
    public static class TSqlFunctionVariableStoreConversion
    {
        /// <summary>How deep <see cref="Profile"/> walks a compound no detection recorded.</summary>
        private const int AddedNodeDepth = 2;

        private static readonly Miberia.Snow.Assessment.IdentifierNameComparer NameComparer =
            new Miberia.Snow.Assessment.IdentifierNameComparer(TSqlSymbolKeyFactory.Instance);

        private static TSqlTypeSolver Solver => TSqlTypeSolver.Instance;

        /// <summary>
        /// Whether storing the value into an integer variable drops a fraction: a fractional
        /// aggregate read, or a value whose type is one of the fractional types.
        /// </summary>
        public static bool TruncatesFraction(ISqlName target, SqlExpr value, TSqlFunctionToSqlContext context)
        {
            // Without a resolved target and symbols there is no type to compare. A qualified
            // function call makes the value's type unknowable here.
            if (target == null || context.SymbolResolver is not { } resolver || CallsUserDefinedFunction(value))
                return false;

            var targetType = Solver.GetTypeByName(target, key => resolver.GetSymbol(key));
            // Only an integer target can drop a fraction.
            if (targetType == null || !Solver.IsIntegerType(targetType.Value))
                return false;

            // An aggregate read flagged as fractional by an earlier pass counts even when its own
            // type does not resolve.
            if (value is SqlSubQuery read
                && context.ItemInstance is { } instance
                && TSqlDecorations.IsFractionalAggregateRead(read, instance))
                return true;

            var valueType = Solver.GetType(value, key => resolver.GetSymbol(key));
            return valueType != null && FractionalTypes.Contains(valueType.Value);
        }

        /// <summary>Whether a single-aggregate read's column has a fractional type.</summary>
        public static bool ReadsFractionalColumn(SqlSubQuery read, IAnsiSymbolResolver resolver) =>
            AggregateReadType(read, resolver) is { } type && FractionalTypes.Contains(type.Value);

        /// <summary>
        /// Whether a declaration seeded by a single-aggregate subquery read stores the aggregate's
        /// result unchanged into the declared type, so the read can be folded into the store.
        /// </summary>
        public static bool FoldsAggregateReadStore(SqlLocalVariableDeclare declare, SqlCreateFunction function,
            SqlReturnStatement mainReturn, IAnsiSymbolResolver resolver)
        {
            // Folding applies only to a typed declaration seeded by a single-call subquery over
            // one table.
            if (declare == null
                || !declare.DataType.HasValue
                || !declare.AssignExpression.HasValue
                || declare.DataType.Value is not SqlDataTypeAttribute { DataType: { } dataType }
                || declare.AssignExpression.Value.Value is not SqlSubQuery read
                || TSqlTypeAnalyzer.Instance.CreateType(dataType) is not { } declaredType
                || AggregateReadShape(read) is not { } shape)
                return false;

            var (aggregate, table, column) = shape;
            var name = FunctionArgumentUtils.GetFunctionName(aggregate, NameFormat.Unquoted);
            // INT, INTEGER and BIGINT are the declared types accepted as holding a COUNT result.
            var holdsCount = declaredType.Value is SqlType.Bigint or SqlType.Int or SqlType.Integer;
            if (string.Equals(name, "COUNT", StringComparison.OrdinalIgnoreCase))
                return holdsCount;
            // COUNT_BIG returns a 64-bit count, so only a BIGINT variable holds it unchanged.
            if (string.Equals(name, "COUNT_BIG", StringComparison.OrdinalIgnoreCase))
                return declaredType.Value == SqlType.Bigint;
            // Other aggregates fold only when their result type follows a plain column argument.
            if (!ColumnTypedAggregates.Contains(name) || column == null)
                return false;

            var tableSymbol = TSqlTopRewriteUtils.ResolveTableSymbol(table.GetName(), resolver);
            // When the table does not resolve, only a DATE MIN or MAX feeding the function's
            // returned DATE local can fold. SUM is excluded.
            if (tableSymbol == null)
                return !string.Equals(name, "SUM", StringComparison.OrdinalIgnoreCase)
                       && declaredType.Value == SqlType.Date
                       && RendersUndeclaredReadStore(declare, function, mainReturn);

            var columnType = ColumnType(tableSymbol, column);
            if (columnType == null)
                return false;

            // Under an integer-holding declaration, a fractional column folds. So does an integer
            // column, except that BIGINT needs a BIGINT variable.
            if (holdsCount)
                return FractionalTypes.Contains(columnType.Value)
                       || Solver.IsIntegerType(columnType.Value)
                       && (columnType.Value != SqlType.Bigint || declaredType.Value == SqlType.Bigint);

            // SUM is rejected here, and so is any type mismatch. Past this point the aggregate is
            // MIN or MAX over a column of exactly the declared type.
            if (string.Equals(name, "SUM", StringComparison.OrdinalIgnoreCase) || columnType.Value != declaredType.Value)
                return false;

            // Character types fold only when both lengths are known and the column's fits. For
            // example, VARCHAR(10) into VARCHAR(20) folds, but the reverse does not.
            if (declaredType.Value is SqlType.Char or SqlType.Varchar)
                return declaredType.Size is { HasPrecision: true, Precision: > 0 } declaredSize
                       && columnType.Size is { HasPrecision: true, Precision: > 0 } columnSize
                       && columnSize.Precision <= declaredSize.Precision;

            // Other types need equal sizes, or no precision or scale on either side.
            return IsUnsized(declaredType.Size) && IsUnsized(columnType.Size)
                   || Equals(declaredType.Size, columnType.Size);
        }

        /// <summary>
        /// Whether the declared variable is the single local the main RETURN returns, the function
        /// returns the same type, and no other part of the function mentions that variable.
        /// </summary>
        private static bool RendersUndeclaredReadStore(SqlLocalVariableDeclare declare, SqlCreateFunction function,
            SqlReturnStatement mainReturn)
        {
            if (!function.ReturnsClause.HasValue
                || function.ReturnsClause.Value.ReturnsType is not SqlReturnsDataType { DataType: { } returnsDataType }
                || TSqlTypeAnalyzer.Instance.CreateType(returnsDataType) is not { Value: SqlType.Date }
                || declare.VariablesNames.Names.ToList() is not [{ } local]
                || mainReturn == null
                || !mainReturn.ReturnValue.HasValue
                || mainReturn.ReturnValue.Value is not TSqlAtNameExpr returned)
                return false;

            var localName = local.GetName(NameFormat.Full);
            if (!string.Equals(returned.GetName(NameFormat.Full), localName, StringComparison.OrdinalIgnoreCase))
                return false;

            // Nodes inside the declaration itself, and the returned name, are the allowed
            // mentions. Every other mention of the local disqualifies it.
            var inDeclare = declare.DescendentCompounds().ToHashSet<object>(ReferenceEqualityComparer.Instance);
            return function.DescendentCompounds()
                .Where(mention => !inDeclare.Contains(mention) && !ReferenceEquals(mention, returned))
                .All(mention => !NamesTheLocal(mention, localName));
        }

        /// <summary>Whether a node is a mention of the named local variable.</summary>
        private static bool NamesTheLocal(Compound node, string localName) => node switch
        {
            TSqlAtNameExpr atNameExpr =>
                string.Equals(atNameExpr.GetName(NameFormat.Full), localName, StringComparison.OrdinalIgnoreCase),
            TSqlAtName atName =>
                string.Equals(atName.GetName(NameFormat.Full), localName, StringComparison.OrdinalIgnoreCase),
            _ => false,
        };

        /// <summary>The column type a column-typed aggregate read returns, when the table resolves.</summary>
        private static SqlSymbolType? AggregateReadType(SqlExpr value, IAnsiSymbolResolver resolver)
        {
            if (AggregateReadShape(value) is not { } shape)
                return null;

            var (aggregate, table, column) = shape;
            if (column == null
                || !ColumnTypedAggregates.Contains(FunctionArgumentUtils.GetFunctionName(aggregate, NameFormat.Unquoted)))
                return null;

            var tableSymbol = TSqlTopRewriteUtils.ResolveTableSymbol(table.GetName(), resolver);
            return tableSymbol == null ? null : ColumnType(tableSymbol, column);
        }

        /// <summary>
        /// A subquery selecting a single function call from a single table: the call, the table,
        /// and the column when the call's only argument is a plain column name.
        /// </summary>
        private static (SqlFunctionExpr Aggregate, SqlTableOrQueryFactor Table, TSqlSingleNameExpr? Column)?
            AggregateReadShape(SqlExpr value)
        {
            // The shape is one selected function call and exactly one FROM element, which must be
            // a table or query factor.
            if (value is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } body } }
                || body.Columns is not { Count: 1 }
                || body.FromClause is not { } fromClause
                || body.Columns.First is not SqlFunctionExpr aggregate
                || fromClause.DescendentCompounds().OfType<SqlFromElement>().ToList()
                    is not [SqlTableOrQueryFactor table])
                return null;

            // Column is null when the call has no single plain-column argument, as with COUNT(*).
            // Callers that type by column then give up.
            return aggregate.GetArguments().ToList() is [SqlArgument { Expr: TSqlSingleNameExpr column }]
                ? (aggregate, table, column)
                : (aggregate, table, null);
        }

        /// <summary>The declared type of a table's column, when the column resolves.</summary>
        private static SqlSymbolType? ColumnType(ITableSymbol table, TSqlSingleNameExpr column) =>
            table.GetSymbol(Solver.KeyFactory.CreateKey(column.GetName(NameFormat.Full)))
                is IColumnSymbol { Type: { } type }
                ? type
                : null;

        private static bool IsUnsized(SqlSymbolTypeSize? size) =>
            size == null || !size.HasPrecision && !size.HasScale;

        /// <summary>
        /// Whether a store into a named variable keeps the value unchanged: a compatible integer
        /// width, the same type otherwise, and for a sized character target a value whose maximum
        /// length fits the declared length.
        /// </summary>
        public static bool StoresUnchanged(ISqlName target, SqlExpr value, TSqlFunctionToSqlContext context)
        {
            if (target == null || context.SymbolResolver is not { } resolver || CallsUserDefinedFunction(value))
                return false;

            // Every arm of a CASE lands in the store the same as a plain value would.
            if (value is SqlCaseExpr caseExpr)
                return StoresEveryArmUnchanged(caseExpr, arm => StoresUnchanged(target, arm, context));

            var targetType = Solver.GetTypeByName(target, key => resolver.GetSymbol(key));
            var valueType = Solver.GetType(value, key => resolver.GetSymbol(key));
            if (targetType == null || valueType == null)
                return false;

            // Integer stores accept only the widths shown. A BIGINT value fits only a BIGINT
            // target, and a narrower target such as SMALLINT is rejected outright.
            if (Solver.IsIntegerType(targetType.Value))
                return Solver.IsIntegerType(valueType.Value)
                       && targetType.Value is SqlType.Bigint or SqlType.Int or SqlType.Integer
                       && (valueType.Value != SqlType.Bigint || targetType.Value == SqlType.Bigint);

            if (valueType.Value != targetType.Value)
                return false;
            // A sized character target holds the value only when its longest form fits the length.
            if (Solver.IsStringAlikeType(targetType.Value))
                return targetType.Value is SqlType.Char or SqlType.Varchar
                       && targetType.Size is { HasPrecision: true, Precision: > 0 } sized
                       && MaximumLength(value, key => resolver.GetSymbol(key)) is { } length
                       && length <= sized.Precision;

            // A target with no precision and no scale accepts any size of the same type. Otherwise
            // the sizes must be equal.
            return targetType.Size is not { HasPrecision: true } and not { HasScale: true }
                   || Equals(targetType.Size, valueType.Size);
        }

        /// <summary>
        /// Whether a store into a variable declared with an unbounded character type stores a value
        /// of the same type as the variable.
        /// </summary>
        public static bool StoresIntoUnboundedString(ISqlName target, SqlDataType declaredType,
            SqlExpr value, TSqlFunctionToSqlContext context)
        {
            return target != null && declaredType != null && TSqlSelectAccumulationShape.IsMaxCharacterType(declaredType)
                && context.SymbolResolver is { } resolver
                && !CallsUserDefinedFunction(value)
                && StoresSameType(target, value, key => resolver.GetSymbol(key));
        }

        /// <summary>Whether every operand of the stored value fits the target variable's type.</summary>
        public static bool StoresEveryOperandUnchanged(ISqlName target, SqlExpr value, TSqlFunctionToSqlContext context)
        {
            if (target == null || context.SymbolResolver is not { } resolver)
                return false;

            Func<ISymbolKey, ISymbol?> getSymbol = key => resolver.GetSymbol(key);
            var targetType = Solver.GetTypeByName(target, getSymbol);
            return targetType != null
                   && OperandsFit(new StoreTarget(target, targetType, getSymbol, context.ItemInstance), value);
        }

        /// <summary>
        /// Fills each compound's operand profile bottom-up — whether it holds a call or national
        /// content, each child's bits folding into its parent's — and records it as a decoration,
        /// which <see cref="Profile"/> reads later instead of walking the subtree again.
        /// </summary>
        public static void RecordOperandContents(IReadOnlyList<Compound> nodes,
            Func<ISymbolKey, ISymbol?> getSymbol, IDecorable instance)
        {
            var profiles = new Dictionary<ICompound, TSqlOperandContent>(ReferenceEqualityComparer.Instance);
            // Profiles are keyed by reference, so two structurally equal nodes never share an
            // entry.
            for (var index = nodes.Count - 1; index >= 0; index--)
            {
                var node = nodes[index];
                // The Recorded bit marks the profile as filled, so Profile can tell a stored None
                // from one that was never recorded.
                var own = TSqlOperandContent.Recorded | OwnContent(node, getSymbol);
                var complete = true;
                foreach (var child in node.Children())
                {
                    // A child missing from the dictionary means its subtree was not in the list,
                    // so the parent's profile would be partial.
                    if (!profiles.TryGetValue(child, out var childProfile))
                    {
                        complete = false;
                        break;
                    }

                    own |= childProfile;
                }

                // A parent with an unprofiled child gets no entry, and neither does any ancestor
                // above it. Profile then walks those nodes itself, to the depth limit.
                if (!complete) continue;
                profiles[node] = own;
                TSqlDecorations.SetOperandContent(node, own, instance);
            }
        }

        /// <summary>
        /// Whether the store's operands fit the target: NULL literals, the operands of sums, CASE
        /// arms, pass-through functions, and for an integer target differences and products; any
        /// other operand fits when it holds no call and its type fits the target's.
        /// </summary>
        private static bool OperandsFit(StoreTarget target, SqlExpr value)
        {
            var targetIsInteger = Solver.IsIntegerType(target.Type.Value);
            switch (value)
            {
                // A NULL literal stores as NULL under any target type.
                case SqlLiteralExpr { Literal.Kind: LiteralKind.Null }:
                    return true;
                case SqlArgument argument:
                    return OperandsFit(target, argument.Expr);
                case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                    return OperandsFit(target, parenthesized.Expr.First);
                case SqlCaseExpr caseExpr:
                    return StoresEveryArmUnchanged(caseExpr, arm => OperandsFit(target, arm));
                case SqlPlus plus:
                    return OperandsFit(target, plus.Left) && OperandsFit(target, plus.Right);
                // Differences and products break into operands only for an integer target. For
                // other targets the whole expression goes to the type check below.
                case SqlMinus { } when targetIsInteger && value is SqlMinus minus:
                    return OperandsFit(target, minus.Left) && OperandsFit(target, minus.Right);
                case SqlMult { } when targetIsInteger && value is SqlMult mult:
                    return OperandsFit(target, mult.Left) && OperandsFit(target, mult.Right);
                case SqlFunctionExpr function:
                    return FunctionOperands(target.Name, function) is { } operands
                           && operands.TrueForAll(operand => OperandsFit(target, operand));
            }

            // This is the fallback for any operand not broken down above. It needs both no call
            // anywhere in the operand and a fitting type.
            var content = Profile(target, value);
            return !content.HasFlag(TSqlOperandContent.Call)
                   && OperandFits(target.Type, value, content.HasFlag(TSqlOperandContent.National), target.GetSymbol);
        }

        /// <summary>
        /// An operand's profile: the recorded one when present, otherwise its own content and its
        /// subtree's, walked only to <see cref="AddedNodeDepth"/>; deeper nodes count as a call.
        /// </summary>
        private static TSqlOperandContent Profile(StoreTarget target, Compound operand, int depth = 0)
        {
            var recorded = TSqlDecorations.GetOperandContent(operand, target.Instance);
            if (recorded.HasFlag(TSqlOperandContent.Recorded))
                return recorded;
            // Past the depth limit the subtree is treated as holding a call, so an unrecorded deep
            // operand never counts as fitting.
            if (depth == AddedNodeDepth)
                return TSqlOperandContent.Call;
            var content = OwnContent(operand, target.GetSymbol);
            foreach (var child in operand.Children())
            {
                // Once a call is found the answer cannot change, so the remaining children are
                // skipped.
                if (content.HasFlag(TSqlOperandContent.Call))
                    break;
                content |= Profile(target, child, depth + 1);
            }

            return content;
        }

        /// <summary>
        /// A compound's own contribution to an operand's profile: a function call, a national
        /// literal, or a name whose type is a national type.
        /// </summary>
        private static TSqlOperandContent OwnContent(Compound node, Func<ISymbolKey, ISymbol?> getSymbol)
        {
            if (node is SqlFunctionExpr)
                return TSqlOperandContent.Call;
            if (node is SqlNLiteralExpr)
                return TSqlOperandContent.National;
            return node is SqlExprName exprName
                && Solver.GetTypeByName(exprName, getSymbol) is { } nameType
                && TSqlSelectAccumulationShape.IsNationalType(nameType.Value)
                ? TSqlOperandContent.National
                : TSqlOperandContent.None;
        }

        /// <summary>
        /// The operands a function passes through to its result: every COALESCE argument, the
        /// fallback of an ISNULL over the target itself, or the single argument of a
        /// length-preserving function; <c>null</c> for any other call.
        /// </summary>
        private static List<SqlExpr>? FunctionOperands(ISqlName target, SqlFunctionExpr function)
        {
            var name = function.GetName()?.GetName(NameFormat.Simple) ?? string.Empty;
            var operands = function.GetArguments().ToList();
            // Every COALESCE argument can become the result, so each one must fit.
            if (string.Equals(name, "COALESCE", StringComparison.OrdinalIgnoreCase) && operands.Count > 0)
                return operands;
            // ISNULL passes only its fallback through when its first argument is the target
            // itself, as in SET @x = ISNULL(@x, y). Only y then needs to fit.
            if (string.Equals(name, "ISNULL", StringComparison.OrdinalIgnoreCase) && operands?.Count == 2
                && Unwrap(operands[0]) is TSqlAtNameExpr first
                && NameComparer.Equals(first.GetName(NameFormat.Full), target.GetName(NameFormat.Full)))
                return [operands[1]];
            // A length-preserving function with one argument passes that argument through. Any
            // other call returns null, and OperandsFit rejects it.
            return LengthPreservingFunctions.Contains(name) && operands.Count == 1 ? operands : null;
        }

        /// <summary>Unwraps <see cref="SqlArgument"/> down to its expression.</summary>
        private static SqlExpr Unwrap(SqlExpr argument) =>
            argument is SqlArgument { } sqlArgument ? sqlArgument.Expr : argument;

        /// <summary>
        /// Evaluates the type facts of <see cref="OperandsFit"/>'s shared condition for one
        /// operand.
        /// </summary>
        private static bool OperandFits(SqlSymbolType targetType, SqlExpr operand, bool holdsNational,
            Func<ISymbolKey, ISymbol?> getSymbol)
        {
            // A whole-number literal up to int.MaxValue fits any integer or BIT target, whatever
            // type the solver would give it. For example, 5 fits a BIT target while 3000000000
            // does not.
            if (operand is SqlLiteralExpr { Literal.Kind: LiteralKind.Number } literal
                && long.TryParse(literal.Literal.Text, out var number) && number <= int.MaxValue
                && (targetType.Value == SqlType.Bit || Solver.IsIntegerType(targetType.Value)))
                return true;
            // Names are typed through the symbol lookup, and other expressions through the solver.
            var operandType = operand is SqlExprName exprName
                ? Solver.GetTypeByName(exprName, getSymbol)
                : Solver.GetType(operand, getSymbol);
            if (operandType == null)
                return false;
            // A `BIT` target accepts only a `BIT` operand besides the numeric literals above.
            if (targetType.Value == SqlType.Bit)
                return operandType.Value == SqlType.Bit;
            if (Solver.IsIntegerType(targetType.Value))
                return Solver.IsIntegerType(operandType.Value)
                       && (operandType.Value != SqlType.Bigint || targetType.Value == SqlType.Bigint);
            // A CHAR target takes any character operand, national included, because no length is
            // checked here.
            if (targetType.Value == SqlType.Char)
                return Solver.IsStringAlikeType(operandType.Value);
            // A `VARCHAR` target takes a character operand only when nothing in it is national.
            if (targetType.Value == SqlType.Varchar)
                return Solver.IsStringAlikeType(operandType.Value)
                       && !TSqlSelectAccumulationShape.IsNationalType(operandType.Value)
                       && !holdsNational;
            // Identical types, with matching sizes or none on either side.
            return operandType.Value == targetType.Value
                   && (IsUnsized(targetType.Size) && IsUnsized(operandType.Size)
                       || Equals(targetType.Size, operandType.Size));
        }

        /// <summary>Whether the stored value has the same type as the target, arm by arm for a CASE.</summary>
        private static bool StoresSameType(ISqlName target, SqlExpr value, Func<ISymbolKey, ISymbol?> getSymbol)
        {
            if (value is SqlCaseExpr caseExpr)
                return StoresEveryArmUnchanged(caseExpr, arm => StoresSameType(target, arm, getSymbol));

            if (Solver.GetTypeByName(target, getSymbol) is not { } targetType)
                return false;
            return Solver.GetType(value, getSymbol) is { } valueType && valueType.Value == targetType.Value;
        }

        /// <summary>
        /// Whether every arm of a CASE is stored unchanged: NULL literal arms always are, the
        /// others by the given check. A CASE whose arms cannot be listed, or has none, is not.
        /// </summary>
        private static bool StoresEveryArmUnchanged(SqlCaseExpr caseExpr, Func<SqlExpr, bool> storesArmUnchanged)
        {
            // A CASE with no listable arms is rejected rather than passing the check vacuously.
            if (CaseArms(caseExpr) is not { Count: > 0 } arms) return false;
            return arms.TrueForAll(arm =>
                (arm is SqlLiteralExpr { Literal.Kind: LiteralKind.Null }) || storesArmUnchanged(arm));
        }

        /// <summary>
        /// A CASE expression's arm expressions — one per `WHEN`, and the `ELSE` clause when present —
        /// or <c>null</c> when another option kind appears.
        /// </summary>
        private static List<SqlExpr>? CaseArms(SqlCaseExpr caseExpr)
        {
            var arms = new List<SqlExpr>();
            foreach (var option in caseExpr.CaseOption)
            {
                switch (option)
                {
                    case SqlCaseWhen whenOption: arms.Add(whenOption.Expr); break;
                    case SqlCaseElse @else: arms.Add(@else.Expr); break;
                    // Any option other than WHEN or ELSE makes the arm list unknown.
                    default: return null;
                }
            }

            return arms;
        }

        /// <summary>
        /// Whether the value is or contains a call of a qualified function name, which marks a
        /// user-defined function.
        /// </summary>
        private static bool CallsUserDefinedFunction(SqlExpr value) =>
            value.Descendants().OfType<SqlFunctionExpr>()
                .Append(value as SqlFunctionExpr)
                .Any(function => function?.GetName()?.GetName(NameFormat.Full).Contains('.', StringComparison.Ordinal) == true);

        /// <summary>
        /// The most characters a string value can hold: literal lengths, sums of concatenated
        /// parts, pass-through functions, or the declared length of its type.
        /// </summary>
        private static long? MaximumLength(SqlExpr value, Func<ISymbolKey, ISymbol?> getSymbol)
        {
            switch (value)
            {
                case SqlArgument { HasName: false } argument:
                    return MaximumLength(argument.Expr, getSymbol);
                case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                    return MaximumLength(parenthesized.Expr.First, getSymbol);
                // National string literals count characters the same way, once the N prefix is
                // dropped.
                case SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NationalString } literal:
                    return StringLiteralLength(literal.Literal.Text);
                // A concatenation's maximum is the sum of both sides. For example, 'ab' + a
                // VARCHAR(5) gives 7. If either side is unknown, the whole result is unknown.
                case SqlPlus plus:
                    return MaximumLength(plus.Left, getSymbol) is { } left
                           && MaximumLength(plus.Right, getSymbol) is { } right
                        ? left + right
                        : null;
                case SqlFunctionExpr function:
                    return FunctionMaximumLength(function, getSymbol);
                default:
                    return DeclaredMaximumLength(value, getSymbol);
            }
        }

        /// <summary>The positive declared length of a character-typed value, if any.</summary>
        private static long? DeclaredMaximumLength(SqlExpr value, Func<ISymbolKey, ISymbol?> getSymbol)
        {
            var type = value is SqlExprName exprName
                ? Solver.GetTypeByName(exprName, getSymbol)
                : Solver.GetType(value, getSymbol);
            return type != null
                   && Solver.IsStringAlikeType(type.Value)
                   && type.Size is { HasPrecision: true, Precision: > 0 } size
                ? size.Precision
                : null;
        }

        /// <summary>
        /// The maximum length of a call's result: its first argument's for a length-preserving
        /// function, the longest argument's for a first-non-NULL function when every argument's
        /// length is known.
        /// </summary>
        private static long? FunctionMaximumLength(SqlFunctionExpr function, Func<ISymbolKey, ISymbol?> getSymbol)
        {
            var name = function.GetName()?.GetName(NameFormat.Simple) ?? string.Empty;
            var arguments = function.GetArguments().ToList();
            if (arguments.Count == 0)
                return null;
            if (LengthPreservingFunctions.Contains(name))
                return MaximumLength(arguments[0], getSymbol);
            if (FirstNonNullFunctions.Contains(name))
            {
                var lengths = arguments.Select(argument => MaximumLength(argument, getSymbol)).ToList();
                // With any argument's length unknown, the result is unknown. Otherwise the longest
                // argument bounds whichever one is returned.
                if (lengths.All(length => length.HasValue))
                    return lengths.Max();
            }

            return null;
        }

        /// <summary>
        /// The character count of a string literal's text, without an N prefix and the enclosing
        /// quotes, with doubled quotes counted once.
        /// </summary>
        private static long StringLiteralLength(string text)
        {
            var body = text;
            // The N prefix is removed before the quotes are checked, so N'ab' counts 2.
            if (text.StartsWith('N') || text.StartsWith('n'))
                body = text.Substring(1);
            if (body.Length >= 2 && body[0] == '\'' && body[body.Length - 1] == '\'')
                body = body.Substring(1, body.Length - 2);
            // A doubled quote is one character, so 'it''s' counts 4.
            return body.Replace("''", "'", StringComparison.Ordinal).Length;
        }

        /// Function names whose result keeps the input's length: case mapping and leading or
        /// trailing whitespace removal.
        private static readonly HashSet<string> LengthPreservingFunctions =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER",
            };

        /// <summary>
        /// Function names whose result is the first non-NULL argument — <c>ISNULL</c>'s two-argument
        /// shape, <c>COALESCE</c>'s reduction — so a result bound computed over every argument is
        /// safe for whichever one is non-NULL.
        /// </summary>
        private static readonly HashSet<string> FirstNonNullFunctions =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "ISNULL", "COALESCE",
            };

        /// <summary>The aggregates whose result keeps their argument column's declared type — see <see cref="ColumnType"/>.</summary>
        private static readonly HashSet<string> ColumnTypedAggregates =
            new(StringComparer.OrdinalIgnoreCase)
            {
                "MAX", "MIN", "SUM",
            };

        /// <summary>The types whose values can hold a fraction.</summary>
        private static readonly HashSet<SqlType> FractionalTypes =
        [
            SqlType.Decimal, SqlType.Numeric, SqlType.Float, SqlType.Real, SqlType.Money,
            SqlType.SmallMoney, SqlType.Double, SqlType.DoublePrecision,
        ];

        /// <summary>The target of a store, with its type and the lookups used to check operands.</summary>
        private readonly record struct StoreTarget(
            ISqlName Name,
            SqlSymbolType Type,
            Func<ISymbolKey, ISymbol?> GetSymbol,
            IDecorable? Instance);
    }
}
