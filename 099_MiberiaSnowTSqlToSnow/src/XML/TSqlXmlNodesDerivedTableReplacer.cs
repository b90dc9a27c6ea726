/*
 * Turns a variable factor that earlier passes marked as a derived XML nodes shred into a derived
 * table. The table is built from the shred's path, column and correlation name, over a reference
 * to the shredded variable. It is exported for both the TSql->Snow and Sy->Snow pipelines.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesDerivedTableReplacer
    : TSqlSingleReplaceAstDelegate<TSqlVariableFactor, SqlTableReference, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)100;

    private readonly ITSqlProcedureVariableTransformationProvider variableProvider;

    [ImportingConstructor]
    public TSqlXmlNodesDerivedTableReplacer(ITSqlProcedureVariableTransformationProvider variableProvider)
    {
        this.variableProvider = variableProvider;
    }

    protected override bool IsApplicable(TSqlVariableFactor node, TSqlToSnowContext context) =>
        TSqlXmlShredDecorations.IsDerivedXmlNodesShred(node, context.ItemInstance) &&
        TSqlXmlNodesDerivedShred.TryRead(node) is not null;

    protected override SqlTableReference NewNode(TSqlVariableFactor node, TSqlToSnowContext ctx)
    {
        // The shred is read from the context's original node, not the incoming one; if that is not
        // a variable factor or has no shred, the node is returned unchanged.
        if (ctx.OriginalNode is not TSqlVariableFactor original || TSqlXmlNodesDerivedShred.TryRead(original) is not { } shred)
        {
            return node;
        }

        var source = TSqlXmlNodesVariableReference.Build(shred.Variable.Name, ctx, variableProvider);
        return TSqlXmlNodesDerivedTableEmit.BuildDerivedTable(
            shred.Path,
            source,
            shred.ColumnName,
            shred.CorrelationName);
    }
}
