/*
 * Comments out the library option of a function whose language clause names a BQSpecificLanguage,
 * and attaches a storage-integration issue to it.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQLibraryOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "library";

    protected override bool CustomIsApplicable(SqlNameExprValue node, ToSnowContext ctx) =>
        IsJavaScriptFunction(ctx);

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // The node is returned unchanged, so it appears in the output only as a commented-out
        // option that carries the issue.
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.StorageIntegrationNeeded);
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        return node;
    }

    /// <summary>
    /// Looks for the nearest enclosing CREATE FUNCTION among the parents; if there is none, or it
    /// has no language clause, the check is false.
    /// </summary>
    private static bool IsJavaScriptFunction(ToSnowContext ctx) =>
        ctx.GetParents()
            .FirstOfType<SqlCreateFunction>(ctx)
            ?.LanguageClause?.LanguageName is BQSpecificLanguage;
}
