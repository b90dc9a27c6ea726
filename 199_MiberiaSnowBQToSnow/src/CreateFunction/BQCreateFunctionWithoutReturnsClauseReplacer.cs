/*
 * Gives a CREATE FUNCTION that has no RETURNS clause a RETURNS VARIANT clause, rebuilding the node
 * with its other parts unchanged and only its routine-characteristic options.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCreateFunctionWithoutReturnsClauseReplacer : BQTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    /// <summary>
    /// The property pattern matches only a present ReturnsClause holder whose HasValue is false; a
    /// null ReturnsClause does not match, so such nodes are left alone.
    /// </summary>
    protected override bool IsApplicable(SqlCreateFunction node, BQToSnowContext ctx) => node.ReturnsClause is { HasValue: false };

    protected override bool ReplaceTopLevel(SqlCreateFunction node, BQToSnowContext ctx, out SqlCreateFunction result)
    {
        result = EmitNewFunction(node, ctx);
        return true;
    }

    private SqlCreateFunction EmitNewFunction(SqlCreateFunction node, BQToSnowContext ctx)
    {
        // Non-characteristic options are dropped; the tag comment is the general function replacer's.
        var configurationOptions = node.GetConfigurationOptions().OfType<ISqlRoutineCharacteristic>().ToList();
        // VARIANT is used because the source states no return type to map from; the ParameterList
        // cast requires it to hold a SqlParameterList.
        return Sql.CreateFunction(
                functionStart: node.FunctionStart,
                schemaQualifiedRoutineName: node.SchemaQualifiedRoutineName,
                parameterList: (SqlParameterList)node.ParameterList,
                returnsClause: Sql.ReturnsClause(Sql.ReturnsDataType(Sql.VariantType())),
                specs: configurationOptions,
                dispathClause: node.DispathClause.Value,
                body: node.Body.Value
                );
    }

    /// <summary>
    /// Sets the cast-to-variant decoration on the given compound, keyed by the context's current
    /// item instance.
    /// </summary>
    private void DecorateBodyExpr(ISqlCompound routineOptions, ISnowReportContext ctx)
    {
        Decorations.SetDecorationCastVariant(routineOptions, ctx.ItemInstance);
    }
}
