/*
 * Rewrites an equality inside a query on sysconstraints into conditions on named columns. When the
 * injected object-id predicate reads a schema and table from the original equality, both names
 * become upper-cased name matches. When either side is a call to OBJECT_NAME(constid) or
 * OBJECT_NAME(id), the call is replaced by CONSTRAINT_NAME or TABLE_NAME and compared with the
 * other side. If the other side is a literal, a direct comparison is built. If it is a runtime
 * value, both sides are wrapped in UPPER and a warning is attached. Arguments it cannot map, and
 * comparisons it cannot classify, keep the node and only add a warning.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSysconstraintsObjectNameReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    private const string ObjectNameFunction = "OBJECT_NAME";
    private const string ConstIdArgument = "constid";
    private const string IdArgument = "id";
    private const char VariablePrefix = '@';
    private const string ConstraintNameColumn = "CONSTRAINT_NAME";
    /// <summary>
    /// Reads a schema and table name from an equality on an object id; it is supplied through the
    /// importing constructor.
    /// </summary>
    private readonly ITSqlSysconstraintsObjectIdPredicate objectIdPredicate;

    [ImportingConstructor]
    public TSqlSysconstraintsObjectNameReplacer(ITSqlSysconstraintsObjectIdPredicate objectIdPredicate)
    {
        this.objectIdPredicate = objectIdPredicate;
    }

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext context)
    {
        // Rejects any equality that is not inside a sysconstraints query before the costlier
        // checks run.
        if (!TSqlDecorations.IsSysTableSysconstraints(node, context.ItemInstance))
        {
            return false;
        }

        return IsObjectIdTableMatch(node, context, out _, out _)
            || TryGetObjectNameFunction(node, out _);
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // The object-id form is tried first, so an equality that matches both forms becomes a
        // TABLE_SCHEMA AND TABLE_NAME condition.
        if (IsObjectIdTableMatch(node, ctx, out var schemaName, out var tableName))
        {
            return Sql.And(
                TSqlSysindexesUpperNameMatch.Create(string.Empty, "TABLE_SCHEMA", schemaName),
                TSqlSysindexesUpperNameMatch.Create(string.Empty, "TABLE_NAME", tableName));
        }

        if (!TryGetObjectNameFunction(node, out var functionExpr))
        {
            return node;
        }

        // A call with no arguments gives an empty string, which maps to no column and takes the
        // warning path below.
        var argumentText = GetFunctionArgumentText(functionExpr);
        var columnName = MapArgumentToColumn(argumentText);

        if (columnName == null)
        {
            this.EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                Miberia.Snow.Issues.IssueName.WarnTransferingNotSupported,
                Zenletia.Common.AST.CommentPos.Above,
                $"OBJECT_NAME({argumentText}) in sysconstraints query");
            return node;
        }

        // Reference equality finds which side holds the call, so a literal or value can sit on
        // either side.
        var functionOnLeft = node.Left == functionExpr;
        var otherSide = GetOtherSide(node, functionOnLeft);

        if (otherSide is SqlLiteralExpr literal)
        {
            // A constraint name given as a string literal uses the same upper-cased match as the
            // table names, for example OBJECT_NAME(constid) = 'PK_T' becomes a match on
            // CONSTRAINT_NAME with value PK_T.
            if (columnName == ConstraintNameColumn
                && TSqlStringLiteral.TryGetValue(literal, out var constraintLiteralValue))
            {
                return TSqlSysindexesUpperNameMatch.Create(string.Empty, ConstraintNameColumn, constraintLiteralValue);
            }

            // Any other literal, such as OBJECT_NAME(id) = 'T', gives a plain TABLE_NAME = 'T'
            // with the column on the left.
            return GenerateEqualCondition(columnName, otherSide);
        }

        // This is checked against the original equality, not the node being rewritten, so what the
        // other side held before any rewrite decides whether it counts as a runtime value.
        if (!ComparesWithRuntimeValue(functionOnLeft, ctx))
        {
            this.EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                Miberia.Snow.Issues.IssueName.WarnTransferingNotSupported,
                Zenletia.Common.AST.CommentPos.Above,
                "Non-literal comparison with OBJECT_NAME in sysconstraints query");
            return node;
        }

        // Values known only at run time can differ in case, so both sides are upper-cased and a
        // runtime-value warning marks the result.
        var converted = GenerateCaseInsensitiveCondition(node, columnName, functionOnLeft, ctx);
        this.EwiProcessor.AddEwiDecoration(
            converted,
            ctx,
            Miberia.Snow.Issues.IssueName.OperationWithRuntimeValue,
            Zenletia.Common.AST.CommentPos.Above);
        return converted;
    }

    private bool IsObjectIdTableMatch(SqlEql node, TSqlToSnowContext ctx, out string schemaName, out string tableName)
    {
        // Uses the original equality when there is one, so the predicate reads the names from the
        // tree as it was before any rewrite.
        var original = ctx.OriginalNode as SqlEql ?? node;
        return this.objectIdPredicate.TryRead(original, ctx, out schemaName, out tableName);
    }

    private static bool TryGetObjectNameFunction(SqlEql node, out SqlFunctionExpr functionExpr)
    {
        // The left side is checked first, so if both sides call OBJECT_NAME the left call is the
        // one used.
        functionExpr = node.Left as SqlFunctionExpr;
        if (functionExpr is not null && IsObjectNameFunction(functionExpr))
        {
            return true;
        }

        functionExpr = node.Right as SqlFunctionExpr;
        return functionExpr is not null && IsObjectNameFunction(functionExpr);
    }

    private static bool IsObjectNameFunction(SqlFunctionExpr function)
    {
        var functionName = FunctionArgumentUtils.GetFunctionName(function, NameFormat.UnQuoted);
        return !string.IsNullOrEmpty(functionName)
            && functionName.Equals(ObjectNameFunction, StringComparison.OrdinalIgnoreCase);
    }

    private static string GetFunctionArgumentText(SqlFunctionExpr function)
    {
        var arguments = function.ArgumentList.Arguments;
        if (arguments.Count == 0)
        {
            return string.Empty;
        }

        // Only the end token of the first argument is read, so further arguments are ignored.
        return arguments[0].GetExpr().GetEnd().Text;
    }

    private static SqlExpr GetOtherSide(SqlEql node, bool functionOnLeft)
    {
        return functionOnLeft ? node.Right : node.Left;
    }

    private static bool ComparesWithRuntimeValue(bool functionOnLeft, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is not SqlEql originalEquality)
        {
            return false;
        }

        // Passing the negated flag returns the side that holds the call in the original equality.
        // That side must still be an OBJECT_NAME call there.
        var operand = GetOtherSide(originalEquality, !functionOnLeft);
        if (operand is not SqlFunctionExpr otherFunction || !IsObjectNameFunction(otherFunction))
        {
            return false;
        }

        return IsRuntimeValue(GetOtherSide(originalEquality, functionOnLeft));
    }

    private static bool IsRuntimeValue(SqlExpr operand)
    {
        var pending = new Stack<SqlExpr>();
        pending.Push(operand);

        while (pending.TryPop(out var current))
        {
            switch (current)
            {
                case SqlLiteralExpr:
                    continue;

                case SqlExprName name:
                    if (IsVariableOrParameter(name))
                    {
                        continue;
                    }

                    return false;

                case SqlCalculationOperation binary:
                    pending.Push(binary.Left);
                    pending.Push(binary.Right);
                    continue;

                case SqlParenthesizedExpr parenthesized:
                    foreach (var inner in parenthesized.Expr)
                    {
                        pending.Push(inner);
                    }
                    continue;

                // A CAST is followed only when its operand holds a value. A CAST without one falls
                // through to the default case and is rejected.
                case SqlCastSpecification cast when cast.CastOperand?.Operand is { HasValue1: true }:
                    pending.Push(cast.CastOperand.Operand.Value1);
                    continue;

                // This case must come before the general function case, because the switch takes
                // the first pattern that matches.
                case SqlFunctionExpr innerFunction when IsObjectNameFunction(innerFunction):
                    return false;

                case SqlFunctionExpr innerFunction:
                    if (TryQueueArguments(innerFunction, pending))
                    {
                        continue;
                    }

                    return false;

                default:
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Pushes each argument of a function so the walk visits it. Data-type arguments, such as the
    /// type in a conversion call, are skipped. An argument that has no regular expression makes the
    /// whole value non-runtime. A function with no arguments counts as a runtime value.
    /// </summary>
    private static bool TryQueueArguments(SqlFunctionExpr function, Stack<SqlExpr> pending)
    {
        foreach (SqlArgumentBase argument in function.ArgumentList.Arguments)
        {
            if (argument is TSqlDataTypeArgument)
            {
                continue;
            }

            var regularArgument = FunctionArgumentUtils.ToRegularArgument(argument);
            if (regularArgument?.Expr is null)
            {
                return false;
            }

            pending.Push(regularArgument.Expr);
        }

        return true;
    }

    private static bool IsVariableOrParameter(SqlExprName name)
    {
        if (name is TSqlAtNameExpr)
        {
            return true;
        }

        var displayName = name.GetName(NameFormat.UnQuoted);
        // A name counts as a variable when its unquoted text begins with @, even if it was not
        // parsed as an at-name.
        return displayName.StartsWith(VariablePrefix);
    }

    private static string MapArgumentToColumn(string argumentText)
    {
        // Matching ignores case, so CONSTID and constid both map to CONSTRAINT_NAME.
        if (argumentText.Equals(ConstIdArgument, StringComparison.OrdinalIgnoreCase))
        {
            return ConstraintNameColumn;
        }

        if (argumentText.Equals(IdArgument, StringComparison.OrdinalIgnoreCase))
        {
            return "TABLE_NAME";
        }

        return null;
    }

    private static SqlEql GenerateEqualCondition(string columnName, SqlExpr literalExpr)
    {
        var columnRef = TSql.SingleNameExpr(Sql.Ident(columnName));
        return Sql.Eql(columnRef, literalExpr);
    }

    /// <summary>
    /// Compares <c>UPPER(COLUMN)</c> with <c>UPPER(value)</c>.
    /// </summary>
    private static SqlEql GenerateCaseInsensitiveCondition(
        SqlEql node,
        string columnName,
        bool columnOnLeft,
        TSqlToSnowContext ctx)
    {
        // The column keeps the side that the OBJECT_NAME call held, and the other operand is
        // wrapped in UPPER where it stands.
        var columnRef = TSqlFunctionCallBuilder.Call("UPPER", TSql.SingleNameExpr(Sql.Ident(columnName)));

        if (columnOnLeft)
        {
            return node.Copy(columnRef, null,
                TSqlFunctionCallBuilder.Call("UPPER", node.Right), ctx);
        }

        return node.Copy(
            TSqlFunctionCallBuilder.Call("UPPER", node.Left), null,
            columnRef, ctx);
    }
}
