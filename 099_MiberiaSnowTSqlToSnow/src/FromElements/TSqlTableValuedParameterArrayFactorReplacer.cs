/*
 * Turns a table-valued parameter that is read as a table into a FLATTEN factor over the
 * transformed parameter. IsApplicable claims the factor only when the parameter's columns can be
 * resolved, either declared or inferred. Because of that, NewNode normally reaches one of its
 * BuildFlattenFactor calls. The injected provider supplies the target-side variable reference that
 * the flatten reads from.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.FromElements;

/// <summary>
/// Rewrites a Table-Valued Parameter consumed as a table (<c>FROM @Param</c>) into a
/// FLATTEN factor over the transformed parameter, using its declared columns or, when
/// those are not available, its inferred column names.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTableValuedParameterArrayFactorReplacer
    : TSqlSingleReplaceAstDelegate<TSqlVariableFactor, SqlFromElement, TSqlToSnowContext>
{
    private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;

    [ImportingConstructor]
    public TSqlTableValuedParameterArrayFactorReplacer(
        ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
    {
        this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(
        TSqlVariableFactor node,
        TSqlToSnowContext context)
        => node.ArgumentList is not { HasValue: true }
            && node.Variable is TSqlAtName variableName
            && TSqlDecorations.IsTableValuedParameterReference(variableName, context.ItemInstance)
            && !TSqlDecorations.IsRefusedTableValuedParameterLowering(variableName, context.ItemInstance)
            && (TSqlTableValuedParameterArrayRewrite.TryGetColumns(variableName, context, out _)
                || TSqlTableValuedParameterArrayRewrite.TryGetInferredColumnNames(variableName, context, out _));

    protected override SqlFromElement NewNode(
        TSqlVariableFactor node,
        TSqlToSnowContext ctx)
    {
        // The @name is taken from the original factor, not from node, for the transform and the
        // column lookups; if the original is not a TSqlAtName factor, the node is returned
        // unchanged.
        if (ctx.OriginalNode is not TSqlVariableFactor originalFactor
            || originalFactor.Variable is not TSqlAtName variableName)
        {
            return node;
        }

        var variableReference = procedureVariableTransformationProvider.TransformTSqlName(variableName, ctx);

        // Declared columns win over inferred names; the final return is reached only if neither
        // lookup succeeds here.
        if (TSqlTableValuedParameterArrayRewrite.TryGetColumns(variableName, ctx, out var columns))
        {
            return TSqlTableValuedParameterArrayRewrite.BuildFlattenFactor(node, variableReference, columns, ctx);
        }

        if (TSqlTableValuedParameterArrayRewrite.TryGetInferredColumnNames(variableName, ctx, out var columnNames))
        {
            return TSqlTableValuedParameterArrayRewrite.BuildFlattenFactor(node, variableReference, columnNames, ctx);
        }

        return node;
    }
}
