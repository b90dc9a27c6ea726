/*
 * Gives the DontBind decoration, for the current item instance, to each SqlExprName whose
 * immediate parent is a TdColumnNamesSequence. Other names are left untouched.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// The export registers this class through MEF under the PreProcessContract contract.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdNameInInsertColumnNameSequencePreProcess : BaseSearchAstDelegate<SqlExprName, T12PreProcessContext>
{
    protected override void Visit(SqlExprName node, T12PreProcessContext ctx)
    {
        var parent = ctx.Parent;
        if (parent is Miberia.T12Data.Sql.Ast.TdColumnNamesSequence)
        {
            Miberia.Snow.Common.Decorations.SetDecorationDontBind(node, ctx.ItemInstance);
        }
    }
}
