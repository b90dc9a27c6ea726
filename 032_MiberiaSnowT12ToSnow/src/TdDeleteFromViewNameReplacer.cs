using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The Delete command when using views, needs to target the view reference.
/// </summary>
[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDeleteFromViewNameReplacer : SingleReplaceAstDelegate<SqlName,SqlName, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Runs before normal-priority replacers, so the view name is swapped before other rewrites of
    /// the delete run.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.RunBeforeNormal;

    protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context)
    {
        return context.Parent is TdDelete && context.SymbolResolver.IsView(node.GetName());
    }

    protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx)
    {
        // The lookup assumes the symbol exists, since IsApplicable already confirmed the name is a
        // view.
        var viewSymbol = ctx.SymbolResolver.GetSymbol<IViewSymbol>(node.GetName());
        
        // We can't assume that reference tables are flat, we need to update them
        var referenceNode = string.IsNullOrEmpty(viewSymbol.ReferenceTableName) ? node : Sql.SimpleName(viewSymbol.ReferenceTableName);;
        
        // The chosen name still goes through name mapping, because the reference table may be
        // renamed too.
        return ctx.GetNewName(referenceNode);
    }
}
