/*
 * Casts the value of a RETURN statement to the hoisted UDT that its enclosing function declares as
 * its return type. IsApplicable and NewNode both find the first function definition yielded by
 * GetParents and ask the analyzer for its hoisted return type. NewNode repeats both checks and
 * returns the node unchanged if either fails. The injected procedural identifier converter is
 * passed to that analyzer lookup.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using OraPlFunctionDefinition = Miberia.Ora.Sql.Ast.OraPlFunctionDefinition;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Wraps the RETURN expression of a function whose return type is a hoisted UDT in an explicit cast
/// to that hoisted UDT.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPackageScalarSubtypeReturnReplacer : OraSingleReplaceAstDelegate<SqlReturnStatement, SqlReturnStatement, OraToSnowContext>
{
    readonly IdentifierConverter proceduralIdentifierConverter;

    /// <summary>
    /// Initializes the delegate for procedural identifier converter.
    /// </summary>
    [ImportingConstructor]
    public OraPackageScalarSubtypeReturnReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    {
        this.proceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <inheritdoc />
    protected override bool IsApplicable(SqlReturnStatement node, OraToSnowContext context)
    {
        // A RETURN without a value is never rewritten.
        if (node.ReturnValue is not { HasValue: true, Value: SqlExpr })
        {
            return false;
        }

        return TryGetEnclosingHoistedReturnUdt(context, out _);
    }

    /// <inheritdoc />
    protected override SqlReturnStatement NewNode(SqlReturnStatement node, OraToSnowContext ctx)
    {
        if (node.ReturnValue is not { HasValue: true, Value: SqlExpr returnExpr }
            || !TryGetEnclosingHoistedReturnUdt(ctx, out SqlDataType? hoistedReturnUdt))
        {
            return node;
        }

        // The return expression is passed through WrapForCast before being placed inside the
        // explicit cast.
        SqlExplicitCast castExpression = Sql.ExplicitCast(
            OraUdfTransformationService.WrapForCast(returnExpr),
            hoistedReturnUdt);

        // A copy carries the cast as its new return value.
        return node.Copy(castExpression, ctx);
    }

    private bool TryGetEnclosingHoistedReturnUdt(OraToSnowContext ctx, [NotNullWhen(true)] out SqlDataType? hoistedReturnUdt)
    {
        hoistedReturnUdt = null;

        // Only the first function definition among the parents is consulted, and its result is
        // final even when it is false.
        foreach (Compound parent in ctx.GetParents())
        {
            if (parent is not OraPlFunctionDefinition functionDefinition)
            {
                continue;
            }

            return OraPackageScalarSubtypeAnalyzer.TryGetHoistedReturnUdtSqlDataType(
                functionDefinition,
                ctx,
                proceduralIdentifierConverter,
                out hoistedReturnUdt);
        }

        // A RETURN outside any function definition is left as is.
        return false;
    }
}
