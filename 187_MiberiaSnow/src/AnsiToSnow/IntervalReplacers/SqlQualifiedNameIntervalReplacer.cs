/*
 * Marks qualified-name references to interval columns with an IntervalUnsupported issue decoration
 * when the migration settings do not keep the interval data type. The composition framework
 * supplies the optional migration data service through the constructor. IsApplicable combines that
 * service's setting with the node's interval-column check. Replace then returns the same node with
 * the decoration attached on its left.
 */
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
/// DayTimeInterval and YearMonthInterval not supported on Snowflake, we will comment out any reference to it.
/// <see cref="SqlQualifiedNameExpr"/>.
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
public class SqlQualifiedNameIntervalReplacer : BaseReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, ToSnowContext>
{
    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Low;
    /// <summary>
    /// May be null because the import allows a default; IsApplicable treats null as the interval
    /// data type not being in use.
    /// </summary>
    private readonly IMigrationDataService MigrationDataService;

    ///<inheritdoc/>
    [ImportingConstructor]
    public SqlQualifiedNameIntervalReplacer(
        [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlQualifiedNameExpr node, ToSnowContext context)
    {

        // For example, with a null service the first clause is true and only IsRefToIntervalColumn
        // decides; with UseIntervalDatatype true the node is left alone.
        return (MigrationDataService is null ||
            !MigrationDataService.UseIntervalDatatype) &&
            node.IsRefToIntervalColumn(context);
    }

    protected override bool Replace(SqlQualifiedNameExpr node, ToSnowContext ctx, out SqlExpr result)
    {
        // The node is returned as it is, so the decoration is the only change this replacer makes.
        result = node;
        // The decoration is placed on the left of the reference.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.IntervalUnsupported, CommentPos.Left, "");
        // True reports that the replacement took effect.
        return true;
    }
}
