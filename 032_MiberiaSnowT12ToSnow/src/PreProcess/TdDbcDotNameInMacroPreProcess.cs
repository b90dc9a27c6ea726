/*
 * Inside a macro, stores the full name of the first dotted name that T12DbcInventory reports as a
 * preserved object. Once that value is set, later names in the macro are ignored.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdDbcDotNameInMacroPreProcess : BaseSearchAstDelegate<SqlDotName, T12PreProcessContext>
{
    protected override void Visit(SqlDotName node, T12PreProcessContext ctx)
    {
        if (!ctx.IsInsideMacro || ctx.CurrentMacroUnsupportedDbcReference is not null)
            return;

        // The cast is needed to call SqlName's GetName with the Full format.
        string name = ((Miberia.AnsiSql.AST.SqlName)node).GetName(NameFormat.Full);
        if (!T12DbcInventory.IsPreservedDbcObject(name))
            return;

        ctx.CurrentMacroUnsupportedDbcReference = name;
    }
}
