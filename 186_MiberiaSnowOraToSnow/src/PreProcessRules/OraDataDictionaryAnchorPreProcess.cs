/*
 * Marks %ROWTYPE attribute accesses as admitted data dictionary anchors when the package type
 * index accepts the chosen ancestor for the current item, then continues normal entry processing.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDataDictionaryAnchorPreProcess : BaseSearchAstDelegate<OraPlTypeAttributeAccess, OraPreprocessContext>
{
    protected override void EnterNodeLogic(
        OraPlTypeAttributeAccess node,
        OraPreprocessContext ctx)
    {
        // Only the final ancestor yielded by GetParents is kept. With no ancestors it stays null
        // and nothing is marked.
        Compound? parent = null;
        foreach (var ancestor in ctx.GetParents())
        {
            parent = ancestor;
        }

        if (node.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Rowtype &&
            parent is not null &&
            OraPackageTypeItemIndex.AdmitsDataDictionary(ctx.ItemInstance, parent))
        {
            OraDecorations.MarkDataDictionaryAnchorAdmitted(node, ctx.ItemInstance);
        }
        base.EnterNodeLogic(node, ctx);
    }
}
