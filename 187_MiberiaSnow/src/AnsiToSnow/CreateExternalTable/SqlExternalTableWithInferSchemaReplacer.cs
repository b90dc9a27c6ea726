/*
 * Expands a statement that wraps a create external table into a sequence of statements. An
 * optional CREATE OR REPLACE FILE FORMAT comes first, then the statement itself, then any extra
 * statements queued in the context. The file type is read from the context's original node rather
 * than from the node passed in.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow.CreateExternalTable;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SqlExternalTableWithInferSchemaReplacer : MultiReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, ToSnowContext>
{
    protected override bool IsApplicable(IScriptStatWithTermination node, ToSnowContext context)
    {
        return node.GetStat() is SqlCreateExternalTable;
    }

    protected override IScriptStatWithTermination[] NewNodes(IScriptStatWithTermination node, ToSnowContext ctx)
    {
        var newNodes = new List<IScriptStatWithTermination>();
        var fileType = ((SqlCreateExternalTable)((IScriptStatWithTermination)ctx.OriginalNode).GetStat()).GetExternalTableFileType(ctx.ItemInstance);
        // The numeric type becomes its enum name in upper case; for example, FileType.Csv gives
        // "CSV".
        var fileTypeString = ((FileType)fileType).ToString().ToUpper();

        // A file format is emitted only for non-VARIANT types and only when the context supplies a
        // format name.
        if (fileType != (int)FileType.VARIANT && !string.IsNullOrEmpty(ctx.CurrentExternalTableFileFormatName))
        {
            var createFileFormat = CreateFileFormat(ctx, fileTypeString);
            newNodes.Add(Sfs.StatWithTermination(createFileFormat, true));
        }

        newNodes.Add(node);

        if (ctx.ExtraNodes.Count == 0)
            return newNodes.ToArray();

        foreach (var extraNode in ctx.ExtraNodes)
            newNodes.Add(Sfs.StatWithTermination(extraNode, true));

        // Clearing stops these queued statements from being emitted again after a later statement.
        ctx.ExtraNodes.Clear();
        
        return newNodes.ToArray();
    }

    private IScriptTopLevelElement CreateFileFormat(ToSnowContext ctx, string fileTypeString)
    {
        var fileTypeNameExpr = Sql.NameExprValue(Sql.SimpleName("TYPE"), true, Sql.SingleNameExpr(fileTypeString));

        // When options exist, the TYPE entry is inserted into the context's own list, so that list
        // is changed as well.
        var nameExprs = ctx.ExtraFileFormatOptions ?? [];
        nameExprs.Insert(0, fileTypeNameExpr);

        return Sf.CreateFileFormat(
            Sql.SimpleName(ctx.CurrentExternalTableFileFormatName),
            Sql.OrReplace(),
            true,
            null,
            nameExprs);
    }
}
