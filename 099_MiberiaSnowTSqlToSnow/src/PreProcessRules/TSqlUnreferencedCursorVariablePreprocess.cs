using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// <C2SHelper>
    /// Marks a cursor declaration whose name is not referenced, using the name the scan reports.
    /// </C2SHelper>
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlUnreferencedCursorVariablePreprocess
        : BaseSearchAstDelegate<SqlCursorDeclare, TSqlPreProcessContext>
    {
        protected override void Visit(SqlCursorDeclare node, TSqlPreProcessContext ctx)
        {
            // A null result means the cursor's name is referenced somewhere, and the declaration
            // is left unmarked.
            string unreferencedName = TSqlUnreferencedCursorVariableScan.GetUnreferencedName(node, ctx);
            if (unreferencedName != null)
            {
                TSqlUnreferencedCursorVariableDecorations.SetUnreferencedCursorVariable(node, ctx.ItemInstance, unreferencedName);
            }
            // The base visit runs whether or not the cursor was marked, so child nodes are always
            // traversed.
            base.Visit(node, ctx);
        }
    }
}
