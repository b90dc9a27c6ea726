/*
 * Sets ctx.IsInsideProcedure to true before a CREATE PROCEDURE's children are walked and back to
 * false when the node is exited, so other delegates can test whether they are inside a procedure.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;


[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdCreateProcedurePreProcess : BaseSearchAstDelegate<SqlCreateProcedure,T12PreProcessContext>
{
    protected override void BeforeChildren(SqlCreateProcedure node, T12PreProcessContext ctx)
    {
        ctx.IsInsideProcedure = true;
    }

    protected override void ExitNode(SqlCreateProcedure node, T12PreProcessContext ctx)
    {
        ctx.IsInsideProcedure = false;
    }
}
