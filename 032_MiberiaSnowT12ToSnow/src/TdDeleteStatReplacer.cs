/*
 * Handles general DELETE statements by handing applicability, post-child processing and scope
 * replacement to a shared DeleteStatementReplacer, passing one DeleteContextStruct through those
 * calls by reference. Tableless dynamic deletes are refused first so that another replacer can
 * take them. Before the children are visited, the FROM-clause tables and the target table are
 * recorded in the context as known table names. After replacement, dropped modifiers are reported
 * against the result.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDeleteStatReplacer : TdBaseTopLevelQueryAstDelegate<TdDelete, SqlCompound, DeleteContextStruct>
{
    internal readonly IKnownTableNamesHelper KnownTableNamesHelper;
    private readonly DeleteStatementReplacer deleteStatementReplacer;

    [ImportingConstructor]
    public TdDeleteStatReplacer([Import(AllowDefault = true)] IKnownTableNamesHelper knownTableNamesHelper, DeleteStatementReplacer deleteStatementReplacer)
    {
        KnownTableNamesHelper = knownTableNamesHelper;
        this.deleteStatementReplacer = deleteStatementReplacer;
    }

    protected override bool IsApplicable(TdDelete node, T12ToSnowReplacerContext context, out DeleteContextStruct localCtx)
    {
        if (TdDynamicSqlTablelessDeleteReplacer.IsTablelessDynamicDelete(node, context))
        {
            // A tableless dynamic delete is handled
            // by a different replacer. This replacer must skip it.
            localCtx = default;
            return false;
        }
        return deleteStatementReplacer.IsApplicable(node, context, out localCtx);
    }

    protected override void BeforeChildren(TdDelete node, T12ToSnowReplacerContext ctx, ref DeleteContextStruct localCtx)
    {
        KnownTableNamesHelper.AddKnownTableNamesInFromClause(node.From.Value, ctx);
        // These names are recorded before base.BeforeChildren, so they are already in the context
        // when the subtree is traversed.
        KnownTableNamesHelper.AddKnownTableName(node.TableName.Value, ctx);

        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override void AfterChildren(TdDelete node, T12ToSnowReplacerContext ctx, ref DeleteContextStruct localCtx)
    {
        deleteStatementReplacer.AfterChildren(node, ctx, ref localCtx);
    }

    protected override bool ReplaceTopLevel(TdDelete node, T12ToSnowReplacerContext ctx, ref DeleteContextStruct localCtx, out SqlCompound result)
    {
        // ret is returned unchanged, even when it is false. The diagnostic is still reported with
        // whatever result the shared replacer produced.
        var ret = deleteStatementReplacer.ReplaceScope(node, ctx, ref localCtx, out result);
        TdIsolatedLoadingDiagnostics.ReportDroppedModifier(EwiProcessor, node, result, ctx);        
        return ret;
    }

}
