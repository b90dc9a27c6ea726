using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.AnsiToSnow;



namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class OraToSSDefaultForAllInsertIntoReplacer(
    [Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder
) : OraToSSSingleReplaceAstDelegate<SqlInsertValuesConstructor, SqlInsertIntoValues, OraToSnowContext>
{
    private readonly IForAllSelectBuilder ForAllSelectBuilder = forAllSelectBuilder;

    /// <summary>
    /// Restriction priority makes this rule win over the plain insert rewrite inside FORALL.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// Applies only inside a FORALL using the default transformation that has an index name;
    /// without an index there is nothing to drive the generated rows.
    /// </summary>
    protected override bool CustomIsApplicable(SqlInsertValuesConstructor node, OraToSnowContext context) =>
        context.ForAllPattern is { ForAllTransformation: ForAllTransformation.Default } forAllPattern &&
        !string.IsNullOrEmpty(forAllPattern.IndexName);

    protected override SqlInsertIntoValues NewNode(SqlInsertValuesConstructor node, OraToSnowContext ctx)
    {
        // The VALUES row is rebuilt as a select over generated index rows, so one INSERT covers
        // every FORALL iteration.
        var dualTable = ForAllSelectBuilder.Build(ctx, node.TableValueConstructor);

        return Sql.InsertValuesSubQuery(
            Sql.NestedQuery(dualTable),
            node.ColumnList.HasValue ? node.ColumnList.Value : null);
    }
}
