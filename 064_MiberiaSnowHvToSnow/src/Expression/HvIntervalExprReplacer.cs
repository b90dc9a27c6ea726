/*
 * Rewrites an interval expression as a cast of its inner expression to an interval type with the
 * same qualifier, and exports that rewrite under the "Hv->Snow" contract. IsApplicable makes the
 * rewrite depend only on the service's UseIntervalDatatype flag, never on the node itself.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.HvToSnow.Expression;


[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
public class HvIntervalExprReplacer : SingleReplaceAstDelegate<SqlIntervalExpr, SqlCastSpecification, HvToSnowContext>
{
    /// <summary>
    /// Read on every IsApplicable call, so the flag's current value decides whether each interval
    /// node is rewritten.
    /// </summary>
    private readonly IMigrationDataService MigrationDataService;

    [ImportingConstructor]
    public HvIntervalExprReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlIntervalExpr node, HvToSnowContext context)
        => MigrationDataService.UseIntervalDatatype;

    protected override SqlCastSpecification NewNode(SqlIntervalExpr node, HvToSnowContext ctx)
    {
        return Sql.CastSpecification(Sql.CastOperand(node.Expr),
            Sql.CastTargetType(
                Sql.IntervalType(node.IntervalQualifier)));
    }
}
