#nullable disable
namespace Miberia.Snow.AnsiToSnow.IntervalReplacers;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

/// <summary>
/// Transforms <see cref="SqlCastSpecification"/> that cast to <see cref="SqlIntervalType"/>
/// and adds an EWI message to it.
/// </summary>
[Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SqlCastExpressionIntervalReplacer : BaseReplaceAstDelegate<SqlCastSpecification, SqlExpr, ToSnowContext>
{
    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.High;
    /// <summary>
    /// Extra text passed with the warning so that it names the construct being flagged.
    /// </summary>
    private const string EwiMessage = "INTERVAL CAST";
    private readonly IMigrationDataService MigrationDataService;

    ///<inheritdoc/>
    [ImportingConstructor]
    public SqlCastExpressionIntervalReplacer(
        [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    /// <summary>
    /// Determines whether the transformation will apply.
    /// The node should be a <see cref="SqlIntervalType"/>,
    /// we are not using the interval data type,
    /// and the parent is a column alias or canonical expression.
    /// </summary>
    protected override bool IsApplicable(SqlCastSpecification node, ToSnowContext context)
    => !(MigrationDataService?.UseIntervalDatatype ?? false)
        && context.IsParentColumnOrExprAlias(true)
        && node.Target is SqlCastTargetType
        {
            TypeTarget: SqlIntervalType
        };

    protected override bool Replace(SqlCastSpecification node, ToSnowContext ctx, out SqlExpr result)
    {
        // The node is returned unchanged and only decorated, so the output keeps the original cast
        // with a warning at the start of the line.
        result = node;
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ConvertIntervalImplicitCast, CommentPos.Left, EwiMessage);
        return true;
    }
}
