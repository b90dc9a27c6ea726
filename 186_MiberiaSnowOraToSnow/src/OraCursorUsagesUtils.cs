/*
 * Adds EWI issue decorations to a converted cursor-related node, using the FORALL pattern and item
 * instance held in the context. A FetchInsideLoop issue is added to every node passed in. When the
 * context's FORALL DML is a fetch-bulk usage of the current item instance, an
 * IsCursorFetchBulkOperationsUsage issue is added before it. Both helpers return the same node
 * instance, so the two steps chain on one object.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(IOraCursorUsagesUtils))]
public class OraCursorUsagesUtils : IOraCursorUsagesUtils
{
    private readonly IEwiProcessor ewiProcessor;

    [ImportingConstructor]
    public OraCursorUsagesUtils(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    public TNode AddWarning<TNode>(TNode node, OraForAllToSnowContext context) where TNode : class, Zenletia.Common.AST.ICompound
    {
        var forAllDml = context.ForAllPattern?.Dml;
        // A missing FORALL pattern or a missing DML makes forAllDml null, so only the
        // fetch-inside-loop issue is added.
        var resultNode = forAllDml is not null && forAllDml.IsFetchBulkUsage(context.ItemInstance)
            ? AppendFechtBulkWarningComment(node, context)
            : node;

        // This step runs on both paths, after any bulk issue has been added.
        return AppendFetchInsideLoopWarningComment(resultNode, context);
    }

    private TNode AppendFechtBulkWarningComment<TNode>(TNode resultNode, OraForAllToSnowContext context) where TNode : class, Zenletia.Common.AST.ICompound
    {
        ewiProcessor.AddEwiDecoration(resultNode, context, Miberia.Snow.Issues.IssueName.IsCursorFetchBulkOperationsUsage);
        return resultNode;
    }

    private TNode AppendFetchInsideLoopWarningComment<TNode>(TNode resultNode, OraForAllToSnowContext context) where TNode : class, Zenletia.Common.AST.ICompound
    {
        ewiProcessor.AddEwiDecoration(resultNode, context, Miberia.Snow.Issues.IssueName.FetchInsideLoop);
        return resultNode;
    }
}
