/*
 * Decides whether an equality between an OBJECT_ID column and a one-argument OBJECT_ID call can be
 * rerouted, and on success reports the claimed catalog key and the schema-qualified name of the
 * system object that the column binds to. TryRead runs its checks in order of cost: first the
 * operand shape, the call arity and the row-filter position, then the name argument against the
 * rules of the claimed catalog kind, and last the column's resolution and binding within the
 * nearest SELECT. IsMatch runs the same checks and discards the outputs. The concatenation walker
 * and the quoted-literal test are public so the replacer can apply the same operand rules to
 * converted nodes, where concatenation is a different node type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Shared decision for the OBJECT_ID kind-reroute replacer. <see cref="TryRead"/>
/// admits an <c>OBJECT_ID = OBJECT_ID(name)</c> comparison, in either operand
/// order, only when:
/// <list type="bullet">
///   <item><description>it is a row filter condition (WHERE, ON or CASE WHEN,
///   possibly under AND, OR or parentheses);</description></item>
///   <item><description>the claimed catalog kind has object id name columns and the
///   name argument is a runtime variable, or (unless the kind only lowers variables)
///   a concatenation of runtime variables and quoted name literals;</description></item>
///   <item><description>the column resolves under the claimed catalog key and binds
///   to a built-in system source in the nearest SELECT.</description></item>
/// </list>
/// <see cref="IsMatch"/> is the non-failing boolean.
/// </summary>
public static class TSqlSystemObjectKindObjectIdPredicate
{
    /// <summary>
    /// Names starting with @@ are system functions, not user variables, so IsRuntimeVariable
    /// rejects them.
    /// </summary>
    private const string SystemFunctionPrefix = "@@";

    public static bool IsMatch(
        SqlEql comparison,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper)
    {
        return TryRead(comparison, ctx, mapper, out _, out _);
    }

    public static bool TryRead(
        SqlEql comparison,
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper,
        out string catalogKey,
        out string sourceObjectName)
    {
        // The outputs are set to empty strings first, so every false return still leaves both
        // defined.
        catalogKey = string.Empty;
        sourceObjectName = string.Empty;
        // A true result from TryGetOperands already implies non-null operands; the null tests let
        // the later code use them as non-null.
        if (!TryGetOperands(comparison, out var column, out var objectIdCall)
            || column is null
            || objectIdCall is null
            || !IsOneArgumentObjectIdCall(objectIdCall)
            || !IsRowFilterCondition(comparison, ctx)) {
            return false;
        }

        // The key comes from the reroute state on the context, not from the comparison itself.
        var claimedCatalogKey = TSqlSystemObjectKindReroute.GetClaimedCatalogKey(ctx);
        var name = FunctionArgumentUtils.GetExpression(
            objectIdCall.ArgumentList.Arguments[0]);
        // When HasStaticObjectIdLowering is true, only a single runtime variable is admitted.
        // Otherwise a concatenation such as @schema + '.' + @name also passes.
        if (!TSqlSystemObjectKindColumns.TryGetObjectIdNameColumns(
                claimedCatalogKey, out _, out _)
            || !IsAdmittedName(
                name, TSqlSystemObjectKindColumns.HasStaticObjectIdLowering(claimedCatalogKey))) {
            return false;
        }

        var columnName = column.GetName(NameFormat.Ansi);
        // The column must resolve in this scope, and its owner must equal the claimed key,
        // ignoring case. A column owned by a different catalog in the same query does not qualify.
        if (SystemColumnRerouteScope.Classify(
                columnName, ctx, out var resolvedOwner) != RerouteScope.ResolvesHere
            || !resolvedOwner.Equals(claimedCatalogKey, StringComparison.OrdinalIgnoreCase)) {
            return false;
        }

        // The built-in source must be bound in this same SELECT instance; a binding found in an
        // outer query fails the reference check.
        var nearestSelect = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        if (SystemColumnSourceScope.ResolveBinding(
                ctx, mapper, string.Empty, columnName, out var admittedSelect) !=
                SystemColumnSourceScope.SystemColumnBinding.BuiltinSystemSource
            || nearestSelect == null
            || !ReferenceEquals(admittedSelect, nearestSelect)
            || ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName)?.Parent is not
                IDdlSymbol catalogObject) {
            return false;
        }

        catalogKey = claimedCatalogKey;
        // For example, a parent with schema SYS and object OBJECTS yields "SYS.OBJECTS".
        sourceObjectName = catalogObject.SchemaName + "." + catalogObject.ObjectName;
        return true;
    }

    /// <summary>
    /// The left-column order is tried first. Only the column's name is checked here; the callee's
    /// name is checked later by IsOneArgumentObjectIdCall.
    /// </summary>
    private static bool TryGetOperands(
        SqlEql comparison,
        out TSqlSingleNameExpr? column,
        out SqlFunctionExpr? objectIdCall)
    {
        if (comparison.Left is TSqlSingleNameExpr left
            && IsObjectIdColumn(left)
            && comparison.Right is SqlFunctionExpr rightCall) {
            column = left;
            objectIdCall = rightCall;
            return true;
        }

        if (comparison.Right is TSqlSingleNameExpr right
            && IsObjectIdColumn(right)
            && comparison.Left is SqlFunctionExpr leftCall) {
            column = right;
            objectIdCall = leftCall;
            return true;
        }

        column = null;
        objectIdCall = null;
        return false;
    }

    public static bool IsRowFilterCondition(
        SqlEql comparison,
        TSqlToSnowContext ctx)
    {
        object root = comparison;
        var directCondition = true;
        foreach (var ancestor in ctx.GetParents()) {
            // If the parent sequence begins with the comparison itself, that entry is skipped
            // once, before any real ancestor is seen.
            if (directCondition && ancestor == comparison) {
                continue;
            }

            directCondition = false;
            if (ancestor is SqlAnd or SqlOr or SqlParenthesizedExpr
                or SqlParenthesizedBooleanValueExpression) {
                root = ancestor;
                continue;
            }

            return ancestor switch {
                SqlWhereClause whereClause => whereClause.Condition == root,
                SqlOnCondition onCondition => onCondition.Condition == root,
                SqlCaseWhen caseWhen => caseWhen.Condition == root,
                _ => false
            };
        }

        // This is reached when no ancestors exist or only connectives were found.
        return false;
    }

    public static bool IsBracketQuotedNameLiteral(SqlExpr expression)
    {
        if (expression is not SqlLiteralExpr literal) {
            return false;
        }

        // The raw text must begin with a single quote and contain no double quote anywhere.
        var text = literal.GetLiteral(LiteralFormat.Raw);
        return text.StartsWith('\'') && !text.Contains('"');
    }

    private static bool IsObjectIdColumn(TSqlSingleNameExpr column)
    {
        // Delimiters are stripped before comparing, so [OBJECT_ID] and object_id both match.
        return column
            .GetName(NameFormat.Ansi)
            .StripIdentifierDelimiters()
            .Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsOneArgumentObjectIdCall(SqlFunctionExpr call)
    {
        return call.ArgumentList.Arguments.Count == 1
            && call.GetFunctionName(NameFormat.Normal)
                .Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when EVERY operand reached by splitting a name through
    /// <typeparamref name="TConcatenation"/> satisfies
    /// <paramref name="isAdmittedOperand"/>.
    /// </summary>
    public static bool AreAllConcatenationOperandsAdmitted<TConcatenation>(
        SqlExpr name,
        Func<SqlExpr, bool> isAdmittedOperand)
        where TConcatenation : SqlBinaryOperation
    {
        // An explicit stack replaces recursion. Only nodes of exactly the TConcatenation type are
        // split; anything else, including a parenthesized concatenation, must pass the test as a
        // whole. The first failing operand ends the walk. For a + b + c, the nested left
        // concatenation is split in turn, so all three leaves are tested.
        var operands = new Stack<SqlExpr>();
        operands.Push(name);
        while (operands.TryPop(out var operand)) {
            if (operand is TConcatenation concatenation) {
                operands.Push(concatenation.Left);
                operands.Push(concatenation.Right);
                continue;
            }

            if (!isAdmittedOperand(operand)) {
                return false;
            }
        }

        return true;
    }

    private static bool IsAdmittedName(SqlExpr? name, bool variableOnly)
    {
        // A null name fails, because IsRuntimeVariable(null) is false.
        if (name is null || variableOnly) {
            return IsRuntimeVariable(name);
        }

        return AreAllConcatenationOperandsAdmitted<SqlPlus>(
            name,
            operand => IsRuntimeVariable(operand)
                || IsBracketQuotedNameLiteral(operand));
    }

    private static bool IsRuntimeVariable(SqlExpr? expression)
    {
        return expression is TSqlAtNameExpr name
            && !name.GetName(NameFormat.Ansi)
                .StartsWith(SystemFunctionPrefix, StringComparison.Ordinal);
    }
}
