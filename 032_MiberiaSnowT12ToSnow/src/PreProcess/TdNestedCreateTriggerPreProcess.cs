/*
 * Marks each CREATE TRIGGER that has an ISqlCodeUnit ancestor as nested in a SQL code unit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Marks <c>CREATE TRIGGER</c> statements nested inside a SQL code unit.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdNestedCreateTriggerPreProcess : BaseSearchAstDelegate<SqlCreateTrigger, T12PreProcessContext>
{
    protected override void Visit(SqlCreateTrigger node, T12PreProcessContext ctx)
    {
        // A trigger with no code-unit ancestor stays undecorated.
        if (ctx.GetParents().HasOfType<ISqlCodeUnit>(ctx))
        {
            TdDecorations.SetNestedInSqlCodeUnit(node, ctx.ItemInstance);
        }
    }
}
