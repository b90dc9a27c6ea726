/*
 * Replaces a one-argument, non-user-defined DATABASE_PRINCIPAL_ID call that is the operand of an
 * enclosing null check with a constant: numeric 1 when the argument is known to name an existing
 * principal, NULL when it is known to name none. IsApplicable combines three checks, and NewNode
 * and BeforeChildren both use TryGetExistenceFlag to sort the argument into one of the two
 * outcomes. When it cannot be sorted, the call stays in place with an unsupported-function issue
 * attached, and its children are not visited.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites unqualified DATABASE_PRINCIPAL_ID(...) functions in null-check predicates.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlDatabasePrincipalIdExistenceReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <inheritdoc/>
    protected override object SelectionKey => TSqlFunctionNames.DatabasePrincipalId;

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => IsUnqualifiedBuiltin(node, context) && IsNullCheckOperand(node, context)
            && IsSingleArgumentCall(node);

    /// <inheritdoc/>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // An argument that cannot be classified leaves the original call in the output, with an
        // issue naming the function added at its end.
        if (!TryGetExistenceFlag(node, out var flag))
        {
            EwiProcessor.AddEwiDecoration(node, ctx,
                IssueName.UnsupportedFunctionOccurrence,
                Zenletia.Common.AST.CommentPos.End,
                TSqlFunctionNames.DatabasePrincipalId);
            return node;
        }
        // Either constant makes the enclosing null check evaluate to a fixed result.
        return flag == ExistenceFlag.Present ? Sql.SignedNumericLiteral(1) : Sql.LiteralExpr(Sql.Literal(LiteralValue.Null, null));
    }

    /// <inheritdoc/>
    protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // This uses the same classification as NewNode, so children are skipped exactly for the
        // calls that NewNode leaves unchanged and flags.
        if (!TryGetExistenceFlag(node, out _))
        {
            ctx.Visitor.SkipChildren();
        }

        // The base hook runs in both cases, after the skip request.
        base.BeforeChildren(node, ctx);
    }

    private static bool IsUnqualifiedBuiltin(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var typeSolver = TSqlTypeSolver.Instance;
        // A call that the symbol resolver resolves to a user-defined function is excluded, so a
        // user function with the same name is left alone.
        var isUserFunction = typeSolver.IsUserDefinedFunction(node,
            key => context.SymbolResolver.GetSymbol(key), out _);
        if (isUserFunction)
        {
            return false;
        }

        // The name must be a single-part name equal to the function name in any letter case, with
        // no dot in it.
        return node.Name is ISqlSingleNameExpr name
            && name.GetName(NameFormat.Original).Equals(
                TSqlFunctionNames.DatabasePrincipalId, System.StringComparison.OrdinalIgnoreCase)
            && !name.GetName(NameFormat.Original).Contains('.');
    }

    private static bool IsNullCheckOperand(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Every ancestor is checked, not only the direct parent, and the match is by reference, so
        // only this exact node instance counts as the operand.
        foreach (var parent in context.GetParents())
        {
            if (parent is ISqlNullCheck nullCheck
                && ReferenceEquals(nullCheck.GetNullCheckOperand(), node))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Exactly one argument: index 0 is present and index 1 is absent.
    /// </summary>
    private static bool IsSingleArgumentCall(SqlFunctionExpr node)
        => FunctionArgumentUtils.GetArgumentAt(node, 1) is null
            && FunctionArgumentUtils.GetArgumentAt(node, 0) is not null;

    private static bool TryGetExistenceFlag(SqlFunctionExpr node, out ExistenceFlag flag)
    {
        // Every false return leaves flag as Missing; callers ignore the value in that case.
        flag = ExistenceFlag.Missing;
        if (!IsSingleArgumentCall(node))
        {
            return false;
        }

        var argumentExpression = FunctionArgumentUtils.GetArgumentAt(node, 0) is { } firstArgument
            ? FunctionArgumentUtils.GetExpression(firstArgument)
            : null;
        if (argumentExpression is null)
        {
            return false;
        }

        // A NULL literal argument means no principal.
        if (argumentExpression is SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
        {
            flag = ExistenceFlag.Missing;
            return true;
        }

        if (IsCurrentUserArgument(argumentExpression))
        {
            flag = ExistenceFlag.Present;
            return true;
        }

        // Any other non-literal argument, such as a column or a variable, cannot be classified.
        if (argumentExpression is not ISqlLiteral literalArgument)
        {
            return false;
        }

        var principalName = literalArgument.GetLiteral();
        // An empty literal is classified as Present.
        if (principalName.Length == 0)
        {
            flag = ExistenceFlag.Present;
            return true;
        }

        // The empty case is handled above, so this matches only non-empty all-space literals, such
        // as three spaces, which are Missing.
        if (principalName.All(ch => ch == ' '))
        {
            flag = ExistenceFlag.Missing;
            return true;
        }

        // Trailing spaces are trimmed, so 'dbo  ' becomes 'dbo' and is Present; any other name,
        // such as 'sales', returns false.
        var trimmedPrincipalName = principalName.TrimEnd(' ');
        if (IsKnownPrincipal(trimmedPrincipalName))
        {
            flag = ExistenceFlag.Present;
            return true;
        }

        return false;
    }

    private static bool IsKnownPrincipal(string trimmed)
        => trimmed.Equals("dbo", StringComparison.OrdinalIgnoreCase)
            || trimmed.Equals("public", StringComparison.OrdinalIgnoreCase);

    private static bool IsCurrentUserArgument(SqlExpr argument)
    {
        // The unconditional SqlFunctionExpr arm catches every function call, so a multi-part
        // function name is rejected and the bare-name arm only sees non-function nodes.
        return argument switch
        {
            SqlFunctionExpr { Name: ISqlSingleNameExpr name } =>
                IsCurrentUserSpelling(name.GetName(NameFormat.Original)),
            SqlFunctionExpr => false,
            ISqlSingleNameExpr name =>
                IsCurrentUserSpelling(name.GetName(NameFormat.Original)),
            _ => false,
        };
    }

    /// <summary>
    /// The name is upper-cased before an ordinal comparison, so current_user and Current_User both
    /// match.
    /// </summary>
    private static bool IsCurrentUserSpelling(string name)
        => name.ToUpperInvariant().Equals("CURRENT_USER", StringComparison.Ordinal);

    private enum ExistenceFlag
    {
        Present,
        Missing,
    }
}
