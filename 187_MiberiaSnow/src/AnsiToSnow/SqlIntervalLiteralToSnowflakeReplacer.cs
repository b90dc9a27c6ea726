/*
 * Converts an interval literal into a Snowflake literal expression for the listed source dialects,
 * but only when the migration settings ask for the interval data type. The conversion runs in
 * three steps through helpers carried on the context. First the literal's values are extracted,
 * then the start and end fields are worked out from those values together with the literal's
 * qualifier, and finally the generator builds the new literal from the values and that field pair.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlIntervalLiteralToSnowflakeReplacer : SingleReplaceAstDelegate<ISqlIntervalLiteral, SqlLiteralExpr, ToSnowContext>
{
    private readonly IMigrationDataService MigrationDataService;
    /// <summary>
    /// Ranked VeryHigh, above the High priority used by the value-expression interval replacers in
    /// this namespace.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    [ImportingConstructor]
    public SqlIntervalLiteralToSnowflakeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    /// <summary>
    /// Applicability depends only on the migration setting, not on the node, so every interval
    /// literal is converted once it is on, whatever its qualifier.
    /// </summary>
    protected override bool IsApplicable(ISqlIntervalLiteral node, ToSnowContext context)
        => MigrationDataService.UseIntervalDatatype;

    protected override SqlLiteralExpr NewNode(ISqlIntervalLiteral node, ToSnowContext ctx)
    {
        var values = ctx.IntervalLiteralProcessor.ExtractValuesFromInterval(node);
        (IntervalField start, IntervalField end) = ctx.IntervalQualifierAnalyzer.GetIntervalQualifierFields(values, node.GetIntervalQualifier());
        return ctx.IntervalLiteralGenerator.GenerateIntervalFromValues(values, start, end);
    }
}
