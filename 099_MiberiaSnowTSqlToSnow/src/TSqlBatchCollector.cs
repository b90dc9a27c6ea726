/*
 * Decides which T-SQL script batches the lineage step records as caller objects, and whether their
 * dependencies are reported. It builds on CallerObjectCollector and is exported to the "Lineage"
 * extension point. The batch node supplies its own element kind, and the batch is given no name. A
 * batch qualifies when it has a non-empty code unit category for the current item instance or when
 * IsValidEmbeddedObject accepts it. Addressing also rejects error nodes and ETL SQL fragment
 * sources first.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.Tools.Composition;
using SelveDor.Lineage;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow;

[Export("Lineage", typeof(IExtensibleAstDelegate))]
public class TSqlBatchCollector : CallerObjectCollector<TSqlsBatch>
{
    [ImportingConstructor]
    public TSqlBatchCollector([Import(AllowDefault = true)] ICodeUnitRelationHandler dependencyHandler,
        IMigrationDataService migrationDataService) : base(dependencyHandler)
    {
        EtlReplatformPath = migrationDataService.EtlInputPath;
    }
    public override int Priority => 3;
    protected override ElementKind? GetType(TSqlsBatch node, ILineageContext ctx)
    {
        return node.GetElementKind();
    }

    protected override ISqlName? GetName(TSqlsBatch node, ILineageContext ctx)
    {
        return null;
    }

    protected override bool ShouldAddressNode(TSqlsBatch node, ILineageContext ctx)
    {
        if (node.IsError)
        {
            return false;
        }

        //Ignore ETL SQL fragments
        if (ctx.CurrentItem.Source.IsEtlSqlFragmentSource())
        {
            return false;
        }

        var isValidByTransactCategory = !string.IsNullOrEmpty(
            node.GetCodeUnitCategory(ctx.ItemInstance));
        var isValidEmbeddedObject = IsValidEmbeddedObject(node, ctx);

        return isValidByTransactCategory || isValidEmbeddedObject;
    }

    /// <summary>
    /// Unlike ShouldAddressNode, this does not reject error nodes or ETL fragment sources.
    /// Dependencies can therefore be reported for a batch that is not addressed.
    /// </summary>
    protected override bool ShouldReportDependencies(TSqlsBatch node, ILineageContext ctx)
    {
        var isValidByTransactCategory = !string.IsNullOrEmpty(
            node.GetCodeUnitCategory(ctx.ItemInstance));
        var isValidEmbeddedObject = IsValidEmbeddedObject(node, ctx);

        return isValidByTransactCategory || isValidEmbeddedObject;
    }
}
