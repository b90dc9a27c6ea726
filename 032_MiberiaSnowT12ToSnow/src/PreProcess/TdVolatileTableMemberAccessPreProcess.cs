using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Decorates <see cref="SqlQualifiedNameExpr"/> nodes whose left part is a known volatile table
/// so the column writer can render them as <c>table("TABLE"."COL")</c>.
/// </summary>
/// <remarks>
/// <para>Fires only while <see cref="T12PreProcessContext.IsInsideUpdateStatementForVolatile"/> is
/// <see langword="true"/> (set by <see cref="TdUpdateStatementVolatileFlagPreProcess"/>) and outside
/// any subquery. The left token is looked up through the symbol resolver and must resolve to a
/// <see cref="TdTableSymbol"/> with <see cref="TdTableSymbol.IsVolatile"/> set.</para>
/// </remarks>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdVolatileTableMemberAccessPreProcess
    : BaseSearchAstDelegate<SqlQualifiedNameExpr, T12PreProcessContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.HandleDecorations;

    protected override void Visit(SqlQualifiedNameExpr node, T12PreProcessContext ctx)
    {
        // Both the UPDATE flag and zero subquery depth are required; references inside any
        // subquery keep their normal form.
        if (!ctx.IsInsideUpdateStatementForVolatile
            || ctx.VolatileSubQueryDepth > 0)
        {
            return;
        }

        var leftString = node.Left.GetName(NameFormat.Internal);
        if (string.IsNullOrEmpty(leftString))
        {
            return;
        }

        // Without a symbol resolver no node is decorated; the left part must resolve to a volatile
        // T12 table symbol.
        if (ctx.SymbolResolver?.GetSymbol<ITableSymbol>(leftString) is TdTableSymbol { IsVolatile: true })
        {
            Decorations.SetVolatileTableName(node, ctx.ItemInstance, leftString);
        }
    }
}
